// Stand-in for 2D Toolkit's animated sprite (tk2dAnimatedSprite) and its clip / frame types:
// Play(clip) ends after a short fixed time, firing the event and completion delegates.
using System;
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

    // Clip ids are handed out per name the same way as sprite ids.
    static readonly tk2dSpriteCollectionData clipIds = new tk2dSpriteCollectionData();

    [NonSerialized] tk2dSpriteAnimationClip currentClip;
    [NonSerialized] int currentClipId = -1;
    [NonSerialized] float clipTime;
    [NonSerialized] bool playing;

    public tk2dSpriteAnimationClip CurrentClip { get { return currentClip; } }

    public void Play(string clipName)
    {
        currentClip = new tk2dSpriteAnimationClip { name = clipName };
        currentClipId = clipIds.GetSpriteIdByName(clipName);
        clipTime = 0;
        playing = true;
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
