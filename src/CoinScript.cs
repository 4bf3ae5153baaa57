using UnityEngine;

/// <summary>
/// A coin: its own animation starts after delay, so the coins of a trail move out of step.
/// </summary>
public class CoinScript : MonoBehaviour {
    public float delay = 0;

    void Start() {
        Invoke("PlayAnimation", delay);
    }

    private void PlayAnimation() {
        animation.Play();
    }
}
