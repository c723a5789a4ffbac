/*
 * Builds a two-level pooled list. Show fills one reward row per rank under the outer grid.
 * ShowItems then fills each row's nested grid with item icons from that rank's drop. Both levels
 * reuse existing children first, clone a template (temp_award or temp_goodsItem) only when they
 * run short, and hide the surplus. The view subscribes to no model updates, so the rewards are
 * read again only on each open.
 */
using System.Collections.Generic;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

/// <summary>
/// The guild rewards of the current turn from the guild-war reward table: one row per rank with
/// that rank's drop items.
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class FamilyWarGuildAwardView : BaseView<FamilyWarGuildAwardView>
{
    private GameObject temp_goodsItem;
    private GameObject temp_award;
    private UIGrid grid_;

    protected override void Init()
    {
        base.Init();
        temp_goodsItem = FindChild("temp_goodsItem");
        temp_award = FindChild("temp_award");
        grid_ = this.FindInChild<UIGrid>("list/sv_/grid_");
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        Show();
    }

    private void Show()
    {
        // The turn changes between opens, so the rows are rebuilt every time.
        uint turn = Singleton<FamilyWarModel>.Instance.GetCurTurn();
        // GetItems keeps only the reward rows whose turn equals the current turn.
        List<SysGuildwarReward> dataList = BaseDataMgr.instance.GetItems<SysGuildwarReward>(x => x.turn == turn);
        int i = 0;
        if (dataList != null)
        {
            // The rows are sorted by ascending rank, so rank 1 is the top row.
            dataList.Sort((SysGuildwarReward a, SysGuildwarReward b) => a.rank.CompareTo(b.rank));
            foreach (var v in dataList)
            {
                Transform child;
                if (i < grid_.transform.childCount)
                {
                    child = grid_.transform.GetChild(i);
                    child.gameObject.SetActive_EX(true);
                }
                else
                {
                    GameObject go = GameObject.Instantiate(temp_award);
                    child = go.transform;
                    UtilsHelper.AddChild(grid_.transform, child);
                }

                i++;

                // The rank number is written into a colored label.
                child.gameObject.FindInChild<UILabel>("lab_desc").text = string.Format("[925d3c]第{0}名", v.rank);
                // The drop id is expanded into its item rows, and those fill the nested grid
                // inside this reward row.
                ShowItems(child.gameObject.FindInChild<UIGrid>("list/grid_"), BaseDataMgr.instance.GetDropItems(v.drop));
            }
        }

        // With 4 children and 3 ranks, only child 3 is hidden.
        int j = grid_.transform.childCount;
        while (i < j)
        {
            grid_.transform.GetChild(--j).gameObject.SetActive_EX(false);
        }
        grid_.Reposition();
    }

    /// <summary>
    /// Each drop is read as [itemId, count]; null drops hide the whole grid.
    /// </summary>
    private void ShowItems(UIGrid grid, uint[][] drops)
    {
        int i = 0;
        if (drops != null)
        {
            foreach (var drop in drops)
            {
                Transform child;
                if (i < grid.transform.childCount)
                {
                    child = grid.transform.GetChild(i);
                    child.gameObject.SetActive_EX(true);
                }
                else
                {
                    GameObject go = GameObject.Instantiate(temp_goodsItem);
                    child = go.transform;
                    UtilsHelper.AddChild(grid.transform, child);
                }

                i++;

                // AddMissingComponent adds an ItemContainer only to a fresh clone. Reused icons
                // keep their existing one and are set up again by initContainer.
                ItemContainer container = child.gameObject.AddMissingComponent<ItemContainer>();
                container.initContainer();
                container.setGoods(drop[0], 0);
                container.updateGoodsSprite();
                container.setTipsActive(true);
                // A count of 1 shows no number on the icon.
                container.labelNumber.text = drop[1] == 1 ? string.Empty : drop[1].ToString();
            }
        }

        int j = grid.transform.childCount;
        while (i < j)
        {
            // Surplus icons are hidden from the end, so the next reward row can reuse them.
            grid.transform.GetChild(--j).gameObject.SetActive_EX(false);
        }
        grid.Reposition();
    }
}
