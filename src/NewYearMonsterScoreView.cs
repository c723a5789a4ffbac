/*
 * Shows the running damage total of the monster event: the score is reset to 0 on each open and
 * rewritten from the model's MonsterHurt whenever the model raises code 289.
 */
using com.game.module.test;
using com.game.Public.Message;
using UnityEngine;
using XLua;
using Com.Game.Module.Activity;

[Hotfix(HotfixFlag.Stateless)]
public class NewYearMonsterScoreView : BaseView<NewYearMonsterScoreView>
{
    private UILabel lab_title;
    private UILabel lab_score;
    private UILabel lab_desc;

    protected override void Init()
    {
        base.Init();
        lab_title = FindInChild<UILabel>("lab_title");
        lab_score = FindInChild<UILabel>("lab_score");
        lab_desc = FindInChild<UILabel>("lab_desc");
    }


    protected override void DisposeLangText()
    {
        base.DisposeLangText();

        lab_title.text = "本轮伤害统计:";
        lab_desc.text = "每20秒获得伤害奖励礼包,\n期间会有随机事件出现";
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // Resetting here keeps the previous round's total from showing before the first update
        // arrives.
        lab_score.text = "0";
    }

    /// <summary>
    /// 处理关闭面板前的事情
    /// </summary>
    protected override void HandleBeforeCloseView()
    {
        base.HandleBeforeCloseView();
    }


    public override void RegisterUpdateHandler()
    {
        base.RegisterUpdateHandler();
        Singleton<NewYearActivityMode>.Instance.dataUpdated += DataUpdated;
    }

    public override void CancelUpdateHandler()
    {
        base.CancelUpdateHandler();
        Singleton<NewYearActivityMode>.Instance.dataUpdated -= DataUpdated;
    }

    public override void DataUpdated(object sender, int code)
    {
        base.DataUpdated(sender, code);
        if (sender == Singleton<NewYearActivityMode>.Instance)
        {
            // Other codes, and events from other senders, leave the score unchanged.
            if (code == 289)
            {
                lab_score.text = Singleton<NewYearActivityMode>.Instance.MonsterHurt.ToString();
            }
        }
    }
}
