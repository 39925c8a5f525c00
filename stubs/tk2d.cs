// Stand-in for 2D Toolkit's sprites and sprite animation. A sprite holds the names of its
// collection's sprites (blank placeholder art) and which one it shows; the animator steps through a
// clip's frames at the clip's fps, shows each frame's sprite and raises AnimationEventTriggered on
// frames that carry an event.
using System;
using UnityEngine;

public class tk2dSpriteDefinition
{
    public string name;
}

public class tk2dSprite : MonoBehaviour
{
    /// <summary>The sprite names of the collection, by id.</summary>
    public string[] spriteNames = new string[0];
    [SerializeField] int currentId;
    public Vector3 scale = new Vector3(1, 1, 1);
    public Color color = Color.white;

    public int spriteId { get { return currentId; } set { currentId = value; } }

    public int GetSpriteIdByName(string name) { return Array.IndexOf(spriteNames, name); }

    public void SetSprite(string name) { spriteId = GetSpriteIdByName(name); }

    public tk2dSpriteDefinition CurrentSprite
    {
        get { return new tk2dSpriteDefinition { name = currentId >= 0 && currentId < spriteNames.Length ? spriteNames[currentId] : "" }; }
    }
}

public class tk2dSpriteAnimationFrame
{
    public int spriteId;
    public bool triggerEvent;
    public string eventInfo = "";
}

public class tk2dSpriteAnimationClip
{
    public enum WrapMode { Loop, Once }

    public string name;
    public float fps = 30;
    public WrapMode wrapMode = WrapMode.Once;
    public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];

    public tk2dSpriteAnimationFrame GetFrame(int frame) { return frames[frame]; }
}

/// <summary>A library of clips, shared by the animators that use it.</summary>
public class tk2dSpriteAnimation : UnityEngine.Object
{
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

    public tk2dSpriteAnimationClip GetClipByName(string name) { return Array.Find(clips, c => c.name == name); }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public tk2dSpriteAnimation Library;
    public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;
    tk2dSpriteAnimationClip current;
    float clipTime;
    int frame = -1;
    bool playing;

    public tk2dSprite Sprite { get { return GetComponent<tk2dSprite>(); } }

    tk2dSpriteAnimationClip DefaultClip
    {
        get { return Library != null && Library.clips.Length > 0 ? Library.clips[0] : null; }
    }

    public void Play(string name) { Play(Library == null ? null : Library.GetClipByName(name), 0); }

    public void PlayFrom(float clipStartTime) { Play(current ?? DefaultClip, clipStartTime); }

    public void StopAndResetFrame()
    {
        playing = false;
        clipTime = 0;
        frame = -1;
        if (current != null && current.frames.Length > 0) Show(0, false);
    }

    void Play(tk2dSpriteAnimationClip clip, float from)
    {
        if (clip == null || clip.frames.Length == 0) return;
        current = clip;
        playing = true;
        clipTime = from;
        frame = -1;
        Reach(Math.Max(0, Math.Min((int)(from * clip.fps), clip.frames.Length - 1)));
    }

    void Update()
    {
        if (!playing) return;
        clipTime += Time.deltaTime;
        int target = (int)(clipTime * current.fps);
        if (current.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && target >= current.frames.Length)
        {
            Reach(current.frames.Length - 1);
            playing = false;
            return;
        }
        Reach(target);
    }

    // Shows every frame up to the target in turn, raising the events of those that carry one.
    void Reach(int target)
    {
        while (playing && frame < target)
        {
            frame++;
            Show(frame % current.frames.Length, true);
        }
    }

    void Show(int index, bool raise)
    {
        tk2dSpriteAnimationFrame f = current.frames[index];
        if (Sprite != null) Sprite.spriteId = f.spriteId;
        if (raise && f.triggerEvent && AnimationEventTriggered != null) AnimationEventTriggered(this, current, index);
    }
}
