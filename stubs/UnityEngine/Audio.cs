// Stand-in for the Unity engine's AudioSource and AudioClip (the engine itself is not rebuilt; no sound is made).
namespace UnityEngine
{
    /// <summary>A sound asset: a name and a length in seconds.</summary>
    public class AudioClip : Object
    {
        public float length = 1f;
    }

    /// <summary>Keeps its settings; plays silently for the clip's length over its pitch (until Stop when looping).</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public int priority = 128;
        public bool mute;
        public bool loop;
        float time, oneShot;
        bool playing, paused;

        public bool isPlaying
        {
            get { return playing || oneShot > 0f; }
        }

        /// <summary>Plays from the start, or resumes after Pause; a disabled or inactive source refuses, as in the engine.</summary>
        public void Play()
        {
            if (!Playable)
                return;
            if (!paused)
                time = 0f;
            paused = false;
            playing = clip != null;
        }

        public void Stop()
        {
            playing = paused = false;
            time = oneShot = 0f;
        }

        public void Pause()
        {
            paused = playing;
            playing = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null && Playable)
                oneShot = Mathf.Max(oneShot, clip.length / Mathf.Max(pitch, 0.01f));
        }

        bool Playable
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }

        internal override void EngineDisable()
        {
            Stop();
        }

        /// <summary>Sound runs on unscaled time, as in the engine.</summary>
        internal override void EngineUpdate(float dt)
        {
            float u = Time.unscaledDeltaTime;
            oneShot = Mathf.Max(0f, oneShot - u);
            if (!playing || clip == null)
                return;
            time += u * pitch;
            if (time >= clip.length)
            {
                if (loop)
                    time = clip.length > 0f ? time % clip.length : 0f;
                else
                    playing = false;
            }
        }
    }
}
