// Stand-in for the game's modified NGUI UIWidgetContainer: the base of clickable widgets, holding
// the onClick/onPress/onDrag delegates that the OnClick/OnPress/OnDrag messages run.
using UnityEngine;

public class UIWidgetContainer : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void GuideDelegate();

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    protected virtual void OnClick()
    {
        if (onClick != null) onClick(gameObject);
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (onPress != null) onPress(gameObject, isPressed);
    }

    protected virtual void OnDrag(Vector2 delta)
    {
        if (onDrag != null) onDrag(gameObject, delta);
    }
}
