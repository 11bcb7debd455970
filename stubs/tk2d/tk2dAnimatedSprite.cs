// Stand-in for 2D Toolkit's animated sprite (tk2dAnimatedSprite) and its clip / frame types:
// Play(clip) ends after a short fixed time, firing the event and completion delegates.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimationClip
{
    public string name;
    public tk2dSpriteAnimationFrame[] frames = { new tk2dSpriteAnimationFrame() };
}

public class tk2dSpriteAnimationFrame
{
    public string eventInfo = string.Empty;
}

public class tk2dAnimatedSprite : tk2dSprite
{
    public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);
    public delegate void AnimationEventDelegate(tk2dAnimatedSprite sprite, tk2dSpriteAnimationClip clip, tk2dSpriteAnimationFrame frame, int frameNum);

    /// <summary>Scaled seconds a clip plays before it ends.</summary>
    public const float ClipLength = 0.1f;

    [NonSerialized] public AnimationCompleteDelegate animationCompleteDelegate;
    [NonSerialized] public AnimationEventDelegate animationEventDelegate;

    static readonly Dictionary<string, int> clipIds = new Dictionary<string, int>();

    [NonSerialized] tk2dSpriteAnimationClip currentClip;
    [NonSerialized] int currentClipId = -1;
    [NonSerialized] float clipTime;
    [NonSerialized] bool playing;

    public tk2dSpriteAnimationClip CurrentClip { get { return currentClip; } }

    public static int GetClipIdByName(string name)
    {
        string key = name ?? string.Empty;
        lock (clipIds)
        {
            int id;
            if (!clipIds.TryGetValue(key, out id))
            {
                id = clipIds.Count;
                clipIds.Add(key, id);
            }
            return id;
        }
    }

    public void Play(string clipName)
    {
        currentClip = new tk2dSpriteAnimationClip { name = clipName };
        currentClipId = GetClipIdByName(clipName);
        clipTime = 0;
        playing = true;
    }

    public void Stop()
    {
        playing = false;
    }

    protected override void Update()
    {
        base.Update();
        if (!playing)
            return;
        clipTime += Time.deltaTime;
        if (clipTime < ClipLength)
            return;
        playing = false;
        tk2dSpriteAnimationClip clip = currentClip;
        int clipId = currentClipId;
        if (animationEventDelegate != null)
            animationEventDelegate(this, clip, clip.frames[0], 0);
        if (animationCompleteDelegate != null)
            animationCompleteDelegate(this, clipId);
    }
}
