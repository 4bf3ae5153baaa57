// Stand-in for the Unity engine (UnityEngine): the legacy ParticleEmitter and ParticleRenderMode. Particles are
// only counted: emitted at a fixed rate while emit is on, each living a fixed time. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ParticleRenderMode { Billboard = 0, Stretch = 3, SortedBillboard = 2, HorizontalBillboard = 4, VerticalBillboard = 5 }

    public class ParticleEmitter : Component
    {
        const float ParticlesPerSecond = 20f;
        const float ParticleLifetime = 0.5f;

        public bool emit = true;
        List<float> particleAges = new List<float>();
        float emissionDue;

        public int particleCount { get { return particleAges.Count; } }

        internal override void EngineTick()
        {
            float deltaTime = Time.deltaTime;
            for (int i = 0; i < particleAges.Count; i++) particleAges[i] += deltaTime;
            particleAges.RemoveAll(age => age >= ParticleLifetime);
            if (!emit) { emissionDue = 0f; return; }
            for (emissionDue += deltaTime * ParticlesPerSecond; emissionDue >= 1f; emissionDue -= 1f) particleAges.Add(0f);
        }

        internal override void AfterClone(Component original)
        {
            particleAges = new List<float>(particleAges);
        }
    }
}
