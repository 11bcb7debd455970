// Stand-in for 2D Toolkit's sprite base (tk2dBaseSprite) with the project's fade helpers
// SetAlpha / SetScale / SetLightness, which move a value toward a target at a fixed rate.
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;
    public int spriteId;
    public tk2dSpriteCollectionData Collection = tk2dSpriteCollectionData.Default;
    public bool useAnimationCurve;

    [NonSerialized] List<SpriteAction> actionList;
    List<SpriteAction> actions { get { return actionList ?? (actionList = new List<SpriteAction>()); } }

    public enum ActionKind { Alpha, Scale, Lightness }

    /// <summary>
    /// One running change: waits until its own elapsed scaled time reaches startTime, then moves
    /// the value toward target at |speed| per second and ends when the target is reached.
    /// </summary>
    public class SpriteAction
    {
        public float startTime;
        public readonly ActionKind kind;
        public readonly float target;
        public readonly float speed;
        public float elapsed;
        public bool finished;

        public SpriteAction(ActionKind kind, float target, float speed)
        {
            this.kind = kind;
            this.target = target;
            this.speed = speed;
        }
    }

    public int GetSpriteIdByName(string name)
    {
        return (Collection ?? tk2dSpriteCollectionData.Default).GetSpriteIdByName(name);
    }

    public SpriteAction SetAlpha(float target, float speed) { return AddAction(ActionKind.Alpha, target, speed); }
    public SpriteAction SetScale(float target, float speed) { return AddAction(ActionKind.Scale, target, speed); }
    public SpriteAction SetLightness(float target, float speed) { return AddAction(ActionKind.Lightness, target, speed); }

    SpriteAction AddAction(ActionKind kind, float target, float speed)
    {
        // A new change of the same value replaces an older one, so opposite fades never fight.
        actions.RemoveAll(a => a.kind == kind);
        SpriteAction action = new SpriteAction(kind, target, speed);
        actions.Add(action);
        return action;
    }

    protected virtual void Update()
    {
        float dt = Time.deltaTime;
        for (int i = 0; i < actions.Count; i++)
        {
            SpriteAction a = actions[i];
            float before = a.elapsed;
            a.elapsed += dt;
            if (a.elapsed < a.startTime)
                continue;
            float active = a.elapsed - Math.Max(before, a.startTime);
            float step = Math.Abs(a.speed) * active;
            a.finished = Apply(a, step);
        }
        actions.RemoveAll(a => a.finished);
    }

    bool Apply(SpriteAction a, float step)
    {
        switch (a.kind)
        {
            case ActionKind.Alpha:
                color.a = Toward(color.a, a.target, step);
                return color.a == a.target;
            case ActionKind.Scale:
                scale.x = Toward(scale.x, a.target, step);
                scale.y = Toward(scale.y, a.target, step);
                return scale.x == a.target && scale.y == a.target;
            default:
                color.r = Toward(color.r, a.target, step);
                color.g = Toward(color.g, a.target, step);
                color.b = Toward(color.b, a.target, step);
                return color.r == a.target && color.g == a.target && color.b == a.target;
        }
    }

    static float Toward(float value, float target, float step)
    {
        if (Math.Abs(target - value) <= step)
            return target;
        return value + Math.Sign(target - value) * step;
    }
}
