// Stand-in for the Unity engine (UnityEngine): AudioSource and AudioClip. Nothing is heard; a source
// only counts how long its clip has played.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        bool playing;
        float playedTime;

        public bool isPlaying { get { return playing; } }

        public void Play()
        {
            playing = clip != null;
            playedTime = 0f;
        }

        public void Stop() { playing = false; }

        internal override void EngineTick()
        {
            if (!playing) return;
            playedTime += Time.deltaTime;
            if (!loop && (clip == null || playedTime >= clip.length)) playing = false;
        }
    }
}
