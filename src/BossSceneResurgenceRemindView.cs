/*
 * Shows a one-line notice naming the respawned boss and offers a shortcut into the dungeon boss
 * panel. OpenView stores the boss id before the base open, and HandleAfterOpenView later uses that
 * id to look up the name it shows. Init finds the two buttons and the label, and AfterInit binds
 * their clicks, so the clicks work only after both have run.
 */
using UnityEngine;
using com.game.module.test;
using com.game.manager;
using com.game.data;
using Com.Game.Module.BOSS;
using Com.Game.Module.Core;

/// <summary>
/// Reminder that a followed Zork door boss has respawned, shown over the scene. The go button
/// closes it and opens the Zork door panel.
/// </summary>
public class BossSceneResurgenceRemindView : BaseView<BossSceneResurgenceRemindView>
{
    public override string url
    {
        get { return "UI/Boss/BossSceneResurgenceRemindView.assetbundle"; }
    }

    public override bool isDestroy
    {
        get { return true; }
    }

    public override ViewLayer layerType
    {
        get { return ViewLayer.TopUILabyer; }
    }

    private uint boss;

    private Button btn_close;
    private Button btn_ok;
    private UILabel lab_;

    public void OpenView(BossRemindMode.BossType type, uint boss)
    {
        // Set before base.OpenView so the id is in place when the view draws its text.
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
        // This generic text stays when the SysBossFight table has no row for boss; [402d27] is an
        // NGUI color tag that tints the whole label.
        string str = "[402d27]魔域之门的BOSS已复活";
        SysBossFight cfg = BaseDataMgr.instance.GetDataById<SysBossFight>(boss);
        if (cfg != null)
        {
            // The boss name from the config row is inserted into the same colored sentence.
            str = string.Format("[402d27]魔域之门-{0}已复活", cfg.name);
        }
        lab_.text = str;
    }

    private void OnCloseBtnClick(GameObject go)
    {
        CloseView();
    }

    private void OnOkBtnClick(GameObject go)
    {
        CloseView();
        // The panel opens on the ZORK_BOSS function id, cast to int because OpenView takes an int.
        Singleton<DungeonBossView>.Instance.OpenView((int)FUNCTION_OPEN.ZORK_BOSS, null);
    }
}
