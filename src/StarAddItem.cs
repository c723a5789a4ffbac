/*
 * One material slot in the star-up panel. The constructor binds the slot's icon, delete button and
 * add button, all hidden until goods are set. Clicking the add area opens MonsterBookBagView.
 * SetIconData fills the slot with a goods entry and shows the icon and delete button.
 * ClearIconData empties the slot and, when asked, tells IllustratedPromoteStarView to refresh its
 * experience info. SetEffect plays a burst of effect copies that scatter and then gather at one
 * point.
 */
using Assets.Scripts.com.game.utils;
using com.game.consts;
using com.game.manager;
using com.game.module.effect;
using com.game.module.test;
using PCustomDataType;
using System;
using UnityEngine;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class StarAddItem
{
    /// <summary>
    /// m_isUse, the icon and the delete button are always switched together, so the flag matches
    /// what the slot shows.
    /// </summary>
    public bool m_isUse;
    public GameObject m_itemIcon;
    private ItemContainer item;
    public uint m_index;
    public PGoods m_goods;
    private GameObject effect;
    public GameObject go;
    //选中后的按钮
    private Button m_delect;

    public StarAddItem(GameObject obj, uint index)
    {
        go = obj;
        this.m_index = index;
        //物品格子ui对象
        m_itemIcon = obj.FindChild("itemIcon");
        m_itemIcon.SetActive(false);
        //移除按钮
        m_delect = obj.FindInChild<Button>("delect");
        //移除按钮点击
        m_delect.onClick = (x) => ClearIconData(x, true);
        m_delect.gameObject.SetActive(false);
        //添加经验格子按钮
        var item = obj.FindChild("add_icon").AddMissingComponent<Button>();
        item.onClick = (o) => OnAddItemBtnClick(m_index);
    }

    /// <summary>
    /// 设置格子物品
    /// </summary>
    public void SetIconData(PGoods goodsId)
    {
        m_goods = goodsId;
        m_isUse = true;
        m_delect.gameObject.SetActive(m_isUse);
        m_itemIcon.SetActive(m_isUse);
        // The ItemContainer is added once and then reused. item is assigned only here, so
        // ClearIconData needs SetIconData to have run first.
        item = m_itemIcon.AddMissingComponent<ItemContainer>().initContainer();
        item.setGoods(goodsId.goodsId, 0, true);
        item.setItemCount(goodsId.count, true);
        item.updateGoodsSprite();
    }
    /// <summary>
    /// 增加经验的游动特效
    /// </summary>
    public void SetEffect(GameObject parent, GameObject node, GameObject effect)
    {
        GameObject parentObj = parent;
        GameObject nodeObj = node;
        // Creates effect "70041" on TopUI at the node's position under the parent. After 0.4
        // seconds it destroys that effect and spawns the copies below.
        EffectMgr.Instance.CreateUIEffect("70041", Vector3.zero, null, true, (e) =>
        {
            EffectMgr.Instance.SetEffect(e,"TopUI",nodeObj.transform.localPosition,parentObj);
            var o = e;
            vp_Timer.In(0.4f, delegate()
            {
                UnityEngine.Object.Destroy(o);
                for (var i = 0; i < 4; i++)
                {
                    var go = NGUITools.AddChild(parent, effect);
                    go.SetActive(true);
                    NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
                    go.transform.localPosition = nodeObj.transform.localPosition;
                    // Each copy flies to a random offset from the node of about −50 to just under
                    // 50 units on x and y. The travel time is 0.5 ± 0.3 seconds, giving roughly
                    // 0.2 to 0.8 seconds.
                    var x = nodeObj.transform.localPosition.x + UnityEngine.Random.Range(-5000, 5000) / 100f;
                    var y = nodeObj.transform.localPosition.y + UnityEngine.Random.Range(-5000, 5000) / 100f;
                    var time = 0.5f + UnityEngine.Random.Range(-300, 300) / 1000f;
                    var ge = go;
                    TweenPosition.Begin(ge, time, new Vector3(x, y));
                    // When the first tween ends, each copy flies to (120, −100) over 0.5 seconds
                    // and is destroyed just as that second tween ends.
                    vp_Timer.In(time, delegate()
                    {
                        TweenPosition.Begin(ge, 0.5f, new Vector3(120, -100));
                    });
                    vp_Timer.In(time + 0.5f, delegate()
                    {
                        UnityEngine.Object.Destroy(ge);
                    });
                    ge.transform.GetChild(0).transform.localScale = Vector3.one;
                }
            });
        }, false, false, true, Priority.UIObj);
    }
    /// <summary>
    /// 点击空白格子 打开图鉴物品背包
    /// </summary>
    private void OnAddItemBtnClick(uint index)
    {
        Singleton<MonsterBookBagView>.Instance.OpenView();
    }

    /// <summary>
    /// 清除格子数据
    /// </summary>
    public void ClearIconData(GameObject obj , bool state)
    {
        // Hides the icon and delete button, drops the goods, and clears the container. The add
        // button is never hidden, so the slot can be filled again.
        m_isUse = false;
        m_delect.gameObject.SetActive(m_isUse);
        m_itemIcon.SetActive(m_isUse);
        m_goods = null; 
        item.Clear();
        if (state)
        {
            Singleton<IllustratedPromoteStarView>.Instance.UpdateExpInfo();
        }
    }
}
