using UnityEngine;

/// <summary>
/// Switches the room's cameras: the start view at the slingshot, the bottom view while the band is
/// pulled, the side view once the run starts.
/// </summary>
public class Actor_CameraController : MonoBehaviour {
    private static Actor_CameraController _identity = null;

    public Camera startCamera;
    public Camera bottomCamera;
    public Camera sideCamera;

    public static Actor_CameraController identity() {
        return _identity;
    }

    void Awake() {
        _identity = this;
    }

    public void OpenBottomCamera(bool _open) {
        bottomCamera.enabled = _open;
        startCamera.enabled = !_open;
    }

    public void OpenSideCamera() {
        startCamera.enabled = false;
        bottomCamera.enabled = false;
        sideCamera.enabled = true;
    }
}
