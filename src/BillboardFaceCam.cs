/*
 * Turns this object every LateUpdate to face a camera, using ParticleRenderMode values to choose
 * the style. LateUpdate runs after Update, so the camera has already moved this frame. The script
 * disables itself while the object is not rendered and re-enables when it becomes visible.
 */
using UnityEngine;

public class BillboardFaceCam : MonoBehaviour {
    public ParticleRenderMode faceCameraMode = ParticleRenderMode.SortedBillboard;

    public bool rotY180 = false;
    public Transform cameraTransform = null;

    /// <summary>
    /// (0, 1, 0, 0) is a unit quaternion for a 180-degree turn about Y. Multiplying it on the right
    /// turns the object about its own Y axis.
    /// </summary>
    static private Quaternion rotY180Quat = new Quaternion(0, 1, 0, 0);

    void LateUpdate() {
        if(cameraTransform == null) {
            // With no camera assigned, Camera.main is looked up again every frame.
            adjustTransform(Camera.main.transform);
        } else {
            adjustTransform(cameraTransform);
        }
    }

    void OnBecameVisible() {
        // enable the script when visible
        this.enabled = true;
    }

    void OnBecameInvisible() {
        this.enabled = false;
    }

    void adjustTransform(Transform cameraTransfrom) {
        switch(faceCameraMode) {
            case ParticleRenderMode.Billboard:
                if(rotY180) {
                    // LookRotation points the object's forward axis along the given direction. The
                    // object-to-camera direction makes forward face the camera; the default branch
                    // points it away.
                    transform.rotation = Quaternion.LookRotation(
                        (cameraTransfrom.transform.position - this.transform.position).normalized, cameraTransfrom.up);
                } else {
                    transform.rotation = Quaternion.LookRotation(
                        (this.transform.position - cameraTransfrom.transform.position).normalized, cameraTransfrom.up);
                }
                break;
            case ParticleRenderMode.SortedBillboard:
                if(rotY180) {
                    // Copying the camera's rotation keeps the object parallel to the view plane
                    // wherever it stands.
                    transform.rotation = cameraTransfrom.rotation * rotY180Quat;
                } else {
                    transform.rotation = cameraTransfrom.rotation;
                }
                break;
            case ParticleRenderMode.HorizontalBillboard: {
                    Vector3 tmpV3;
                    tmpV3.y = rotY180 ? cameraTransfrom.eulerAngles.y + 180 : cameraTransfrom.eulerAngles.y;
                    // x = 90 lays the object flat; only the yaw follows the camera.
                    tmpV3.x = 90;
                    tmpV3.z = 0;
                    transform.eulerAngles = tmpV3;
                    break;
                }
            case ParticleRenderMode.VerticalBillboard: {
                    Vector3 tmpV3;
                    tmpV3.y = rotY180 ? cameraTransfrom.eulerAngles.y + 180 : cameraTransfrom.eulerAngles.y;
                    // Upright variant: yaw follows the camera, and pitch and roll are zeroed, so
                    // the object never tilts toward a camera above or below it.
                    tmpV3.x = 0;
                    tmpV3.z = 0;
                    transform.eulerAngles = tmpV3;
                    break;
                }
        }
    }
}
