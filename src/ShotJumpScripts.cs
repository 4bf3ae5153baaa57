using UnityEngine;

/// <summary>
/// Sits under an obstacle (its parent), which a hit either removes whole or opens up.
/// </summary>
public class ShotJumpScripts : MonoBehaviour {

    public void RemoveAllBoxCollider() {
        foreach (BoxCollider _box in transform.parent.GetComponentsInChildren<BoxCollider>()) {
            _box.enabled = false;
        }
    }
}
