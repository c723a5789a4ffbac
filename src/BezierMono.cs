using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves its GameObject (local position) along a Bezier curve: Run starts it at the curve's
/// start, every interval seconds it steps to where the curve is at that time, and after duration
/// seconds it stands on the end point and runs onFinished.
/// </summary>
public class BezierMono : MonoBehaviour
{
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private Bezier bezier;
    private float duration;
    private float interval;
    private float passTime;
    private float stepTime;
    private bool running;

    public void SetBezier(Bezier bezier, float duration, float interval)
    {
        this.bezier = bezier;
        this.duration = duration;
        this.interval = interval;
    }

    public void Run()
    {
        if (bezier == null)
        {
            return;
        }
        passTime = 0;
        stepTime = 0;
        running = true;
        transform.localPosition = bezier.GetPoint(0);
    }

    private void Update()
    {
        if (!running)
        {
            return;
        }
        passTime += Time.deltaTime;
        stepTime += Time.deltaTime;
        if (passTime >= duration)
        {
            running = false;
            transform.localPosition = bezier.GetPoint(1);
            EventDelegate.Execute(onFinished);
        }
        else if (stepTime >= interval)
        {
            stepTime = 0;
            transform.localPosition = bezier.GetPoint(passTime / duration);
        }
    }
}
