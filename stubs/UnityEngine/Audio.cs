// Stand-in for Unity's audio: clips loaded from .wav files (length read from the header) and sources that play
// nothing but keep their state.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        internal AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool ignoreListenerVolume;
        [System.NonSerialized] float startedAt = -1f;

        /// <summary>Playing from Play until the clip's length has passed, or for good when looping.</summary>
        public bool isPlaying
        {
            get { return startedAt >= 0 && clip != null && (loop || Time.realtimeSinceStartup - startedAt < clip.length); }
        }

        public void Play() { startedAt = Time.realtimeSinceStartup; }

        public void PlayDelayed(float delay) { startedAt = Time.realtimeSinceStartup + delay; }

        public void Stop() { startedAt = -1f; }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }
}
