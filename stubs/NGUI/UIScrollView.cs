// Stand-in for the game's modified NGUI UIScrollView, UIDragScrollView, SpringPanel and
// UICenterOnChild. Scrolling moves the panel's object and shifts the panel's clipOffset the other
// way; a drag reaches the scroll view through UIDragScrollView (UICamera.Drag / DragEnd).
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
    }

    public delegate void OnDragNotification();
    public delegate void OnDragProcess(Vector3 delta);

    public Movement movement = Movement.Horizontal;
    public bool disableDragIfFits;
    public UIProgressBar verticalScrollBar;
    // Runs after each drag step with the distance moved.
    public OnDragProcess onDragProcess;
    public OnDragNotification onDragFinished;

    // Runtime state, not taken over by a copy.
    [System.NonSerialized] UIPanel mPanel;
    [System.NonSerialized] Vector3 mStartPos;
    [System.NonSerialized] bool mStarted;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }

    void Awake()
    {
        MarkStart();
    }

    // The position the view is in before any scrolling, which ResetPosition goes back to.
    void MarkStart()
    {
        if (mStarted) return;
        mStarted = true;
        mStartPos = transform.localPosition;
    }

    // The space taken by the widgets under the view, in the view's own space.
    public Bounds bounds
    {
        get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); }
    }

    // Moves the view and keeps the clipped area in place.
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel p = panel;
        if (p == null) return;
        p.clipOffset = new Vector2(p.clipOffset.x - relative.x, p.clipOffset.y - relative.y);
        if (verticalScrollBar != null) verticalScrollBar.value = VerticalProgress(p);
    }

    // How far the visible area has gone down the content: 0 at the top, 1 at the bottom.
    float VerticalProgress(UIPanel p)
    {
        Bounds b = bounds;
        Vector4 cr = p.finalClipRegion;
        float scrollable = b.size.y - cr.w;
        if (scrollable <= 0f) return 0f;
        return Mathf.Clamp01((b.max.y - (cr.y + cr.w * 0.5f)) / scrollable);
    }

    public void DisableSpring()
    {
        SpringPanel sp = NGUITools.GetExisting<SpringPanel>(gameObject);
        if (sp != null) sp.enabled = false;
    }

    // Back to the unscrolled position.
    public void ResetPosition()
    {
        MarkStart();
        DisableSpring();
        MoveRelative(mStartPos - transform.localPosition);
    }

    // One drag step: moves along the allowed axes and reports the move.
    internal void Drag(Vector2 delta)
    {
        DisableSpring();
        Vector3 move = new Vector3(delta.x, delta.y, 0f);
        if (movement == Movement.Horizontal) move.y = 0f;
        else if (movement == Movement.Vertical) move.x = 0f;
        MoveRelative(move);
        if (onDragProcess != null) onDragProcess(move);
    }

    internal void DragFinished()
    {
        if (onDragFinished != null) onDragFinished();
    }
}

// Passes drags on its object to the scroll view.
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    void Start()
    {
        if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
    }

    void OnDrag(Vector2 delta)
    {
        if (enabled && scrollView != null) scrollView.Drag(delta);
    }

    void OnDragEnd()
    {
        if (enabled && scrollView != null) scrollView.DragFinished();
    }
}

// Moves a panel to a target local position over frames, shifting its clipOffset along.
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    Vector3 target;
    float strength;
    internal OnFinished onFinished;
    // Runs after each step.
    public OnFinished onScrollProcess;

    void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Exp(-strength * Time.deltaTime));
        bool done = false;
        if ((after - target).sqrMagnitude < 0.01f)
        {
            after = target;
            enabled = false;
            done = true;
        }
        transform.localPosition = after;
        UIPanel p = GetComponent<UIPanel>();
        if (p != null)
        {
            Vector3 moved = after - before;
            p.clipOffset = new Vector2(p.clipOffset.x - moved.x, p.clipOffset.y - moved.y);
        }
        if (onScrollProcess != null) onScrollProcess();
        if (done && onFinished != null) onFinished();
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = NGUITools.AddMissingComponent<SpringPanel>(go);
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.onScrollProcess = null;
        sp.enabled = true;
        return sp;
    }
}

// Springs the panel so that a child of this object comes to the centre of the visible area.
public class UICenterOnChild : MonoBehaviour
{
    const float springStrength = 8f;

    public SpringPanel.OnFinished onFinished;
    public SpringPanel.OnFinished onCenterFinish;

    GameObject mCenteredObject;

    public GameObject centeredObject { get { return mCenteredObject; } }

    public void CenterOn(Transform target)
    {
        UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
        if (panel == null || target == null) return;
        mCenteredObject = target.gameObject;
        Transform pt = panel.transform;
        Vector4 cr = panel.finalClipRegion;
        Vector3 offset = pt.InverseTransformPoint(target.position) - new Vector3(cr.x, cr.y, 0f);
        UIScrollView sv = NGUITools.GetExisting<UIScrollView>(panel.gameObject);
        if (sv != null)
        {
            if (sv.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
            else if (sv.movement == UIScrollView.Movement.Vertical) offset.x = 0f;
        }
        offset.z = 0f;
        SpringPanel sp = SpringPanel.Begin(panel.gameObject, pt.localPosition - offset, springStrength);
        sp.onFinished = OnSpringFinished;
    }

    void OnSpringFinished()
    {
        if (onFinished != null) onFinished();
        if (onCenterFinish != null) onCenterFinish();
    }
}
