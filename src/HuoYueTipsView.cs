/*
 * Shows the rewards of either a daily gift item or a liveness entry. Each OpenView overload stores
 * one source and clears the other, and HandleAfterOpenView uses the gift when it is set and the
 * liveness entry otherwise. Reward cells are children of get/items named by index. A missing cell
 * is cloned from cell 0. Cells are kept in games so the next open can hide them before refilling.
 */
using com.game.manager;
using com.game.module.test;
using PCustomDataType;
using UnityEngine;
using System.Collections.Generic;
using com.game.utils;
using XLua;

[Hotfix(HotfixFlag.Stateless)]
public class HuoYueTipsView : BaseView<HuoYueTipsView>
{
    public override bool isDestroy 
    {
        get { return true; }
    }

    public override string url
    {
        get { return "UI/Tips/HuoYueTips/HuoYueTipsView.assetbundle"; }
    }
    public Button btn_close;
    public UIGrid grid;
    com.game.data.SysLivenessVo vo;
    PDailyGiftItem GiftVo;
    /// <summary>
    /// Cells activated by the last open; hidden and cleared at the start of the next so leftover
    /// cells from a longer reward list do not show.
    /// </summary>
    List<GameObject> games = new List<GameObject>();
    public override ViewLayer layerType
    {
        get
        {
            return ViewLayer.TopUILabyer;
        }
    }
    public override bool IsAdaptive
    {
        get
        {
            return true;
        }
    }

    public void OpenView(PDailyGiftItem vo)
    {

        // Clearing vo makes HandleAfterOpenView take the gift path.
        this.GiftVo = vo; this.vo = null;
        base.OpenView();
    }
    public void OpenView(com.game.data.SysLivenessVo vo)
    {
        this.GiftVo = null; this.vo = vo;
        base.OpenView();
    }

    protected override void Init()
    {
        FindInChild<UIWidgetContainer>("mask").onClick = delegate(GameObject e) { CloseView(); };
        btn_close = FindInChild<Button>("btn_close");
        grid = FindInChild<UIGrid>("get/items");
        btn_close.onClick = OnCloseClick;
    }

    protected override void HandleAfterOpenView()
    {
        // Cell 0 must exist in the layout; it is both the first reused cell and the template for
        // clones.
        GameObject obj = NGUITools.FindChild(this.gameObject, "get/items/0");
        obj.AddMissingComponent<ItemContainer>();
        foreach (var v in this.games)
        {
            v.SetActive(false);
        }
        games.Clear();
        if (GiftVo != null)
        {
            this.FindInChild<UILabel>("huoyue").text = GiftVo.val + "元礼包";
            for (int i = 0; i < GiftVo.reward.Count; i++)
            {
                GameObject go = NGUITools.FindChild(this.gameObject, "get/items/" + i);
                GameObject newObj; ItemContainer itemContainer;
                // A cell already named with this index is reused; otherwise cell 0 is cloned under
                // the same parent.
                if (go)
                {
                    newObj = go; itemContainer = go.GetComponent<ItemContainer>();
                }
                else
                {
                    newObj = NGUITools.AddChild(obj.transform.parent.gameObject, obj);
                    itemContainer = newObj.AddMissingComponent<ItemContainer>();
                }
                // Naming the cell by index lets the next open find and reuse it.
                newObj.name = i.ToString();
                itemContainer.initContainer();
                GameObject n_borderoso = itemContainer.gameObject.transform.Find("background").gameObject;
                // Only the gift path sets this frame sprite on the cell background.
                n_borderoso.GetComponent<UISprite>().spriteName = "frame_item";
                itemContainer.setGoods(GiftVo.reward[i].id,0,true);
                NGUITools.FindInChild<UILabel>(newObj, "num").text = GiftVo.reward[i].count.ToString();
                itemContainer.SetBind(GiftVo.reward[i].bind);
                itemContainer.updateGoodsSprite();
                newObj.SetActive(true);
                games.Add(newObj);
            }

        }
        else
        {
            // Without a gift, vo must be set, since its unikey and reward are read here.
            this.FindInChild<UILabel>("huoyue").text = vo.unikey + LanguageManager.GetWord("HuoYueTipsView_100");
            // Each reward row is read as goods id, count and bind flag, in that order.
            uint[][] rewards = vo.reward;
            for (int j = 0; j < rewards.Length; j++)
            {
                uint[] v = rewards[j];
                GameObject go = NGUITools.FindChild(this.gameObject, "get/items/" + j);
                GameObject newObj; ItemContainer itemContainer;
                if (go)
                {
                    newObj = go; itemContainer = go.GetComponent<ItemContainer>();
                }
                else
                {
                    newObj = NGUITools.AddChild(obj.transform.parent.gameObject, obj);
                    itemContainer = newObj.AddMissingComponent<ItemContainer>();
                }
                newObj.name = j.ToString();
                itemContainer.initContainer();
                itemContainer.setGoods(v[0], 0, true);
                NGUITools.FindInChild<UILabel>(newObj, "num").text = v[1].ToString();
                itemContainer.SetBind((byte)v[2]);
                itemContainer.updateGoodsSprite();
                newObj.SetActive(true);
                games.Add(newObj);
            }
        }
        // Repositions after the cells are activated so the grid lays out only the active ones.
        grid.Reposition();
    }

    void OnCloseClick(GameObject obj)
    {
        CloseView();
    }
}
