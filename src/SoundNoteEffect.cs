using UnityEngine;

/// <summary>
/// A note on the 640x960 effect layer: flies to a bar, or drifts one way, then destroys itself.
/// </summary>
public class SoundNoteEffect : MonoBehaviour {
    public float flyTime = 0.5f;
    public float driftTime = 1.0f;
    /// <summary>
    /// Layer pixels per second.
    /// </summary>
    public float driftSpeed = 100.0f;

    private Transform _bar;
    private Vector3 _from;
    private Vector3 _direction;
    private float _timer;

    public void init(Transform _target) {
        _bar = _target;
        _from = transform.localPosition;
        _timer = 0;
    }

    public void init(Vector3 _drift) {
        _direction = _drift;
        _timer = 0;
    }

    void Update() {
        _timer += Time.deltaTime;
        if (_bar) {
            // The bar's place in the effect layer's own coordinates.
            Vector3 _to = transform.parent.InverseTransformPoint(_bar.position);
            transform.localPosition = Vector3.Lerp(_from, _to, _timer / flyTime);
            if (_timer >= flyTime) {
                Destroy(gameObject);
            }
        } else {
            transform.localPosition += _direction * driftSpeed * Time.deltaTime;
            if (_timer >= driftTime) {
                Destroy(gameObject);
            }
        }
    }
}
