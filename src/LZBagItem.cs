/*
 * Wraps one bag slot GameObject: an ItemContainer shows the goods, a "compose" sprite marks the
 * slot as picked for decomposing, and a "promote" sprite shows a state returned by
 * YuLingModel.CheckIsPromote. SetData loads goods or turns the slot into a placeholder with
 * goodsId 1, then clears the mark and rechecks the promote state. ChangeClickType switches clicks
 * between toggling the mark and the container's own handling.
 */
using UnityEngine;
using com.game.data;
using com.game.module.test;
using PCustomDataType;
using XLua;

/// <summary>
/// 背包格子子项
/// </summary>
[Hotfix(HotfixFlag.Stateless)]
public class LZBagItem
{
    private UISprite m_icon;

    private UISprite m_effect;
    private UISprite m_compose;

    /// <summary>
    /// 提升状态
    /// </summary>
    private UISprite m_promote;

    //子项容器
    private ItemContainer item;

    //按钮
    private Button m_btn;

    public PGoods m_goodsid;

    /// <summary>
    /// 是否标记上
    /// </summary>
    private bool m_isCompose;

    public LZBagItem(GameObject obj)
    {
        // Reuses an existing ItemContainer on the object or adds one, so building a slot twice on
        // the same object does not stack components.
        item = obj.AddMissingComponent<ItemContainer>().initContainer();
        m_compose = NGUITools.FindInChild<UISprite>(obj, "compose");
        // Goes through the property so the compose sprite starts hidden along with the flag.
        IsCompose = false;
        m_btn = obj.GetComponent<Button>();
        m_promote = NGUITools.FindInChild<UISprite>(obj, "promote");
        NGUITools.SetActive(m_promote,false);
    }

    /// <summary>
    /// 是否选中
    /// </summary>
    public bool IsCompose
    {
        get
        {
            return m_isCompose;
        }
        set
        {
            m_isCompose = value;
            NGUITools.SetActive(m_compose, value);
        }
    }

    /// <summary>
    /// 选中点击
    /// </summary>
    /// <param name="go"></param>
    private void OnComposeClick(GameObject go)
    {
        IsCompose = !m_isCompose;
    }

    /// <summary>
    /// 改变点击方式
    /// </summary>
    /// <param name="isToggle"></param>
    public void ChangeClickType(bool isToggle)
    {
        if (!isToggle)
        {
            // In decompose mode a click toggles the mark, and the container's own click is cleared
            // so it does not also fire.
            m_btn.onClick = OnComposeClick;
            item.onClick = null;
        }
        else
        {
            m_btn.onClick = null;
            // Re-sends the current goods to the container when leaving decompose mode; m_goodsid
            // must already be set by SetData.
            item.setGoods(m_goodsid.goodsId, m_goodsid.id, true);
        }
    }

    public void SetData(PGoods  goodsid)
    {
        // An empty slot that receives null again is left untouched, so the placeholder and its
        // refresh are not rebuilt.
        if (m_goodsid != null && m_goodsid.goodsId == 1 && goodsid == null)
            return;
        m_goodsid = goodsid;
        if (m_goodsid == null)
        {
            // Null becomes a placeholder PGoods with goodsId 1 and id 0; other code checks goodsId
            // 1 to recognise empty slots.
            m_goodsid = new PGoods();
            m_goodsid.goodsId = 1;
            m_goodsid.id = 0;
            item.setGoods(m_goodsid.goodsId, m_goodsid.id,true);
            item.onClick = null;
        }
        else{
            item.setGoods(m_goodsid.goodsId, m_goodsid.id,true);
        }
        IsCompose = false;
        CheckPromoteState();
        item.updateGoodsSprite();
    }

    /// <summary>
    /// 检测提升状态
    /// </summary>
    public void CheckPromoteState()
    {
        byte promoteState = YuLingModel.Instance.CheckIsPromote(this);
        // The sprite is shown only for states 1, 2 and 3; any other value hides it.
        NGUITools.SetActive(m_promote,promoteState ==1 ||promoteState == 2 || promoteState ==3);
        if (promoteState == 1)
        {
            m_promote.spriteName = "zhiyin";
            m_promote.SetDimensions(38,51);
            m_promote.transform.localEulerAngles = new Vector3(0,0,180);
        }
        else if (promoteState == 2 || promoteState ==3)
        {
            m_promote.spriteName = "zhiyin_3";
            m_promote.SetDimensions(47, 36);
            m_promote.transform.localEulerAngles = new Vector3(0,0,90);
        }
    }

    /// <summary>
    /// 关闭提升状态
    /// </summary>
    public void ClosePromoteState()
    {
        NGUITools.SetActive(m_promote, false);
    }
}
