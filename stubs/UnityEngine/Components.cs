// Stand-in for the Unity engine's built-in components: audio, camera and colliders (nothing is drawn or heard).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        public bool mute;
        public float time;
        public bool isPlaying { get; private set; }
        /// <summary>The play position in samples of a 44.1 kHz clip.</summary>
        public int timeSamples { get { return (int)(time * 44100); } set { time = value / 44100f; } }

        public void Play() { isPlaying = true; time = 0; }
        public void Stop() { isPlaying = false; time = 0; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1); }
        public void PlayOneShot(AudioClip c, float volumeScale) { Host.PlayedSounds.Add(c == null ? "" : c.name); }

        /// <summary>A clip stops after its length unless it loops.</summary>
        internal void Advance(float dt)
        {
            if (!isPlaying || clip == null) return;
            time += dt * pitch;
            if (time < clip.length) return;
            if (loop) time %= clip.length;
            else Stop();
        }
    }

    public class AudioListener : Behaviour
    {
        /// <summary>The volume at which everything is heard.</summary>
        public static float volume = 1;
    }

    public class Camera : Behaviour
    {
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
        public int cullingMask = -1;
        internal float orthographicSize = 5;

        /// <summary>An orthographic camera's view: (0,0) is the bottom left corner, (1,1) the top right; z is the distance.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            float aspect = (float)Screen.width / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (p.y - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;
    }

    /// <summary>A renderer's bounds are its object's position and scale: a unit sprite scaled to the size it covers.</summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public Bounds bounds { get { return new Bounds { center = transform.position, size = transform.lossyScale }; } }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    /// <summary>The phone's video player: a movie plays at once; the host records which.</summary>
    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color background, FullScreenMovieControlMode mode)
        {
            Host.PlayedMovies.Add(path);
            Debug.Log("[engine] movie played: " + path);
            return true;
        }
    }
}
