// Stand-in for the Unity engine's particle systems and lights: plain settings and play state (nothing is drawn).
namespace UnityEngine
{
    /// <summary>Plays when told to (not on awake); with withChildren the particle systems below it follow.</summary>
    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public float emissionRate = 10;
        public bool isPlaying { get; private set; }
        internal float time;

        public void Play() { Play(true); }
        public void Play(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) p.isPlaying = true; }
        public void Stop(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) p.isPlaying = false; }
        /// <summary>Runs the effect ahead by t seconds (from the start when restart) and leaves it paused there.</summary>
        public void Simulate(float t, bool withChildren, bool restart)
        {
            foreach (ParticleSystem p in Systems(withChildren))
            {
                p.time = restart ? t : p.time + t;
                p.isPlaying = false;
            }
        }

        ParticleSystem[] Systems(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
        public float range = 10;
        public int cullingMask = -1;
    }
}
