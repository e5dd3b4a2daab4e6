// Stand-in for Unity's ParticleSystem: play state and settings; it makes no particles.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        private readonly MainModule mainModule = new MainModule();

        public bool isPlaying { get; private set; }

        public MainModule main
        {
            get { return mainModule; }
        }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public int GetParticles(Particle[] particles)
        {
            // Gives 0 and fills nothing in this stub; Unity copies the live particles into the
            // array and returns how many it copied.
            return 0;
        }

        public void SetParticles(Particle[] particles, int size)
        {
        }

        public class MainModule
        {
            public int maxParticles { get; set; } = 1000;

            public Color startColor { get; set; }
        }

        public struct Particle
        {
            public Vector3 position { get; set; }

            public float remainingLifetime { get; set; }

            public float startLifetime { get; set; }
        }
    }
}
