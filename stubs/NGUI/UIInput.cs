// Stand-in for NGUI's UIInput, UIProgressBar, UISlider, UIScrollBar and UIPopupList: input
// widgets that keep their value; a change of value runs their onChange list.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public enum Validation
    {
        None,
        Integer,
        Float,
        Alphanumeric,
        Username,
        Name,
    }

    public UILabel label;
    public int characterLimit;
    public Validation validation = Validation.None;
    public bool isSelected;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    string mValue = "";
    string mDefaultText = "";

    void Awake()
    {
        if (label == null) label = GetComponentInChildren<UILabel>();
        UpdateLabel();
    }

    // Shown in the label while the value is empty.
    public string defaultText
    {
        get { return mDefaultText; }
        set
        {
            mDefaultText = value ?? "";
            UpdateLabel();
        }
    }

    // Longer values are cut at characterLimit (0: no limit). The label shows the value.
    public string value
    {
        get { return mValue; }
        set
        {
            string v = value ?? "";
            if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
            if (v == mValue) return;
            mValue = v;
            UpdateLabel();
            // onChange runs without setting a current input, unlike NGUI's UIInput, which sets
            // UIInput.current for its handlers during the call.
            EventDelegate.Execute(onChange);
        }
    }

    public string text
    {
        get { return value; }
        set { this.value = value; }
    }

    void UpdateLabel()
    {
        if (label != null) label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
    }
}

public class UIProgressBar : UIWidgetContainer
{
    public List<EventDelegate> onChange = new List<EventDelegate>();

    float mValue = 1f;

    // Between 0 and 1.
    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue) return;
            mValue = v;
            // As with UIInput, no UIProgressBar.current is set around onChange here, and nothing
            // is redrawn; NGUI's setter also updates the bar's visuals.
            EventDelegate.Execute(onChange);
        }
    }
}

public class UISlider : UIProgressBar
{
    public float sliderValue
    {
        get { return value; }
        set { this.value = value; }
    }
}

public class UIScrollBar : UISlider
{
    public float scrollValue
    {
        get { return value; }
        set { this.value = value; }
    }
}

public class UIPopupList : UIWidgetContainer
{
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    string mSelectedItem;

    public string value
    {
        get { return mSelectedItem; }
        set
        {
            if (value == mSelectedItem) return;
            mSelectedItem = value;
            EventDelegate.Execute(onChange);
        }
    }
}
