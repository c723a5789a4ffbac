// Stand-in for vp_Timer (the UFPS timer utility, in the game's modified form: In returns an id,
// CancelById/Contains, CancelAll by method name). Timers fire from the player loop: the timer
// object lives on a hidden GameObject and fires every due timer in its Update, by Time.time.
using System;
using System.Collections.Generic;
using UnityEngine;

public class vp_Timer : MonoBehaviour
{
    public delegate void Callback();

    /// <summary>
    /// Lets the caller cancel the timer it was passed to. Passing a handle that still runs a timer
    /// to In cancels that timer first, so one handle holds at most one timer.
    /// </summary>
    public class Handle
    {
        internal Event evt;

        public void Cancel()
        {
            if (evt != null)
            {
                evt.cancelled = true;
                evt = null;
            }
        }
    }

    internal class Event
    {
        public int id;
        public Callback callback;
        public float dueTime;
        public float interval;
        public int iterations;
        public bool cancelled;
    }

    private static vp_Timer driver;
    private static readonly List<Event> events = new List<Event>();
    private static int lastId;

    public static int In(float delay, Callback callback, Handle timerHandle = null)
    {
        return In(delay, callback, 1, delay, timerHandle);
    }

    public static int In(float delay, Callback callback, int iterations, Handle timerHandle = null)
    {
        return In(delay, callback, iterations, delay, timerHandle);
    }

    /// <summary>
    /// Calls callback after delay seconds, then again every interval seconds until it has been
    /// called iterations times. Returns the timer's id (never 0).
    /// </summary>
    public static int In(float delay, Callback callback, int iterations, float interval, Handle timerHandle = null)
    {
        EnsureDriver();
        Event evt = new Event();
        evt.id = ++lastId;
        evt.callback = callback;
        evt.dueTime = Time.time + Math.Max(0f, delay);
        evt.interval = Math.Max(0f, interval);
        evt.iterations = Math.Max(1, iterations);
        events.Add(evt);
        if (timerHandle != null)
        {
            timerHandle.Cancel();
            timerHandle.evt = evt;
        }
        return evt.id;
    }

    /// <summary>
    /// Cancels every timer whose callback is a method of this name.
    /// </summary>
    public static void CancelAll(string methodName)
    {
        foreach (Event evt in events)
        {
            if (evt.callback != null && evt.callback.Method.Name == methodName)
            {
                evt.cancelled = true;
            }
        }
    }

    public static void CancelById(int id)
    {
        foreach (Event evt in events)
        {
            if (evt.id == id)
            {
                evt.cancelled = true;
            }
        }
    }

    public static bool Contains(string methodName)
    {
        foreach (Event evt in events)
        {
            if (!evt.cancelled && evt.callback != null && evt.callback.Method.Name == methodName)
            {
                return true;
            }
        }
        return false;
    }

    public static bool Contains(int id)
    {
        foreach (Event evt in events)
        {
            if (!evt.cancelled && evt.id == id)
            {
                return true;
            }
        }
        return false;
    }

    private static void EnsureDriver()
    {
        if (driver != null) return;
        // A destroyed driver means the scene was torn down: its timers go with it.
        events.Clear();
        GameObject go = new GameObject("vp_Timer");
        go.hideFlags = HideFlags.HideAndDontSave;
        DontDestroyOnLoad(go);
        driver = go.AddComponent<vp_Timer>();
    }

    private void Update()
    {
        if (driver != this) return;
        float now = Time.time;
        // Timers added by a callback wait for the next frame.
        List<Event> due = new List<Event>();
        foreach (Event evt in events)
        {
            if (!evt.cancelled && evt.dueTime <= now)
            {
                due.Add(evt);
            }
        }
        foreach (Event evt in due)
        {
            if (evt.cancelled) continue;
            evt.iterations--;
            if (evt.iterations <= 0)
            {
                evt.cancelled = true;
            }
            else
            {
                evt.dueTime += evt.interval;
                if (evt.dueTime < now) evt.dueTime = now;
            }
            try
            {
                if (evt.callback != null) evt.callback();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }
        events.RemoveAll(e => e.cancelled);
    }

    private void OnDestroy()
    {
        if (driver == this)
        {
            events.Clear();
        }
    }
}
