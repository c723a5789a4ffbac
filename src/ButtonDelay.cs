using UnityEngine;

/// <summary>
/// A button that can be pressed only after a delay: while the delay runs it is disabled and its
/// label shows the seconds left after its text ("回城(5)"); then it takes back the enabled state it
/// had when the delay was set and shows the text alone. A delay of 0 only sets the text.
/// </summary>
public class ButtonDelay : Button
{
    private string text = string.Empty;
    private float remainTime;
    private int shownSeconds;
    private bool enabledAfterDelay = true;

    public void SetInitLabel(string text, int delay)
    {
        this.text = text;
        enabledAfterDelay = isEnabled;
        remainTime = delay > 0 ? delay : 0;
        if (remainTime > 0)
        {
            isEnabled = false;
        }
        ShowLabel();
    }

    private void Update()
    {
        if (remainTime <= 0)
        {
            return;
        }
        remainTime -= Time.deltaTime;
        if (remainTime <= 0)
        {
            remainTime = 0;
            isEnabled = enabledAfterDelay;
            ShowLabel();
        }
        else if (Mathf.CeilToInt(remainTime) != shownSeconds)
        {
            ShowLabel();
        }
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
