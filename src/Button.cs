using UnityEngine;

/// <summary>
/// The game's button: a clickable widget (onClick, onPress, onDrag from UIWidgetContainer) with
/// its label, background, highlight and disabled parts found among its children ("label",
/// "background", "hightlight", "disable"). A disabled button takes no click or press.
/// </summary>
public class Button : UIWidgetContainer
{
    public enum ButtonType
    {
        NULL,
        DOWN_AND_UP,
        Blue,
        Green,
        Bag,
        Empty
    }

    public delegate void ClickDelegate();

    /// <summary>
    /// Runs after onClick on every click.
    /// </summary>
    public VoidDelegate onClickHandler;

    /// <summary>
    /// Runs last on every click.
    /// </summary>
    public ClickDelegate clickDelegate;

    /// <summary>
    /// DOWN_AND_UP shows the highlight only while the button is pressed.
    /// </summary>
    public ButtonType buttonType = ButtonType.NULL;

    /// <summary>
    /// 不通知全局点击(避免触发额外点击事件)
    /// </summary>
    public bool NotNotifyClickStatic;

    private UILabel _label;
    private UISprite _background;
    private UISprite _highLight;
    private GameObject _disable;
    private bool viewInited;
    private bool _isEnabled = true;
    private bool hasDisableLabelColor;
    private Color disableLabelColor;
    private Color disableEffectColor;
    private Color enableLabelColor;
    private Color enableEffectColor;

    public UILabel label
    {
        get { InitViewOnce(); return _label; }
        set { _label = value; }
    }

    public UISprite background
    {
        get { InitViewOnce(); return _background; }
        set { _background = value; }
    }

    public UISprite highLight
    {
        get { InitViewOnce(); return _highLight; }
        set { _highLight = value; }
    }

    public GameObject disable
    {
        get { InitViewOnce(); return _disable; }
        set { _disable = value; }
    }

    /// <summary>
    /// A disabled button is greyed (its disable part shown) and ignores clicks and presses.
    /// </summary>
    public bool isEnabled
    {
        get { return _isEnabled; }
        set
        {
            _isEnabled = value;
            NGUITools.SetButtonEnabled(this, value);
            if (disable != null)
            {
                disable.SetActive(!value);
            }
            if (hasDisableLabelColor && label != null)
            {
                label.color = value ? enableLabelColor : disableLabelColor;
                label.effectColor = value ? enableEffectColor : disableEffectColor;
            }
        }
    }

    private void InitViewOnce()
    {
        if (!viewInited)
        {
            InitView();
        }
    }

    /// <summary>
    /// Finds the parts again among the children.
    /// </summary>
    public void InitView()
    {
        viewInited = true;
        _label = NGUITools.FindInChild<UILabel>(gameObject, "label");
        _background = NGUITools.FindInChild<UISprite>(gameObject, "background");
        _highLight = NGUITools.FindInChild<UISprite>(gameObject, "hightlight");
        _disable = NGUITools.FindChild(gameObject, "disable");
    }

    public void SetButtonEnabled(bool enabled)
    {
        isEnabled = enabled;
    }

    public void SetHighLightState(bool state)
    {
        if (highLight != null)
        {
            highLight.gameObject.SetActive(state);
        }
    }

    /// <summary>
    /// The label colours (text, outline) while the button is disabled.
    /// </summary>
    public void TempSetDisableLabelColor(Color color, Color effectColor)
    {
        if (!hasDisableLabelColor && label != null)
        {
            enableLabelColor = label.color;
            enableEffectColor = label.effectColor;
        }
        hasDisableLabelColor = true;
        disableLabelColor = color;
        disableEffectColor = effectColor;
        if (!_isEnabled && label != null)
        {
            label.color = color;
            label.effectColor = effectColor;
        }
    }

    protected override void OnClick()
    {
        if (!_isEnabled)
        {
            return;
        }
        base.OnClick();
        if (onClickHandler != null)
        {
            onClickHandler(gameObject);
        }
        if (clickDelegate != null)
        {
            clickDelegate();
        }
    }

    protected override void OnPress(bool isPressed)
    {
        if (!_isEnabled)
        {
            return;
        }
        if (buttonType == ButtonType.DOWN_AND_UP)
        {
            SetHighLightState(isPressed);
        }
        base.OnPress(isPressed);
    }
}
