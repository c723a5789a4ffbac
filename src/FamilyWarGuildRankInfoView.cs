using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;

/// <summary>
/// This week's guild ranking (55_10): the guild's own rank and score, and one row per ranked guild
/// in the order the server sends them. The ranking is asked for again on every open.
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class FamilyWarGuildRankInfoView : BaseView<FamilyWarGuildRankInfoView>
{
    private GameObject temp_item;
    private UIGrid grid_;
    private GameObject go_none;
    private UILabel lab_myRank;
    private UILabel lab_myScore;

    protected override void Init()
    {
        base.Init();
        temp_item = FindChild("temp_item");
        grid_ = this.FindInChild<UIGrid>("list/sv_/grid_");
        go_none = FindChild("go_none");
        lab_myRank = this.FindInChild<UILabel>("go_mine/lab_myRank");
        lab_myScore = this.FindInChild<UILabel>("go_mine/lab_myScore");
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // The cached ranking shows at once; the reply redraws it through Update_55_10.
        ShowList();
        Singleton<FamilyWarControl>.Instance.Request_55_10();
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
        if (sender == Singleton<FamilyWarModel>.Instance && code == FamilyWarModel.Update_55_10)
        {
            ShowList();
        }
    }

    private void ShowList()
    {
        ushort rank = Singleton<FamilyWarModel>.Instance.GetGuildRank();
        lab_myRank.text = "[e9c984]本家族排名:[-]" + (rank > 0 ? rank.ToString() : "未上榜");
        lab_myScore.text = "[e9c984]本周家族积分:[-]" + Singleton<FamilyWarModel>.Instance.GetGuildScore();

        List<PCustomDataType.PGuildWarZoneGuildRank> list = Singleton<FamilyWarModel>.Instance.GetCurGuildRank();
        int i = 0;
        if (list != null)
        {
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

                // The rows come in rank order, so the rank is the row's place in the list.
                child.gameObject.FindInChild<UILabel>("lab_rank").text = string.Format("[b55114]{0}", i);
            }
        }

        int j = grid_.transform.childCount;
        while (i < j)
        {
            grid_.transform.GetChild(--j).gameObject.SetActive_EX(false);
        }
        grid_.Reposition();
        go_none.SetActive_EX(i == 0);
    }
}
