using UnityEngine;

/// <summary>
/// The room's pause box: its resume button gives the run back.
/// </summary>
public class PauseGameBox : MonoBehaviour {
    public Transform child;
    public GuiButton btnResume;

    [ContextMenu("Show")]
    public void Show() {
        child.gameObject.SetActiveRecursively(true);
    }

    void Update() {
        if (btnResume.GetButtonPress()) {
            child.gameObject.SetActiveRecursively(false);
            GameData.Pause = false;
            enabled = false;
        }
    }
}
