// Stand-in for the 2D Toolkit plug-in: sprites, sprite animators and their clips, text meshes and their fonts (nothing is drawn).
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dFontData : MonoBehaviour
{
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = "";
    public Vector3 scale = Vector3.one;
    public tk2dFontData font;
    /// <summary>Rebuilds the mesh from the text; nothing is drawn.</summary>
    public void Commit() { }
}

/// <summary>A sprite of the collection; the stand-in knows only its name.</summary>
public class tk2dSpriteDefinition
{
    public string name = "";
}

/// <summary>
/// What all tk2d sprites share. Sprites are known by name: a name gets the next free id the first
/// time it is seen, and ids are shared by all sprites, standing in for the sprite collection.
/// </summary>
public class tk2dBaseSprite : MonoBehaviour
{
    static readonly List<tk2dSpriteDefinition> collection = new List<tk2dSpriteDefinition>();

    /// <summary>Name of the sprite shown, "" for none; scene data sets the first one.</summary>
    public string spriteName = "";
    public Color color { get; set; } = Color.white;
    public Vector3 scale { get; set; } = Vector3.one;
    public bool FlipX { get; set; }

    /// <summary>Id of the sprite shown, -1 for none.</summary>
    public int spriteId
    {
        get { return string.IsNullOrEmpty(spriteName) ? -1 : GetSpriteIdByName(spriteName); }
        set { SetSprite(value); }
    }

    public int GetSpriteIdByName(string name)
    {
        int id = collection.FindIndex(d => d.name == name);
        if (id >= 0) return id;
        collection.Add(new tk2dSpriteDefinition { name = name });
        return collection.Count - 1;
    }

    public void SetSprite(string name) { spriteName = name ?? ""; }
    public void SetSprite(int id)
    {
        if (id >= 0 && id < collection.Count) spriteName = collection[id].name;
        else Debug.LogWarning("tk2d: no sprite with id " + id + " for " + this.name);
    }

    /// <summary>The sprite shown, or null when there is none.</summary>
    public tk2dSpriteDefinition GetCurrentSpriteDef() { return spriteId < 0 ? null : collection[spriteId]; }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dClippedSprite : tk2dBaseSprite
{
    /// <summary>The part of the sprite shown, in sprite units (0..1).</summary>
    public Rect ClipRect = new Rect(0, 0, 1, 1);
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
    public Vector2 dimensions;
    public float borderLeft, borderRight, borderTop, borderBottom;
    /// <summary>Rebuilds the mesh in Unity; nothing is drawn here, so there is nothing to do.</summary>
    public void Build() { }
}

/// <summary>The older animated sprite; the game only jumps to frames of its clip.</summary>
public class tk2dAnimatedSprite : tk2dSprite
{
    public tk2dSpriteAnimationClip Clip;

    /// <summary>Shows the sprite of the given frame of Clip.</summary>
    public void SetFrame(int frame)
    {
        if (Clip == null || frame < 0 || frame >= Clip.frames.Length)
        {
            Debug.LogWarning("tk2d: no frame " + frame + " on " + name);
            return;
        }
        if (!string.IsNullOrEmpty(Clip.frames[frame].spriteName)) SetSprite(Clip.frames[frame].spriteName);
    }
}

public class tk2dSpriteAnimationFrame
{
    /// <summary>Sprite shown on this frame; "" leaves the sprite as it is.</summary>
    public string spriteName = "";
    /// <summary>Whether reaching this frame fires AnimationEventTriggered.</summary>
    public bool triggerEvent;
    public string eventInfo = "";
}

public class tk2dSpriteAnimationClip
{
    public enum WrapMode { Loop, Once }

    public string name = "";
    public float fps = 30;
    public WrapMode wrapMode = WrapMode.Loop;
    public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];

    public tk2dSpriteAnimationFrame GetFrame(int frame) { return frames[frame]; }
}

/// <summary>A library of clips.</summary>
public class tk2dSpriteAnimation
{
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
}

/// <summary>
/// Plays clips of its Library on the sprite of its game object, advancing in Update by
/// Time.deltaTime at the clip's fps. A clip that loops plays until stopped; one that plays once
/// stops on its last frame and then fires AnimationCompleted.
/// </summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimation Library;
    /// <summary>Name of the clip that is current before anything is played.</summary>
    public string DefaultClip = "";
    /// <summary>Whether Start plays the default clip.</summary>
    public bool playAutomatically;

    /// <summary>Called when a clip that plays once has ended; the animator has stopped by then.</summary>
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
    /// <summary>Called with the frame number when a frame flagged with triggerEvent is reached.</summary>
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

    float fps;      // frames per second of the current play
    float time;     // seconds since frame 0 of the clip
    int reached;    // last frame reached (its event fired); -1 before the first
    int plays;      // counts Play calls, so a handler that plays again ends the current advance
    bool paused;

    public tk2dSpriteAnimationClip CurrentClip { get; private set; }
    /// <summary>True from Play until Stop or the end of a clip that plays once; also while paused.</summary>
    public bool Playing { get; private set; }
    public tk2dBaseSprite Sprite { get { return GetComponent<tk2dBaseSprite>(); } }

    void Awake()
    {
        if (CurrentClip != null || string.IsNullOrEmpty(DefaultClip)) return;
        CurrentClip = ClipNamed(DefaultClip);
        if (CurrentClip != null) SetFrame(0);
    }

    void Start()
    {
        if (playAutomatically && !Playing && CurrentClip != null) Play(CurrentClip);
    }

    /// <summary>Plays the named clip; a name the library lacks is logged and nothing changes.</summary>
    public void Play(string name)
    {
        tk2dSpriteAnimationClip clip = ClipNamed(name);
        if (clip != null) Play(clip);
    }

    /// <summary>Starts the clip from frame 0, unless it is the clip already playing.</summary>
    public void Play(tk2dSpriteAnimationClip clip)
    {
        if (clip != CurrentClip || !Playing) Play(clip, 0, 0);
    }

    /// <summary>Starts the clip clipStartTime seconds in, at overrideFps when that is above 0.</summary>
    public void Play(tk2dSpriteAnimationClip clip, float clipStartTime, float overrideFps)
    {
        if (clip == null)
        {
            Debug.LogWarning("tk2d: no clip to play on " + name);
            return;
        }
        plays++;
        CurrentClip = clip;
        Playing = true;
        fps = overrideFps > 0 ? overrideFps : clip.fps;
        time = clipStartTime;
        int start = fps > 0 ? Math.Max(0, (int)(time * fps)) : 0;
        reached = start - 1;    // the start frame's event fires on the next Update
        if (clip.frames.Length > 0) Show(Index(start));
    }

    /// <summary>Stops where it is; CurrentClip stays.</summary>
    public void Stop() { Playing = false; }
    /// <summary>Holds the current frame until Resume; playing another clip does not resume.</summary>
    public void Pause() { paused = true; }
    public void Resume() { paused = false; }

    /// <summary>Jumps to a frame of the current clip (wrapped into range) without firing its event.</summary>
    public void SetFrame(int frame)
    {
        int count = CurrentClip == null ? 0 : CurrentClip.frames.Length;
        if (count == 0) return;
        reached = (frame % count + count) % count;
        time = fps > 0 ? reached / fps : 0;
        Show(reached);
    }

    void Update()
    {
        if (!Playing || paused || fps <= 0) return;
        tk2dSpriteAnimationClip clip = CurrentClip;
        int count = clip.frames.Length;
        bool once = clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once;
        int play = plays;
        time += Time.deltaTime;
        int target = (int)(time * fps + 0.001f);    // tolerates rounding in the summed deltas
        while (reached < target && reached < (once ? count - 1 : int.MaxValue) && count > 0)
        {
            reached++;
            int index = Index(reached);
            Show(index);
            if (clip.frames[index].triggerEvent && AnimationEventTriggered != null)
            {
                AnimationEventTriggered(this, clip, index);
                if (plays != play || !Playing) return;
            }
        }
        if (once && target >= count)
        {
            Playing = false;
            if (AnimationCompleted != null) AnimationCompleted(this, clip);
        }
        else if (!once && count > 0 && reached >= count)
        {
            int laps = reached / count;    // keep the numbers small on long loops
            reached -= laps * count;
            time -= laps * count / fps;
        }
    }

    int Index(int frame)
    {
        int count = CurrentClip.frames.Length;
        return CurrentClip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once ? Mathf.Clamp(frame, 0, count - 1) : frame % count;
    }

    void Show(int index)
    {
        tk2dBaseSprite sprite = Sprite;
        string spriteName = CurrentClip.frames[index].spriteName;
        if (sprite != null && !string.IsNullOrEmpty(spriteName)) sprite.SetSprite(spriteName);
    }

    tk2dSpriteAnimationClip ClipNamed(string clipName)
    {
        tk2dSpriteAnimationClip clip = Library == null ? null : Array.Find(Library.clips, c => c != null && c.name == clipName);
        if (clip == null) Debug.LogWarning("tk2d: no clip named \"" + clipName + "\" for " + name);
        return clip;
    }
}
