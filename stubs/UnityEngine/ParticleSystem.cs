// Stand-in for Unity's ParticleSystem (engine, plain stand-in: no particles, only its state).
namespace UnityEngine
{
    [RequireComponent(typeof(ParticleSystemRenderer))]
    public class ParticleSystem : Component
    {
        bool playing;

        public float duration = 5f;
        public bool loop = true;

        public bool isPlaying { get { return playing; } }

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
