using UnityEngine;

/// <summary>
/// The room's pause box.
/// </summary>
public class PauseGameBox : MonoBehaviour {
    public Transform child;

    [ContextMenu("Show")]
    public void Show() {
        child.gameObject.SetActiveRecursively(true);
    }
}
