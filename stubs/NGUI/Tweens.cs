// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenAlpha, TweenScale) and EventDelegate.
// A tween runs with the frames while enabled: after delay its factor goes 0->1 over duration
// (1->0 when played in reverse) and is applied; a Once tween then disables itself and calls onFinished.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public bool ignoreTimeScale = true;
    public float delay = 0f;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mStarted;
    float mStartTime;
    float mDuration;
    float mAmountPerDelta = 1000f;
    float mFactor;


    /// <summary>Factor change per second, its sign the direction of play.</summary>
    float amountPerDelta
    {
        get
        {
            if (duration == 0f) return mAmountPerDelta < 0f ? -1000f : 1000f;
            if (mDuration != duration)
            {
                mDuration = duration;
                mAmountPerDelta = Math.Abs(1f / duration) * (mAmountPerDelta < 0f ? -1f : 1f);
            }
            return mAmountPerDelta;
        }
    }

    protected virtual void Start() { DoUpdate(); }

    protected virtual void Update() { DoUpdate(); }

    void DoUpdate()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float time = ignoreTimeScale ? Time.unscaledTime : Time.time;
        if (!mStarted)
        {
            delta = 0f;
            mStarted = true;
            mStartTime = time + delay;
        }
        if (time < mStartTime) return;

        mFactor += duration == 0f ? (mAmountPerDelta < 0f ? -1f : 1f) : amountPerDelta * delta;
        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
                mAmountPerDelta = -mAmountPerDelta;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= Mathf.Floor(mFactor);
                mAmountPerDelta = -mAmountPerDelta;
            }
        }

        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            if (onFinished != null)
            {
                // As NGUI: the callbacks run from a copy; those added meanwhile stay, the old ones are kept after them.
                List<EventDelegate> done = onFinished;
                onFinished = new List<EventDelegate>();
                EventDelegate.Execute(done);
                foreach (EventDelegate ed in done) EventDelegate.Add(onFinished, ed);
            }
        }
        else Sample(mFactor, false);
    }

    public void Sample(float factor, bool isFinished) { OnUpdate(Mathf.Clamp01(factor), isFinished); }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        mAmountPerDelta = Math.Abs(amountPerDelta);
        if (!forward) mAmountPerDelta = -mAmountPerDelta;
        if (!enabled)
        {
            enabled = true;
            mStarted = false;
        }
        DoUpdate();
    }

    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = amountPerDelta < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    /// <summary>Adds a callback for the end of the tween (one already there is not added twice).</summary>
    public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, new EventDelegate(del)); }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }
}

/// <summary>Fades the UIWidget or UIPanel on its object; with neither, it keeps the alpha itself.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    [SerializeField] float mAlpha = 1f;

    public float value
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null) return w.alpha;
            UIPanel p = GetComponent<UIPanel>();
            return p != null ? p.alpha : mAlpha;
        }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            UIPanel p = GetComponent<UIPanel>();
            if (w != null) w.alpha = value;
            else if (p != null) p.alpha = value;
            else mAlpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }
}

/// <summary>A callback: a method (no parameters) of a MonoBehaviour by name, or a plain delegate.</summary>
[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    Callback mRawCallback;

    public EventDelegate() { }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
    }

    public EventDelegate(Callback call)
    {
        mTarget = call.Target as MonoBehaviour;
        if (mTarget != null) mMethodName = call.Method.Name;
        else mRawCallback = call;
    }

    /// <summary>Calls the method; an exception is logged and does not stop the caller.</summary>
    public void Execute()
    {
        if (mRawCallback != null)
        {
            Engine.Invoke(mRawCallback.Target, mRawCallback.Method, null);
            return;
        }
        if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return;
        MethodInfo m = GameObject.FindMessageMethod(mTarget.GetType(), mMethodName, null);
        if (m == null || m.GetParameters().Length != 0)
        {
            Debug.LogError("EventDelegate: " + mTarget.GetType().Name + " has no method " + mMethodName + "()");
            return;
        }
        Engine.Invoke(mTarget, m, null);
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
            if (del != null) del.Execute();
    }

    /// <summary>Adds del to the list unless an equal callback is already in it.</summary>
    public static void Add(List<EventDelegate> list, EventDelegate del)
    {
        foreach (EventDelegate e in list)
            if (e != null && e.Same(del)) return;
        list.Add(del);
    }

    bool Same(EventDelegate other)
    {
        if (mRawCallback != null || other.mRawCallback != null) return mRawCallback == other.mRawCallback;
        return ReferenceEquals(mTarget, other.mTarget) && mMethodName == other.mMethodName;
    }
}
