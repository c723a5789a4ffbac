/*
 * Rows are pooled under the grid. ShowList reuses existing children in order and clones temp_item
 * only when the list grows past them. It then hides the leftover tail, so a redraw never destroys
 * rows. RegisterUpdateHandler and CancelUpdateHandler add and remove the same DataUpdated handler
 * on the model, so redraws happen only between those two calls.
 */
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game.vo;

/// <summary>
/// Lists the guilds enrolled in the clan war from the cached 55_9 message, ordered by place, with
/// the player's own guild marked. The list redraws whenever a new 55_9 arrives.
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class FamilyWarGuildApplyInfoView : BaseView<FamilyWarGuildApplyInfoView>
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
        // Both the sender and the code must match. Any other code the model raises leaves this
        // list as it is.
        if (sender == Singleton<FamilyWarModel>.Instance && code == FamilyWarModel.Update_55_9)
        {
            ShowList();
        }
    }

    private void ShowList()
    {
        List<PCustomDataType.PGuildWarApply> list = Singleton<FamilyWarModel>.Instance.GetGuildApplyList();
        int i = 0;
        if (list != null)
        {
            // Sorted in place by pos, so the model's cached list is reordered too.
            list.Sort((PCustomDataType.PGuildWarApply o1, PCustomDataType.PGuildWarApply o2) =>
            {
                // Subtraction sorts by ascending pos. For example, pos 3 against pos 1 gives 2, so
                // the guild at pos 1 comes first.
                return o1.pos - o2.pos;
            });
            foreach (var v in list)
            {
                Transform child;
                // Existing children are reused in order. With 3 rows built and 5 guilds, children
                // 0 to 2 are reused and 2 clones are added.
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

                // i counts the rows filled. After the loop it marks the first child to hide.
                i++;

                // The player's own guild is matched by name and drawn in another color.
                bool isMine = MeVo.instance.guildName == v.name;
                string color = isMine ? "[129f31]" : "[b55114]";
                child.gameObject.FindInChild<UILabel>("lab_rank").text = color + v.pos;
                child.gameObject.FindInChild<UILabel>("lab_name").text = color + v.name;
                child.gameObject.FindInChild<UILabel>("lab_fight").text = color + v.fightPoint;
            }
        }

        int j = grid_.transform.childCount;
        // Children are hidden from the last one down to index i. With 5 children and 2 guilds,
        // children 4, 3 and 2 are hidden.
        while (i < j)
        {
            grid_.transform.GetChild(--j).gameObject.SetActive_EX(false);
        }
        grid_.Reposition();
        // The empty notice shows only when no row was filled, which includes a null list.
        go_none.SetActive_EX(i == 0);
    }
}
