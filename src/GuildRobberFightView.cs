/*
 * Fills one target label for the family robber fight. Init finds the label. The register and
 * cancel handlers attach DataUpdated to and detach it from GuildMode's dataUpdated event. When the
 * guild model reports code 39 or 40, SetDefault rebuilds the text. Which text it builds depends on
 * whether the current map is the guild map or the robber instance.
 */
using com.game;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.Experience;
using com.game.module.test;
using com.game.vo;
using Com.Game.Module.Guild;
using UnityEngine;

/// <summary>
/// 家族强盗战 界面
/// </summary>
[XLua.Hotfix(XLua.HotfixFlag.Stateless)]
public class GuildRobberFightView :BaseView<GuildRobberFightView>
{
    /// <summary>
    /// 家族强盗战 闯关目标
    /// </summary>
    UILabel lab_target;

    private bool flag = false;

    protected override void Init()
    {
        base.Init();
        lab_target = FindInChild<UILabel>("lab_target");
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();

        getBossName = false;
    }

    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();
    }

    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();

        GuildMode.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();

        GuildMode.Instance.dataUpdated -= DataUpdated;
    }

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);

        // Only events raised by the guild model singleton are handled here. Codes 39 and 40
        // rebuild the label, and every other code is left to the base class.
        if (sender == GuildMode.Instance)
        {
            if (code == 40 || code == 39)
            {
                SetDefault();
            }
        }
    }

    private string bossName = "家族强盗";
    private bool getBossName = false;

    void SetDefault()
    {
        // On the guild map the label shows the remaining robber count and the activity's remaining
        // time, using activity id 138. In the robber instance it shows the goal and the reward
        // count. On any other map the label keeps its previous text.
        if (MapParser.Instance.IsGuildMap)
        {
            lab_target.text = string.Format("剩余强盗数量:[{0}]{1}[-]\n\n活动剩余时间:[{2}]{3}", new object[] { "63eb63", GuildMode.Instance.RobberNumInFighting, "63eb63", ExperienceMode.Instance.GetActivityRemainTime(138, false) });
        }
        else if (MapParser.Instance.IsGuildRobber)
        {
            string str = string.Empty;
            str += string.Format("任务目标:\n击败所有敌人\n\n");

            SysGuildRobberVo sysVo = BaseDataMgr.instance.GetGuideRobberVoList(1);

            // If no config row exists for key 1, the right-hand number falls back to 0, so two
            // remaining rewards would read "2/0".
            str += string.Format("奖励次数:\n{0}/{1}", GuildMode.Instance.RobberRemainAwardTimes, sysVo != null ? sysVo.num_reward : 0);

            lab_target.text = str;
        }
    }

    public override void Update()
    {
        base.Update();
    }
}
