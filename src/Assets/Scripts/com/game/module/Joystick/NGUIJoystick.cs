using UnityEngine;

/// <summary>
/// The stick of the on-screen joystick. A press takes hold of it (IsPressed), each drag moves
/// the thumb by the drag's delta, kept within radius of the centre, and position is the thumb's
/// offset scaled to -1..1 on each axis. A release puts the thumb back and position back to zero.
/// </summary>
public class NGUIJoystick : MonoBehaviour
{
    /// <summary>
    /// A stick is held; cleared on release and when the main view stops listening.
    /// </summary>
    public static bool IsPressed;

    public float radius = 60f;
    public Vector2 position;

    private Vector2 offset;

    public void OnPress(bool pressed)
    {
        IsPressed = pressed;
        if (!pressed)
        {
            ResetStick();
        }
    }

    public void OnDrag(Vector2 delta)
    {
        if (!IsPressed)
        {
            return;
        }
        offset += delta;
        if (offset.magnitude > radius)
        {
            offset = offset.normalized * radius;
        }
        transform.localPosition = new Vector3(offset.x, offset.y, 0f);
        position = offset / radius;
    }

    public void ResetStick()
    {
        offset = Vector2.zero;
        position = Vector2.zero;
        transform.localPosition = Vector3.zero;
    }
}
