using UnityEngine;

/// <summary>
/// A skill box of the room's HUD (XChange, Magnet), showing while its child is active.
/// </summary>
public class SkillBoxScript : MonoBehaviour {
    public Transform child;

    public bool IsEnable() {
        return child.gameObject.active;
    }
}
