/*
 * Shows and plays each Animation in the array after its own delay, then optionally destroys it.
 * animation, delay and autoKill are parallel arrays read by the same index, so delay and autoKill
 * need at least as many entries as animation. Awake hides every object, so nothing appears before
 * its delay ends.
 */
using System.Collections;
using UnityEngine;

public class AnimationPlayer : MonoBehaviour {

    public Animation[] animation;
    public float[] delay;
    public float[] autoKill;

    void Awake() {
        foreach (Animation a in animation) {
            a.gameObject.SetActiveRecursively(false);
        }
    }

    void Start() {
        for (int i = 0; i < animation.Length; i++) {
            StartCoroutine("PlayAnimation", i);
            StartCoroutine("KillAnimation", i);
        }
    }

    IEnumerator PlayAnimation(int _index) {
        yield return new WaitForSeconds(delay[_index]);
        animation[_index].transform.gameObject.SetActiveRecursively(true);
        animation[_index].Play();
    }

    IEnumerator KillAnimation(int _index) {
        // A negative autoKill keeps the object. Otherwise, with delay 1 and autoKill 2, it appears
        // at 1 s and is destroyed at 3 s.
        if (autoKill[_index] < 0) yield break;
        yield return new WaitForSeconds(delay[_index] + autoKill[_index]);
        Destroy(animation[_index].transform.gameObject);
    }

    [ContextMenu("PLAY")]
    public void Play() {
        foreach (Animation a in animation) {
            if (!a.isPlaying) {
                a.Play();
            }
        }
    }
}
