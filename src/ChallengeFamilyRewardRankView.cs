/*
 * Shows the family auction reward table for the challenge. Its rows are SysGuildAuction entries of
 * type 1 whose server-day range contains the server's open day and whose rotation includes today's
 * weekday. Show filters the table and hands the row count to a grid loader. OnItemShow writes each
 * row's score range and fills a nested grid with item slots from that row's award_show drop. The
 * cached rows are dropped on close.
 */
using System;
using System.Collections.Generic;
using XLua;
using com.game.manager;
using com.game.data;
using System.Linq;
using com.game.utils;
using com.game.module.test;
using UnityEngine;

[Hotfix(HotfixFlag.Stateless)]
public class ChallengeFamilyRewardRankView : BaseView<ChallengeFamilyRewardRankView>
{
    private GameObject temp_;
    private UIScrollView sv_;
    private UIGrid grid_;
    private List<SysGuildAuction> cacheList;

    public override bool IsLazyUI
    {
        get
        {
            return true;
        }
    }

    protected override void Init()
    {
        base.Init();
        this.temp_ = this.FindChild("temp_");
        this.grid_ = this.FindInChild<UIGrid>("list/grid_");
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        this.Show();
    }

    protected override void HandleBeforeCloseView()
    {
        this.cacheList = null;
        base.HandleBeforeCloseView();
    }

    private void Show()
    {
        int week = TimeUtil.GetCurWeekDay();
        // With serverOpenedDay 10 and today's weekday 3, a type 1 row with server_day {1, 30} and
        // rotation {1, 3, 5} is kept, while a rotation of {2, 4} drops it.
        cacheList = BaseDataMgr.instance.GetItems<SysGuildAuction>((x) => x.type == 1 && x.server_day[0] <= Singleton<com.game.module.login.LoginMode>.Instance.serverOpenedDay && x.server_day[1] >= Singleton<com.game.module.login.LoginMode>.Instance.serverOpenedDay && x.rotation.ToList().Contains((uint)week));
        // A null result gives zero rows.
        ExtendUtils.BuildGFLoader(grid_.gameObject, temp_, cacheList != null ? cacheList.Count : 0, 0, 1, OnItemShow, null).Boot(false);
    }

    private void OnItemShow(GameObject go, int index, int fristInde, bool reposition)
    {
        if (reposition) grid_.Reposition();
        SysGuildAuction data = cacheList != null && cacheList.Count > index ? cacheList[index] : null;
        if (data != null)
        {
            string _s = string.Empty;
            // A pair of different scores shows as a range, so {1, 3} gives "1 - 3"; equal values
            // or a single value show one number, so {5, 5} gives "5".
            if (data.score.Length > 1 && data.score[0] != data.score[1])
            {
                _s = data.score[0].ToString() + " - " + data.score[1].ToString();
            }
            else
            {
                _s = data.score[0].ToString();
            }
            NGUITools.FindInChild<UILabel>(go, "lab_rank").text = _s;
            UIScrollView _sv = NGUITools.FindInChild<UIScrollView>(go, "list/sv_");
            // Each row's own scroll view is reset before its items are redrawn.
            ExtendUtils._Reset_(_sv);
            UIGrid _grid = NGUITools.FindInChild<UIGrid>(go, "list/sv_/grid_");
            GameObject _temp = NGUITools.FindChild(go, "temp_");

            int j = 0;
            // Each drop entry is read as an item id at [0] and a count at [1].
            uint[][] dropItemArr = BaseDataMgr.instance.GetDropItems(data.award_show);
            if (dropItemArr != null)
            {
                foreach (var items in dropItemArr)
                {
                    Transform tf_item;
                    // Slots already in the nested grid are reused, and more are copied from the
                    // row's temp_ only when needed; the loop after this hides any left over.
                    if (j < _grid.transform.childCount)
                    {
                        tf_item = _grid.transform.GetChild(j);
                        ExtendUtils.SetActive_EX(tf_item.gameObject, true);
                    }
                    else
                    {
                        GameObject temp = GameObject.Instantiate(_temp);
                        tf_item = temp.transform;
                        UtilsHelper.AddChild(_grid.transform, tf_item, true);
                    }
                    j++;
                    ItemContainer _itemcontainer = NGUITools.AddMissingComponent<ItemContainer>(tf_item.gameObject).initContainer();
                    _itemcontainer.setGoods(items[0], 0, true);
                    _itemcontainer.setItemCount(items[1]);
                    _itemcontainer.updateGoodsSprite();
                }
            }
            // Hides trailing slots from the last child back to index j, so a shorter drop does not
            // show stale items.
            int len = _grid.transform.childCount;
            while (j < len)
            {
                ExtendUtils.SetActive_EX(_grid.transform.GetChild(--len).gameObject, false);
            }
            _grid.Reposition();
        }
        else
        {
            // Rows past the end of the list are hidden.
            ExtendUtils.SetActive_EX(go, false);
        }
    }
}
