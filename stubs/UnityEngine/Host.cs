// The host's part of the stand-in engine: it steps the world, sets input for the next frame, clicks named objects and
// OnGUI buttons, and registers level builders. The game never calls it; the start (example/) and the tests do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using InControl;

namespace UnityEngine
{
    public static class Host
    {
        public static float FrameTime = 0.02f;
        public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
        /// <summary>Where WWW finds the pages of outside servers; null: every download fails.</summary>
        public static string WebFolder;
        public static readonly List<string> Errors = new List<string>();
        public static readonly List<string> OpenedUrls = new List<string>();
        public static readonly List<string> PlayedSounds = new List<string>();
        public static readonly List<string> PlayedMovies = new List<string>();
        public static bool QuitRequested;
        public static Action<string> Output = Console.WriteLine;
        static readonly List<InputControlType> releaseAfterStep = new List<InputControlType>();

        internal static void Print(string line) { Output?.Invoke(line); }

        /// <summary>Empties the world; PlayerPrefs are read from the file (kept in memory when null).</summary>
        public static void Reset(string prefsFile)
        {
            World.Reset(); Physics.Reset(); Time.Reset(); Input.Reset(); Screen.Reset(); QualitySettings.Reset(); Application.Reset(); Random.Reset(); GUILayout.Reset();
            PlayerPrefs.Use(prefsFile);
            Errors.Clear(); OpenedUrls.Clear(); PlayedSounds.Clear(); PlayedMovies.Clear(); releaseAfterStep.Clear();
            QuitRequested = false;
            WebFolder = null;
            AudioListener.volume = 1;
            UICamera.Reset(); Localization.Reset(); NGUITools.soundVolume = 1;
            InputManager.Reset(); OuyaSDK.Reset(); Moga_Input.Reset(); Steamworks.SteamUserStats.Reset();
        }

        public static void RegisterLevel(string name, Action builder) { World.levelBuilders[name] = builder; }
        /// <summary>The builder of every level that has none of its own.</summary>
        public static void RegisterOtherLevels(Action builder) { World.otherLevelsBuilder = builder; }

        /// <summary>Loads a level now, as the player does for the first scene.</summary>
        public static void LoadLevel(string name)
        {
            Application.LoadLevel(name);
            Step();
        }

        /// <summary>Creates objects as a scene holds them: they wake together when the builder returns.</summary>
        public static void Build(Action builder) { World.Build(builder); }

        public static void Step() { Step(1); }
        public static void Step(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                World.Step(FrameTime);
                foreach (InputControlType t in releaseAfterStep) InputManager.ActiveDevice.GetControl(t).Set(0);
                releaseAfterStep.Clear();
            }
        }

        public static void Advance(float seconds)
        {
            float end = Time.realtimeSinceStartup + seconds - FrameTime / 2;
            do Step(); while (Time.realtimeSinceStartup < end);
        }

        /// <summary>The key is down in the next frame and up in the one after.</summary>
        public static void PressKey(KeyCode key) { Input.taps.Add(key); }
        /// <summary>The key is held from the next frame until released.</summary>
        public static void HoldKey(KeyCode key, bool down) { if (down) Input.held.Add(key); else Input.held.Remove(key); }
        public static void SetAxis(string name, float value) { Input.axes[name] = value; }
        /// <summary>A finger's touch in the next frame, in screen pixels.</summary>
        public static void Touch(int fingerId, Vector2 position, TouchPhase phase)
        {
            Input.nextTouches.Add(new Touch { fingerId = fingerId, position = position, phase = phase });
        }

        /// <summary>Types into the selected UIInput, and into Input.inputString for the next frame.</summary>
        public static void TypeText(string text)
        {
            Input.nextText += text;
            UIInput input = UICamera.selectedObject == null ? null : UICamera.selectedObject.GetComponent<UIInput>();
            if (input != null) input.value = input.value + text;
        }

        public static void AttachController(string name) { InputManager.AttachDevice(new InputDevice(name)); }
        public static void SetControl(InputControlType type, float value) { InputManager.ActiveDevice.GetControl(type).Set(value); }
        /// <summary>The control is pressed during the next frame only.</summary>
        public static void PressControl(InputControlType type)
        {
            SetControl(type, 1);
            releaseAfterStep.Add(type);
        }

        /// <summary>A touch or mouse click on a named active object: it is selected, then clicked.</summary>
        public static bool Click(string name) { return Click(GameObject.Find(name)); }
        public static bool Click(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return false;
            UICamera.selectedObject = go;
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            return true;
        }

        /// <summary>A click on the OnGUI button of that text shown in the last frame: the button is clicked in the next frame.</summary>
        public static bool ClickButton(string text)
        {
            if (!GUILayout.shown.Contains(text)) return false;
            GUILayout.nextClick = text;
            return true;
        }

        public static IEnumerable<KeyValuePair<string, object>> Prefs { get { return PlayerPrefs.All; } }
    }
}
