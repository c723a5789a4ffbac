/// <summary>
/// MainRightView
/// 主界面右侧
/// </summary>
using System;
using UnityEngine;
using System.Collections.Generic;
using com.game.module.test;
using com.game.module.effect;
using com.game.data;
using com.game.manager;
using Com.Game.Module.Chat;
using com.game.module.map;
using com.game.module.battle;
using Com.Game.Module.Guild;
using Com.Game.Module.Role;
using com.game.Public.Message;
using com.game.Public.Confirm;
using com.game.vo;
using com.game.utils;
using com.net.debug;
using com.game;
using PCustomDataType;
using com.game.module.Guide;
using Com.Game.Module.Guild.GuildBoss;
using Assets.Scripts.com.game.module.effect;

namespace com.game.module.main
{
    public class MainRightView : BaseView<MainRightView>
    {
        

        bool gnIsOpen;
        /// <summary>
        /// 功能栏显隐按钮
        /// </summary>
        public UIToggle btnHide;

        /// <summary>
        /// Config row read at field initialization, before Init runs; SetTransBtn treats num[1] as
        /// the start hour and minute and num[2] as the end hour and minute of the transfer window.
        /// </summary>
        SysMiscClient transTime = BaseDataMgr.instance.GetDataById<SysMiscClient>(1083);

        public UISprite hhh_Hide;
        public Button guaJi;
        GameObject guajiBg;
        GameObject guajiHl;

        /// <summary>
        /// 飞升提示
        /// </summary>
        public AscensionTipsView AscensionTips;

        GameObject rubbish_tip;

        GameObject hookTips;


        Button btn_GouldBossTips;
        

        Button btn_limitAct;
        UISprite sp_limitAct;
        UILabel lab_limitAct;
        GameObject hhhd_limitAct;
        Animator limitTalkAnim;
        UIGrid gri_btnGrid;
        GameObject go_trans;


        Button btn_trans;
        UIGrid gri_member;

        byte active;
        TweenScale miningDigSC;
        byte activeAll = 5;
        public int length = 1;

        /// <summary>
        /// Makes Update check the unlock state of AscensionTips once; because it is public, setting
        /// it true again causes one more check on the next one-second tick.
        /// </summary>
        public bool needCheckFunOpen = true;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;

            }
        }

        /// <summary>
        /// The one object currently flying toward the limited-activity button; while it is
        /// non-null, each new fly request destroys its object at once.
        /// </summary>
        private GameObject target;//任务状态移动到的目标Go
        /// <summary>
        /// Looping effect under the limited-activity button, created lazily in ShowNewAct, hidden
        /// rather than destroyed when not wanted, and destroyed in HandleBeforeCloseView.
        /// </summary>
        private GameObject limitEffectGo;

        float towerShowTime = -900;

        /// <summary>
        /// Time.time of the last one-second tick handled in Update.
        /// </summary>
        float _lastShowTime = 0;
        protected override void Init()
        {
            //左侧开关按钮
            btnHide = FindInChild<UIToggle>("btn_hide");
            btnHide.onStateChange = onBtnHide;
            hhh_Hide = btnHide.gameObject.FindInChild<UISprite>("selected/hhhd");
            hhh_Hide.SetActive(false);
            
            gnIsOpen = false;
            
            gri_btnGrid = FindInChild<UIGrid>("grid");

            //历练
            guaJi = FindInChild<Button>("btn_daguai");
            guaJi.SetActive(false);
            guaJi.onClick = CallHalfEntrust;
            guajiBg = guaJi.FindChild("background");
            guajiHl = guaJi.FindChild("hl");
            // Each state object, background and hl, gets an EffectDepth on its effect child bound
            // to its own sprite; UpdateAutoSystem switches which of the two is shown.
            var ed = guaJi.FindChild("background/effect").AddMissingComponent<EffectDepth>();
            ed.AddLayer(guajiBg.FindInChild<UISprite>(), "NGUI", true, 1);
            var ed1 = guaJi.FindChild("hl/effect").AddMissingComponent<EffectDepth>();
            ed1.AddLayer(guajiHl.FindInChild<UISprite>(), "NGUI", true, 1);
            //飞升提示
            AscensionTips = new AscensionTipsView();
            GameObject go = FindChild("grid/AscensionTips");
            // Built over an existing grid child and hidden until Update's first tick checks the
            // unlock state.
            AscensionTips.buildView(go);
            AscensionTips.Hide();
            hookTips = guaJi.FindChild("tips");
            btn_GouldBossTips = FindInChild<Button>("GouldBossTips");
            btn_GouldBossTips.onClick = OnGouldBossClick;
            btn_GouldBossTips.SetActive(false);

            rubbish_tip = FindChild("rubbish_tip").gameObject;
            rubbish_tip.SetActive(false);

            //限时活动
            btn_limitAct = FindInChild<Button>("btn_limitAct");
            btn_limitAct.onClick = OnLimitActBtnClick;
            sp_limitAct = btn_limitAct.FindInChild<UISprite>("icon");
            lab_limitAct = btn_limitAct.FindInChild<UILabel>("name");
            limitTalkAnim = btn_limitAct.FindInChild<Animator>("go_talk");
            hhhd_limitAct = btn_limitAct.FindChild("hhhd");


            //传功
            go_trans = FindChild("btn_trans/tips");
            btn_trans = FindInChild<Button>("btn_trans");
            btn_trans.onClick = o =>
            {
                go_trans.SetActive(true);

                // Only requests the member list; the grid is filled later by UdpateTransMember
                // when GuildMode reports UPDATE_GUILD_MEMBERS.
                Singleton<GuildMode>.Instance.GetGuildMembersInfo(MeVo.instance.guildId, true);
            };
            gri_member = FindInChild<UIGrid>("btn_trans/tips/scrollview/ScrolView/grid");
            FindInChild<UIWidgetContainer>("btn_trans/tips/mask").onClick = o =>
            {
                go_trans.SetActive(false);
            };
        }


        void UdpateTransMember()
        {
            // Member updates arriving while the popup is closed are ignored, since opening the
            // popup requests fresh data anyway.
            if (!go_trans.activeSelf)
            {
                return;
            }

            // Keeps members with lastLogoutTime 0 who are not the local player; e.g. of A (0), B
            // (1200) and self (0), only A is listed.
            List<PGuildMember> members = Singleton<GuildMode>.Instance.GetGuildMembersList(MeVo.instance.guildId).list.FindAll(o =>
            {
                return o.lastLogoutTime == 0 && o.id != MeVo.instance.Id;
            });
            List<GameObject> items = gri_member.GetGameObjList(members.Count);
            for (int i = 0; i < members.Count; i++)
            {
                items[i].FindInChild<UILabel>("name").text = members[i].name;
                items[i].FindInChild<UILabel>("lvl").text = members[i].lvl + "级";
                // Copying the id into a loop-local variable gives each click handler its own
                // member id instead of a captured loop index.
                var id = members[i].id;
                items[i].FindInChild<Button>().onClick = o =>
                {
                    ConfirmMgr.Instance.ShowOkCancelAlert("是否邀请该玩家进行传功？", "OK_CANCEL", () =>
                    {
                        Singleton<TransPowerControl>.Instance.requset2(id);
                    });
                };
            }
            gri_member.Reposition();
        }

        #region 限时活动
        public void FlyToLimitActBtn(GameObject go, Vector3 offset)
        {
            if (IsOpened && btn_limitAct.gameObject.activeInHierarchy)
            {
                // Only one flight at a time: a request while target is set is dropped by
                // destroying the passed object.
                if (target != null)
                {
                    GameObject.Destroy(go);
                    return;
                }
                target = null;
                go.transform.localScale = Vector3.one;
                go.transform.SetParent(btn_limitAct.transform.parent, true);
                // The start is offset minus this view's local position; e.g. with the view at
                // (400, 200) and offset (10, 0) the object starts at (-390, -200).
                go.transform.localPosition = new Vector3(-transform.localPosition.x + offset.x, -transform.localPosition.y + offset.y, 0);
                target = go;
                Vector3 to = btn_limitAct.transform.localPosition;
                TweenUtils.AddTweenPositionComponent(target, target.transform.localPosition, to, 0.3f, true, UITweener.Method.EaseIn);
                TweenUtils.AddTweenScaleComponent(target, Vector3.one, Vector3.one * 0.15f, 0.3f, true);
                // Both tweens last 0.3 s and destruction comes at 0.4 s, so the object finishes
                // shrinking to 0.15 first; once destroyed, target compares equal to null under
                // Unity rules and stops blocking new flights.
                GameObject.Destroy(target, 0.4f);
            }
            else
            {
                GameObject.Destroy(go);
            }
        }

        public void OnChangeScene()
        {
            // Guild maps lift the button to y 150 from y 20, keeping x at 183.
            if (MapParser.Instance.IsGuildMap)
                btn_limitAct.transform.localPosition = new Vector3(183, 150, 0);
            else
                btn_limitAct.transform.localPosition = new Vector3(183, 20, 0);
        }

        void OnLimitActBtnClick(GameObject go)
        {
            //记住点击状态
            Singleton<LimitActFastModel>.Instance.SetClickedTrue();
            Singleton<LimitActFastView>.Instance.OpenView();
            
        }
        #endregion
        public void CallHalfEntrust(GameObject go)
        {
            hookTips.SetActive(false);
            var me = AppMap.Instance.me;
            // Below level 8 a click only shows a message, unless half-auto is already on, in which
            // case the player can still turn it off.
            if (MeVo.instance.Level < 8 && !Singleton<BattleMode>.Instance.IsHalfAutoSystem)
            {
                //等级达到八级开启
                MessageManager.Show(LanguageManager.GetWord("BattleView_1000") + 8 + LanguageManager.GetWord("BattleView_1100"), MessageManager.ShowType.NORMAL);
            }
            else
            {
                //开启自动挑战活动
                if (!GuideScriptManager.Instance.GetGuideFlag(109))
                {
                    GuideScriptManager.Instance.SetGuideFlag(109, true);
                }
                // IsHalfAutoSystem is read before SetHalfAi flips it, so this step is logged only
                // when the click switches half-auto off.
                if (Singleton<BattleMode>.Instance.IsHalfAutoSystem)
                {
                    StatisLog.SendNewbieStep(10330);
                }
                me.SetHalfAi(!Singleton<BattleMode>.Instance.IsHalfAutoSystem);
                me.SetTaskMonster(null);
            }

        }


        public void ChangeRubbishTipState()
        {
        }
        /// <summary>
        /// 设置自动挑战气泡提示
        /// </summary>
        private void SetAiTips()
        {
            // The bubble shows only when the current map's is_hook equals 1.
            hookTips.SetActive(MapParser.Instance.MapVo.is_hook == 1);
        }
        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<LimitActFastModel>.Instance.dataUpdated += DataUpdated;
            Singleton<GuildMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<LimitActFastModel>.Instance.dataUpdated -= DataUpdated;
            Singleton<GuildMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);
            if (sender == Singleton<LimitActFastModel>.Instance)
            {
                // Code 255 rechecks whether the button is shown; 170 and 187 both refresh the
                // bubble, red dot and effect; other codes are ignored.
                if (code == 255)
                {
                    SetLimitActState();
                }
                else if (code == 170)
                {
                    ShowNewAct();
                }
                else if (code == 187)
                {
                    ShowNewAct();
                }
                
            }
            else if (sender == Singleton<GuildMode>.Instance)
            {
                if (code == Singleton<GuildMode>.Instance.UPDATE_GUILD_MEMBERS)
                {
                    UdpateTransMember();
                }

            }
        }

        //设置限时活动相关的按钮是否显示
        private void ShowNewAct()
        {
            
            // With no activity returned, the button, red dot and effect are all hidden.
            SysCrontabActivity first = Singleton<LimitActFastModel>.Instance.GetFrist();
            if (first != null)
            {
                // Only state 1 can show the bubble, red dot and effect; any other state hides all
                // three but leaves the button itself alone.
                if (Experience.ExperienceMode.GetActivityState(first.key) == 1)
                {
                    if (Singleton<LimitActFastModel>.Instance.showTalk)//如果开启提示气泡就显示
                    {
                        limitTalkAnim.gameObject.SetActive(true);
                        limitTalkAnim.enabled = true;
                        limitTalkAnim.Play("LimitActTalkScale");
                        limitTalkAnim.gameObject.FindInChild<UILabel>("lab_talk").text = first.name + "开启啦，快来参加吧!";
                    }
                    else
                    {
                        limitTalkAnim.gameObject.SetActive(false);
                    }



                    // OnLimitActBtnClick sets clicked, so the red dot and effect show only until
                    // the player first opens the activity view.
                    if (!Singleton<LimitActFastModel>.Instance.clicked)
                    {
                        hhhd_limitAct.SetActive_EX(true);
                        //已展示，查询是否创建特效
                        if (limitEffectGo == null)
                        {
                            //已展示，没创建，显示特效
                            EffectMgr.Instance.CreateUIEffect("20080", btn_limitAct.transform.position, null, false, (GameObject eff) =>
                            {
                                if (eff != null)
                                {
                                    // A late effect is destroyed when one is already attached or
                                    // the view has closed, so at most one effect is kept under the
                                    // button.
                                    if (limitEffectGo != null || IsOpened == false)
                                    {
                                        //被主界面销毁或者隐藏，键盘动作太快了
                                        GameObject.Destroy(eff);
                                        return;
                                    }
                                    eff.FindInChild<EffectControler>().SetLoop(true);
                                    limitEffectGo = eff;
                                    // Parenting to the button and zeroing local position keeps the
                                    // effect centred on the button; the EffectDepth layer ties its
                                    // depth to the icon sprite.
                                    limitEffectGo.transform.parent = btn_limitAct.transform;
                                    limitEffectGo.transform.localScale = Vector3.one;
                                    limitEffectGo.transform.localPosition = Vector3.zero;
                                    //增加层级                                    
                                    EffectDepth ed = limitEffectGo.AddMissingComponent<EffectDepth>();
                                    ed.AddLayer(sp_limitAct.GetComponent<UIWidget>(), "NGUI", true, 1);

                                }

                            }, false, false, false, Priority.UIObj);
                        }
                        else
                        {
                            limitEffectGo.SetActive_EX(true);
                        }
                    }
                    else
                    {
                        //已展示，设置为不显示
                        hhhd_limitAct.SetActive_EX(false);
                        if (limitEffectGo != null)
                        {
                            limitEffectGo.SetActive_EX(false);
                        }
                    }
                }
                else
                {
                    limitTalkAnim.gameObject.SetActive(false);
                    hhhd_limitAct.SetActive_EX(false);
                    if (limitEffectGo != null)
                    {
                        limitEffectGo.SetActive_EX(false);
                    }
                }
            }
            else
            {
                btn_limitAct.gameObject.SetActive_EX(false);
                hhhd_limitAct.SetActive_EX(false);
                if (limitEffectGo != null)
                {
                    limitEffectGo.SetActive_EX(false);
                }
            }
        }
        //设置限时活动模块是否显示&开启
        void SetLimitActState()
        {
            // The button is hidden on experience copy maps or when the model has nothing to show.
            bool enable = !MapParser.Instance.IsExpCopy && Singleton<LimitActFastModel>.Instance.Has();
            btn_limitAct.gameObject.SetActive_EX(enable);
            if (enable)
            {
                //先判断是否正在开启活动
                SysCrontabActivity first = Singleton<LimitActFastModel>.Instance.GetFrist();
                if (first != null)
                {
                    // This method only hides decorations for an inactive activity; showing them is
                    // left to ShowNewAct, which HandleAfterOpenView calls right after.
                    if (Experience.ExperienceMode.GetActivityState(first.key) != 1)
                    {
                        hhhd_limitAct.SetActive_EX(false);
                        if (limitEffectGo != null)
                        {
                            limitEffectGo.SetActive_EX(false);
                        }
                    }

                    lab_limitAct.text = first.name;
                }
                else
                {
                    hhhd_limitAct.SetActive_EX(false);
                    if (limitEffectGo != null)
                    {
                        limitEffectGo.SetActive_EX(false);
                    }
                    btn_limitAct.gameObject.SetActive_EX(false);
                    // With no activity returned, the activity view is also closed so it does not
                    // stay open without its button.
                    Singleton<LimitActFastView>.Instance.CloseView();
                }
            }
            else
            {
                hhhd_limitAct.SetActive_EX(false);
                if (limitEffectGo != null)
                {
                    limitEffectGo.SetActive_EX(false);
                }

                Singleton<LimitActFastView>.Instance.CloseView();
            }
        }

        #region view

        protected override void HandleBeforeCloseView()
        {
            // Destroying the flying object and the effect here means the next open recreates the
            // effect through ShowNewAct; the effect callback's IsOpened check covers loads that
            // finish after this.
            if (target != null)
            {
                GameObject.Destroy(target);
            }
            target = null;

            if(limitEffectGo != null)
            {
                GameObject.Destroy(limitEffectGo);
                limitEffectGo = null;
            }

            Singleton<LimitActFastView>.Instance.CloseView();
            base.HandleBeforeCloseView();
        }

        public void CloseRubbishTip()
        {
            // Does nothing unless GoodsMode's isShowCleanTip is set; otherwise hides the tip and
            // clears the flag.
            if (!Singleton<GoodsMode>.Instance.isShowCleanTip) return;
            rubbish_tip.SetActive(false);
            Singleton<GoodsMode>.Instance.isShowCleanTip = false;
        }

        protected override void HandleAfterOpenView()
        {
            ChangeRubbishTipState();
            SetAiTips();
            // SetLimitActState runs before ShowNewAct so the button's visibility is settled before
            // its decorations are chosen.
            SetLimitActState();
            ShowNewAct();
            //当前场景为世界boss，显示按钮
            SetTransBtn();
            // The transfer popup always starts closed when the view opens.
            go_trans.SetActive(false);
        }
        void SetTransBtn()
        {
            DateTime date = TimeUtil.GetTime(com.game.module.SystemData.ServerTime.Instance.Timestamp);
            // Start is inclusive and end exclusive; e.g. with num[1] = {20, 30} and num[2] = {21,
            // 0}, 20:30 to 20:59 are in time and 21:00 is not. A window whose end is before its
            // start in clock order, such as 22:00 to 02:00, is never in time.
            bool inTime = (transTime.num[1][0] < date.Hour || (transTime.num[1][0] == date.Hour && transTime.num[1][1] <= date.Minute)) && (transTime.num[2][0] > date.Hour || (transTime.num[2][0] == date.Hour && transTime.num[2][1] > date.Minute)); 
            // The button also requires the current map id to be 42000.
            btn_trans.SetActive(MapParser.Instance.MapVo.id == 42000 && inTime);

        }
        void OnGouldBossClick(GameObject go)
        {
            // The scene change happens only when the guild boss state is 0; clicks in any other
            // state do nothing.
            if (Singleton<GuildBossMode>.Instance.state == 0)
            {
                Singleton<MapMode>.Instance.changeScene(38101);
            }
        }

        public void UpdateAutoSystem()
        {
            if (!fdh)
                return;
            // hl is shown while half-auto is on and background while it is off, never both.
            if (Singleton<BattleMode>.Instance.IsHalfAutoSystem)
            {
                guajiBg.SetActive(false);
                guajiHl.SetActive(true);
            }
            else
            {
                guajiBg.SetActive(true);
                guajiHl.SetActive(false);
            }
        }

        public override void Update()
        {
            // The work runs at most once per second of Time.time; calling SetTransBtn here lets
            // the button appear or vanish as the window opens or closes without reopening the
            // view.
            if (Time.time - _lastShowTime > 1.0f)
            {
                _lastShowTime = Time.time;
                if (needCheckFunOpen)
                {
                    needCheckFunOpen = false;
                    if (OpenLevelLimitManager.CheckOpenState(546))
                    {
                        AscensionTips.Show();
                    }
                    else
                    {
                        AscensionTips.Hide();
                    }
                }
               
                UpdateAscensionTips();

                SetTransBtn();
            }
        }

        void UpdateAscensionTips()
        {
            long value = Singleton<RoleMode>.Instance.powerUpValue;
            // When powerUpValue exceeds PowerUpValue, the visible tip's effect is updated once and
            // clickedPowerUp set so it is not repeated. After powerUpValue returns to 0, the
            // effect updates again and the flag is reset.
            if (value > Singleton<RoleMode>.Instance.PowerUpValue)
            {
                if (!Singleton<RoleMode>.Instance.clickedPowerUp)
                {
                    //正在显示
                    if (AscensionTips.IsVisible)
                    {
                        AscensionTips.UpdateEffect();
                        //修改数值
                        Singleton<RoleMode>.Instance.clickedPowerUp = true;//无视点击
                    }
                }
                //else 已经点击过了
            }
            else if (Singleton<RoleMode>.Instance.powerUpValue == 0 && Singleton<RoleMode>.Instance.clickedPowerUp)
            {
                AscensionTips.UpdateEffect();
                Singleton<RoleMode>.Instance.clickedPowerUp = false;
            }
        }

        #endregion

        private void BtnReposition()
        {
            gri_btnGrid.Reposition();
        }

        private void onBtnHide(bool state)
        {
            // The toggle state is passed unchanged to both views, so the bottom-right icons and
            // fishing controls hide and show together.
            Singleton<MainBottomRightView>.Instance.HideIcons(state);
            Singleton<Assets.Scripts.com.game.module.Fishing.FishingView>.Instance.HideOperate(state);
        }

        public void HideSubMenu(bool enabled = true)
        {
            // Forces the toggle on and passes enabled straight to the toggle component.
            btnHide.value = true;
            btnHide.enabled = enabled;
        }
    }
}
