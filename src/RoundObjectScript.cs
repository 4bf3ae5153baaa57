using UnityEngine;

/// <summary>
/// Turns about its own axes once Play is called.
/// </summary>
public class RoundObjectScript : MonoBehaviour {
    /// <summary>
    /// Degrees per second about x, y and z.
    /// </summary>
    public Vector3 turnSpeed = new Vector3(0, 360, 0);
    private bool turning = false;

    public void Play() {
        turning = true;
    }

    void Update() {
        if (turning) {
            transform.localRotation *= Quaternion.Euler(turnSpeed * Time.deltaTime);
        }
    }
}
