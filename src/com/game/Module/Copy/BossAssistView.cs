/*
 * Shows a top-layer popup that names the owner of a boss and counts down to leaving the copy.
 * OpenView stores the name, the icon and the countdown length before the base open, and
 * HandleAfterOpenView then wires the continue button and fills the label and head icon. Update
 * ticks the countdown about once per second of game time. When the countdown reaches zero, or the
 * button is pressed, Exit closes every view and asks CopyMode to quit the copy.
 */
using com.game.module;
using com.game.module.test;
using UnityEngine;
using System.Diagnostics.Contracts;
using com.game.module.main;
using com.game.module.map;
namespace Com.Game.Module.Copy
{
    public class BossAssistView : BaseView<BossAssistView>
    {
        public BossAssistView()
        {
        }
        public override string url { get { return "UI/Copy/BossAssistView.assetbundle"; } }
        public override ViewLayer layerType { get { return ViewLayer.TopLayer; } }
        public override bool isDestroy { get { return true; } }

        private UISprite head;
        private UILabel lab_name;

        private Button btn_continue;
        private UILabel lab_exitSecond;
        private HeadSpriteIcon icon;
        private string customIcon;
        /// <summary>
        /// Kept only so HandleAfterOpenView can write it into lab_name after the base open has run.
        /// </summary>
        private string name;

        protected override void Init()
        {
            base.Init();
            lab_name = FindInChild<UILabel>("bg/lab_name");
            head = FindInChild<UISprite>("btn_head/sp_headIcon");
            btn_continue = FindInChild<Button>("btn_continue");
            lab_exitSecond = FindInChild<UILabel>("btn_continue/lab_exitSecond");
        }

        protected override void AfterInit()
        {
            base.AfterInit();
        }

        protected override void HandleAfterOpenView()
        {
            btn_continue.onClick = (GameObject o) => { Exit(); };
            lab_name.text = string.Format("归属者：{0} [60E263]家族成员[-]", name);
            head.SetHeadIcon(customIcon, 0, 0, 0);
            base.HandleAfterOpenView();
        }

        /// <summary>
        /// The fields are set before base.OpenView so they are already in place when
        /// HandleAfterOpenView reads them. exitTime defaults to 10 seconds.
        /// </summary>
        public void OpenView(string name, string customIcon,int exitTime = 10)
        {
            this.exitTime = exitTime;
            this.name = name;
            this.customIcon = customIcon;
            base.OpenView();
        }

        void Exit()
        {
            ViewManager.CloseAllView();
            Singleton<CopyMode>.Instance.ApplyQuitCopy(false);
        }
        
        /// <summary>
        /// Game time of the last countdown tick; it starts at 0, so the first tick comes on the
        /// first Update after one second of game time.
        /// </summary>
        private float time;
        /// <summary>
        /// -1 means no countdown is running; it is only set to a positive value by OpenView.
        /// </summary>
        private int exitTime = -1;
        public override void Update()
        {
            base.Update();
            // With exitTime 10, the first tick shows 9 because of the pre-decrement, and later
            // ticks show 8 down to 0. The tick after that calls Exit, so the exit comes about
            // eleven ticks after opening.
            if (Time.time - time > 1)
            {
                time = Time.time;
                if (exitTime > 0)
                {
                    lab_exitSecond.text =  "退出(" + --exitTime + "秒)";
                }
                else if (exitTime == 0)
                {
                    Exit();
                    // Reset to -1 after Exit so later Updates cannot call Exit a second time.
                    exitTime = -1;
                }
            }
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            // Stops the countdown when the view closes another way, so Exit is not called after
            // the close.
            this.exitTime = -1;
        }
    }
}
