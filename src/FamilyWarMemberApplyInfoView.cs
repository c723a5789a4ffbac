/*
 * Shows the guild war member apply list. On open it asks FamilyWarControl for the list and repeats
 * the request every 5 seconds from Update. When the model caches the reply and raises Update_55_8,
 * DataUpdated rebuilds the grid from GetMemberApplyList. Rows reuse grid_ children, extra ones are
 * cloned from temp_item and leftovers are hidden. The scroll view is reset only on the first fill
 * after an open; frist tracks this, and HandleBeforeCloseView sets it back so the next open resets
 * again.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;

[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class FamilyWarMemberApplyInfoView : BaseView<FamilyWarMemberApplyInfoView>
{
    private GameObject go_bg;
    private GameObject go_title;
    private UILabel lab_title_rank;
    private UILabel lab_title_member;
    private UILabel lab_title_fight;

    private GameObject temp_item;
    private UIScrollView sv_;
    private UIGrid grid_;

    private GameObject go_desc;
    private UILabel lab_desc;
    private GameObject go_none;
    /// <summary>
    /// realtimeSinceStartup of the last list request; Update compares against it to pace the
    /// polling.
    /// </summary>
    private float timer;

    protected override void Init()
    {
        base.Init();
        go_bg = FindChild("go_bg");
        go_title = FindChild("go_title");
        this.lab_title_rank = this.FindInChild<UILabel>("go_title/lab_title_rank");
        this.lab_title_member = this.FindInChild<UILabel>("go_title/lab_title_member");
        this.lab_title_fight = this.FindInChild<UILabel>("go_title/lab_title_fight");

        temp_item = FindChild("temp_item");
        sv_ = this.FindInChild<UIScrollView>("list/sv_");
        grid_ = this.FindInChild<UIGrid>("list/sv_/grid_");

        go_desc = FindChild("go_desc");
        lab_desc = this.FindInChild<UILabel>("go_desc/lab_desc");
        go_none = FindChild("go_none");
    }

    protected override void DisposeLangText()
    {
        base.DisposeLangText();
        // The text carries NGUI colour markup; [-] closes the inner colour.
        lab_desc.text = "[83817f]出战战力最高的[129f31]15名[-]成员，作为家族报名战力并出战(每小时刷新)";
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        Singleton<FamilyWarControl>.Instance.Request_55_8();
        // Starting the timer here puts the first repeat request 5 seconds after the view opens.
        timer = Time.realtimeSinceStartup;
    }

    protected override void HandleBeforeCloseView()
    {
        // Re-armed so the first list shown after the next open resets the scroll position again.
        frist = true;
        base.HandleBeforeCloseView();
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        // Paired with the removal in CancelUpdateHandler so a closed view does not keep receiving
        // model updates.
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
        if (sender == Singleton<FamilyWarModel>.Instance)
        {
            if (code == FamilyWarModel.Update_55_8)
            {
                // frist is true only for the first reply after opening, so the 5-second refreshes
                // keep the player's scroll position.
                ShowList(frist);                
            }
        }
    }

    private bool frist = true;
    private void ShowList(bool restSV = true)
    {
        // Cleared before building so every later refresh during this open leaves the scroll view
        // alone.
        frist = false;
        List<PCustomDataType.PGuildWarApply> list = Singleton<FamilyWarModel>.Instance.GetMemberApplyList();
        int i = 0;
        if (list != null)
        {
            // Sorts the model's cached list in place, ascending by pos.
            list.Sort((PCustomDataType.PGuildWarApply o1, PCustomDataType.PGuildWarApply o2) =>
            {
                return o1.pos - o2.pos;
            });
            foreach( var v in list)
			{
                Transform child;
                // Reuses existing rows by index. With 3 children and 5 entries, rows 0–2 are
                // reused and rows 3 and 4 are cloned.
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

                PCustomDataType.PGuildWarApply data = v;
                // Own row is detected by name match and gets a different colour tag on every
                // label.
                bool isMe = MeVo.instance.Name == data.name;
				child.gameObject.FindInChild<UILabel>("lab_rank").text = string.Format("{0}{1}", isMe ? "[129f31]" : "[b55114]", data.pos);
                child.gameObject.FindInChild<UILabel>("lab_name").text = string.Format("{0}{1}", isMe ? "[129f31]" : "[b55114]", data.name);
                child.gameObject.FindInChild<UILabel>("lab_fight").text = string.Format("{0}{1}", isMe ? "[129f31]" : "[b55114]", data.fightPoint);
            }
        }

        // Hides surplus rows from the end down to i. With 5 children and 2 entries, children 4, 3
        // and 2 are hidden.
        int j = grid_.transform.childCount;
        while (i < j)
		{
            grid_.transform.GetChild(--j).gameObject.SetActive_EX(false);
        }
        grid_.Reposition();
        // The empty marker shows when the list is null or has no entries.
        go_none.SetActive_EX(i == 0);
        if (restSV)
		{
            sv_._Reset_();
        }

    }

    public override void Update()
    {
        base.Update();
        // Real time is used, so the poll is unaffected by Time.timeScale and repeats every 5
        // seconds while the view updates.
        if (Time.realtimeSinceStartup - timer > 5)
        {
            Singleton<FamilyWarControl>.Instance.Request_55_8();
            timer = Time.realtimeSinceStartup;
        }
    }
}
