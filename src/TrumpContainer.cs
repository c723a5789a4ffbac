/*
 * A button for a trump (pet) slot. It holds optional sprites for the icon, border, selection and
 * highlight, and optional widgets for an HP slider, level, stars and a dead label. The public
 * methods toggle gray state, selection and HP display, and each one checks that the widget it
 * touches is present. Setting selected links three things: the selection sprite, the color of the
 * level label, and whether the icon is grayed. setHpRate shows the slider and shows the dead label
 * exactly when the rate is zero.
 */
using com.game.Public.UICommon;
using com.game.consts;
using com.game.module.test;
using System.Collections.Generic;
using UnityEngine;
using com.game.utils;
using com.game.vo;
using com.game.module.effect;
using System;
using com.game.manager;
using Com.Game.Module.Manager;
using Com.Game.Module.Tips;


/// <summary>
/// 法宝的容器
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class TrumpContainer : Button
{
    protected bool _isInit = false;
	/// <summary>
	/// These sprites are hidden from the Inspector but are still public, so other code assigns
	/// them.
	/// </summary>
	[HideInInspector]
    public UISprite spriteBackground;
    [HideInInspector]
    public UISprite spriteIcon;
    [HideInInspector]
    protected UISprite spriteColorBorder;
    [HideInInspector]
    public UISprite spriteHightlight;
    [HideInInspector]
    public UISprite spriteSelect;
    public UISlider sld_hp;
    public UISprite quality;
    public GameObject lv;
    public GameObject stars;
    public UILabel dead;

    /// <summary>
    /// The pet data shown in this slot.
    /// </summary>
    public PetVo trumpVo;

    public UILabel lab_dragDesc;
    private bool _select = false;
    private bool _tipsActive = true;
    private void OnTrumpRepeatePress(GameObject go, object data)
    {
        if (_tipsActive && data != null)
        {
            Singleton<TipsManager>.Instance.openTrumpTips(data, go.GetComponent<Button>(), Com.Game.Module.Tips.PopupRule.A_AutoRule);
        }
    }

    private void setStars(GameObject go, uint star)
    {
        List<UISprite> _starlist = new List<UISprite>();
        for (int i = 0; i < 7; i++)
        {
            _starlist.Add(NGUITools.FindInChild<UISprite>(go, "star" + i));
        }
        for (int j = 0; j < _starlist.Count; j++)
        {
            _starlist[j].depth = 2060;
            NGUITools.SetActive(_starlist[j], j < star);
        }
    }
    private void setOtherActive(bool icon, bool other = false)
    {
        NGUITools.SetActive(spriteIcon, icon);
        NGUITools.SetActive(spriteColorBorder, icon);
        other = icon && other;
        if (quality != null)
        {
            NGUITools.SetActive(quality, other);
        }
        if (stars != null)
        {
            stars.SetActive(false);
        }
        if (lv != null)
        {
            lv.SetActive(other);
        }
        if (sld_hp != null && !other)
        {
            sld_hp.SetActive(other);
        }
        if (dead != null && !other)
        {
            NGUITools.SetActive(dead, other);
        }
        if (lab_dragDesc != null)
        {
            NGUITools.SetActive(lab_dragDesc, !icon);
        }
    }
    public void setTipsActive(bool value = true)
    {
        _tipsActive = value;
    }
    public void setEnabled(bool enabled)
    {
        if (this.spriteIcon == null)
        {
            return;
        }
        // A disabled slot is shown with a gray icon. Without an icon, the call does nothing.
        this.spriteIcon.IsGray = enabled ? false : true;
    }

    public bool selected
    {
        get
        {
            return _select;
        }
        set
        {
            _select = value;
            if (spriteSelect != null)
            {
                NGUITools.SetActive(spriteSelect, _select);
            }
            if (lv != null)
            {
                // Looks up the label named "lv" under the lv object. A selected slot gets gray
                // text and an unselected one gets white.
                NGUITools.FindInChild<UILabel>(lv, "lv").color = _select ? ColorConst.GRAY_COLOR : ColorConst.WHITE_COLOR;
            }
            // Selection also grays the icon, which is the same as calling SetSpriteGray(true).
            SetSpriteGray(_select);
        }
    }
    public void setHpRate(float val)
    {
        if (sld_hp != null)
        {
            // Setting any rate makes the slider visible. The dead label appears only when val is
            // exactly 0.
            sld_hp.SetActive(true);
            if (this.dead != null)
            {
                NGUITools.SetActive(this.dead, val == 0);
            }
            // Removes any BoxCollider on the slider on every call, so the slider itself cannot
            // receive clicks.
            BoxCollider box = sld_hp.GetComponent<BoxCollider>();
            if(box!=null){
                UnityEngine.Object.Destroy(box);
            }
            // The value is used as the slider fraction, so for example 0.25 fills a quarter.
            sld_hp.value = val;
        }
    }

    public void SetSpriteGray(bool val)
    {

        if (this.spriteIcon != null)
        {
            NGUITools.SetSpriteGray(this.spriteIcon, val);
        }
    }
}
