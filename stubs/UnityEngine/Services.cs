// Stand-in for the Unity engine's services: Time, Debug, Gizmos, GUILayout, Application, Screen, QualitySettings, PlayerPrefs, Resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeScale = 1;
        /// <summary>
        /// Internal in this stub, so game code cannot read it, while in Unity realtimeSinceStartup
        /// is public.
        /// </summary>
        internal static float realtimeSinceStartup { get; private set; }

        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
        }
        internal static void Reset() { time = deltaTime = realtimeSinceStartup = 0; timeScale = 1; }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Host.Print("WARNING: " + message); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogError(object message)
        {
            Host.Errors.Add(message == null ? "Null" : message.ToString());
            Host.Print("ERROR: " + message);
        }
        public static void LogException(Exception e) { LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
        /// <summary>Lines are drawn in the editor's scene view only: here they are nothing.</summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// <summary>Scene-view drawing in the editor: here it draws nothing.</summary>
    public static class Gizmos
    {
        public static Color color = Color.white;
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    /// <summary>The immediate-mode GUI: nothing is drawn; a button is clicked in the frame after the host clicks its text.</summary>
    public static class GUILayout
    {
        /// <summary>The texts of the buttons of the last OnGUI pass.</summary>
        internal static readonly List<string> shown = new List<string>();
        internal static string clicked, nextClick;

        public static bool Button(string text)
        {
            shown.Add(text);
            return text == clicked;
        }

        internal static void BeginFrame() { shown.Clear(); clicked = nextClick; nextClick = null; }
        internal static void Reset() { shown.Clear(); clicked = nextClick = null; }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; }
        /// <summary>
        /// Always true in this stub, while Unity gives false when code runs in the editor outside
        /// play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }

        /// <summary>The load takes place at the end of the frame.</summary>
        public static void LoadLevel(string name) { World.pendingLevel = name; }
        /// <summary>
        /// No browser opens in this stub: the URL is only recorded and logged, while Unity hands it
        /// to the system to open.
        /// </summary>
        public static void OpenURL(string url)
        {
            Host.OpenedUrls.Add(url);
            Debug.Log("[engine] open URL " + url);
        }
        /// <summary>
        /// The player keeps running in this stub and only a flag is set, while Unity closes the
        /// player (and ignores the call in the editor).
        /// </summary>
        public static void Quit()
        {
            Host.QuitRequested = true;
            Debug.Log("[engine] application quit");
        }
        internal static void Reset() { loadedLevelName = ""; loadedLevel = 0; }
    }

    public static class Screen
    {
        public static bool fullScreen = true;
        public static int sleepTimeout;
        internal static int width = 1280, height = 720;
        /// <summary>
        /// A fixed pair of resolutions in this stub, while Unity lists the modes that the monitor
        /// supports.
        /// </summary>
        public static Resolution[] resolutions { get { return new[] { new Resolution { width = 1280, height = 720, refreshRate = 60 }, new Resolution { width = 1920, height = 1080, refreshRate = 60 } }; } }
        [Obsolete("Use resolutions")]
        public static Resolution[] GetResolution { get { return resolutions; } }
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
        internal static void Reset() { fullScreen = true; sleepTimeout = 0; width = 1280; height = 720; }
    }

    public static class QualitySettings
    {
        /// <summary>
        /// Fixed level names in this stub, while Unity gives the names set up in the project's
        /// quality settings.
        /// </summary>
        public static string[] names { get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }
        static int level = 5;
        public static int GetQualityLevel() { return level; }
        /// <summary>
        /// The second argument is ignored in this stub, while in Unity it decides whether expensive
        /// changes such as anti-aliasing are applied at once.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
        internal static void Reset() { level = 5; }
    }

    /// <summary>A typed key store, written to the file the host names on Save.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        internal static void Use(string path)
        {
            values.Clear();
            file = path;
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] p = line.Split('\t');
                if (p.Length != 3) continue;
                string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
                values[key] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
            }
        }

        internal static IEnumerable<KeyValuePair<string, object>> All { get { return values.OrderBy(k => k.Key, StringComparer.Ordinal); } }

        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value ?? ""; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0); }
        public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void Save()
        {
            if (file == null) return;
            File.WriteAllLines(file, values.Select(k =>
                (k.Value is int ? "i" : k.Value is float ? "f" : "s") + "\t" + Uri.EscapeDataString(k.Key) + "\t" +
                Uri.EscapeDataString(Convert.ToString(k.Value, CultureInfo.InvariantCulture))));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }
        public TextAsset() { text = ""; }
        public TextAsset(string text) { this.text = text; }
    }

    public class Font : Object { }
    public class Texture : Object { }
    public class Material : Object
    {
        public Color color = Color.white;
    }

    public static class Resources
    {
        /// <summary>A TextAsset read from a file under Resources/; any other asset is a blank placeholder named after its path.</summary>
        public static Object Load(string path, Type type)
        {
            string file = Directory.Exists(Host.ResourcesFolder)
                ? Directory.GetFiles(Host.ResourcesFolder, "*", SearchOption.AllDirectories)
                    .FirstOrDefault(f => Path.ChangeExtension(Path.GetRelativePath(Host.ResourcesFolder, f), null).Replace('\\', '/') == path)
                : null;
            if (file != null && (type == typeof(Object) || type == typeof(TextAsset)))
                return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            // Components and GameObjects always load as null in this stub, while Unity returns a
            // prefab saved under Resources.
            if (type == typeof(TextAsset) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject)) return null;
            Object placeholder = (Object)Activator.CreateInstance(type, true);
            placeholder.name = Path.GetFileName(path);
            return placeholder;
        }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        /// <summary>
        /// What Load gives for each file in the folder under Resources/ and below it, by path; none without the folder.
        /// The array is an Object[] whatever the type, as the engine's is.
        /// </summary>
        public static Object[] LoadAll(string path, Type type)
        {
            string folder = Path.Combine(Host.ResourcesFolder, path);
            if (!Directory.Exists(folder)) return new Object[0];
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Load(Path.ChangeExtension(Path.GetRelativePath(Host.ResourcesFolder, f), null).Replace('\\', '/'), type))
                .Where(o => o != null).ToArray();
        }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
    }

    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
