/*
 * Wraps one storage slot's GameObject: child "0" becomes an ItemContainer that shows goods, "yes"
 * is the selection marker and "uptips" starts hidden. SetData fills the slot from a PGoods and
 * clears selection. ResetData empties the slot and drops its click handler. SetClickEvent routes
 * container clicks to one stored callback.
 */
using PCustomDataType;
using UnityEngine;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class GuildStorageItem
{
    private GameObject m_selectObj;
    public ItemContainer m_itemContainer;
    private GameObject upTips;
    public delegate void ClickHandler();
    private ClickHandler handlList;
    public GuildStorageItem(GameObject obj)
    {
        m_itemContainer = NGUITools.AddMissingComponent<ItemContainer>(NGUITools.FindChild(obj, "0")).initContainer();
        m_selectObj = NGUITools.FindChild(obj, "yes");
        m_selectObj.SetActive(false);
        upTips = NGUITools.FindChild(obj, "uptips");
        upTips.SetActive(false);
    }

    public bool IsSelect
    {
        // The getter reads the marker's active state, so toggles made by ChangeSelectState are
        // reported here too.
        get
        {
            return m_selectObj.activeSelf;
        }
        set
        {
            m_isSelect = value;
            m_selectObj.SetActive(value);
        }
    }
    private bool m_isSelect;
    public void UpdateInfo()
    {
    }

    public void SetClickEvent(ClickHandler handler)
    {
        handlList = handler;
        // Each call replaces the container's onClick, and the lambda calls whichever handler was
        // stored last.
        m_itemContainer.onClick = o => {
            handlList();
        };
    }

    public void SetData(PGoods goods)
    {
        m_itemContainer.GoodsInfo = goods;
        m_itemContainer.setTipsActive(false);
        m_itemContainer.setGoods(goods.goodsId, goods.id, true);
        m_itemContainer.setItemCount(goods.count, true, false);
        m_itemContainer.SetBind(goods.bind);
        m_itemContainer.updateGoodsSprite();
        IsSelect = false;
        UpdateInfo();
    }

    public void ResetData()
    {
        // Resets the container to goods id 1 and id 0; with onClick cleared, the slot does nothing
        // on click until SetClickEvent runs again.
        m_itemContainer.setGoods(1, 0, true);
        m_itemContainer.updateGoodsSprite();
        m_itemContainer.onClick = null;
        IsSelect = false;
        upTips.SetActive(false);
    }

    public void ChangeSelectState()
    {
        m_selectObj.SetActive(!m_selectObj.activeSelf);
    }
}
