/*
 * Drives the in-battle panel for the experience dungeon: a live tracker of kills, experience, rate
 * bonus and rating tier, a kill-combo counter, and a result screen with double-reward and leave
 * buttons. CopyMode events trigger redraws: code 5 refreshes the tracker from expBattleInfo, and
 * code 4 builds the result screen from expSuccessInfo. RoleMode monster-death events feed the
 * combo counter. The battle view opens the panel through TryOpen; opening runs ClearData before
 * UpdateInfo, so the tracker starts from an empty progress message.
 */
namespace Com.Game.Module.Copy
{
using UnityEngine;
using System.Collections.Generic;
using Com.Game.Module.Role;
using com.game;
using com.game.data;
using com.game.manager;
using com.game.vo;
using com.game.utils;
using com.game.Public.Confirm;
using com.game.module.test;
using com.game.module.map;
using com.game.module.main;

/// <summary>
/// Battle panel node that claims the screen only when the current map is an experience dungeon.
/// </summary>
public class ExpCopyBattleView : BaseView<ExpCopyBattleView> , BattleViewNode, IView
{
    private UILabel lab_num;
    private UILabel lab_add;
    private UILabel lab_exp;
    private UILabel lab_vip;

    private UILabel lab_double;
    private UILabel lab_tips;

    private UILabel lab_successDoubleGet;
    private UILabel lab_successExp;
    private UILabel lab_successVip;
    private UILabel lab_successNew;
    private UILabel lab_successNum;

    private UILabel lab_actNum;

    private Button btnLeft;
    private GameObject container;
    private GameObject mainContainer;

    private GameObject success;
    private GameObject isNew;

    private GameObject go_act;

    private UIGrid gri_reward;

    private UISprite sp_curLevel;

    private UISprite sp_exp;
    private UISprite sp_act;

    private UITextureLoader tl_level;

    private SysExpDungeonVo curVo;

    private Button btn_double;
    private TweenScale ts;

    /// <summary>
    /// True while the collapsible tracker is expanded; FunctionMenuSwitch flips it through the ref
    /// argument.
    /// </summary>
    private bool isOpen = true;

    /// <summary>
    /// Handle of the repeating combo-countdown timer, kept so a new kill can cancel the running
    /// countdown.
    /// </summary>
    private int vpId;
    private float curActTime;
    /// <summary>
    /// Length of the combo window in seconds; the fill sprite shows curActTime / actTime.
    /// </summary>
    private float actTime = 7f;
    private int QuitVpId;
    private GameObject Effect;

    /// <summary>
    /// Rating tier reached so far, counted from 0 (no threshold met) up to the number of evaluation
    /// thresholds.
    /// </summary>
    private int curLevel;
    private int actNum;

    /// <summary>
    /// Result-screen grade texts, read as lvls[grade - 1], so grade 1 maps to the first entry and
    /// grade 7 to the last.
    /// </summary>
    private string[] lvls = new string[]
    {
        "评级SSS！",
        "评级SS！",
        "评级S！",
        "评级A！",
        "评级B！",
        "评级C！",
        "评级D！",

    };

    public ExpCopyBattleView()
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
        mainContainer = FindChild("container");

        success = FindChild("success");

        btnLeft = FindInChild<Button>("container/btnLeft");
        // The left button collapses or expands the tracker container.
        btnLeft.onClick = (GameObject o) =>
        {
            FunctionMenuSwitch(container, ref isOpen, btnLeft);
        };

        container = FindChild("container/container");

        lab_num = FindInChild<UILabel>("container/container/wave/label");

        lab_add = FindInChild<UILabel>("container/container/expadd/label");
        lab_exp = FindInChild<UILabel>("container/container/award/label");
        lab_vip = FindInChild<UILabel>("container/container/VipExpAdd/label");

        lab_tips = FindInChild<UILabel>("container/container/tips");

        lab_actNum = FindInChild<UILabel>("actGo/actNum");


        lab_successDoubleGet = FindInChild<UILabel>("success/doubleGet/label");
        lab_successExp = FindInChild<UILabel>("success/award/label");
        lab_successVip = FindInChild<UILabel>("success/VipExpAdd/label");

        lab_successNew = FindInChild<UILabel>("success/new/label");
        lab_successNum = FindInChild<UILabel>("success/wave/label");

        FindInChild<UISprite>("container/container/award/icon").SetItemIcon(900000);

        btn_double = FindInChild<Button>("success/btn_double");
        // Charges for the double reward and then leaves the dungeon back to ExpCopyView. This cost
        // calculation repeats the one in UpdateSuccess, so the charged amount matches the
        // displayed price.
        btn_double.onClick = (GameObject o) =>
        {
            SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4808);
            uint cost = priceVo.diam[0];
            // On map 32201 the double reward is free, and the diamond check below is skipped.
            if (MapParser.Instance.MapId == 32201u)
            {
                cost = 0;
            }
            // When helper 484 is open, the price can scale by the helper's run count, capped at
            // the remaining runs. It scales only if the bag holds enough of the config item for
            // every run. Example: diam[0] = 20, GetCurTimes = 3 and remainTimes = 2 give num = 2;
            // with expVo.num = 2 and 5 items, 5 >= 4, so cost = 40.
            if (Singleton<HookHelperModel>.Instance.IsOpen(484))
            {
                uint num = (uint)Singleton<HookHelperModel>.Instance.GetCurTimes(484);
                SysExpDungeonVo expVo = GetCurVo();
                if (num > Singleton<CopyMode>.Instance.expCopyInfo.remainTimes)
                {
                    num = Singleton<CopyMode>.Instance.expCopyInfo.remainTimes;
                }
                int count = (int)(expVo != null ? Singleton<GoodsMode>.Instance.getGoodsCountInBag(expVo.item, -1) : 0u);
                if (count >= num * (expVo != null ? expVo.num : 1))
                {
                    cost *= num;
                }
            }
            // If diamonds fall short, OK opens the mall pay page, and Cancel leaves the dungeon
            // without the double reward.
            if (cost > MeVo.instance.diamond && MapParser.Instance.MapId != 32201u)
            {
                ConfirmMgr.Instance.ShowCommonAlert(VoUtils.GetMoneyName((uint)priceVo.money) + "不足，是否前往充值？", "OK_CANCEL", delegate {
                    Singleton<com.game.module.Mall.MallMainView>.Instance.OpenView(com.game.module.Mall.MallMainView.OpenType.Pay);
                }, "确定", delegate {
                    Singleton<MapMode>.Instance.changeMapFunc = Singleton<ExpCopyView>.Instance.OpenView;
                    Singleton<CopyMode>.Instance.ApplyQuitCopy(true, 10000u, 225, 10);
                }, "取消", 0, null);
            }
            else
            {
                // The double request is sent before the quit, and changeMapFunc is set first so
                // ExpCopyView opens after the map change.
                Singleton<CopyControl>.Instance.Request_8_73();
                Singleton<MapMode>.Instance.changeMapFunc = Singleton<ExpCopyView>.Instance.OpenView;
                Singleton<CopyMode>.Instance.ApplyQuitCopy(true, 10000u, 225, 10);
            }
        };

        // Leaves without doubling, returning to ExpCopyView like the other exits.
        FindInChild<Button>("success/btn_continue").onClick = (GameObject o) =>
        {
            Singleton<MapMode>.Instance.changeMapFunc = Singleton<ExpCopyView>.Instance.OpenView;
            Singleton<CopyMode>.Instance.ApplyQuitCopy(true, 10000u, 225, 10);
        };

        FindInChild<Button>("btn_exp").SetActive(false);

        isNew = FindChild("success/new");

        gri_reward = FindInChild<UIGrid>("success/reward");

        tl_level = FindInChild<UITextureLoader>("success/level");

        sp_curLevel = FindInChild<UISprite>("container/container/level");
        sp_exp = FindInChild<UISprite>("container/container/exp");

        sp_act = FindInChild<UISprite>("actTime");
        go_act = FindChild("actGo");

    }

    protected override void HandleAfterOpenView()
    {
        ClearData();

        UpdateInfo();
    }

    protected override void HandleBeforeCloseView()
    {
        // Clearing curVo makes UpdateInfo reload the dungeon config on the next open.
        curVo = null;
        // Re-expands a collapsed tracker so the next open starts expanded.
        if (!isOpen)
        {
            FunctionMenuSwitch(container, ref isOpen, btnLeft);
        }
    }

    /// <summary>
    /// Resets counters and labels, cancels both timers and hides the combo and result widgets. It
    /// swaps in an empty progress message, so the UpdateInfo call that follows reads zero kills and
    /// zero experience.
    /// </summary>
    private void ClearData()
    {
        lab_num.text = 0.ToString();
        lab_exp.text = 0.ToString();
        lab_vip.text = "0%";
        lab_add.text = "0%";
        vpId = 0;
        curActTime = 0;
        curLevel = 0;
        actNum = 0;


        vp_Timer.CancelById(QuitVpId);
        vp_Timer.CancelById(vpId);
        go_act.SetActive(false);
        success.SetActive(false);
        sp_act.fillAmount = 0;
        Singleton<CopyMode>.Instance.expBattleInfo = new Proto.DungeonExpDungeonProgressMsg_8_70();
    }

    public override void RegisterUpdateHandler()
    {
        Singleton<CopyMode>.Instance.dataUpdated += DataUpdate;
        Singleton<RoleMode>.Instance.dataUpdatedWithParam += DataUpdateWithParamHandler;
    }

    public override void CancelUpdateHandler()
    {
        Singleton<CopyMode>.Instance.dataUpdated -= DataUpdate;
        Singleton<RoleMode>.Instance.dataUpdatedWithParam -= DataUpdateWithParamHandler;
    }

    /// <summary>
    /// 更新连击数
    /// </summary>
    private void UpdateAct()
    {
        // Each kill raises the count and restarts the countdown. While a pop tween is still
        // running, the count text still updates but no new pop starts, because ts is cleared only
        // when the tween ends.
        go_act.SetActive_EX(true);
        actNum++;

        lab_actNum.text = actNum.ToString();

        if (ts == null)
        {
            lab_actNum.transform.localScale = Vector3.one * 2;
            ts = TweenScale.Begin(lab_actNum.gameObject, 0.1f, Vector3.one);
            EventDelegate.Add(ts.OnEnd, () =>
            {
                ts = null;
            });
        }

        curActTime = actTime;

        vp_Timer.CancelById(vpId);
        sp_act.fillAmount = 1;
        // Ticks every 0.2 s, lowering the fill from 1. After about 35 ticks (7 s) the counter
        // hides and resets. Ticks arriving after the view closes do nothing.
        vpId = vp_Timer.In(0.2f, () =>
        {
            if (!IsOpened)
            {
                return;
            }

            curActTime -= 0.2f;
            sp_act.fillAmount = curActTime / actTime;
            if (curActTime <= 0)
            {
                go_act.SetActive_EX(false);
                actNum = 0;
            }

        }, 37);
    }

    private void DataUpdateWithParamHandler(object sender, int code, object param)
    {
        // Only death events under code 5813 count, and only when the local player is the killer.
        if (code == 5813)
        {
            Proto.MapMultiBattleMonDeadMsg_4_20 vo = (Proto.MapMultiBattleMonDeadMsg_4_20)param;
            if (vo.killer == MeVo.instance.Id)
            {
                UpdateAct();
            }
        }
    }

    private void DataUpdate(object sender, int code)
    {
        if (code == 5)
        {
            UpdateInfo();
        }
        else if (code == 4)
        {
            UpdateSuccess();
        }
    }

    /// <summary>
    /// Returns the first experience-dungeon config, excluding id 32201, whose inclusive range
    /// level[0]..level[1] contains the player's level, or null if none matches.
    /// </summary>
    private SysExpDungeonVo GetCurVo()
    {
        List<SysExpDungeonVo> expVos = BaseDataMgr.instance.GetDataListByType<SysExpDungeonVo>().FindAll(o => o.id != 32201u);
        for (int i = 0; i < expVos.Count; i++)
        {
            if (expVos[i].level[0] <= MeVo.instance.Level && expVos[i].level[1] >= MeVo.instance.Level)
            {
                return expVos[i];
            }
        }
        return null;
    }

    private void UpdateSuccess()
    {
        // Closes all other views before showing the result screen and the button effect.
        ViewManager.CloseAllView();
        createEffect();

        success.SetActive(true);

        SysPriceVo priceVo = BaseDataMgr.instance.GetDataById<SysPriceVo>(4808);
        (FindInChild<UISprite>("success/btn_double/priceType")).SetItemIcon(VoUtils.GetMoneyIcon((uint)priceVo.money));
        // Map 32201 starts guide script 327 and shows a price of 0; any other map shows the same
        // cost as the double button charges.
        if (MapParser.Instance.MapId == 32201u)
        {
            com.game.module.Guide.GuideScriptManager.Instance.BeginScript(327);
            (FindInChild<UILabel>("success/btn_double/price")).text = "0";
        }
        else
        {
            uint cost = priceVo.diam[0];
            if (Singleton<HookHelperModel>.Instance.IsOpen(484))
            {

                uint num = (uint)Singleton<HookHelperModel>.Instance.GetCurTimes(484);
                SysExpDungeonVo expVo = GetCurVo();
                if (num > Singleton<CopyMode>.Instance.expCopyInfo.remainTimes)
                {
                    num = Singleton<CopyMode>.Instance.expCopyInfo.remainTimes;
                }
                int count = (int)(expVo != null ? Singleton<GoodsMode>.Instance.getGoodsCountInBag(expVo.item, -1) : 0u);
                if (count >= num * (expVo != null ? expVo.num : 1))
                {
                    cost *= num;
                }
            }

            (FindInChild<UILabel>("success/btn_double/price")).text = cost.ToString();
        }

        // The experience amount is the reward entry with key 900000; both the base and the extra
        // line show this value.
        ulong exp = Singleton<CopyMode>.Instance.expSuccessInfo.list.Find(o => o.key == 900000u).val;
        lab_successDoubleGet.text = "额外获得经验" + VoUtils.GetStringValue(exp);
        lab_successExp.text = "获得经验" + VoUtils.GetStringValue(exp);
        lab_successVip.text = lab_vip.text;
        lab_successNum.text = Singleton<CopyMode>.Instance.expBattleInfo.killMon.ToString();
        FindInChild<UILabel>("success/btn_continue/label").text = "残忍拒绝";

        int[] level = StringUtils.GetArrayStringToInt(MapParser.Instance.MapVo.evaluation);
        // Grade 0 shows texture img_0 and the last rating text. Otherwise the texture index counts
        // down from the threshold count: with 7 thresholds, grade 1 loads img_7 and grade 7 loads
        // img_1.
        if (Singleton<CopyMode>.Instance.expSuccessInfo.grade == 0)
        {
            tl_level.Load("UI/ExpCopy/texture/img_0");
            lab_successNew.text = "首次达成" + MapParser.Instance.MapVo.name + "评级D！";
        }
        else
        {
            tl_level.Load("UI/ExpCopy/texture/img_" + (level.Length - Singleton<CopyMode>.Instance.expSuccessInfo.grade + 1));
            lab_successNew.text = "首次达成" + MapParser.Instance.MapVo.name + lvls[Singleton<CopyMode>.Instance.expSuccessInfo.grade - 1];
        }

        // Pops the "new" badge in from triple scale only when the server flags a new best grade.
        if (Singleton<CopyMode>.Instance.expSuccessInfo.isNewGrade == 1)
        {
            isNew.transform.localScale = Vector3.one * 3;
            TweenScale.Begin(isNew, 0.2f, Vector3.one);
            isNew.SetActive(true);
        }
        else
        {
            isNew.SetActive(false);
        }
    }

    private void createEffect()
    {
        // The effect is created only while Effect is unset. It loads asynchronously, then attaches
        // under the double button at 1.5x scale.
        if (!Effect)
        {
            com.game.manager.AssetManager.Instance.LoadAsset<GameObject>("Effect/UI/10493.assetbundle", (obj) =>
            {
                if (obj != null)
                {
                    obj.name = "effect";
                    Effect = NGUITools.AddChild(btn_double.gameObject, obj);
                    Effect.transform.localScale = Vector3.one * 1.5f;
                }

            });
        }

    }

    public void UpdateInfo()
    {
        // The config is keyed by the current map id and cached until the view closes.
        if (null == curVo)
        {
            curVo = BaseDataMgr.instance.GetDataById<SysExpDungeonVo>(MapParser.Instance.MapId);
        }

        // expRate is in hundredths of a percent; for example, 250 shows as 2.5%.
        lab_add.text = Singleton<CopyMode>.Instance.expBattleInfo.expRate / 100f + "%";
        lab_exp.text = VoUtils.GetStringValue(Singleton<CopyMode>.Instance.expBattleInfo.totalExp);
        lab_num.text = Singleton<CopyMode>.Instance.expBattleInfo.killMon.ToString();
        int progress = 0;
        int maxProgress = 0;
        // Thresholds are read in order, and the first one the kill count reaches sets curLevel =
        // count - index. With [100, 60, 30] and 45 kills, index 2 matches, so curLevel = 1. The
        // tier sprite pops only when the tier rises.
        int[] level = StringUtils.GetArrayStringToInt(MapParser.Instance.MapVo.evaluation);
        for (int i = 0; i < level.Length; i++)
        {
            if (Singleton<CopyMode>.Instance.expBattleInfo.killMon >= level[i])
            {
                if (curLevel < level.Length - i)
                {
                    sp_curLevel.transform.localScale = Vector3.one * 3;
                    TweenScale.Begin(sp_curLevel.gameObject, 0.2f, Vector3.one);
                }

                curLevel = level.Length - i;
                break;
            }
        }
        // At the top tier the bar is shown full.
        if (curLevel == level.Length)
        {
            lab_tips.text = string.Format("[ffe25d]已获得全部经验奖励", curVo.reward[0]);
            maxProgress = 1;
            progress = 1;
        }
        else if (curLevel == 0)
        {
            maxProgress = level[level.Length - 1];
            progress = Singleton<CopyMode>.Instance.expBattleInfo.killMon;
            lab_tips.text = string.Format("[ffe25d]再击杀[e02f54]{0}只[ffe25d]怪物\n额外获得[63eb63]{1}[ffe25d]经验", maxProgress - progress, curVo.reward[curVo.reward.Length - 1]);
        }
        else
        {
            // Otherwise the bar spans the current threshold to the next one. Example: [100, 60,
            // 30] with 45 kills gives max = 60 - 30 = 30 and progress = 15; the tip says 15 more
            // kills and uses reward[Length - 2].
            maxProgress = level[level.Length - curLevel - 1] - level[level.Length - curLevel];
            progress = Singleton<CopyMode>.Instance.expBattleInfo.killMon - level[level.Length - curLevel];
            lab_tips.text = string.Format("[ffe25d]再击杀[e02f54]{0}只[ffe25d]怪物\n额外获得[63eb63]{1}[ffe25d]经验", maxProgress - progress, curVo.reward[curVo.reward.Length - 1 - curLevel]);
        }

        sp_curLevel.spriteName = "degnji_" + curLevel;
        sp_exp.fillAmount = progress / (float)maxProgress;

        // The VIP bonus comes from droit 13 at the player's VIP level. Its value is divided by 100
        // using integer division, so "1500" shows as 15%.
        SysVipDroitVo droit = BaseDataMgr.instance.GetDataById<SysVipDroitVo>(MeVo.instance.vip, 13u);
        if (droit == null)
        {
            lab_vip.text = "0%";
        }
        else
        {
            lab_vip.text = (int.Parse(droit.value) / 100) + "%";
        }
    }

    /// <summary>
    /// Pops the object to 1.5x over 0.2 s, then snaps it back to 1x after 0.3 s.
    /// </summary>
    private void PlayTween(GameObject go)
    {
        go.transform.localScale = Vector3.one;
        TweenScale.Begin(go, 0.2f, new Vector3(1.5f, 1.5f));
        vp_Timer.In(0.3f, () =>
        {
            go.transform.localScale = Vector3.one;
        });
    }

    /// <summary>
    /// Called by the battle view for each node. On an experience dungeon it hides the battle top
    /// view, shows the exit button, opens this view and returns true.
    /// </summary>
    public bool TryOpen(com.game.module.battle.BattleView battle)
    {
        if (MapParser.Instance.IsExpCopy)
        {
            battle.CloseTopView(false);
            Singleton<MainTopRightView>.Instance.SetShowExit(true);
            OpenView();
            this.gameObject.SetActive(true);
            return true;
        }
        return false;
        
    }

    /// <summary>
    /// Slides the tracker container between x = -250 (hidden) and 0 over 0.5 s, keeping
    /// mainContainer's y and z.
    /// </summary>
    public void SetActive(bool active)
    {
        if (active)
        {
            Vector3 pos = mainContainer.transform.localPosition;
            TweenUtils.AddTweenPositionComponent(container, new Vector3(-250, pos.y, pos.z), new Vector3(0, pos.y, pos.z), 0.5f, true, UITweener.Method.EaseIn);
        }
        else
        {
            Vector3 pos = mainContainer.transform.localPosition;
            TweenUtils.AddTweenPositionComponent(container, new Vector3(0, pos.y, pos.z), new Vector3(-250, pos.y, pos.z), 0.5f, true, UITweener.Method.EaseIn);
        }
    }
}

}
