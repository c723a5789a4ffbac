// Stand-in for the game's modified NGUI UIToggle and UIToggledObjects: a check box or tab that
// keeps its value; a change runs onStateChange and the onChange list, and switching one on turns
// the others of its group off.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
    public delegate void OnStateChange(bool state);

    static List<UIToggle> list = new List<UIToggle>();

    // The toggle whose change is being reported.
    public static UIToggle current;

    public int group;
    public UIWidget activeSprite;
    public bool startsActive;
    public bool optionCanBeNone;
    public OnStateChange onStateChange;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive;
    bool mValueSet;

    // A toggle of a group is not switched off while the group must keep one on
    // (optionCanBeNone false).
    public bool value
    {
        get { return mIsActive; }
        set
        {
            mValueSet = true;
            if (!value && group != 0 && !optionCanBeNone) return;
            Set(value);
        }
    }

    // Switches the toggle on, and reports it even when it already was.
    public void ForceSetValueTrue()
    {
        mValueSet = true;
        if (mIsActive) Notify();
        else Set(true);
    }

    void OnEnable() { list.Add(this); }

    void OnDisable() { list.Remove(this); }

    void Start()
    {
        if (!mValueSet) Set(startsActive);
    }

    protected override void OnClick()
    {
        if (enabled) value = !value;
        base.OnClick();
    }

    void Set(bool state)
    {
        if (mIsActive == state) return;
        if (state && group != 0)
        {
            foreach (UIToggle other in list.ToArray())
                if (other != this && other.group == group && other.mIsActive) other.Set(false);
        }
        mIsActive = state;
        if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
        Notify();
    }

    void Notify()
    {
        UIToggle prev = current;
        current = this;
        if (onStateChange != null) onStateChange(mIsActive);
        EventDelegate.Execute(onChange);
        current = prev;
    }
}

// Shows the activate objects and hides the deactivate ones while the toggle on the same object is on.
public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate = new List<GameObject>();
    public List<GameObject> deactivate = new List<GameObject>();

    UIToggle mToggle;

    void Awake()
    {
        mToggle = GetComponent<UIToggle>();
        if (mToggle != null) EventDelegate.Add(mToggle.onChange, Toggle);
    }

    void OnDestroy()
    {
        if (mToggle != null) EventDelegate.Remove(mToggle.onChange, Toggle);
    }

    void Toggle()
    {
        if (!enabled) return;
        bool val = mToggle.value;
        foreach (GameObject go in activate) NGUITools.SetActive(go, val);
        foreach (GameObject go in deactivate) NGUITools.SetActive(go, !val);
    }
}
