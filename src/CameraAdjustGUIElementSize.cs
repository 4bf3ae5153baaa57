using UnityEngine;

/**
 * Base of the main page's GUI views (AnchievScrollView).
 */
public class CameraAdjustGUIElementSize : MonoBehaviour {
}
