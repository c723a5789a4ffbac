using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;

/// <summary>
/// The war areas of the current turn from the cached 55_1 state: the guild's own area (tier
/// letter and icon, or the lock while it has none) and one row per area with its tier.
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class FamilyWarGuildAreaInfoView : BaseView<FamilyWarGuildAreaInfoView>
{
    private GameObject temp_item;
    private UIGrid grid_;
    private GameObject go_none;
    private UILabel lab_myArea;
    private UISprite sp_myArea;

    protected override void Init()
    {
        base.Init();
        temp_item = FindChild("temp_item");
        grid_ = this.FindInChild<UIGrid>("list/sv_/grid_");
        go_none = FindChild("go_none");
        lab_myArea = this.FindInChild<UILabel>("go_mine/lab_myArea");
        sp_myArea = this.FindInChild<UISprite>("go_mine/sp_myArea");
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
        if (sender == Singleton<FamilyWarModel>.Instance && code == FamilyWarModel.Update_55_1)
        {
            ShowList();
        }
    }

    private void ShowList()
    {
        FamilyWarModel model = Singleton<FamilyWarModel>.Instance;
        // Areas are 1-based (GetDjstr) and icons 0-based (GetDjIcon); area 0 is none yet.
        int area = model.GetCurArea();
        lab_myArea.text = "[e9c984]本家族战区:[-]" + model.GetDjstr(area);
        sp_myArea.gameObject.SetActive_EX(area > 0);
        if (area > 0)
        {
            sp_myArea.SetCommon(model.GetDjIcon(area - 1));
        }

        List<PCustomDataType.PGuildWarZone> list = model.GetAreaInfo();
        int i = 0;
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

            // The zones come in tier order, so the row's place is its area number.
            NGUITools.FindInChild<UISprite>(child.gameObject, "area").SetCommon(model.GetDjIcon(i));
            i++;
            child.gameObject.FindInChild<UILabel>("lab_area").text = string.Format("[b55114]{0}战区", model.GetDjstr(i));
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
