/*
 * Drives the fishing panel: it decides from the player's position and action state whether fishing
 * is available, lays out the controls for each FishState, and turns clicks, long presses and auto
 * mode into cast and pull requests. FishingMode state changes arrive through DataUpdated and
 * trigger UpdateViewByState, which toggles the angle, wait and hook panels. Activating the wait
 * and hook panels restarts their attached FishWaitProgress and FishHookProgress countdowns. One
 * cycle runs ready, push, a delayed cast request, fish, hook, a timed pull request, and back to
 * push after the server's reward reply.
 */
using System;
using com.game;
using com.game.module.test;
using UnityEngine;
using com.game.manager;
using com.game.data;
using Proto;
using com.game.vo;
using Com.Game.Module.Role;
using com.game.module.main;
using com.game.utils;
using com.game.Public.Message;
using Assets.Scripts.com.game.module.Role.Goods;

namespace Assets.Scripts.com.game.module.Fishing
{
    public class FishingView : BaseView<FishingView>
    {
        private const int ACT_NORMAL = 0;
        private const int ACT_FISH = 123;

        GameObject operate;
        GameObject angle;
        GameObject waitProgress;
        GameObject progress;
        GameObject thumbIcon;
        GameObject guide;
        Button fish;
        Button autoFish;
        Button exitFish;
        Button vigourAdd;
        UISlider pullSlider;
        UILabel guideLabel;
        UILabel vigourLabel;

        float targetPullValue;
        Transform pushTar;
        Transform pushTrans;
        float nextAutoTime;
        bool isAuto;
        uint costVigour;
        /// <summary>
        /// Turning auto on arms the auto timer 2 s ahead so Update will act on the current state.
        /// Turning it off leaves the timer armed, but Update ignores it while isAuto is false. Only
        /// real changes touch the button label.
        /// </summary>
        public bool IsAuto
        {
            get { return isAuto; }
            set
            {
                if (value != isAuto)
                {
                    if (value)
                    {
                        nextAutoTime = Time.realtimeSinceStartup + 2f;
                    }
                    isAuto = value;
                    autoFish.label.text = isAuto ? "手动\n钓鱼" : "自动\n钓鱼";
                }
            }
        }

        public override bool IsLazyUI
        {
            get { return false; }
        }

        protected override void Init()
        {
            base.Init();
            operate = FindChild("operate");
            guide = NGUITools.FindChild(operate, "guide");
            guideLabel = NGUITools.FindInChild<UILabel>(guide, "Label");
            vigourLabel = NGUITools.FindInChild<UILabel>(operate, "vigour/Label");
            vigourAdd = NGUITools.FindInChild<Button>(operate, "vigour/add");
            vigourAdd.onClick = OnAddVigour;
            angle = FindChild("angle");
            waitProgress = FindChild("waitProgress");
            progress = FindChild("progress");
            thumbIcon = NGUITools.FindChild(progress, "thumb/icon");
            fish = NGUITools.FindInChild<Button>(operate, "btn_fish");
            autoFish = NGUITools.FindInChild<Button>(operate, "btn_autoFish");
            exitFish = NGUITools.FindInChild<Button>(operate, "btn_exitFish");
            pushTrans = NGUITools.FindChild(angle, "parent/progress").transform;
            pushTar = NGUITools.FindChild(angle, "target/progress").transform;
            pullSlider = NGUITools.FindInChild<UISlider>(progress, "progress");

            fish.onClick = OnFishClick;
            fish.onPress = OnFishPress;
            autoFish.onClick = OnAutoClick;
            exitFish.onClick = OnExitClick;
            operate.SetActive(false);
            angle.SetActive(false);
            waitProgress.SetActive(false);
            progress.SetActive(false);
            // Both components are added while their objects are inactive, so their OnEnable, and
            // thus each countdown, runs only when UpdateViewByState activates the panel for fish
            // or hook.
            waitProgress.AddComponent<FishWaitProgress>();
            progress.AddComponent<FishHookProgress>();
            SysMiscClient data = BaseDataMgr.instance.GetDataById<SysMiscClient>(1006);
            // The vigour cost shown in the label is the first value of this misc config row.
            costVigour = data.num[0][0];
        }
        //隐藏操作面板
        public void HideOperate(bool visible)
        {
            // The panel is never shown while the state is none, whatever visible says.
            bool show = visible && Singleton<FishingMode>.Instance.State != FishState.none;
            operate.SetActive(show);
        }

        public void OnExitClick(GameObject go=null)
        {
            // Auto is turned off first so Update cannot start another cast while the exit reply is
            // pending; the state changes only when the reply with status 1 arrives.
            IsAuto = false;
            Singleton<FishingControl>.Instance.Send_143_1(1, 0);
        }

        void OnAddVigour(GameObject go)
        {
            Singleton<GoodsGuideToGetView>.Instance.OpenTheView(100006);
        }

        void OnAutoClick(GameObject go)
        {
            IsAuto = !IsAuto;
        }

        /// <summary>
        /// Set while the fish button is held. FishHookProgress reads it every frame to keep the
        /// power window open, and clears it when the hook bar opens.
        /// </summary>
        public bool isPress = false;
        void OnFishPress(GameObject go, bool state)
        {
            isPress = state;
        }

        /// <summary>
        /// Clicks are refused while the sub-job fishing level is below the spot's requirement.
        /// Otherwise a click moves ready to push, casts in push, and opens the power window once in
        /// hook. In fish the button is disabled by UpdateViewByState.
        /// </summary>
        void OnFishClick(GameObject go)
        {
            int level = Singleton<FishingMode>.Instance.GetFishNeedLevel();
            if (Singleton<SubJobSkillModel>.Instance.GetFishSkillLevel() < level)
            {
                MessageManager.ShowError(string.Format("当前钓鱼点要求副职等级{0}级", level));
                return;
            }
            isPress = false;
            FishState state = Singleton<FishingMode>.Instance.State;
            if (state == FishState.ready)
            {
                Singleton<FishingMode>.Instance.State = FishState.push;
            }
            else if (state == FishState.push)
            {
                PushRod();
            }
            else if (state == FishState.hook)
            {
                Singleton<FishingMode>.Instance.OnAddPower();
            }
        }

        /// <summary>
        /// Freezes the swinging rod and measures how far its z rotation is from the target minus an
        /// 8 degree offset. For example, current 300 and target 320 give |300 − 312| = 12. The
        /// request waits 1 s and is sent only if the state is still push, so an exit in between
        /// cancels it.
        /// </summary>
        private void PushRod()
        {
            pushTrans.GetComponent<TweenRotation>().enabled = false;
            float curValue = pushTrans.localRotation.eulerAngles.z;            
            float tarValue =  pushTar.localRotation.eulerAngles.z - 8;
            ushort angleDis = (ushort)Math.Abs(curValue - tarValue);
            vp_Timer.In(1.0f, delegate()
            {
                if (Singleton<FishingMode>.Instance.State == FishState.push)
                {
                    angleDis = Singleton<FishingMode>.Instance.GetFishOperateValue(FishOperateState.push, angleDis);
                    Singleton<FishingControl>.Instance.Send_143_1(2, angleDis);
                }
            });
            HideGuide();
        }

        /// <summary>
        /// Called by FishHookProgress when its countdown reaches zero. Distance is how far the
        /// power bar stops from the random target, scaled to the bar length, then mapped through
        /// the drag table. For example, slider 0.5 and target 0.8 give 0.3 × 258 = 77. The request
        /// goes after 1.5 s, and only if the state is still hook.
        /// </summary>
        public void PullRod()
        {
            float curValue = pullSlider.value;
            int angleDis=(int)(Math.Abs(curValue - targetPullValue)*FishingMode.POWER_LEN);
            ushort value = Singleton<FishingMode>.Instance.GetFishOperateValue(FishOperateState.pull, angleDis);
            AppMap.Instance.me.PlayAction("fish_drag");
            vp_Timer.In(1.5f, delegate()
            {
                if (Singleton<FishingMode>.Instance.State == FishState.hook)
                {
                    Singleton<FishingControl>.Instance.Send_143_1(3, value);
                }
            });
            HideGuide();
        }

        public void HideGuide()
        {
            // The Unity object check lets this run before Init has found the guide.
            if (guide)
            {
                guide.SetActive(false);
            }
        }

        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            // Both subscriptions are undone in CancelUpdateHandler so updates stop reaching a
            // closed view.
            Singleton<FishingMode>.Instance.dataUpdated += DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<FishingMode>.Instance.dataUpdated -= DataUpdated;
            Singleton<RoleMode>.Instance.dataUpdated -= DataUpdated;
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // Restores the skill bar that was hidden while fishing, provided it has been built.
            if (Singleton<MainView>.Instance.skillView.view != null)
            {
                Singleton<MainView>.Instance.skillView.Show();
            }
        }

        public override void DataUpdated(object sender, int code)
        {
            // FishingMode STATE_CHANGED re-lays out the panel and RoleMode code 1 refreshes the
            // vigour label; other senders and codes are ignored.
            if (sender == Singleton<FishingMode>.Instance)
            {
                if (code == FishingMode.STATE_CHANGED)
                {
                    UpdateViewByState();
                }
            }
            else if (sender == Singleton<RoleMode>.Instance)
            {
                if (code == 1)
                {
                    UpdateVigour();
                }
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();
            // Resetting auto before the layout means a reopened panel always starts in manual
            // mode.
            IsAuto = false;
            CheckFishArea();
            UpdateViewByState();
            UpdateVigour();
        }

        void UpdateVigour()
        {
            vigourLabel.text = string.Format("消耗体力:{0}/{1}", costVigour, MeVo.instance.vigour);
        }

        /// <summary>
        /// 定时检查当前是否钓鱼点
        /// </summary>
        void CheckFishArea()
        {
            if (AppMap.Instance.me == null)
            {
                return;
            }
            // Area checks run while the action state is ACT_NORMAL, or ACT_FISH unless already
            // ready. Any other action state, or ACT_FISH while ready, leaves the state untouched.
            int actState = AppMap.Instance.me.ActState;//非死亡或者发呆状态
            if (actState != ACT_NORMAL)
            {
                if (Singleton<FishingMode>.Instance.State == FishState.ready || actState != ACT_FISH)
                {
                    return;
                }
            }

            // Entering an area moves none to ready, and staying in it while ready re-lays out the
            // panel on each call, which Update makes every frame. Leaving the area drops any state
            // to none.
            if (IsFishArea())
            {
                if (Singleton<FishingMode>.Instance.State == FishState.ready)
                {
                    UpdateViewByState();
                }
                else if (Singleton<FishingMode>.Instance.State == FishState.none)
                {
                    Singleton<FishingMode>.Instance.State = FishState.ready;
                }
            }
            else
            {
                if (Singleton<FishingMode>.Instance.State != FishState.none)
                {
                    Singleton<FishingMode>.Instance.State = FishState.none;
                }
            }
        }

        /// <summary>
        /// 布局操作面板
        /// </summary>
        private void UpdateViewByState()
        {
            FishState state = Singleton<FishingMode>.Instance.State;

            // The skill bar is shown only for none and hidden for every other state, and the
            // bottom-right icons are hidden whenever the state is not none.
            if (state == FishState.none)
            {
                if (!Singleton<MainView>.Instance.skillView.IsVisible)
                {
                    Singleton<MainView>.Instance.skillView.Show();
                }
            }
            else
            {
                if (Singleton<MainView>.Instance.skillView.IsVisible)
                {
                    Singleton<MainView>.Instance.skillView.Hide();
                }
            }


            operate.SetActive(state != FishState.none);
            if (state != FishState.none)
            {
                //钓鱼中，影藏底部图标，确保自动钓鱼不会再次出现底部图标
                if (!Singleton<MainBottomRightView>.Instance.IsHideIcon)
                {
                    Singleton<MainBottomRightView>.Instance.HideIcons(true);
                }
            }
            // Each panel is tied to one state, and the exit button shows in all states except
            // ready. The fish button is disabled only during fish, when only the server moves the
            // state on. The guide shows only in manual mode during hook and push.
            exitFish.SetActive(state != FishState.ready);
            angle.SetActive(state == FishState.push);
            waitProgress.SetActive(state == FishState.fish);
            progress.SetActive(state == FishState.hook);
            fish.enabled = state != FishState.fish;
            guide.SetActive(!isAuto && (state == FishState.hook || state == FishState.push));
            // Ready and push rearm the auto timer 2 s ahead, which lets auto mode chain ready to
            // push to a cast without input.
            switch (state)
            {
                case FishState.ready:
                    fish.label.text = "钓鱼";
                    if (isAuto)
                    {
                        nextAutoTime = Time.realtimeSinceStartup + 2f;
                    }
                    AppMap.Instance.me.PlayAction("fish_idel");
                    Singleton<MainRightView>.Instance.HideSubMenu(true);
                    break;
                case FishState.fish:
                    fish.label.text = "拉杆";
                    AppMap.Instance.me.PlayAction("fish_rod", false);
                    break;
                case FishState.hook:
                    fish.label.text = "拉杆";
                    guideLabel.text = "点击/长按拉钩";
                    OnHook();
                    break;
                case FishState.push:
                    guideLabel.text = "点击进行抛竿";
                    fish.label.text = "抛竿";
                    UpdatePushAngle();
                    if (isAuto)
                    {
                        nextAutoTime = Time.realtimeSinceStartup + 2f;
                    }
                    break;
                case FishState.none:
                    AppMap.Instance.me.PlayAction("fish_idel");
                    break;
            }
            
        }

        void OnHook()
        {
            // The target is 0.20..0.99 because Next excludes 100. The thumb sits at the same
            // fraction of the 258-unit bar; for example, 0.5 puts it at x 129.
            targetPullValue = new System.Random().Next(20, 100) * 0.01f;           
            thumbIcon.transform.localPosition = new Vector3(FishingMode.POWER_LEN * targetPullValue, 0, 0);
        }

        private void UpdatePushAngle()
        {
            // The target angle is a whole number of degrees from 290 to 349; re-enabling the tween
            // restarts the swing that PushRod stops.
            int randomIndex = new System.Random().Next(290, 350);
            pushTar.localRotation = Quaternion.Euler(0, 0, randomIndex);
            pushTrans.GetComponent<TweenRotation>().enabled = true;
        }

        public override void Update()
        {
            base.Update();
            CheckFishArea();
            // The timer is one-shot: it is disarmed to float.MaxValue before acting, and only the
            // IsAuto setter or a relayout for ready or push arms it again. From ready it sets
            // push, whose relayout rearms it. From push it casts. Other states do nothing.
            if (Time.realtimeSinceStartup > nextAutoTime)
            {
                nextAutoTime=float.MaxValue;
                if (isAuto)
                {
                    FishState state = Singleton<FishingMode>.Instance.State;
                    if (state == FishState.ready)
                    {
                        Singleton<FishingMode>.Instance.State = FishState.push;
                    }
                    else if (state == FishState.push)
                    {
                        PushRod();
                    }
                }
            }
        }

        /// <summary>
        /// Availability is the player's IsSafe flag, and false while no player exists.
        /// </summary>
        private bool IsFishArea()
        {
            if (AppMap.Instance.me == null)
            {
                return false;
            }
            return AppMap.Instance.me.IsSafe;
        }
    }
}
