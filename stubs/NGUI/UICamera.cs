// Stand-in for the game's modified NGUI UICamera: the event dispatcher. There is no input device, so
// a touch is made by the static entry points Click, Press, Drag and DragEnd, which set the statics
// the game reads and send NGUI's messages (OnClick, OnPress, OnDrag, OnDragEnd) to the GameObject,
// where UIWidgetContainer, UIEventListener and any MonoBehaviour with such a method receive them.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
    }

    public delegate void GlobalClickHandler(GameObject go);

    public static MouseOrTouch currentTouch;
    public static RaycastHit lastHit;
    public static GameObject hoveredObject;

    static GlobalClickHandler mGlobalClick;
    static bool mGlobalKeep;

    // True while a touch is over a UI object.
    public static bool isOverUI
    {
        get { return hoveredObject != null; }
    }

    // The handler sees the object of the next click (null: a click on nothing), before the
    // object's own OnClick. Unless keep is set it runs once and is then removed, so a handler that
    // wants the click after that installs itself again later.
    public static void SetUIGlobalClickHandler(GlobalClickHandler handler, bool keep = false)
    {
        mGlobalClick = handler;
        mGlobalKeep = keep;
    }

    // Sends the message to every MonoBehaviour of an active GameObject, as NGUI does.
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !go.activeInHierarchy) return;
        go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }

    // A tap on go: the global click handler, then OnClick. An inactive object, or one whose
    // collider is disabled (a disabled button), cannot be hit and nothing happens. go == null is a
    // click on nothing: only the global click handler sees it.
    public static void Click(GameObject go)
    {
        if (go != null && !CanHit(go)) return;
        BeginTouch(go);
        GlobalClickHandler handler = mGlobalClick;
        if (handler != null)
        {
            if (!mGlobalKeep) mGlobalClick = null;
            handler(go);
        }
        if (go != null) Notify(go, "OnClick", null);
        EndTouch();
    }

    // Press (pressed = true) or release (false) on go: sends OnPress(pressed).
    public static void Press(GameObject go, bool pressed)
    {
        if (go == null || !CanHit(go)) return;
        BeginTouch(go);
        Notify(go, "OnPress", pressed);
        EndTouch();
    }

    // A drag over go by delta (screen units): sends OnDrag(delta).
    public static void Drag(GameObject go, Vector2 delta)
    {
        if (go == null || !CanHit(go)) return;
        BeginTouch(go);
        Notify(go, "OnDrag", delta);
        EndTouch();
    }

    // The end of a drag that started on go: sends OnDragEnd.
    public static void DragEnd(GameObject go)
    {
        if (go == null) return;
        BeginTouch(go);
        Notify(go, "OnDragEnd", null);
        EndTouch();
    }

    // Only an active object whose collider (if it has one) is enabled can be hit.
    static bool CanHit(GameObject go)
    {
        if (!go.activeInHierarchy) return false;
        Collider col = NGUITools.GetExisting<Collider>(go);
        return col == null || col.enabled;
    }

    static void BeginTouch(GameObject go)
    {
        currentTouch = new MouseOrTouch();
        hoveredObject = go;
        if (go != null)
        {
            RaycastHit hit = new RaycastHit();
            hit.point = go.transform.position;
            lastHit = hit;
        }
    }

    static void EndTouch()
    {
        currentTouch = null;
        hoveredObject = null;
    }
}
