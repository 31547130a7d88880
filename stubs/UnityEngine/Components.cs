// Stand-in for the Unity engine's built-in components: audio, camera and colliders (nothing is drawn or heard).
using System;
using System.Collections.Generic;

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
        /// <summary>Left (-1) to right (1).</summary>
        public float pan;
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
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        static readonly List<string> names = new List<string>();
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        /// <summary>
        /// The engine's own layers keep their numbers; the project's layer table can't be had, so any other name gets the
        /// next free user layer (8 on) the first time it is asked for, and keeps it until the host resets the world.
        /// A scene builder asks for the same names the game does. -1 when all 32 layers are taken.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (layerName == null) return -1;
            int engine = Array.IndexOf(builtIn, layerName);
            if (engine >= 0) return engine;
            int i = names.IndexOf(layerName);
            if (i < 0 && names.Count < 24) { names.Add(layerName); i = names.Count - 1; }
            return i < 0 ? -1 : 8 + i;
        }
        internal static void Reset() { names.Clear(); }
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        internal Vector3 extents { get { return size * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
        /// <summary>Whether the boxes overlap or touch, on all three axes.</summary>
        public bool Intersects(Bounds other)
        {
            Vector3 a = min, b = max, c = other.min, d = other.max;
            return a.x <= d.x && b.x >= c.x && a.y <= d.y && b.y >= c.y && a.z <= d.z && b.z >= c.z;
        }
    }

    /// <summary>A renderer's bounds are its object's position and scale: a unit sprite scaled to the size it covers.</summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
        public Material sharedMaterial { get { return material; } set { material = value; } }
        public Bounds bounds { get { return new Bounds { center = transform.position, size = transform.lossyScale }; } }
    }

    /// <summary>A plain collider is a unit box at its object, scaled and turned with it; bounds are world-axis aligned.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Bounds bounds { get { return Physics.WorldBox(transform, localCenter, localSize); } }
        internal virtual Vector3 localCenter { get { return Vector3.zero; } }
        internal virtual Vector3 localSize { get { return Vector3.one; } }
        /// <summary>The Rigidbody on the collider's object or the nearest parent that has one.</summary>
        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
                    if (r != null) return r;
                }
                return null;
            }
        }
        internal bool isActiveAndEnabled { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override Vector3 localCenter { get { return center; } }
        internal override Vector3 localSize { get { return size; } }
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
