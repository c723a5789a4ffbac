using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using Com.Game.Module.BOSS;
using Com.Game.Module.Core;

/// <summary>
/// Reminder that a followed boss has respawned. The go button closes it and opens the boss panel of
/// the boss's type at that boss.
/// </summary>
public class BossResurgenceRemindView : BaseView<BossResurgenceRemindView>
{
    public override string url
    {
        get { return "UI/Boss/BossResurgenceRemindView.assetbundle"; }
    }

    public override bool isDestroy
    {
        get { return true; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.TopUILabyer; }
    }

    public override ShowTweenType isShowTween
    {
        get { return ShowTweenType.NORMAL; }
    }

    private BossRemindMode.BossType type;
    private uint boss;

    private Button btn_close;
    private Button btn_ok;
    private UILabel lab_;

    public void OpenView(BossRemindMode.BossType type, uint boss)
    {
        this.type = type;
        this.boss = boss;
        base.OpenView();
    }

    protected override void Init()
    {
        base.Init();
        btn_close = FindInChild<Button>("btn_close");
        btn_ok = FindInChild<Button>("root/btn_ok");
        lab_ = FindInChild<UILabel>("root/lab_");
    }

    protected override void AfterInit()
    {
        base.AfterInit();
        btn_close.onClick = OnCloseBtnClick;
        btn_ok.onClick = OnOkBtnClick;
    }

    protected override void HandleAfterOpenView()
    {
        base.HandleAfterOpenView();
        // Types without a boss row (guild boss) keep the plain text.
        string str = "[402d27]您关注的BOSS已复活";
        SysBossFight cfg = BaseDataMgr.instance.GetDataById<SysBossFight>(boss);
        if (cfg != null)
        {
            str = string.Format("[402d27]您关注的{0}-{1}已复活", cfg.boss_place, cfg.name);
        }
        lab_.text = str;
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseView();
    }

    /// <summary>
    /// The boss id goes to the panel as its extra data, which the dark boss tab reads as its target.
    /// </summary>
    private void OnOkBtnClick(GameObject go)
    {
        CloseView();
        Singleton<DungeonBossView>.Instance.OpenView((int)GetPanel(type), boss);
    }

    private static FUNCTION_OPEN GetPanel(BossRemindMode.BossType type)
    {
        switch (type)
        {
            case BossRemindMode.BossType.DarkBoss:
                return FUNCTION_OPEN.DARK_FIGHT;
            case BossRemindMode.BossType.BloodBoss:
                return FUNCTION_OPEN.BLOOD_BOSS;
            case BossRemindMode.BossType.GuildBoss:
                return FUNCTION_OPEN.GUILD_BOSS;
            case BossRemindMode.BossType.ZorkDoor:
                return FUNCTION_OPEN.ZORK_BOSS;
            default:
                return FUNCTION_OPEN.WORK_LEADER;
        }
    }
}
