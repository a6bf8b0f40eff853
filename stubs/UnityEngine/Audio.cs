// Stand-in for Unity's AudioSource, AudioClip and AudioListener (engine, plain stand-in: no sound, only state).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.length = frequency > 0 ? (float)lengthSamples / frequency : 0f;
            return clip;
        }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        bool paused;

        public AudioClip clip;
        public bool loop;

        /// <summary>
        /// In this stub isPlaying stays true until Stop, even after a non-looping clip would have
        /// ended; in Unity it turns false then.
        /// </summary>
        public bool isPlaying { get { return playing && !paused; } }

        public void Play()
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                Debug.LogWarning("AudioSource.Play on a disabled or inactive source: " + name);
                return;
            }
            playing = true;
            paused = false;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
        }

        public void Pause()
        {
            paused = true;
        }
    }

    public class AudioListener : Behaviour
    {
    }
}
