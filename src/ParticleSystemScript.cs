using UnityEngine;

/// <summary>
/// Starts and stops a group of particle emitters together.
/// </summary>
public class ParticleSystemScript : MonoBehaviour {
    public ParticleEmitter[] emitters;

    public void Play() {
        foreach (ParticleEmitter _emitter in emitters) {
            _emitter.emit = true;
        }
    }

    public void Stop() {
        foreach (ParticleEmitter _emitter in emitters) {
            _emitter.emit = false;
        }
    }
}
