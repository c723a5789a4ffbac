/*
 * Uses the same pooled-row pattern as the other clan war lists: reuse children, clone temp_item
 * when short, hide the tail. RegisterUpdateHandler and CancelUpdateHandler pair the DataUpdated
 * subscription on FamilyWarModel. ShowList reads the current turn's matches and compares each
 * match's round with the model's current round and fight time to pick its state text.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;

/// <summary>
/// The guild's matches of the current turn from the cached 55_1 state: one row per match with its
/// round and how it stands (played rounds show the bet result the 55_11 reply stored).
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class FamilyWarGuildInfoView : BaseView<FamilyWarGuildInfoView>
{
    private GameObject temp_item;
    private UIGrid grid_;
    private GameObject go_none;

    protected override void Init()
    {
        base.Init();
        temp_item = FindChild("temp_item");
        grid_ = this.FindInChild<UIGrid>("list/sv_/grid_");
        go_none = FindChild("go_none");
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        ShowList();
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        Singleton<FamilyWarModel>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<FamilyWarModel>.Instance.dataUpdated -= DataUpdated;
    }

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        // Only the 55_1 update code from the model triggers a redraw.
        if (sender == Singleton<FamilyWarModel>.Instance && code == FamilyWarModel.Update_55_1)
        {
            ShowList();
        }
    }

    private void ShowList()
    {
        FamilyWarModel model = Singleton<FamilyWarModel>.Instance;
        // Matches are fetched for the current turn only, so earlier turns never appear.
        List<PCustomDataType.PGuildWarMatch> list = model.GetGuildMatchList(model.GetCurTurn());
        int i = 0;
        if (list != null)
        {
            // The list is a copy from the model, so sorting it by round leaves the cache alone.
            list.Sort((PCustomDataType.PGuildWarMatch o1, PCustomDataType.PGuildWarMatch o2) =>
            {
                // CompareTo orders the rows by ascending round.
                return o1.round.CompareTo(o2.round);
            });
            foreach (var v in list)
            {
                Transform child;
                if (i < grid_.transform.childCount)
                {
                    child = grid_.transform.GetChild(i);
                    child.gameObject.SetActive_EX(true);
                }
                else
                {
                    GameObject go = GameObject.Instantiate(temp_item);
                    child = go.transform;
                    UtilsHelper.AddChild(grid_.transform, child);
                }

                i++;

                string state;
                // A worked case: with current round 3 during fight time, rounds 1 and 2 show a
                // result, round 3 shows in progress, and round 4 shows not started. Outside fight
                // time, round 3 also shows not started.
                if (v.round < model.GetCurRound())
                {
                    // A betStatus of 1 counts as a win, and any other value shows a loss.
                    state = v.betStatus == 1 ? "[129f31]胜[-]" : "[ff0000]负[-]";
                }
                else if (v.round == model.GetCurRound() && model.IsInFightTime())
                {
                    state = "[e9c984]进行中[-]";
                }
                else
                {
                    state = "[a9a9a9]未开始[-]";
                }
                child.gameObject.FindInChild<UILabel>("lab_round").text = string.Format("[b55114]第{0}场", v.round);
                child.gameObject.FindInChild<UILabel>("lab_state").text = state;
            }
        }

        // Rows left over from a longer earlier list are hidden.
        int j = grid_.transform.childCount;
        while (i < j)
        {
            grid_.transform.GetChild(--j).gameObject.SetActive_EX(false);
        }
        grid_.Reposition();
        // The empty notice shows only when no row was filled.
        go_none.SetActive_EX(i == 0);
    }
}
