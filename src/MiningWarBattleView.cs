/*
 * Drives the mining-war battle overlay: a status panel with dig and pillage counters, a dig
 * countdown and a pillage log, and a result screen shown after a fight. `TryOpen` opens it on
 * qualifying maps, `Init` binds the widgets, and `MiningWarMode.dataUpdated` events route to
 * either the status refresh or the result screen by event code. `Update` re-draws the dig
 * countdown about once a second. The result screen starts an auto-leave timer whose id sits in
 * `vpId`, and `HandleBeforeCloseView` cancels it. Several buttons request leaving the copy and
 * queue a follow-up action on `MapMode.changeMapFunc`.
 */
using Assets.Scripts.com.game.module.Mining;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.module.battle;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using com.game.vo;
using com.u3d.bases.display.vo;
using Com.Game.Module.Arena;
using Com.Game.Module.Copy;
using Com.Game.Module.Pet;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MiningWarBattleView : BaseView<MiningWarBattleView>, BattleViewNode, IView
{
    private GameObject go_log;
    private GameObject go_base;
    private GameObject go_success;
    private GameObject go_panel;
    private UILabel lab_time;
    private UILabel lab_digTimes;
    private UILabel lab_pilligeTimes;
    private UILabel lab_log;
    private UILabel lab_tips;
    private UILabel lab_sliTime;
    private UIToggle tog_log;
    private UIWidgetContainer wc_log;
    private Button btn_pillage;
    private Button btn_success;
    private Button btn_success1;
    private UISprite meHead;
    private UISprite enemyHead;
    private UILabel meName;
    private UILabel enemyName;
    private UILabel mePower;
    private UILabel enemyPower;
    private UILabel lab_successNone;
    /// <summary>
    /// Id of the running auto-leave countdown timer. Zero means no timer is active, and
    /// `HandleBeforeCloseView` relies on that.
    /// </summary>
    private int vpId;
    private UIGrid gri_reward;
    private UISlider sli_time;
    /// <summary>
    /// Total dig duration for the current miner level, used as the denominator of the progress
    /// slider in `UpdateTime`.
    /// </summary>
    private uint digTime;
    private UISprite sp_label;
    private UISprite sp_diban;
    private UITextureLoader sp_bg_loader;
    private UIWidgetContainer wic_head;
    private GameObject go_winInfo;
    private UILabel go_failDesc;
    private UILabel lab_name;
    private UIGrid gri_strong;
    private GameObject go_failInfo;
    /// <summary>
    /// Seconds left before the result screen leaves on its own. It is reset to 5 on every open and
    /// shown in the leave button's label.
    /// </summary>
    private int downTime = 5;
    /// <summary>
    /// Time of the last countdown refresh, so `Update` can throttle `UpdateTime` to about once per
    /// second.
    /// </summary>
    private float time = Time.time;

    public MiningWarBattleView()
    {
    }

    public override bool IsLazyUI
    {
        get
        {
            return true;
        }
    }

    protected override void Init()
    {
        this.go_panel = base.FindChild("panel");
        base.FindInChild<Button>("panel/btn_log");
        base.FindInChild<Button>("panel/btn_list");
        this.lab_digTimes = base.FindInChild<UILabel>("panel/base/digTimes");
        this.lab_time = base.FindInChild<UILabel>("panel/base/time");
        this.lab_pilligeTimes = base.FindInChild<UILabel>("panel/base/pillgeTimes");
        this.tog_log = base.FindInChild<UIToggle>("panel/tog_reward");
        // The toggle switches between the counters view and the pillage log view (see
        // `ChangeState`).
        this.tog_log.onStateChange = new UIToggle.OnStateChange(this.ChangeState);
        this.go_log = base.FindChild("panel/log");
        this.go_base = base.FindChild("panel/base");

        // The log label itself is the click target, so tapping anywhere on the log text opens the
        // full log view.
        this.wc_log = base.FindInChild<UIWidgetContainer>("panel/log/scrollview/log");
        this.wc_log.onClick = (p_go) =>
        {
            MiningLogView.Instance.OpenView();
        };

        this.lab_log = base.FindInChild<UILabel>("panel/log/scrollview/log");
        this.btn_pillage = base.FindInChild<Button>("panel/btn_pillage");
        this.btn_pillage.onClick = ((GameObject p_go) =>
        {
            MiningPillageView.Instance.OpenView();
        });

        this.go_success = base.FindChild("success");
        this.meHead = base.FindInChild<UISprite>("success/info/0/Head");
        this.enemyHead = base.FindInChild<UISprite>("success/info/1/Head");
        this.meName = base.FindInChild<UILabel>("success/info/0/Name");
        this.enemyName = base.FindInChild<UILabel>("success/info/1/Name");
        this.mePower = base.FindInChild<UILabel>("success/info/0/power");
        this.enemyPower = base.FindInChild<UILabel>("success/info/1/power");
        this.btn_success = base.FindInChild<Button>("success/btn");
        this.lab_successNone = base.FindInChild<UILabel>("success/none");
        this.go_winInfo = base.FindChild("success/win");
        this.go_failDesc = base.FindInChild<UILabel>("success/bg/desc");
        this.btn_success1 = base.FindInChild<Button>("success1/btn");
        this.sp_bg_loader = base.FindInChild<UITextureLoader>("success/bg/diban1");
        this.sp_diban = base.FindInChild<UISprite>("success/bg/diban");
        this.sp_label = base.FindInChild<UISprite>("success/bg/diban1/label");
        this.lab_name = base.FindInChild<UILabel>("success/desc");
        this.wic_head = base.FindInChild<UIWidgetContainer>("success/info/1");
        this.gri_strong = base.FindInChild<UIGrid>("success/fail/strong");

        // Leaving the copy and then showing the reward fly-in are split: the quit is requested
        // first, then a callback is stored on `MapMode` that fires the animation half a second
        // later.
        this.btn_success.onClick = (GameObject o) =>
        {
            CopyMode.Instance.ApplyQuitCopy(false, 0u, 0, 0);
            MapMode.Instance.changeMapFunc = () =>
            {
                vp_Timer.In(0.5f, RewardItemMoveToTarget, null);
            };
        };
        this.gri_reward = base.FindInChild<UIGrid>("success/win/reward");
        this.lab_tips = base.FindInChild<UILabel>("success1/label");
        this.sli_time = base.FindInChild<UISlider>("panel/exp");
        this.lab_sliTime = base.FindInChild<UILabel>("panel/exp/desc");
        this.go_failInfo = base.FindChild("success/fail");
    }

    protected override void HandleAfterOpenView()
    {
        // Every open starts with the result screen hidden and no countdown, so a result from an
        // earlier battle is not carried over.
        this.go_success.SetActive(false);
        this.vpId = 0;
        this.downTime = 5;
        // On map 37102 the status panel is hidden entirely, while the rest of the view still opens
        // (`TryOpen` accepts that map too).
        go_panel.SetActive(MapParser.Instance.MapId != 37102);

        // `digTime` is loaded here and again in `UpdateInfo`, so the slider has a denominator even
        // before the first data event arrives.
        this.digTime = BaseDataMgr.instance.GetDataById<SysMiningWar>(MiningWarMode.Instance.info.minerLevel).time;
    }

    protected override void HandleBeforeCloseView()
    {
        // Cancels the auto-leave countdown so it cannot tick and quit the copy after the view is
        // closed.
        if (this.vpId != 0)
        {
            vp_Timer.CancelById(this.vpId);
            this.vpId = 0;
        }
    }

    private void ChangeState(bool b)
    {
        // `b` true shows the log and hides the counters; false does the reverse, so exactly one of
        // the two is visible.
        this.go_base.SetActive(!b);
        this.go_log.SetActive(b);
    }

    private void UpdateInfo()
    {
        // Refreshed per event because the miner level, and with it the dig duration, may have
        // changed.
        this.digTime = BaseDataMgr.instance.GetDataById<SysMiningWar>(MiningWarMode.Instance.info.minerLevel).time;
        // Counters render as remaining/max, e.g. 2 digs left of 5 gives "2/5".
        this.lab_digTimes.text = MiningWarMode.Instance.info.digRemainTimes + "/" + MiningWarMode.Instance.info.digMaxTimes;
        this.lab_pilligeTimes.text = MiningWarMode.Instance.info.pillageRemainTimes + "/" + MiningWarMode.Instance.info.pillageMaxTimes;
        UpdateTime();
        string text = string.Empty;
        this.lab_log.text = string.Empty;
        // Rebuilds the whole log from `pillageList` on each call, one line per entry ending in a
        // newline. The bracket tags are NGUI colour and underline markup.
        for (int i = 0; i < MiningWarMode.Instance.pillageList.Count; i++)
        {
            PCustomDataType.PMiningPillageLog pMiningPillageLog = MiningWarMode.Instance.pillageList[i];
            // A `replayId` of 0 marks a recapture entry. It reads as the player's own recapture
            // when the pillager name equals the player's name, and otherwise names the helper. A
            // non-zero `replayId` marks an entry where someone pillaged the player's miner.
            if (pMiningPillageLog.replayId == 0L)
            {
                if (pMiningPillageLog.pillager == MeVo.instance.Name)
                {
                    text += "[ffffff]成功夺回了挖矿奖励  [u][09c600]点击查看[/u]\n";
                }
                else
                {
                    text = text + "[e1513b]" + pMiningPillageLog.pillager + "[ffffff]帮你夺回了挖矿奖励  [u][09c600]点击查看[/u]\n";
                }
            }
            else
            {
                text = text + "[e1513b]" + pMiningPillageLog.pillager + "[ffffff]掠夺了你的矿工  [u][09c600]点击查看[/u]\n";
            }
        }
        this.lab_log.text = text;
    }

    private void UpdateRoleInfo()
    {
        // The opponent's data comes from `ArenaMode.vsPlayerAttr` and the player's from `MeVo`,
        // filling the two info slots 1 and 0 of the result screen.
        ItemSpriteExt.SetHeadIcon(this.enemyHead, ArenaMode.Instance.vsPlayerAttr.custom_icon, ArenaMode.Instance.vsPlayerAttr.job, ArenaMode.Instance.vsPlayerAttr.sex, ArenaMode.Instance.vsPlayerAttr._changJobLevel, true);
        ItemSpriteExt.SetHeadIcon(this.meHead, MeVo.instance.custom_icon, MeVo.instance.job, MeVo.instance.sex, MeVo.instance._changJobLevel, true);
        this.enemyName.text = ArenaMode.Instance.vsPlayerAttr.Name;
        this.meName.text = MeVo.instance.Name;
        this.enemyPower.text = ArenaMode.Instance.vsPlayerAttr.FightPoint.ToString();
        this.mePower.text = MeVo.instance.FightPoint.ToString();
    }

    private void RewardItemMoveToTarget()
    {
        // Animates the mining rewards from the `RewardItems` position, converted into the local
        // space of the bag button.
        Assets.Scripts.com.game.utils.GameUtils.RewardItemMoveToTarget(com.game.module.test.Singleton<MiningWarMode>.Instance.rewards, com.game.module.test.Singleton<com.game.module.main.MainBottomView>.Instance.btnBeibao.transform.InverseTransformPoint(com.game.module.test.Singleton<com.game.module.main.MainView>.Instance.RewardItems.transform.position));
    }

    private void UpdateResult()
    {
        this.go_success.SetActive(true);
        // The label is set now so it shows the full 5 seconds before the first timer tick.
        this.btn_success.label.text = "离开(" + this.downTime + "秒)";
        this.UpdateRoleInfo();
        // The fight counts as won if either result object reports `isWin` 1. `pillageResult` comes
        // from a pillage and `sizeBack` from the other result type; a null object counts as not
        // won.
        bool is_win = MiningWarMode.Instance.pillageResult != null && MiningWarMode.Instance.pillageResult.isWin == 1;
        if (is_win || (MiningWarMode.Instance.sizeBack != null && MiningWarMode.Instance.sizeBack.isWin == 1))
        {
            this.go_failInfo.SetActive(false);
            this.lab_name.text = "恭喜您战胜了[ffe400]" + ArenaMode.Instance.vsPlayerAttr.Name + "[-],果然实力非凡！";
            this.go_failDesc.color = new Color(0.8156863f, 0.60784316f, 0.007843138f);
            this.go_winInfo.SetActive(true);
            this.sp_bg_loader.Load("UI/CommonTex/TP_ZDSL", null);
            this.sp_diban.SetCommon("TP_ditu02");
            this.btn_success.highLight.spriteName = "btn_main3";
            this.btn_success.background.spriteName = "btn_main3";
            this.btn_success.label.effectColor = new Color(0.70980394f, 0.4f, 0.02745098f);
            this.sp_label.SetActive(true);
            // Ticks once per second with a count of 5, matching `downTime`'s reset value. The tick
            // that brings `downTime` to 0 quits the copy and queues the reward animation, just
            // like pressing the leave button.
            this.vpId = vp_Timer.In(1f, delegate
            {
                this.downTime--;
                if (this.downTime == 0)
                {
                    CopyMode.Instance.ApplyQuitCopy(false, 0u, 0, 0);
                    MapMode.Instance.changeMapFunc = () =>
                    {
                        vp_Timer.In(0.5f, RewardItemMoveToTarget, null);
                    };
                }
                this.btn_success.label.text = "离开(" + this.downTime + "秒)";
            }, 5, null);
            List<PCustomDataType.PKeyValue> list = null;
            // Rewards are read from `pillageResult` when present, and from `sizeBack` only
            // otherwise.
            if (MiningWarMode.Instance.pillageResult != null)
            {
                list = MiningWarMode.Instance.pillageResult.rewards;
                this.lab_successNone.text = string.Empty;
            }
            else if (MiningWarMode.Instance.sizeBack != null)
            {
                list = MiningWarMode.Instance.sizeBack.reward;
                this.lab_successNone.text = string.Empty;
            }
            // With no rewards the grid is emptied. The message depends on `sizeBack.isFirstWin`:
            // any value other than 1 shows the "already recovered by another player" text, and
            // otherwise the "owner already collected" text. Both paths return before the
            // head-click handler and the `PetMode` flag at the end of this method are set.
            if (list == null || list.Count == 0)
            {
                VoUtils.GetGameObjList(this.gri_reward, 0);
                if (MiningWarMode.Instance.sizeBack != null && MiningWarMode.Instance.sizeBack.isFirstWin != 1)
                {
                    this.lab_successNone.text = "已被其他玩家帮忙夺回（本次不消耗帮助次数）";
                    return;
                }
                this.lab_successNone.text = "该玩家已收矿（本次不消耗抢夺次数）";
                return;
            }
            else
            {
                // Each grid entry shows the item icon for the key and its amount as "X" plus the
                // value, e.g. key/val 1001/20 shows "X20" with item 1001's icon.
                List<GameObject> gameObjList = VoUtils.GetGameObjList(this.gri_reward, list.Count);
                for (int i = 0; i < gameObjList.Count; i++)
                {
                    ItemSpriteExt.SetItemIcon(NGUITools.FindInChild<UISprite>(gameObjList[i], "icon"), list[i].key);
                    NGUITools.FindInChild<UILabel>(gameObjList[i], "num").text = "X" + list[i].val;
                }
            }
        }
        else
        {
            go_failInfo.SetActive(true);
            this.lab_successNone.text = string.Empty;
            this.lab_name.text = "您被[ffe400]" + ArenaMode.Instance.vsPlayerAttr.Name + "[-]击败了,请再接再厉！";
            this.go_failDesc.color = new Color(0.050980393f, 0.49411765f, 0.65882355f);
            this.go_winInfo.SetActive(false);
            this.sp_label.SetActive(false);
            this.sp_diban.SetCommon("TP_ditu03");
            this.sp_bg_loader.Load("UI/CommonTex/TP_ZDSB", null);
            this.btn_success.highLight.spriteName = "btn_main2";
            this.btn_success.background.spriteName = "btn_main2";
            this.btn_success.label.effectColor = new Color(0.1882353f, 0.1882353f, 0.1882353f);
            // Same countdown as the win branch, but reaching zero only quits the copy and queues
            // no reward animation.
            this.vpId = vp_Timer.In(1f, delegate
            {
                this.downTime--;
                if (this.downTime == 0)
                {
                    CopyMode.Instance.ApplyQuitCopy(false, 0u, 0, 0);
                }
                this.btn_success.label.text = "离开(" + this.downTime + "秒)";
            }, 5, null);
            // Misc config 1066 supplies, in `num[0]`, a list of guide ids. Each one becomes an
            // entry in the fail-screen grid.
            var sysMisc = BaseDataMgr.instance.GetDataById<SysMiscClient>(1066u);
            var ggs = VoUtils.GetGameObjList(gri_strong, sysMisc.num[0].Length);
            for (int j = 0; j < ggs.Count; j++)
            {
                // `sysGuide` is declared inside the loop, so each button's closure keeps its own
                // guide rather than the last one.
                var sysGuide = BaseDataMgr.instance.GetDataById<SysGuideLimitVo>(sysMisc.num[0][j]);

                NGUITools.FindInChild<UILabel>(ggs[j], "num").text = sysGuide.name;
                NGUITools.FindInChild<UISprite>(ggs[j], "icon").spriteName = sysGuide.show_icon;
                // Clicking an entry leaves the copy and, after the map change, opens the UI guide
                // for that entry's id with a 0.5 second delay.
                NGUITools.FindInChild<Button>(ggs[j]).onClick = (GameObject p_go) =>
                {
                    CopyMode.Instance.ApplyQuitCopy(false, 0u, 0, 0);
                    MapMode.Instance.changeMapFunc = () =>
                    {
                            vp_Timer.In(0.5f, delegate {
                                Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID2(sysGuide.ID, null);
                            }, null);
                    };
                };
            }
        }
        // Clicking the opponent's head leaves the copy and then opens that player's info view,
        // using the arena opponent id read when the callback runs.
        this.wic_head.onClick = (GameObject p_go) =>
        {
            CopyMode.Instance.ApplyQuitCopy(false, 0u, 0, 0);
            MapMode.Instance.changeMapFunc = () =>
            {
                vp_Timer.In(0.5f, delegate ()
                {
                    com.game.module.test.Singleton<Com.Game.Module.Role.OtherInfoView>.Instance.OpenView(ArenaMode.Instance.vsPlayerAttr.Id);
                }, null);
            };
        };
        // Flags that pet main info must be fetched again.
        PetMode.Instance.needGetMainInfo = true;
    }

    private void UpdateTime()
    {
        // `finishTime` 0 and 1 are treated as markers for "not started" and "finished" rather than
        // timestamps. In both cases the slider is hidden and NPC arrows are shown.
        if (MiningWarMode.Instance.finishTime == 0u)
        {
            this.lab_time.text = "未开始";
            this.sli_time.gameObject.SetActive_EX(false);
            SetNpc(true);
        }
        else if (MiningWarMode.Instance.finishTime == 1u)
        {
            this.lab_time.text = "已完成";
            this.sli_time.gameObject.SetActive_EX(false);
            SetNpc(true);
        }
        else
        {
            // Otherwise `finishTime` is an absolute server timestamp, and the remaining time is
            // `finishTime` minus the current server time.
            this.lab_time.text = com.game.utils.TimeUtil.GetTimeHhmmss((int)MiningWarMode.Instance.finishTime - com.game.module.SystemData.ServerTime.Instance.Timestamp);
            this.sli_time.gameObject.SetActive_EX(true);
            // The slider shows the fraction of the dig still remaining. For example, 300 seconds
            // left of a 1200 second dig gives 0.25, so the bar shrinks as the dig goes on.
            this.sli_time.value = ((MiningWarMode.Instance.finishTime - com.game.module.SystemData.ServerTime.Instance.Timestamp) / (float)this.digTime);
            this.lab_sliTime.text = "挖矿中  " + com.game.utils.TimeUtil.GetTimeHhmmss((int)MiningWarMode.Instance.finishTime - com.game.module.SystemData.ServerTime.Instance.Timestamp);
            // NPC arrows are hidden only while a dig is running.
            SetNpc(false);
        }
    }

    void SetNpc(bool state)
    {
        // Applies the arrow state to every NPC currently displayed on the map.
        for (int i = 0; i < AppMap.Instance.NpcDisplayList.Count; i++)
        {
            AppMap.Instance.NpcDisplayList[i].SetJiantou(state);
        }
    }

    public override void Update()
    {
        // Runs the countdown refresh about once per second rather than every frame.
        if (Time.time - time >= 1f)
        {
            time = Time.time;
            UpdateTime();
        }
    }

    public override void RegisterUpdateHandler()
    {
        // Subscribes `UpdateDate` to mode data events. `CancelUpdateHandler` removes the same
        // delegate, so the two calls must be paired.
        MiningWarMode.Instance.dataUpdated += this.UpdateDate;
    }

    public override void CancelUpdateHandler()
    {
        MiningWarMode.Instance.dataUpdated -= UpdateDate;
    }

    private void UpdateDate(object sender, int code)
    {
        // Codes 9, 3, 1, 5 and 6 refresh the status panel, code 7 shows the battle result, and any
        // other code is ignored.
        if (code == 9 || code == 3 || code == 1 || code == 5 || code == 6)
        {
            UpdateInfo();
        }
        else if (code == 7)
        {
            UpdateResult();
        }
    }

    public bool TryOpen(BattleView battle)
    {
        // Accepts mining-war maps and map 37102. On a match it closes the battle's top view, shows
        // the exit button and opens this view. It returns false otherwise, so the caller can try
        // other views.
        if (MapParser.Instance.IsMiningWarMap || MapParser.Instance.MapId == 37102)
        {
            battle.CloseTopView(false);
            MainTopRightView.Instance.SetShowExit(true);
            OpenView();
            gameObject.SetActive(true);
            return true;
        }
        return false;
    }
}
