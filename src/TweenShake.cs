using UnityEngine;

/// <summary>
/// Shakes a widget about the place it stands: over the tween's duration it swings back and
/// forth along amount, first towards type's side, each swing smaller, and ends where it started.
/// </summary>
public class TweenShake : UITweener
{
    public Vector3 amount = Vector3.one;
    public PunchOrShake.LocalType type = PunchOrShake.LocalType.Left;

    // Swings over one run of the tween.
    private const int Swings = 4;

    private bool shaking;
    private Vector3 origin;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (!shaking)
        {
            origin = transform.localPosition;
            shaking = true;
        }
        if (isFinished)
        {
            transform.localPosition = origin;
            shaking = false;
            return;
        }
        Vector3 side = type == PunchOrShake.LocalType.Left ? Vector3.left : Vector3.right;
        float swing = Mathf.Sin(factor * Mathf.PI * 2f * Swings) * (1f - factor);
        transform.localPosition = origin + Vector3.Scale(amount, side) * swing;
    }

    public static TweenShake Begin(GameObject go, float duration, Vector3 amount, PunchOrShake.LocalType type)
    {
        TweenShake comp = UITweener.Begin<TweenShake>(go, duration);
        comp.amount = amount;
        comp.type = type;
        return comp;
    }
}
