/*
 * Runs the main in-game HUD and coordinates the many singleton sub-views that sit inside its
 * prefab. Init hands each sub-view its child object. HandleAfterOpenView opens the sub-views and
 * subscribes to battle, campfire and transfer-power updates, and HandleBeforeCloseView closes them
 * and removes those subscriptions. Other code pushes goods, item, experience, barrage and
 * skill-name entries into the static queues. Update checks them every half second, spawning
 * short-lived popups that timers destroy. The view also flies newly unlocked function icons to
 * their buttons, drops red-packet and robber gift icons, shows kill and welcome tips, and drives
 * the transfer-power countdown bar.
 */
namespace com.game.module.main
{
    using Assets.Scripts.com.game.module.Blood;
    using Assets.Scripts.com.game.module.BloodTask;
    using Assets.Scripts.com.game.module.DungeonTeam;
    using Assets.Scripts.com.game.module.effect;
    using Assets.Scripts.com.game.module.Fishing;
    using Assets.Scripts.com.game.module.main;
    using Assets.Scripts.com.game.module.RedPacket;
    using Assets.Scripts.com.game.utils;
    using com.game;
    using com.game.autoroad;
    using com.game.data;
    using com.game.manager;
    using com.game.module;
    using com.game.module.Activity;
    using com.game.module.battle;
    using com.game.module.effect;
    using com.game.module.GetTrumpEffectView;
    using com.game.module.Guide;
    using com.game.module.hud;
    using com.game.module.login;
    using com.game.module.LoginAward;
    using com.game.module.map;
    using com.game.module.marry;
    using com.game.module.NpcDialog;
    using com.game.module.Ping;
    using com.game.module.Task;
    using com.game.module.test;
    using com.game.Public.Confirm;
    using com.game.Public.LevelUpEffect;
    using com.game.Public.Message;
    using com.game.vo;
    using com.u3d.bases.display;
    using com.u3d.bases.display.controler;
    using Com.Game.Module.Activity;
    using Com.Game.Module.Chat;
    using Com.Game.Module.CommonNewItemsAlert;
    using Com.Game.Module.Copy;
    using Com.Game.Module.Guild;
    using Com.Game.Module.Role;
    using Com.Game.Module.SystemSetting;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class MainView : BaseView<MainView>
    {
        /// <summary>
        /// Experience entries queued while hanging up, each an array of goods id, count and an
        /// optional bonus at index 2. Update clears the whole queue once it holds 50 or more
        /// entries and otherwise shows one entry per half-second tick.
        /// </summary>
        public static Queue<ulong[]> HangUpExpQueue = new Queue<ulong[]>();
        /// <summary>
        /// Reward entries with the same layout as HangUpExpQueue: goods id, count and an optional
        /// bonus. Update discards the queue at 50 entries and skips it on any tick that showed a
        /// goods entry.
        /// </summary>
        public static Queue<ulong[]> itemQueue = new Queue<ulong[]>();
        /// <summary>
        /// Pairs of item id and count shown through ShowGoods, one per tick. These take priority
        /// over itemQueue on the same tick.
        /// </summary>
        public static Queue<uint[]> goodsQueue = new Queue<uint[]>();
        /// <summary>
        /// Barrage texts. Update shows one per tick only on a marry map; on any other map the whole
        /// queue is dropped.
        /// </summary>
        public static Queue<string> barrageQueue = new Queue<string>();
        /// <summary>
        /// Skill names shown one per tick by ShowSkillName and cleared on close or on the
        /// map-change code handled in UpdateMap.
        /// </summary>
        public static Queue<string> skillQueue = new Queue<string>();
        private Button btn_gn_sl;
        private Button btn_gn_xxzl;
        private bool _canOperate = true;
        /// <summary>
        /// Cached visibility so SetCommonViewVisble only forwards real changes to the sub-views.
        /// </summary>
        private bool isCommonVisible = true;
        public BattleSkillsView skillView = new BattleSkillsView();
        private uint selectRoleId;
        private string selectRolename = string.Empty;
        private GameObject quitObj;
        private GameObject TeleportView;
        private GameObject copyPhaseView;
        public Button btnQuit;
        private BoxCollider maskBox;
        /// <summary>
        /// Experience threshold read from the misc config row in AfterInit. Experience entries
        /// below it are skipped by GetItemQueue and by the hang-up branch of ShowItem. It stays 0
        /// if the row is missing, which lets every entry through.
        /// </summary>
        private ulong minExpShow;
        /// <summary>
        /// Set on a press of the transfer-power background so the blocking message shows once per
        /// press; the release clears it.
        /// </summary>
        private bool ShowTransPowerTips;
        private UILabel lab_tarMap;
        private UISprite spr_transPower;
        private GameObject go_transPower;
        private List<GameObject> skillList = new List<GameObject>();
        private SysTransPower transPowerInfo;
        private MonsterHurtView hurtView;
        public TweenPosition redPacketTweenPosition;
        public TweenShake redPacketTweenShake;
        public GameObject redPacket;
        public TweenPosition robberTweenPosition;
        public TweenShake robberTweenShake;
        public UIWidgetContainer robber;
        private GameObject robberEffect;
        private const float mapSwitchingSliderCountDown = 3f;
        private UISlider mapSwitchingSlider;
        private UILabel countDown;
        private UILabel welcomeTip;
        private TweenPosition welcomePosition;
        private TweenAlpha welcomeAlpha;
        public GameObject RewardItems;
        public GameObject RewardItemsMode;
        private float MapSwitchingSliderEndTime = -1f;
        /// <summary>
        /// Time.time of the last half-second tick in Update.
        /// </summary>
        private float timer;
        /// <summary>
        /// Seconds left on the team-task reward countdown. While it is at least 0, each tick lowers
        /// it by 0.5 and may queue a reward entry.
        /// </summary>
        public float learnBloonTime;
        private string curMapName = string.Empty;
        /// <summary>
        /// Transfer-power countdown in seconds, with -1 meaning inactive. UpdateBattleMode sets it
        /// to the configured duration, and Update lowers it by 0.5 per tick until it resets it to
        /// -1 and hides the bar.
        /// </summary>
        private float TransPowerDownTime = -1f;
        /// <summary>
        /// True when the current tick already showed a goods popup, which holds itemQueue back
        /// until a later tick.
        /// </summary>
        private bool havGoods;
        /// <summary>
        /// Guard that keeps only one LateUpdateFunOpenState coroutine doing work at a time.
        /// </summary>
        private bool isLateUpdating;
        private bool InitTweenPosition;

        /// <summary>
        /// Live barrage popups, kept so ClearBarrage can destroy them before their 8-second timers
        /// run out.
        /// </summary>
        public List<GameObject> barrageList = new List<GameObject>();

        /// <summary>
        /// Loads the experience threshold after base init, then schedules DoSendHHHData for 3
        /// seconds later.
        /// </summary>
        protected override void AfterInit()
        {
            base.AfterInit();
            SysMiscClient dataById = BaseDataMgr.instance.GetDataById<SysMiscClient>(0x40c);
            if (dataById != null)
            {
                // Only the first value of the first row is used as the threshold.
                this.minExpShow = dataById.num[0][0];
            }
            vp_Timer.In(3f, new vp_Timer.Callback(this.DoSendHHHData), null);
        }

        /// <summary>
        /// Forwards the attack button state only once the skill view is both built and initialized,
        /// so calls made earlier are ignored.
        /// </summary>
        public void ChangeAttackBtnState(bool state)
        {
            if (this.skillView.isBuild && this.skillView.isInit)
            {
                this.skillView.ChangeAttackBtnState(state);
            }
        }

        private void CheckFuncRecommend()
        {
            this.ShowGuildOpenRecommend();
        }

        public void CloseRoleMenu()
        {
        }

        /// <summary>
        /// Also closes both recommend tips, which Init bound to children of this view.
        /// </summary>
        public override void CloseView()
        {
            base.CloseView();
            Singleton<FuncRecommendTipView>.Instance.CloseView();
            Singleton<FuncRecommendTip2View>.Instance.CloseView();
        }

        public void CloseViewByCopy()
        {
        }

        /// <summary>
        /// Destroys the red packet but leaves the field set. Once Unity has destroyed the object,
        /// its overloaded null comparison treats the field as null, so the next ShowRedPacket
        /// builds a new packet.
        /// </summary>
        public void DeleteRedPacket()
        {
            if (this.redPacket != null)
            {
                this.redPacketTweenPosition = null;
                UnityEngine.Object.Destroy(this.redPacket);
            }
        }

        /// <summary>
        /// Hides the robber and its effect rather than destroying them, so ShowRobber can reuse the
        /// same objects.
        /// </summary>
        public void DeleteRobber()
        {
            if (this.robber != null)
            {
                this.robber.SetActive(false);
                if (this.robberEffect)
                {
                    this.robberEffect.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Sends three delayed requests, scheduled by AfterInit 3 seconds after init.
        /// </summary>
        private void DoSendHHHData()
        {
            Singleton<BloodControl>.Instance.SendTalentInfo();
            Singleton<RoleControl>.Instance.CheckDayFristMaxLv();
            Singleton<YuLingControl>.Instance.CheckRedPointNeed();
        }

        /// <summary>
        /// Walks up to four ancestors of go and returns a code for the HUD area that holds it. The
        /// codes are 1 for bottom-right, 2 for top-left, 3 for the skill buttons and 4 for bottom.
        /// It returns 0 when the root is reached or no match is found within four levels, and
        /// ShowFunFlyIcon treats 0 as the top-right area. For example, a button whose grandparent
        /// is MainBottomView's transform returns 4 on the second pass.
        /// </summary>
        private int GetPos(GameObject go)
        {
            Transform parent = go.transform;
            for (int i = 0; i < 4; i++)
            {
                parent = parent.parent;
                if (parent == null)
                {
                    return 0;
                }
                if (parent == Singleton<MainBottomRightView>.Instance.transform)
                {
                    return 1;
                }
                if (parent == Singleton<MainTopLeftView>.Instance.transform)
                {
                    return 2;
                }
                if ((this.skillView.view != null) && (parent == this.skillView.view.transform))
                {
                    return 3;
                }
                if (parent == Singleton<MainBottomView>.Instance.transform)
                {
                    return 4;
                }
            }
            return 0;
        }

        /// <summary>
        /// Takes one entry from a non-empty queue and keeps dropping experience entries whose count
        /// is below minExpShow while more entries remain; Dequeue throws on an empty queue, which
        /// is why callers check Count first. The last entry is returned even when it is small. For
        /// example, with a threshold of 100 and a queue of exp 50, exp 30 and a gold entry, the two
        /// small exp entries are dropped and the gold entry is returned.
        /// </summary>
        private ulong[] GetItemQueue(Queue<ulong[]> queue)
        {
            ulong[] item = queue.Dequeue();
            while ((item[0] == 0xdbba0L) && ((item[1] < this.minExpShow) && (queue.Count > 0)))
            {
                item = queue.Dequeue();
            }
            return item;
        }

        /// <summary>
        /// Hides the HUD by moving it to x = 10000 instead of deactivating it, and turns off half
        /// AI. The position check keeps repeated calls from doing the work twice.
        /// </summary>
        public void HideView()
        {
            GameUtils.Print("hideview========");
            Vector3 localPosition = Singleton<MainView>.Instance.transform.localPosition;
            if (localPosition.x != 10000f)
            {
                localPosition.x = 10000f;
                AppMap.Instance.me.SetHalfAi(false);
                Singleton<MainView>.Instance.transform.localPosition = localPosition;
            }
        }

        /// <summary>
        /// Undoes HideView by moving the HUD back to x = 0 and restoring the player's AI state for
        /// the current map id. It does nothing if the view is already at x = 0.
        /// </summary>
        public void ShowView()
        {
            GameUtils.Print("showview========");
            Vector3 localPosition = Singleton<MainView>.Instance.transform.localPosition;
            if (localPosition.x != 0f)
            {
                localPosition.x = 0f;
                Singleton<MainView>.Instance.transform.localPosition = localPosition;
                AppMap.Instance.me.SetAIStateByMapId(MapParser.Instance.MapId, false);
            }
        }

        /// <summary>
        /// Opens every HUD sub-view that Init bound and decides which map-specific panels to show.
        /// It also subscribes UpdateBattleMode to three models; HandleBeforeCloseView removes those
        /// same subscriptions.
        /// </summary>
        protected override void HandleAfterOpenView()
        {
            GameUtils.Print("HandleAfterOpenViewMain========");
            if (!Singleton<CollectView>.Instance.IsOpened)
            {
                Singleton<CollectView>.Instance.OpenView();
            }
            this.UpdateCommonViewVisible();
            this.skillView.ChangeAttackBtnState(true);
            this.TeleportView.SetActive(false);
            Singleton<MainRightView>.Instance.OpenView();
            Singleton<MapControl>.Instance.TryCallLoadMapOk();
            Singleton<MainBottomView>.Instance.OpenView();
            Singleton<MainBottomLeftView>.Instance.OpenView();
            Singleton<MainExp>.Instance.OpenView();
            Singleton<MainTopLeftView>.Instance.OpenView();
            Singleton<MainTopRightView>.Instance.OpenView();
            Singleton<MainFunctionView>.Instance.OpenView();
            Singleton<ChatSmallView>.Instance.OpenView();
            Singleton<MianTipsView>.Instance.OpenView();
            // Queues the new-server panel only on the first entry into a scene, when the server
            // has been open at most 15 days, the login count is at most 4 and the player is level
            // 80 or higher.
            if (((Singleton<MapMode>.Instance.IsFirstInToScene && (Singleton<LoginMode>.Instance.serverOpenedDay <= 15)) && (Singleton<LoginMode>.Instance.LogInNum <= 4)) && (MeVo.instance.Level >= 80))
            {
                Singleton<AutoPopPanelControl>.Instance.Add(Singleton<NewServerView>.Instance, Singleton<NewServerView>.Instance.panelID, 0, null);
            }
            // On a guild map with an active campfire task expiry or a nonzero dice state, the
            // campfire panel replaces the left panel. UpdateBattleMode applies the same rule again
            // when the campfire model changes.
            if (MapParser.Instance.IsGuildMap && ((Singleton<CampfireMode>.Instance.taskInfo.expire != 0) || (Singleton<CampfireMode>.Instance.DiceState != 0)))
            {
                Singleton<CampfireBattleView>.Instance.OpenView();
                Singleton<MainLeftView>.Instance.CloseView();
            }
            else
            {
                Singleton<MainLeftView>.Instance.OpenView();
                Singleton<CampfireBattleView>.Instance.CloseView();
            }
            if (MapParser.Instance.IsMarryMap)
            {
                Singleton<MarryMainView>.Instance.OpenView();
            }
            else
            {
                Singleton<MarryMainView>.Instance.CloseView();
            }
            Singleton<MainTopView>.Instance.OpenView();
            Singleton<GlobalBuffView>.Instance.OpenView();
            Singleton<activityPromptView>.Instance.OpenView();
            PingView.Instance.OpenViewByGameObject(base.FindChild("an"));
            // The quit button is shown only on guild, marry and party maps.
            this.quitObj.SetActive((MapParser.Instance.IsGuildMap || MapParser.Instance.IsMarryMap) || MapParser.Instance.IsPartyMap);
            Singleton<LoginAwardControl>.Instance.checkOpenView();
            this.skillView.HandleAfterOpenView();
            Singleton<MainBottomRightView>.Instance.OpenView();
            Singleton<BattleMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateBattleMode);
            Singleton<CampfireMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateBattleMode);
            Singleton<TransPowerMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateBattleMode);
            // Lets the player control their own character again while the HUD is open.
            Com.Game.Module.Role.RoleMode.AllowControlSelf = true;
            Singleton<HookRewardView>.Instance.OpenView();
            Singleton<MainTopLeftView>.Instance.SetMoneyActive(true);
            Singleton<GuildRobberActTimerView>.Instance.OpenView();
            this.CheckFuncRecommend();
            Singleton<BossRemindControl>.Instance.FristShow();
            // Resets the flag each time the view opens.
            this.InitTweenPosition = false;
        }

        /// <summary>
        /// Closes the sub-views opened on open and removes the three model subscriptions. It also
        /// empties itemQueue, HangUpExpQueue and the pending skill names, so rewards queued before
        /// closing are not shown later. goodsQueue and barrageQueue are not touched here.
        /// </summary>
        protected override void HandleBeforeCloseView()
        {
            GameUtils.Print("HandleBeforeCloseViewwMain========");
            Singleton<MainRightView>.Instance.CloseView();
            Singleton<MainBottomView>.Instance.CloseView();
            Singleton<MainBottomLeftView>.Instance.CloseView();
            Singleton<MainTopLeftView>.Instance.CloseView();
            Singleton<MainTopRightView>.Instance.CloseView();
            Singleton<MainFunctionView>.Instance.CloseView();
            Singleton<CampfireBattleView>.Instance.CloseView();
            Singleton<MianTipsView>.Instance.CloseView();
            Singleton<MainLeftView>.Instance.CloseView();
            Singleton<MainTopView>.Instance.CloseView();
            Singleton<GlobalBuffView>.Instance.CloseView();
            Singleton<activityPromptView>.Instance.CloseView();
            Singleton<NpcDialogView>.Instance.CloseView();
            Singleton<BattleMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateBattleMode);
            Singleton<CampfireMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateBattleMode);
            Singleton<TransPowerMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateBattleMode);
            Singleton<FuncRecommendTipView>.Instance.CloseView();
            Singleton<NewYearMonsterEventView>.Instance.CloseView();
            itemQueue.Clear();
            HangUpExpQueue.Clear();
            this.ClearSkill();
        }

        /// <summary>
        /// Empties the pending barrages and destroys the live ones. Their pending 8-second timers
        /// then find a destroyed object and skip it.
        /// </summary>
        private void ClearBarrage()
        {
            barrageQueue.Clear();
            for (int i = 0; i < this.barrageList.Count; i++)
            {
                UnityEngine.Object.Destroy(this.barrageList[i]);
            }
            this.barrageList.Clear();
        }

        /// <summary>
        /// Same as ClearBarrage for skill-name popups, whose 3-second timers then skip the
        /// destroyed objects.
        /// </summary>
        private void ClearSkill()
        {
            skillQueue.Clear();
            for (int i = 0; i < this.skillList.Count; i++)
            {
                UnityEngine.Object.Destroy(this.skillList[i]);
            }
            this.skillList.Clear();
        }

        /// <summary>
        /// Looks up this view's child objects and assigns each singleton sub-view its child. The
        /// OpenView calls in HandleAfterOpenView then act on these objects. Several sub-views are
        /// closed right away so they start hidden.
        /// </summary>
        protected override void Init()
        {
            this.RewardItems = this.FindChild("GoodsItems");
            this.RewardItemsMode = this.FindChild("GoodsItems/0");
            // The first reward slot is a template and stays hidden.
            this.RewardItemsMode.SetActive(false);
            this.maskBox = base.FindInChild<BoxCollider>("topMask");
            // Applies the stored CanOperate value here, since the setter skips the mask while
            // maskBox does not yet exist.
            this.maskBox.enabled = !this.CanOperate;
            this.welcomeTip = base.FindInChild<UILabel>("welcomeTip/label");
            this.welcomePosition = base.FindInChild<TweenPosition>("welcomeTip");
            this.welcomeAlpha = base.FindInChild<TweenAlpha>("welcomeTip");
            // When the welcome slide finishes, the fade starts one second later. ShowWelcome
            // resets the fade before each slide.
            EventDelegate.Add(this.welcomePosition.onFinished, delegate {
                vp_Timer.In(1f, delegate
                {
                    this.welcomeAlpha.Begin();
                }, null);
            });
            this.robber = base.FindInChild<UIWidgetContainer>("RobberTreasureGift");
            this.robberTweenPosition = NGUITools.FindInChild<TweenPosition>(this.robber.gameObject, null);
            this.robberTweenShake = NGUITools.FindInChild<TweenShake>(this.robber.gameObject, null);
            this.mapSwitchingSlider = base.FindInChild<UISlider>("MapSwitchingOptimized");
            this.countDown = this.mapSwitchingSlider.FindInChild<UILabel>("label");
            // Row 1 of the transfer-power table supplies the duration and the earning values used
            // in Update.
            this.transPowerInfo = BaseDataMgr.instance.GetDataById<SysTransPower>(1);
            Singleton<ChatSmallView>.Instance.gameObject = base.FindChild("chat");
            Singleton<ChatSmallView>.Instance.Begin(base.FindChild("sound"));
            Singleton<MainBottomRightView>.Instance.gameObject = base.FindChild("bottomright");
            Singleton<MainBottomRightView>.Instance.gameObject.SetActive(true);
            Singleton<MainBottomView>.Instance.gameObject = base.FindChild("bottom");
            Singleton<FishingView>.Instance.gameObject = base.FindChild("fishing");
            Singleton<FishingView>.Instance.CloseView();
            Singleton<MainBottomLeftView>.Instance.gameObject = base.FindChild("bottomleft");
            Singleton<MainExp>.Instance.gameObject = base.FindChild("exp");
            Singleton<MainTopLeftView>.Instance.gameObject = base.FindChild("topleft");
            Singleton<MarryMainView>.Instance.gameObject = base.FindChild("MarryView");
            Singleton<MainTopRightView>.Instance.gameObject = base.FindChild("topright");
            Singleton<MainLeftView>.Instance.gameObject = base.FindChild("left");
            Singleton<CampfireBattleView>.Instance.gameObject = base.FindChild("CampfireView");
            Singleton<MainTopView>.Instance.gameObject = base.FindChild("top");
            Singleton<EatView>.Instance.gameObject = base.FindChild("eatview");
            Singleton<EatView>.Instance.CloseView();
            Singleton<FuncRecommendTipView>.Instance.gameObject = base.FindChild("FuncRecommendTip");
            Singleton<FuncRecommendTipView>.Instance.CloseView();
            Singleton<FuncRecommendTip2View>.Instance.gameObject = base.FindChild("FuncRecommendTip2");
            Singleton<FuncRecommendTip2View>.Instance.CloseView();
            Singleton<GlobalBuffView>.Instance.gameObject = base.FindChild("topleft/globalBuff");
            Singleton<activityPromptView>.Instance.gameObject = base.FindChild("topleft/activityPrompt");
            // The head's function menu starts hidden until the head opens it.
            Singleton<MainTopGongNengView>.Instance.gameObject = base.FindChild("topleft/gongneng");
            Singleton<MainTopGongNengView>.Instance.gameObject.SetActive(false);
            Singleton<MainFunctionView>.Instance.gameObject = base.FindChild("function");
            GameObject view = base.FindChild("LabaView");
            LabaView.INSTANCE.buildView(view);
            this.quitObj = base.FindChild("quit");
            this.btnQuit = base.FindInChild<Button>("quit/btn_exit");
            // Quitting clears barrages first. On a marry map the quit request goes through an
            // OK/Cancel confirm; on any other map it is sent right away.
            this.btnQuit.onClick = go => {
                this.ClearBarrage();
                if (MapParser.Instance.IsMarryMap)
                {
                    ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("MarryMainUI_100"), "OK_CANCEL", () => { Singleton<CopyMode>.Instance.ApplyQuitCopy(false, 0, 0, 0); }, 0, NGUIText.Alignment.Automatic);
                }
                else
                {
                    Singleton<CopyMode>.Instance.ApplyQuitCopy(false, 0, 0, 0);
                }
            };
            this.skillView.buildView(base.FindChild("skillbtns"));
            Singleton<BattleView>.Instance.gameObject = base.FindChild("BattleView");
            Singleton<MianTipsView>.Instance.gameObject = base.FindChild("MainTipsView");
            Singleton<MainRightView>.Instance.gameObject = base.FindChild("right");
            this.TeleportView = base.FindChild("TeleportView");
            this.lab_tarMap = base.FindInChild<UILabel>("TeleportView/lab_tarMap");
            // Pressing the transfer-power background shows a message once per press, and releasing
            // it resets the flag.
            base.FindInChild<UIWidgetContainer>("TransPowerView/bg").onPress = (o, s) => {
                if (s && !this.ShowTransPowerTips)
                {
                    this.ShowTransPowerTips = true;
                    MessageManager.Show("传功中，不能进行操作", MessageManager.ShowType.NORMAL);
                }
                else
                {
                    this.ShowTransPowerTips = false;
                }
            };
            this.TeleportView.SetActive(false);
            this.copyPhaseView = base.FindChild("M/CopyPhaseView");
            Singleton<CopyPhaseView>.Instance.gameObject = this.copyPhaseView;
            // The copy phase view is opened once here rather than on each open.
            Singleton<CopyPhaseView>.Instance.OpenView();
            Singleton<GuildRobberActTimerView>.Instance.gameObject = base.FindChild("TM/GuildRobberActTimerView");
            Singleton<NewYearMonsterEventView>.Instance.gameObject = base.FindChild("TM/NewYearMonsterEventView");
            Singleton<NewYearMonsterEventView>.Instance.CloseView();
        }

        /// <summary>
        /// Refreshes the top-right button states for both of the first argument's values, but only
        /// while this view exists and is open.
        /// </summary>
        public void InitTaskInfo()
        {
            if ((this.gameObject != null) && base.IsOpened)
            {
                Singleton<MainTopRightView>.Instance.UpdateButtonOpenStatus(true, null, true);
                Singleton<MainTopRightView>.Instance.UpdateButtonOpenStatus(false, null, true);
            }
        }

        /// <summary>
        /// Waits FunOpenMgr.t3 seconds, then waits frame by frame while the level-up effect is
        /// open. It then flags five sub-views to recheck function unlocks. A second start while one
        /// is still waiting ends at once because of isLateUpdating.
        /// </summary>
        private IEnumerator LateUpdateFunOpenState()
        {
            if (!this.isLateUpdating)
            {
                this.isLateUpdating = true;
                yield return new WaitForSeconds(FunOpenMgr.t3);
                while (Singleton<LevelUpEffect>.Instance.IsOpened)
                {
                    yield return 0;
                }
                Singleton<MainRightView>.Instance.needCheckFunOpen = Singleton<MainTopRightView>.Instance.needCheckFunOpen = Singleton<MainTopLeftView>.Instance.needCheckFunOpen = Singleton<MainBottomView>.Instance.needCheckFunOpen = Singleton<MainBottomRightView>.Instance.needCheckFunOpen = true;
                this.isLateUpdating = false;
            }
        }

        /// <summary>
        /// Runs when the red-packet drop tween finishes. It removes itself from onFinished so it
        /// does not run again for the same subscription, then starts the shake.
        /// </summary>
        private void Land()
        {
            EventDelegate.Remove(this.redPacketTweenPosition.onFinished, new EventDelegate.Callback(this.Land));
            this.redPacketTweenShake = NGUITools.FindInChild<TweenShake>(this.redPacket, null);
            this.redPacketTweenShake.Begin();
        }

        /// <summary>
        /// Besides notifying the two sub-views, it hides the top-left panel on map type 3, PVP maps
        /// and brave-duel maps.
        /// </summary>
        public void OnEnterBattle()
        {
            Singleton<MainTopRightView>.Instance.OnEnterBattle();
            Singleton<MainLeftView>.Instance.OnEnterBattle();
            SysMapVo mapVo = MapParser.Instance.MapVo;
            if (((mapVo.type == 3) || MapParser.Instance.IsPVPMap) || MapParser.Instance.isBraveDuel)
            {
                Singleton<MainTopLeftView>.Instance.CloseView();
            }
        }

        /// <summary>
        /// Reopens the top-left panel every time, whatever hid it. The left panel stays hidden on
        /// marry maps.
        /// </summary>
        public void OnExitBattle()
        {
            Singleton<MainTopRightView>.Instance.OnExitBattle();
            Singleton<MainTopLeftView>.Instance.OpenView();
            if (MapParser.Instance.IsMarryMap)
            {
                Singleton<MainLeftView>.Instance.Hide();
            }
            else
            {
                Singleton<MainLeftView>.Instance.Show();
            }
        }

        /// <summary>
        /// Builds the hurt view from its child on first use and reuses it afterwards. Update ticks
        /// it once it exists.
        /// </summary>
        public void OpenMonsterHurtView()
        {
            if (this.hurtView == null)
            {
                this.hurtView = new MonsterHurtView();
                this.hurtView.buildView(base.FindChild("hurtView"));
            }
            this.hurtView.Show();
        }

        public void OpenRoleMenu(string roleName, uint roleId)
        {
        }

        /// <summary>
        /// The plain open passes false, so an active NPC dialog blocks it.
        /// </summary>
        public override void OpenView()
        {
            this.OpenView(false);
        }

        /// <summary>
        /// Returns without opening while an NPC dialog is active, unless the dialog itself is
        /// closing and passes true. It also returns while the treasure view is active. If the view
        /// is already open and active, it only retries the map-load callback. Otherwise the
        /// fly-icon node is hidden until FunOpenMgr is initialized, and then the base open runs.
        /// </summary>
        public void OpenView(bool isNpcDialogClose)
        {
            if (!isNpcDialogClose && ((Singleton<NpcDialogView>.Instance.gameObject != null) && Singleton<NpcDialogView>.Instance.gameObject.activeInHierarchy))
            {
                return;
            }
            if ((Singleton<CommonGetTreasureView>.Instance.gameObject != null) && Singleton<CommonGetTreasureView>.Instance.gameObject.activeInHierarchy)
            {
                return;
            }
            if ((this.gameObject != null) && (this.gameObject.activeSelf && base.IsOpened))
            {
                Singleton<MapControl>.Instance.TryCallLoadMapOk();
                return;
            }
            if (this.gameObject != null)
            {
                if (!FunOpenMgr.Instance.IsInited)
                {
                    base.FindChild("funOpen").SetActive(false);
                }
            }
            base.OpenView();
        }

        public void OpenViewBy()
        {
            this.OpenView();
        }

        /// <summary>
        /// Subscribes to task, recommend, role, map and new-year updates. CancelUpdateHandler
        /// removes the same five.
        /// </summary>
        public override void RegisterUpdateHandler()
        {
            Singleton<TaskModel>.Instance.dataUpdated += new DataUpateHandler(this.UpdateNoticeHandle);
            Singleton<FuncRecommendModel>.Instance.dataUpdated += new DataUpateHandler(this.UpdateFuncRecommend);
            Singleton<RoleMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateUpGrade);
            Singleton<MapMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateMap);
            Singleton<NewYearActivityMode>.Instance.dataUpdated += new DataUpateHandler(this.UpdateNewYearMonsterEvent);
        }

        public override void CancelUpdateHandler()
        {
            Singleton<TaskModel>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateNoticeHandle);
            Singleton<FuncRecommendModel>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateFuncRecommend);
            // Clears the joystick press flag so a press held while the handlers are cancelled does
            // not stay set.
            NGUIJoystick.IsPressed = false;
            Singleton<RoleMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateUpGrade);
            Singleton<MapMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateMap);
            Singleton<NewYearActivityMode>.Instance.dataUpdated -= new DataUpateHandler(this.UpdateNewYearMonsterEvent);
        }

        public void SetQuitBtnVisible(bool b)
        {
            this.quitObj.SetActive(b);
        }

        /// <summary>
        /// Ignored before init, and forwarded to the sub-views only when visibility actually
        /// changes.
        /// </summary>
        private void SetCommonViewVisble(bool visible)
        {
            if (!this.isInit)
            {
                return;
            }
            if (this.isCommonVisible != visible)
            {
                this.isCommonVisible = visible;
                Singleton<MainLeftView>.Instance.FirstMapShowHide(visible);
                Singleton<MainRightView>.Instance.HideSubMenu(visible);
                if (visible)
                {
                    Singleton<MainTopRightView>.Instance.ShowContainer();
                }
                else
                {
                    Singleton<MainTopRightView>.Instance.HideContainer();
                }
            }
        }

        /// <summary>
        /// Sets the highlight, background and name sprites under the button and resizes each to its
        /// native pixel size.
        /// </summary>
        public void SetFuncIcon(Button button, string hightlight, string background, string name)
        {
            GameObject gameObject = button.gameObject;
            UISprite sprite = NGUITools.FindInChild<UISprite>(gameObject, "hightlight");
            sprite.spriteName = hightlight;
            sprite.MakePixelPerfect();
            sprite = NGUITools.FindInChild<UISprite>(gameObject, "background");
            sprite.spriteName = background;
            sprite.MakePixelPerfect();
            sprite = NGUITools.FindInChild<UISprite>(gameObject, "name");
            sprite.spriteName = name;
            sprite.MakePixelPerfect();
        }

        /// <summary>
        /// Shows one reward popup. On a hang-up map, experience below minExpShow is dropped, and
        /// larger amounts appear at a fixed spot as text built from digit sprite tokens. Every
        /// other case uses the general popup, whose width, label, icon and bonus text depend on the
        /// id and count. Both kinds of popup are destroyed after 1.6 seconds.
        /// </summary>
        public void ShowItem(ulong tgoodsId, ulong tcount, bool isAdd = true, ulong addCount = 0L)
        {
            if (MapParser.Instance.IsHangUp && (tgoodsId == 0xdbba0L))
            {
                if (tcount >= this.minExpShow)
                {
                    GameObject child = NGUITools.AddChild(ViewTree.go, this.FindChild("HangUpGetExpView"));
                    child.transform.localPosition = new Vector3(210f, -215f, 0f);
                    NGUITools.SetLayer(child, LayerMask.NameToLayer("TopUI"));
                    NGUITools.AddMissingComponent<UIPanel>(child).depth = 0xdbba0;
                    child.SetActive(true);
                    UILabel numLabel = NGUITools.FindInChild<UILabel>(child, "container/num");
                    string stringValue = VoUtils.GetStringValue(tcount);
                    // Each character of the value string becomes a token with a common prefix. For
                    // example, a value string "12" gives "huixue_+huixue_1huixue_2". A bonus adds
                    // a second line built the same way.
                    string text = "huixue_+";
                    for (int i = 0; i < stringValue.Length; i++)
                    {
                        text = text + "huixue_" + stringValue[i];
                    }
                    if (addCount > 0L)
                    {
                        string addStringValue = VoUtils.GetStringValue(addCount);
                        string addText = string.Empty;
                        for (int j = 0; j < addStringValue.Length; j++)
                        {
                            addText = addText + "huixue_" + addStringValue[j];
                        }
                        numLabel.text = string.Format("{0} \n huixue_+{1}", text, addText);
                    }
                    else
                    {
                        numLabel.text = text;
                    }
                    // The check skips objects already destroyed elsewhere, such as by a scene
                    // change.
                    vp_Timer.In(1.6f, delegate {
                        if (child)
                        {
                            UnityEngine.Object.Destroy(child);
                        }
                    }, null);
                }
            }
            else
            {
                // The general popup is shown at the centre of the view tree.
                GameObject go = NGUITools.AddChild(ViewTree.go, this.FindChild("ExpAndGoldGetView"));
                go.transform.localPosition = Vector3.zero;
                NGUITools.SetLayer(go, LayerMask.NameToLayer("TopUI"));
                NGUITools.AddMissingComponent<UIPanel>(go).depth = 0xdbba0;
                go.SetActive(true);
                // extraChars is the digit count minus 3 and widens the background by 5 per extra digit.
                // For example, 12345 gives 2, a background width of 187 + 10 = 197, and the icon
                // at x = -10. A one-digit count gives -2, which narrows the background to 177.
                int extraChars = tcount.ToString().Length - 3;
                UILabel numLabel = NGUITools.FindInChild<UILabel>(go, "container/icon/num");
                if (tgoodsId == 0xdbba0L)
                {
                    if (addCount > 0L)
                    {
                        numLabel.text = string.Format("{0}  (+{1})", tcount, addCount);
                        // The "(+n)" suffix adds about length + 3 characters. For example, 12345
                        // with a bonus gives extraChars = 2 + 5 + 3 = 10, so the width is 237.
                        extraChars += tcount.ToString().Length + 3;
                    }
                    else
                    {
                        numLabel.text = tcount.ToString();
                    }
                }
                else
                {
                    numLabel.text = tcount.ToString();
                }
                // The label text depends on isAdd, which sets it for spending or for gaining.
                // Callers in this view always pass true.
                if (!isAdd)
                {
                    NGUITools.FindInChild<UILabel>(go, "container/icon/label").text = "消耗";
                }
                else
                {
                    NGUITools.FindInChild<UILabel>(go, "container/icon/label").text = "获得";
                }
                // An id of 0 clears the icon sprite. Ids matching none of the cases below keep the
                // prefab's icon.
                if (tgoodsId != 0L)
                {
                    if (tgoodsId == 0x7a121L)
                    {
                        NGUITools.FindInChild<UISprite>(go, "container/icon").spriteName = "icon_yb_4";
                    }
                    if (tgoodsId == 0xdbba2L)
                    {
                        NGUITools.FindInChild<UISprite>(go, "container/icon").spriteName = "icon_bz_1";
                    }
                    if (tgoodsId == 0xdbba3L)
                    {
                        NGUITools.FindInChild<UISprite>(go, "container/icon").spriteName = "icon_yb_1";
                    }
                    else if (tgoodsId == 0xdbba0L)
                    {
                        NGUITools.FindInChild<UISprite>(go, "container/icon").spriteName = "jinyan";
                    }
                    else if (tgoodsId == 0xdbbbeL)
                    {
                        NGUITools.FindInChild<UISprite>(go, "container/icon").spriteName = tgoodsId.ToString();
                    }
                    else if (tgoodsId == 0xdbbbfL)
                    {
                        NGUITools.FindInChild<UISprite>(go, "container/icon").spriteName = "163101";
                    }
                    else if (tgoodsId == 0xdbbc1L)
                    {
                        NGUITools.FindInChild<UISprite>(go, "container/icon").spriteName = "163107";
                    }
                    else if (tgoodsId == 0xdbbc3L)
                    {
                        NGUITools.FindInChild<UISprite>(go, "container/icon").spriteName = "163113";
                    }
                    else if (tgoodsId == 0xdbbccL)
                    {
                        NGUITools.FindInChild<UISprite>(go, "container/icon").spriteName = 0xdbbccL.ToString();
                    }
                }
                else
                {
                    NGUITools.FindInChild<UISprite>(go, "container/icon").spriteName = string.Empty;
                }
                NGUITools.FindInChild<UISprite>(go, "container/bg").SetDimensions(0xbb + (5 * extraChars), 0x30);
                NGUITools.FindChild(go, "container/icon").transform.localPosition = new Vector3(-5 * extraChars, 0f, 0f);
                vp_Timer.In(1.6f, delegate {
                    if (go)
                    {
                        UnityEngine.Object.Destroy(go);
                    }
                }, null);
            }
        }

        /// <summary>
        /// Resets the fade to its start so the label is visible, then starts the slide. The
        /// completion callback set up in Init fades it out one second after the slide ends.
        /// </summary>
        public void ShowWelcome(string mapName)
        {
            this.welcomeTip.text = mapName;
            this.welcomeAlpha.ResetToBeginning();
            this.welcomePosition.Begin();
        }

        /// <summary>
        /// Shows a kill tip with the local player as killer and the given role as the one killed,
        /// whose head icon is grayed. It is destroyed after 2.5 seconds.
        /// </summary>
        public void ShowKillTip(string name, byte job, byte sex, byte changeJobLevel)
        {
            GameObject child = NGUITools.AddChild(Viewport.go, this.FindChild("killTip"));
            child.transform.localPosition = Vector3.up * 174.06f;
            NGUITools.SetLayer(child, LayerMask.NameToLayer("TopUI"));
            NGUITools.AddMissingComponent<UIPanel>(child).depth = 0xdbba0;
            child.SetActive(true);
            UILabel label = NGUITools.FindInChild<UILabel>(child, "killer/name");
            label.text = MeVo.instance.Name;
            // Each name background is sized from its label's width. For example, a width of 100
            // gives (int)(161.3 + 7) = 168, with a fixed height of 34.
            NGUITools.FindInChild<UISprite>(child, "killer/bg").SetDimensions((int) ((label.width * 1.613f) + 7f), 0x22);
            label = NGUITools.FindInChild<UILabel>(child, "killed/name");
            label.text = name;
            NGUITools.FindInChild<UISprite>(child, "killed/bg").SetDimensions((int) ((label.width * 1.613f) + 7f), 0x22);
            UISprite killer = NGUITools.FindInChild<UISprite>(child, "killer");
            killer.SetHeadIcon(MeVo.instance.custom_icon, MeVo.instance.job, MeVo.instance.sex, MeVo.instance._changJobLevel, true);
            killer = NGUITools.FindInChild<UISprite>(child, "killed");
            killer.SetHeadIcon(string.Empty, job, sex, changeJobLevel, true);
            killer.IsGray = true;
            vp_Timer.In(2.5f, delegate {
                if (child)
                {
                    UnityEngine.Object.Destroy(child);
                }
            }, null);
        }

        /// <summary>
        /// Spawns a barrage line raised by a random 100 to 499 units, which slides 1600 units left.
        /// It is tracked in barrageList until its 8-second timer or ClearBarrage destroys it.
        /// </summary>
        public void ShowBarrage(string str)
        {
            GameObject o = NGUITools.AddChild(ViewTree.go, this.FindChild("BarrageView"));
            this.barrageList.Add(o);
            NGUITools.SetLayer(o, LayerMask.NameToLayer("TopUI"));
            NGUITools.AddMissingComponent<UIPanel>(o).depth = 0xdbba0;
            o.SetActive(true);
            UILabel label = NGUITools.FindInChild<UILabel>(o, "container/label");
            label.text = str;
            int num = UnityEngine.Random.Range(100, 500);
            o.transform.localPosition = o.transform.localPosition + (Vector3.up * num);
            TweenPosition tween = NGUITools.FindInChild<TweenPosition>(o, "container");
            tween.from = o.transform.localPosition;
            tween.to = o.transform.localPosition - (Vector3.right * 1600f);
            vp_Timer.In(8f, delegate {
                if (o)
                {
                    this.barrageList.Remove(o);
                    UnityEngine.Object.Destroy(o);
                }
            }, null);
        }

        /// <summary>
        /// Coroutine that flies a newly unlocked function's icon from the centre to its button,
        /// then restores the hidden UI and may start a guide. posState selects which HUD area is
        /// forced visible during the flight and restored afterwards.
        /// </summary>
        public IEnumerator ShowFunFlyIcon(SysFunctionTrailerVo trailerVo, FunOpenVo vo)
        {
            string iconName = trailerVo.icon;
            string title = trailerVo.title;
            int posState = this.GetPos(vo.Target);
            // On a wild map the player is stopped and half AI is turned off before the animation.
            if ((AppMap.Instance.me != null) && MapParser.Instance.IsWildMap)
            {
                AppMap.Instance.me.StopMove();
                AppMap.Instance.me.SetHalfAi(false);
            }
            // Waits frame by frame until no scene change or guide is running, a top-right target
            // is no longer hidden, and neither the treasure view nor the new-items alert is open.
            // It then hides the previous full-screen UI.
            while (true)
            {
                yield return 0;
                if ((Singleton<MapMode>.Instance.IsChangingScene || GuideScriptManager.Instance.IsInGuide) || ((posState == 0) && Singleton<MainTopRightView>.Instance.IsHidden(vo.Target)))
                {
                    continue;
                }
                if (!Singleton<CommonGetTreasureView>.Instance.IsOpened && !Singleton<CommonNewItemsAlertView>.Instance.IsOpened)
                {
                    ViewManager.HidePrevFullUI(this, true);
                    break;
                }
            }
            GameObject funOpen = this.FindChild("funOpen");
            GameObject funContainer = NGUITools.FindChild(funOpen, "container");
            funOpen.SetActive(true);
            funContainer.SetActive(true);
            Vector3 start = new Vector3(0f, -12f, 0f);
            UISprite sprite = NGUITools.FindInChild<UISprite>(funOpen, "flyIcon");
            sprite.transform.localPosition = start;
            UILabel label = NGUITools.FindInChild<UILabel>(funContainer, "name");
            label.text = title;
            sprite.spriteName = iconName;
            // The icon is deactivated for one frame and then shown again, sized to the target
            // button's background.
            sprite.gameObject.SetActive_EX(false);
            yield return null;
            sprite.gameObject.SetActive_EX(true);
            UISprite ui = NGUITools.FindInChild<Button>(vo.Target, null).background;
            sprite.width = ui.width;
            sprite.height = ui.height;
            Vector3 scale = Vector3.one;
            sprite.transform.localScale = scale;
            yield return new WaitForSeconds(1f);
            // isHide records whether the target's area was hidden before being forced visible, so
            // it can be hidden again at the end.
            bool isHide = false;
            if (posState == 0)
            {
                isHide = !Singleton<MainTopRightView>.Instance.IsActive;
                Singleton<MainTopRightView>.Instance.QuickShowIcons();
                if (vo.IsNewOpend)
                {
                    Singleton<MainTopRightView>.Instance.AddFlyTargetButton(vo.Target);
                }
            }
            else if (posState == 1)
            {
                isHide = Singleton<MainBottomRightView>.Instance.IsHideIcon;
                Singleton<MainBottomRightView>.Instance.QuickSetIconsVisible(true);
                if (vo.IsNewOpend)
                {
                    Singleton<MainBottomRightView>.Instance.AddFlyTargetButton(vo.Target);
                }
            }
            else if ((posState == 4) && vo.IsNewOpend)
            {
                Singleton<MainBottomView>.Instance.AddFlyTargetButton(vo.Target);
            }
            // Converts the target's world position into the icon's local space by placing the icon
            // there, reading its local position and then moving it back to the start point.
            Vector3 pos = vo.Target.transform.position;
            sprite.transform.position = pos;
            pos = sprite.transform.localPosition;
            sprite.transform.localPosition = start;
            float distance = Vector3.Distance(pos, start);
            // The flight lasts 1.5 seconds per 400 units of distance. For example, 800 units takes
            // 3 seconds, after a 0.3-second delay.
            float time = (distance / 400f) * 1.5f;
            TweenPosition tw = TweenPosition.Begin(sprite.gameObject, time, pos, 0.3f, UITweener.Method.BounceIn);
            funContainer.SetActive(false);
            tw.style = UITweener.Style.Once;
            // When the flight ends, the target button is shown and the fly node hidden. Auto
            // task-finding resumes unless FunOpenMgr has a callback pending, and any guide linked
            // to the trailer starts.
            tw.OnEnd.Add(new EventDelegate(() => {
                vo.Target.gameObject.SetActive(true);
                NGUITools.RemoveComponent<TweenPosition>(sprite.gameObject);
                funOpen.SetActive(false);
                if (!FunOpenMgr.Instance.havCallBack())
                {
                    Singleton<TaskModel>.Instance.AutoFindTask(false);
                }
                if (trailerVo.guide != 0)
                {
                    GuideScriptManager.Instance.BeginScript(trailerVo.guide);
                    FunOpenMgr.Instance.ClearGuide(trailerVo.guide);
                }
            }));
            tw.PlayForward();
            // Waits for the flight plus half a second before restoring the hidden full-screen UI.
            yield return new WaitForSeconds(time + 0.5f);
            ViewManager.ShowPrevFullUI();
            // If no guide runs from FunOpenMgr or from the trailer trigger, an area that was
            // hidden before the flight is hidden again.
            bool isGuide = FunOpenMgr.Instance.OnRunEndHandler();
            if (!isGuide)
            {
                isGuide = GuideScriptManager.Instance.TriggerGuide(trailerVo.id, TriggerType.FunOpen);
                if (isGuide && !vo.Target.activeSelf)
                {
                    vo.Target.SetActive(true);
                    GameObject background = NGUITools.FindChild(vo.Target, "background");
                    if ((background != null) && !background.activeSelf)
                    {
                        background.SetActive(true);
                    }
                }
            }
            if (!isGuide && isHide)
            {
                if (posState == 0)
                {
                    Singleton<MainTopRightView>.Instance.SetActive(false);
                }
                else if (posState == 1)
                {
                    Singleton<MainBottomRightView>.Instance.reset();
                }
            }
        }

        /// <summary>
        /// Drains the battle model's goods queue. Each entry is a target and a display key
        /// separated by a comma. Displays that are missing or lack a DropGoodsController are
        /// skipped.
        /// </summary>
        private void ShowGoodsAnima()
        {
            Queue<string> goodsQueue = Singleton<BattleMode>.Instance.GoodsQueue;
            while (goodsQueue.Count > 0)
            {
                string[] strArray = goodsQueue.Dequeue().Split(new char[] { ',' });
                string toPosition = strArray[0];
                string key = strArray[1];
                BaseDisplay display = AppMap.Instance.GetDisplay(key);
                if (display != null)
                {
                    GameObject gameObject = display.gameObject;
                    DropGoodsController component = gameObject.GetComponent<DropGoodsController>();
                    if (component != null)
                    {
                        component.FlyToTarget(toPosition);
                    }
                }
            }
        }

        /// <summary>
        /// Shows an item name with its count and widens the popup by the label width beyond 60. For
        /// example, a label width of 100 gives an extra 40, a background width of 227 and the icon
        /// at x = -35. The popup is destroyed after 1.6 seconds.
        /// </summary>
        public void ShowGoods(ulong tgoodsId, ulong tcount)
        {
            GameObject o = NGUITools.AddChild(ViewTree.go, this.FindChild("ExpAndGoldGetView"));
            o.transform.localPosition = Vector3.zero;
            NGUITools.SetLayer(o, LayerMask.NameToLayer("TopUI"));
            NGUITools.AddMissingComponent<UIPanel>(o).depth = 0xdbba0;
            o.SetActive(true);
            SysItemVo dataById = BaseDataMgr.instance.GetDataById<SysItemVo>((uint) tgoodsId);
            UILabel label = NGUITools.FindInChild<UILabel>(o, "container/icon/num");
            NGUITools.FindInChild<UISprite>(o, "container/icon").SetItemIcon(dataById.icon);
            string text = dataById.name + "X" + tcount;
            label.text = text;
            int num = label.width - 60;
            NGUITools.FindInChild<UISprite>(o, "container/bg").SetDimensions(0xbb + num, 0x30);
            NGUITools.FindChild(o, "container/icon").transform.localPosition = new Vector3(-15 - (num / 2), 0f, 0f);
            vp_Timer.In(1.6f, delegate {
                if (o)
                {
                    UnityEngine.Object.Destroy(o);
                }
            }, null);
        }

        /// <summary>
        /// Builds the red packet once and on later calls only rewinds its drop tween. Each call
        /// then drops it from y 111 to y -100 over 5 seconds. Clicking it snatches the packet whose
        /// id the red-packet model holds.
        /// </summary>
        public void ShowRedPacket()
        {
            if (this.redPacket == null)
            {
                this.redPacket = NGUITools.AddChild(Viewport.go, this.FindChild("RedPacket"));
                NGUITools.FindInChild<UIWidgetContainer>(this.redPacket, null).onClick = delegate (GameObject o) {
                    Singleton<RedPacketControl>.Instance.SnatchRedPacket(Singleton<RedPacketMode>.Instance.packetIdInMainView);
                };
                this.redPacketTweenPosition = NGUITools.FindInChild<TweenPosition>(this.redPacket, null);
                this.redPacketTweenShake = NGUITools.FindInChild<TweenShake>(this.redPacket, null);
                EventDelegate.Add(this.redPacketTweenPosition.onFinished, new EventDelegate.Callback(this.Land));
                this.redPacket.transform.localPosition = new Vector3(this.redPacket.transform.localPosition.x, this.redPacket.transform.localPosition.y, 0f);
                NGUITools.SetLayer(this.redPacket, LayerMask.NameToLayer("TopUI"));
                NGUITools.AddMissingComponent<UIPanel>(this.redPacket).depth = 0xdbba0;
                this.redPacket.SetActive(true);
            }
            else
            {
                this.redPacketTweenPosition.ResetToBeginning();
            }
            // The tween values are set after creation or rewind, so every drop uses the same path.
            this.redPacketTweenPosition.from = new Vector3(113f, 111f);
            this.redPacketTweenPosition.to = new Vector3(113f, -100f);
            this.redPacketTweenPosition.duration = 5f;
            this.redPacketTweenPosition.style = UITweener.Style.Once;
            this.redPacketTweenPosition.Begin();
        }

        /// <summary>
        /// Does nothing unless the view is open. It shows the robber gift, replays its drop and
        /// shake, and rebinds the click handler.
        /// </summary>
        public void ShowRobber()
        {
            if (base.IsOpened)
            {
                this.robber.SetActive(true);
                NGUITools.AddMissingComponent<UIPanel>(this.robber.gameObject).depth = 0xdbba0;
                this.robberTweenPosition.ResetToBeginning();
                this.robberTweenShake.Begin();
                // The click sends the gift request after 0.5 seconds using the first gift id. On
                // the first click it creates the looping effect asynchronously and parents it to
                // the robber; later clicks reset and show the stored effect.
                this.robber.onClick = delegate (GameObject o) {
                    vp_Timer.In(0.5f, delegate {
                        Singleton<RobberTreasureBattleControl>.Instance.Send_139_4(Singleton<RobberTreasureBattleMode>.Instance.giftId[0].key);
                    }, null);
                    if (this.robberEffect == null)
                    {
                        EffectMgr.Instance.CreateUIEffect("10495", this.robber.transform.position, null, false, delegate (GameObject child) {
                            if (child != null)
                            {
                                NGUITools.FindInChild<EffectControler>(child, null).SetLoop(true);
                                this.robberEffect = child;
                                child.transform.parent = this.robber.transform;
                                child.transform.localScale = Vector3.one;
                                child.transform.localPosition = Vector3.zero;
                                EffectDepth depth = NGUITools.AddMissingComponent<EffectDepth>(child);
                                depth.AddLayer(this.robber.GetComponent<UIWidget>(), "NGUI", true, 1, false);
                            }
                        }, false, false, false, Priority.UIObj);
                    }
                    else
                    {
                        this.robberEffect.GetComponent<EffectControler>().Reset(true);
                        this.robberEffect.SetActive(true);
                    }
                };
                this.robberTweenPosition.from = new Vector3(0f, 111f);
                this.robberTweenPosition.to = new Vector3(0f, -90f);
                this.robberTweenPosition.duration = 5f;
                this.robberTweenPosition.style = UITweener.Style.Once;
                this.robberTweenPosition.Begin();
            }
        }

        /// <summary>
        /// Shows a skill name that rises 130 units over 1 second. At 1.5 seconds it shifts 30 units
        /// right over 0.3 seconds and fades, and at 3 seconds it is destroyed. It sits on the NGUI
        /// layer at depth 10000, not the TopUI layer that the reward popups use.
        /// </summary>
        private void ShowSkillName(string str)
        {
            GameObject o = NGUITools.AddChild(ViewTree.go, this.FindChild("SkillNameView"));
            this.skillList.Add(o);
            NGUITools.SetLayer(o, LayerMask.NameToLayer("NGUI"));
            NGUITools.AddMissingComponent<UIPanel>(o).depth = 0x2710;
            o.SetActive(true);
            UILabel label = NGUITools.FindInChild<UILabel>(o, "container/label");
            label.text = str;
            GameObject container = NGUITools.FindChild(o, "container");
            TweenPosition tp = NGUITools.FindInChild<TweenPosition>(container, null);
            tp.from = Vector3.zero;
            tp.to = new Vector3(0f, 130f, 0f);
            tp.duration = 1f;
            tp.enabled = true;
            vp_Timer.In(1.5f, delegate {
                if (((o != null) && (container != null)) && (tp != null))
                {
                    tp.from = container.transform.localPosition;
                    tp.to = container.transform.localPosition + (Vector3.right * 30f);
                    tp.duration = 0.3f;
                    tp.Replay(true);
                    NGUITools.FindInChild<TweenAlpha>(o, "container").enabled = true;
                }
            }, null);
            vp_Timer.In(3f, delegate {
                if (o)
                {
                    this.skillList.Remove(o);
                    UnityEngine.Object.Destroy(o);
                }
            }, null);
        }

        /// <summary>
        /// When the guild open state is set, shows the guild recommend tip, whose button sends a
        /// one-key guild apply, and then marks the recommendation as shown.
        /// </summary>
        private void ShowGuildOpenRecommend()
        {
            if (Singleton<FuncRecommendModel>.Instance.GuildOpenState)
            {
                Singleton<FuncRecommendTipView>.Instance.OpenView(LanguageManager.GetWord("FuncRecommendTipView_Guild_Title"), LanguageManager.GetWord("FuncRecommendTipView_Guild_Context"), LanguageManager.GetWord("FuncRecommendTipView_Guild_BtnLab"), "icon_gh_1", delegate {
                    Singleton<GuildMode>.Instance.OnekeyApply(null);
                });
                Singleton<FuncRecommendModel>.Instance.SetGuildRecommendShow();
            }
        }

        /// <summary>
        /// Each frame it ticks the skill view, hurt view, ping and three sub-views. Every half
        /// second it shows queued popups, updates the teleport prompt and runs both reward
        /// countdowns. The transfer-power bar drains every frame.
        /// </summary>
        public override void Update()
        {
            this.skillView.Update();
            if (this.hurtView != null)
            {
                this.hurtView.Update();
            }
            PingView.Instance.Update();
            Singleton<MainBottomView>.Instance.Update();
            Singleton<MainBottomRightView>.Instance.Update();
            Singleton<DungeonTeamConfirmView>.Instance.Update();
            if ((Time.time - this.timer) >= 0.5f)
            {
                this.timer = Time.time;
                // A reward queue that reaches 50 entries is dropped whole rather than shown.
                if (itemQueue.Count >= 50)
                {
                    itemQueue.Clear();
                }
                this.havGoods = false;
                // A goods entry shown on this tick holds itemQueue back until the next tick.
                if (goodsQueue.Count > 0)
                {
                    uint[] goods = goodsQueue.Dequeue();
                    if (goods == null)
                    {
                        return;
                    }
                    this.ShowGoods(goods[0], goods[1]);
                    this.havGoods = true;
                }
                if ((itemQueue.Count > 0) && !this.havGoods)
                {
                    ulong[] item = this.GetItemQueue(itemQueue);
                    if (item == null)
                    {
                        return;
                    }
                    if (item.Length > 2)
                    {
                        this.ShowItem(item[0], item[1], true, item[2]);
                    }
                    else
                    {
                        this.ShowItem(item[0], item[1], true, 0L);
                    }
                }
                // Barrages are shown only on a marry map; elsewhere any pending ones are dropped.
                if (barrageQueue.Count > 0)
                {
                    if (MapParser.Instance.IsMarryMap)
                    {
                        string barrage = barrageQueue.Dequeue();
                        this.ShowBarrage(barrage);
                    }
                    else
                    {
                        barrageQueue.Clear();
                    }
                }
                if (skillQueue.Count > 0)
                {
                    string skillName = skillQueue.Dequeue();
                    this.ShowSkillName(skillName);
                }
                if (HangUpExpQueue.Count >= 50)
                {
                    HangUpExpQueue.Clear();
                }
                if (HangUpExpQueue.Count > 0)
                {
                    ulong[] exp = this.GetItemQueue(HangUpExpQueue);
                    if (exp == null)
                    {
                        return;
                    }
                    if (exp.Length > 2)
                    {
                        this.ShowItem(exp[0], exp[1], true, exp[2]);
                    }
                    else
                    {
                        this.ShowItem(exp[0], exp[1], true, 0L);
                    }
                }
                // The teleport prompt changes only when the transfer map name changes. It is shown
                // for a non-null name unless auto-routing or the half-auto system is active.
                string mapName = ClickEventHandler.TransferMapName();
                if (this.curMapName != mapName)
                {
                    this.curMapName = mapName;
                    if (((this.curMapName != null) && !AutoRoad.intance.isRoading) && !Singleton<BattleMode>.Instance.IsHalfAutoSystem)
                    {
                        this.lab_tarMap.text = "前往" + this.curMapName;
                        this.TeleportView.SetActive(true);
                    }
                    else
                    {
                        this.TeleportView.SetActive(false);
                    }
                }
                // Each tick while the countdown is at least 0 lowers it by 0.5 and, while
                // transfers remain, queues one twentieth of the configured earning. For example, a
                // duration of 10 queues 21 entries, reaches -0.5, and the next tick resets it to
                // -1 and hides the bar.
                if (this.TransPowerDownTime >= 0f)
                {
                    this.TransPowerDownTime -= 0.5f;
                    if (Singleton<TransPowerMode>.Instance.remainTimes != 0)
                    {
                        itemQueue.Enqueue(new ulong[] { this.transPowerInfo.earning[0][0], this.transPowerInfo.earning[0][1] / 20UL });
                    }
                }
                else if ((this.TransPowerDownTime <= 0f) && (this.TransPowerDownTime != -1f))
                {
                    this.TransPowerDownTime = -1f;
                    this.go_transPower.SetActive(false);
                }
                // Each tick while at least 0 lowers the countdown by 0.5 and, while team tasks
                // remain, queues a tenth of the team task reward under the same goods id that
                // ShowItem maps to its own icon.
                if (this.learnBloonTime >= 0f)
                {
                    this.learnBloonTime -= 0.5f;
                    if ((Singleton<BloodTaskMode>.Instance.TeamTaksTimes > 0) && (Singleton<TaskModel>.Instance.TeamTask != null))
                    {
                        itemQueue.Enqueue(new ulong[] { 0xdbbbeL, (uint) (Singleton<TaskModel>.Instance.TeamTaskRewardNum / 10f) });
                    }
                    else if (Singleton<BloodTaskMode>.Instance.TeamTaksTimes == 1)
                    {
                        itemQueue.Enqueue(new ulong[] { 0xdbbbeL, (uint) (Singleton<TaskModel>.Instance.TeamTaskRewardNum / 10f) });
                    }
                }
            }
            if (this.TransPowerDownTime > 0f)
            {
                // The bar's fill drops by 2 / duration per second. For example, with a duration of
                // 10 it drops 0.2 per second.
                this.spr_transPower.fillAmount -= (Time.deltaTime / this.transPowerInfo.time) * 2f;
            }
        }

        /// <summary>
        /// Shared handler for three models, chosen by sender. Battle code 5 flies dropped goods.
        /// Campfire code 1 swaps between the left and campfire panels. Transfer-power code 1 shows
        /// the countdown bar on state 2 and hides it on state 0.
        /// </summary>
        private void UpdateBattleMode(object sender, int code)
        {
            if (sender == Singleton<BattleMode>.Instance)
            {
                if (code == 5)
                {
                    this.ShowGoodsAnima();
                }
            }
            else if (sender == Singleton<CampfireMode>.Instance)
            {
                if (code == 1)
                {
                    // Off a guild map, or with no campfire expiry and a zero dice state, the left
                    // panel returns. Otherwise the campfire panel is opened if it is not already
                    // open.
                    if (!MapParser.Instance.IsGuildMap)
                    {
                        Singleton<MainLeftView>.Instance.OpenView();
                        Singleton<CampfireBattleView>.Instance.CloseView();
                    }
                    else if ((Singleton<CampfireMode>.Instance.taskInfo.expire == 0) && (Singleton<CampfireMode>.Instance.DiceState == 0))
                    {
                        Singleton<MainLeftView>.Instance.OpenView();
                        Singleton<CampfireBattleView>.Instance.CloseView();
                    }
                    else if (!Singleton<CampfireBattleView>.Instance.IsOpened)
                    {
                        Singleton<MainLeftView>.Instance.CloseView();
                        Singleton<CampfireBattleView>.Instance.OpenView();
                    }
                }
            }
            else if ((sender == Singleton<TransPowerMode>.Instance) && (code == 1))
            {
                if (Singleton<TransPowerMode>.Instance.state == 2)
                {
                    // The bar is attached to the player's pivot, starts full, and the countdown is
                    // set to the configured duration.
                    Transform pivot = AppMap.Instance.me.GetPivot("TransPower");
                    pivot.localPosition = new Vector3(0f, -2f, 0f);
                    this.go_transPower = HudView.Instance.AddItem("TransPower", pivot, HudView.Type.TransPowerItem, 0x12, new Vector3());
                    this.go_transPower.SetActive(true);
                    this.spr_transPower = NGUITools.FindInChild<UISprite>(this.go_transPower, "hp");
                    this.spr_transPower.fillAmount = 1f;
                    this.TransPowerDownTime = this.transPowerInfo.time;
                }
                else if (Singleton<TransPowerMode>.Instance.state == 0)
                {
                    this.go_transPower.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Hides the common panels only on map 0x1869f while task 100006 is not done; every other
        /// case shows them.
        /// </summary>
        public void UpdateCommonViewVisible()
        {
            if (!((MapParser.Instance.MapId != 0x1869f) || Singleton<TaskModel>.Instance.IsDoneTask(100006)))
            {
                this.SetCommonViewVisble(false);
            }
            else
            {
                this.SetCommonViewVisble(true);
            }
        }

        private void UpdateFuncRecommend(object obj, int code)
        {
            if (code == 0)
            {
                this.ShowGuildOpenRecommend();
            }
        }

        /// <summary>
        /// The map model code 0x9c40 clears all barrages and skill names.
        /// </summary>
        private void UpdateMap(object sender, int type)
        {
            if (type == 0x9c40)
            {
                this.ClearBarrage();
                this.ClearSkill();
            }
        }

        /// <summary>
        /// On the year-monster map, code 290 opens the event view and code 291 closes it.
        /// </summary>
        private void UpdateNewYearMonsterEvent(object sender, int code)
        {
            if ((sender == Singleton<NewYearActivityMode>.Instance) && MapParser.Instance.IsYearMonsterMap)
            {
                if (code == 290)
                {
                    Singleton<NewYearMonsterEventView>.Instance.OpenView();
                }
                else if (code == 291)
                {
                    Singleton<NewYearMonsterEventView>.Instance.CloseView();
                }
            }
        }

        /// <summary>
        /// Task code 0x12 starts the deferred function-unlock recheck.
        /// </summary>
        private void UpdateNoticeHandle(object sender, int type)
        {
            if (type == 0x12)
            {
                CoroutineManager.StartCoroutine(this.LateUpdateFunOpenState(), true);
            }
        }

        /// <summary>
        /// On a level-up, shows the level gift tip once for each gift whose type equals the new
        /// level. Code 0x22b8 refreshes the skill button mode.
        /// </summary>
        private void UpdateUpGrade(object sender, int type)
        {
            if (type == Singleton<RoleMode>.Instance.PLAYER_UPGRADE_INFO)
            {
                for (int i = 0; i < Singleton<RoleMode>.Instance.giftList.Count; i++)
                {
                    if (Singleton<RoleMode>.Instance.newLevel == Singleton<RoleMode>.Instance.giftList[i].type)
                    {
                        Singleton<FuncRecommendTipView>.Instance.OpenView(LanguageManager.GetWord("FuncRecommendTipView_LevelGift_Title"), LanguageManager.GetWord("FuncRecommendTipView_LevelGift_Context"), LanguageManager.GetWord("FuncRecommendTipView_LevelGift_BtnLab"), "icon_fl", delegate {
                            Singleton<ActivityView>.Instance.OpenView(ActivityView.ActivityType.LEVEL);
                        });
                        Singleton<FuncRecommendModel>.Instance.SetGuildRecommendShow();
                    }
                }
            }
            else if (type == 0x22b8)
            {
                this.skillView.UpdateBtnChangeMode();
            }
        }

        public override string url
        {
            get
            {
                return "UI/Main/MainView.assetbundle";
            }
        }

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.LowLayer;
            }
        }

        public override ViewType viewType
        {
            get
            {
                return ViewType.CityView;
            }
        }

        public override bool waiting
        {
            get
            {
                return false;
            }
        }

        protected override bool FirstOpen
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Setting it to false enables the mask collider to block input and clears the skill view's
        /// attack flag. Before Init the mask is missing, so only the stored value changes, and Init
        /// applies it later.
        /// </summary>
        public bool CanOperate
        {
            get
            {
                return this._canOperate;
            }
            set
            {
                if (this.maskBox)
                {
                    this.maskBox.enabled = !value;
                }
                this._canOperate = value;
                if (!value)
                {
                    this.skillView.IsAttack = false;
                }
            }
        }

        public override bool IsCloseCantrol
        {
            get
            {
                return false;
            }
        }
    }
}
