// Stand-in for the game's modified NGUI tweens (UITweener, TweenPosition, TweenScale, TweenAlpha,
// TweenRotation): while enabled, each Update moves the factor by Time.deltaTime / duration (after
// the delay), eases it, and applies from -> to; a finished Once tween disables itself and runs
// onFinished, then OnEnd.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
        BounceIn,
        BounceOut,
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float duration = 1f;
    public float delay;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    // Also run when the tween finishes, after onFinished.
    public List<EventDelegate> OnEnd = new List<EventDelegate>();

    // Runtime state, not taken over by a copy.
    [System.NonSerialized] float mFactor;
    [System.NonSerialized] float mDirection = 1f;
    [System.NonSerialized] bool mStarted;
    [System.NonSerialized] float mDelayLeft;

    float amountPerDelta
    {
        get { return (duration > 0f ? 1f / duration : 1000f) * mDirection; }
    }

    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= delta;
            if (mDelayLeft > 0f) return;
            delta = -mDelayLeft;
        }

        mFactor += amountPerDelta * delta;
        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
            else if (mFactor < 0f) mFactor += Mathf.Ceil(-mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
                mDirection = -1f;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= Mathf.Floor(mFactor);
                mDirection = 1f;
            }
        }

        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            // onFinished and OnEnd run without setting a current tweener, which NGUI's UITweener
            // sets for its handlers while they run.
            EventDelegate.Execute(onFinished);
            EventDelegate.Execute(OnEnd);
        }
        else Sample(mFactor, false);
    }

    // Applies the eased factor (0 = from, 1 = to).
    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        switch (method)
        {
            case Method.EaseIn:
                val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
                break;
            case Method.EaseOut:
                val = Mathf.Sin(0.5f * Mathf.PI * val);
                break;
            case Method.EaseInOut:
                val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI);
                break;
            case Method.BounceIn:
                val = Bounce(val);
                break;
            case Method.BounceOut:
                val = 1f - Bounce(1f - val);
                break;
        }
        // No animationCurve is applied to the eased value here, whereas NGUI's Sample passes it
        // through the tween's curve before the value is applied.
        OnUpdate(val, isFinished);
    }

    static float Bounce(float val)
    {
        if (val < 0.363636f) return 7.5625f * val * val;
        if (val < 0.727272f) { val -= 0.545454f; return 7.5625f * val * val + 0.75f; }
        if (val < 0.909090f) { val -= 0.818181f; return 7.5625f * val * val + 0.9375f; }
        val -= 0.954545f;
        return 7.5625f * val * val + 0.984375f;
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    // Plays on from where the tween is, toward 'to' (forward) or 'from'.
    void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        // Unlike NGUI, whose Play also runs one Update at once, nothing is applied here until the
        // next frame's Update.
        enabled = true;
    }

    // Back to the start of the current direction, delay included.
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    // Plays again from the start: from -> to (forward) or to -> from.
    public void Replay(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        ResetToBeginning();
        enabled = true;
    }

    // Starts again from 'from' toward 'to'; the first Update applies it.
    public void Begin()
    {
        mDirection = 1f;
        mStarted = false;
        mFactor = 0f;
        enabled = true;
    }

    public void AddOnFinished(EventDelegate del)
    {
        EventDelegate.Add(onFinished, del);
    }

    // Replaces every onFinished callback with del.
    public void SetOnFinished(EventDelegate del)
    {
        onFinished.Clear();
        EventDelegate.Add(onFinished, del);
    }

    public void AddOnFinished(EventDelegate del, bool oneShot)
    {
        EventDelegate.Add(onFinished, del, oneShot);
    }

    public void RemoveOnFinished(EventDelegate del)
    {
        EventDelegate.Remove(onFinished, del);
    }

    // The tween T on go (added when missing), restarted from the beginning over duration.
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.mDirection = 1f;
        comp.duration = duration;
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    Vector3 value
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
        comp.from = comp.value;
        comp.to = pos;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos, float delay, Method method)
    {
        TweenPosition comp = Begin(go, duration, pos);
        comp.delay = delay;
        comp.method = method;
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    Vector3 value
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
        comp.from = comp.value;
        comp.to = scale;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

public class TweenRotation : UITweener
{
    // Euler angles.
    public Vector3 from;
    public Vector3 to;

    Quaternion value
    {
        get { return transform.localRotation; }
        set { transform.localRotation = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Quaternion.Euler(from * (1f - factor) + to * factor);
    }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation comp = UITweener.Begin<TweenRotation>(go, duration);
        comp.from = comp.value.eulerAngles;
        comp.to = rot.eulerAngles;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect mRect;
    float mAlpha = 1f;

    // The UIRect (widget or panel) on this object whose alpha is tweened; null when there is none.
    public UIRect cachedRect
    {
        get
        {
            if (mRect == null)
            {
                UIRect[] rects = GetComponents<UIRect>();
                if (rects.Length > 0) mRect = rects[0];
            }
            return mRect;
        }
    }

    float value
    {
        get { return cachedRect != null ? cachedRect.alpha : mAlpha; }
        set
        {
            // Without a UIRect the alpha is only kept in mAlpha; NGUI's TweenAlpha would fall back
            // to a renderer's material or a child's UIRect.
            if (cachedRect != null) cachedRect.alpha = value;
            else mAlpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay = 0f)
    {
        TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        comp.delay = delay;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
