// Stand-in for the NGUI user-interface plug-in: selection and click messages, widgets, sliders, popups, toggles,
// inputs and localization (nothing is drawn).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    static GameObject selected;

    /// <summary>Setting it sends OnSelect(false) to the old object and OnSelect(true) to the new one.</summary>
    public static GameObject selectedObject
    {
        get { return selected; }
        set
        {
            if (selected == value) return;
            GameObject old = selected;
            selected = value;
            if (old != null) old.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
            if (value != null && selected == value) value.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
        }
    }

    internal static void Reset() { selected = null; }
}

public class EventDelegate
{
    public delegate void Callback();
    readonly Callback callback;
    public EventDelegate(Callback callback) { this.callback = callback; }

    public static void Add(List<EventDelegate> list, Callback callback)
    {
        if (!list.Any(d => d.callback == callback)) list.Add(new EventDelegate(callback));
    }
    public static void Remove(List<EventDelegate> list, Callback callback) { list.RemoveAll(d => d.callback == callback); }
    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToList()) d.callback();
    }
}

public static class NGUITools
{
    public static float soundVolume = 1;
    public static AudioSource PlaySound(AudioClip clip, float volume, float pitch)
    {
        if (clip == null || volume * soundVolume <= 0.01f) return null;
        Host.PlayedSounds.Add(clip.name);
        // Nothing is played. The clip name goes into Host.PlayedSounds and null is returned,
        // whereas NGUI plays the clip on an AudioSource and returns that source. As in NGUI, a
        // clip whose scaled volume is 0.01 or below is dropped.
        return null;
    }
}

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    /// <summary>
    /// The body is empty, so nothing is rebuilt or redrawn; in NGUI this flags the widget so that
    /// its geometry is updated.
    /// </summary>
    public void MarkAsChanged() { }
}

public class UILabel : UIWidget
{
    public string text = "";
    public int fontSize = 20;
    public Font trueTypeFont;
    public int maxLineCount;
    public void Update() { }
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1;
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
    public string normalSprite;
    /// <summary>The hover look; nothing is drawn.</summary>
    void OnHover(bool isOver) { }
}

/// <summary>Sends functionName to target when clicked, unless the button is disabled.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;
    void OnClick()
    {
        UIButton button = GetComponent<UIButton>();
        // A null target throws here, whereas NGUI's UIButtonMessage sends the message to its own
        // game object when no target is set.
        if (button == null || button.isEnabled) target.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
    }
}

public class UIImageButton : MonoBehaviour
{
    public bool isEnabled = true;
    void OnHover(bool isOver) { }
}

public class UISpriteAnimation : MonoBehaviour
{
    public string namePrefix = "";
    /// <summary>Restarts the animation from its first frame; nothing is drawn.</summary>
    public void Reset() { }
}

public class UIPlaySound : MonoBehaviour
{
    public AudioClip audioClip;
    public float volume = 1;
    void OnClick() { if (enabled) NGUITools.PlaySound(audioClip, volume, 1); }
}

public class UISlider : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public int numberOfSteps;
    float current;

    /// <summary>Clamped to 0..1 and snapped to the steps; a change fires onChange.</summary>
    public float value
    {
        get { return current; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (numberOfSteps > 1) v = (float)System.Math.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
            if (v == current) return;
            current = v;
            EventDelegate.Execute(onChange);
        }
    }
}

public class UIToggle : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    bool current;
    public bool value
    {
        get { return current; }
        set { if (current == value) return; current = value; EventDelegate.Execute(onChange); }
    }
}

public class UIPopupList : MonoBehaviour
{
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public bool isOpen { get; private set; }
    string current;
    public string value
    {
        get { return current; }
        set { if (current == value) return; current = value; EventDelegate.Execute(onChange); }
    }
    void OnClick() { isOpen = !isOpen; }
    void OnSelect(bool selected) { if (!selected) isOpen = false; }
}

public class UIInput : MonoBehaviour
{
    public string value = "";
}

/// <summary>
/// Reads "KEY = value" lines from Resources/Localization/&lt;language&gt;.txt; an unknown key comes back as itself.
/// It starts in the language saved under the PlayerPrefs key "Language".
/// </summary>
public class Localization
{
    static Localization current;
    public static Localization instance { get { return current ?? (current = new Localization()); } }
    internal static void Reset() { current = null; }

    Dictionary<string, string> texts = new Dictionary<string, string>();
    string language;
    public string startingLanguage;

    public string currentLanguage
    {
        get { return language ?? (currentLanguage = PlayerPrefs.GetString("Language", startingLanguage ?? "English")); }
        set
        {
            language = value;
            TextAsset asset = Resources.Load("Localization/" + value) as TextAsset;
            if (asset == null) Debug.LogWarning("Localization: no text for " + value);
            texts = asset == null ? new Dictionary<string, string>() : new ByteReader(asset).ReadDictionary();
            foreach (UILocalize l in Object.FindObjectsOfType<UILocalize>()) l.Localize();
        }
    }

    public string Get(string key)
    {
        if (language == null) currentLanguage = currentLanguage;
        return key != null && texts.TryGetValue(key, out string v) ? v : key;
    }
}

public class UILocalize : MonoBehaviour
{
    public string key;
    void OnEnable() { Localize(); }
    public void Localize()
    {
        UILabel label = GetComponent<UILabel>();
        if (label == null) return;
        if (string.IsNullOrEmpty(key)) key = label.text;
        label.text = Localization.instance.Get(key);
    }
}

/// <summary>Reads a text asset's "KEY = value" lines; "\n" in a value is a line break.</summary>
public class ByteReader
{
    readonly string text;
    public ByteReader(TextAsset asset) { text = asset.text; }

    public Dictionary<string, string> ReadDictionary()
    {
        var dictionary = new Dictionary<string, string>();
        foreach (string line in text.Split('\n'))
        {
            int eq = line.IndexOf('=');
            if (eq > 0) dictionary[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
        }
        return dictionary;
    }
}
