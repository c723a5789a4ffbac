/*
 * Drives one slot widget made of an icon and a row of card sprites. The constructor caches the
 * sprites, InitData binds a SysEleSoulBall and blanks the row, and UpdateOpenState grays the icon
 * when the model reports the ball as not open. SetData and UpdateCards fill the slots through the
 * model's SetKapaiInfo.
 */
using com.game.data;
using com.game.module.test;
using System.Collections.Generic;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class LingZhuItem
{
    /// <summary>
    /// One sprite per child of the Lingshi node, in child order; index i matches the 1-based slot
    /// number i+1 used by inlay keys and UpdateCards.
    /// </summary>
    List<UISprite> m_lingshi = new List<UISprite>();
    UISprite m_icon;
    public PCustomDataType.PPearlInlay m_dataInfo;
    public bool isOpen;
    SysEleSoulBall ballVo;


    public LingZhuItem(GameObject obj)
    {
        GameObject reel = NGUITools.FindChild(obj, "Lingshi");
        for (int i = 0; i < reel.transform.childCount; i++)
        {
            m_lingshi.Add(reel.transform.GetChild(i).gameObject.GetComponent<UISprite>());
        }
        m_icon = NGUITools.FindInChild<UISprite>(obj, "icon");
        // Every item sends its toggle changes to the same handler on the YuLingView singleton's
        // m_daZaoView, so that view must exist before items are built.
        obj.GetComponent<UIToggle>().onStateChange = Singleton<YuLingView>.Instance.m_daZaoView.OnToggleStateChange;
    }

    public void InitData(SysEleSoulBall ballVo)
    {
        this.ballVo = ballVo;
        m_icon.spriteName = ballVo.icon;
        for (int i = 0; i < m_lingshi.Count; i++)
        {
            m_lingshi[i].spriteName = "kapai_0";
        }
    }
    public void UpdateOpenState()
    {
        // Reads ballVo, so InitData must have run first.
        isOpen = Singleton<YuLingModel>.Instance.CheckBallIsOpen(ballVo);
        m_icon.IsGray = !isOpen;
    }

    public void SetData(PCustomDataType.PPearlInlay info)
    {
        m_dataInfo = info;
        if (info == null)
        {
            ResetIcon();
            return;
        }
        for (int i = 0; i < m_lingshi.Count; i++)
        {
            if (info.inlayList.Count > 0)
            {
                // Keys are 1-based, so an entry with key 3 fills m_lingshi[2]; a slot with no
                // matching entry falls through to 0 below.
                PCustomDataType.PKeyValue pv = info.inlayList.Find((PCustomDataType.PKeyValue g) => { return g.key-1 == i; });
                if (pv!=null)
                {
                    Singleton<YuLingModel>.Instance.SetKapaiInfo(m_lingshi[i], pv.val);
                    continue;
                }
            }
            Singleton<YuLingModel>.Instance.SetKapaiInfo(m_lingshi[i], 0);
        }
    }

    /// <summary>
    /// pos is a 1-based slot number and must lie between 1 and the sprite count, or the list index
    /// throws; removing passes 0 instead of a goods id.
    /// </summary>
    public void UpdateCards(bool add, int pos, uint goodsId)
    {
        if (add)
        {
            Singleton<YuLingModel>.Instance.SetKapaiInfo(m_lingshi[pos - 1], goodsId);
        }
        else
        {
            Singleton<YuLingModel>.Instance.SetKapaiInfo(m_lingshi[pos - 1], 0);
        }
    }

    public void ResetIcon()
    {
        for (int i = 0; i < m_lingshi.Count; i++)
        {
            Singleton<YuLingModel>.Instance.SetKapaiInfo(m_lingshi[i], 0);
        }
    }
}
