// Stand-in for the game's NGUI addition UIVerticalLayout: a container that stacks its active children
// downward in child order, each as tall as the widgets under it, then runs onReposition (which a
// nested layout points at its parent's Reposition, so the parent re-stacks too).
using UnityEngine;

public class UIVerticalLayout : MonoBehaviour
{
    public delegate void OnReposition();

    public OnReposition onReposition;

    public void Reposition()
    {
        Transform t = transform;
        float y = 0f;
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform c = t.GetChild(i);
            if (!c.gameObject.activeSelf) continue;
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(c, c);
            Vector3 pos = c.localPosition;
            pos.y = y - b.max.y;
            c.localPosition = pos;
            y -= b.size.y;
        }
        if (onReposition != null) onReposition();
    }
}
