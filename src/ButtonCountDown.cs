using UnityEngine;

/// <summary>
/// A button that presses itself when its countdown ends: its label shows the text and the
/// seconds left ("离开(10)"), it can be pressed earlier, and at 0 it runs onClick once. It takes
/// over the parts (label, sprites) of the Button it replaces; offsetX/offsetY move the label.
/// </summary>
public class ButtonCountDown : Button
{
    private string text = string.Empty;
    private float remainTime;
    private int shownSeconds;
    private bool counting;

    public void SetInitLabel(UILabel label, UISprite background, UISprite highLight, GameObject disable, string text, int seconds, int offsetX = 0, int offsetY = 0)
    {
        this.label = label;
        this.background = background;
        this.highLight = highLight;
        this.disable = disable;
        this.text = text;
        if (label != null && (offsetX != 0 || offsetY != 0))
        {
            label.transform.localPosition += new Vector3(offsetX, offsetY, 0f);
        }
        remainTime = seconds > 0 ? seconds : 0;
        counting = remainTime > 0;
        ShowLabel();
    }

    private void Update()
    {
        if (!counting)
        {
            return;
        }
        remainTime -= Time.deltaTime;
        if (remainTime <= 0)
        {
            remainTime = 0;
            counting = false;
            ShowLabel();
            if (onClick != null)
            {
                onClick(gameObject);
            }
        }
        else if (Mathf.CeilToInt(remainTime) != shownSeconds)
        {
            ShowLabel();
        }
    }

    /// <summary>
    /// A press before the end stops the countdown, so onClick runs only once.
    /// </summary>
    protected override void OnClick()
    {
        if (!isEnabled)
        {
            return;
        }
        counting = false;
        base.OnClick();
    }

    private void ShowLabel()
    {
        shownSeconds = Mathf.CeilToInt(remainTime);
        if (label != null)
        {
            label.text = shownSeconds > 0 ? text + "(" + shownSeconds + ")" : text;
        }
    }
}
