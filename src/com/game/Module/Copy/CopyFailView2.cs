/*
 * Failure dialog with an exit button and a retry button, each calling an action the caller
 * supplies. OpenView stores the delay and both actions and then calls base.OpenView; Init reads
 * delay to decide whether the exit button gets a countdown. OpenViewWithTips also sets openType
 * and a tip text. After the view opens, these show the tip label and hide retry when no retry
 * action was given.
 */
using System;
using UnityEngine;
using com.game;
using com.game.module.test;

namespace Com.Game.Module.Copy
{
    public class CopyFailView2 : BaseView<CopyFailView2>
    {
        /// <summary>
        /// Seconds for the exit button countdown; 0 gives a plain exit button.
        /// </summary>
        private int delay;
        private Action leave;
        private Action retry;

        public override string url
        {
            get
            {
                return "UI/Copy/CopyFailView2.assetbundle";
            }
        }


        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.TopUILabyer;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return false;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        Button btn_exit;
        Button btn_retry;

        protected override void Init()
        {
            btn_exit = FindInChild<Button>("panel/button_exit");
            btn_retry = FindInChild<Button>("panel/button_reTry");
            btn_retry.onClick = OnRetry;

            // The ButtonCountDown component takes over the exit click, and the Button is removed
            // so that only the countdown handles the click.
            if (delay != 0)
            {
                ButtonCountDown countDown = btn_exit.gameObject.AddComponent<ButtonCountDown>();
                countDown.onClick = OnExit;
                countDown.SetInitLabel(btn_exit.label, btn_exit.background, btn_exit.highLight, btn_exit.disable, "离开", delay, 0, 0);
                NGUITools.RemoveComponent<Button>(btn_exit.gameObject);
            }
            else
            {
                btn_exit.onClick = OnExit;
            }

            // A dead player cannot retry, so retry is hidden and exit is moved to (-6,-84,0).
            if (AppMap.Instance.me.IsDie)
            {
                btn_retry.SetActive(false);
                btn_exit.transform.localPosition = new Vector3(-6,-84,0);
            }
        }

        private void OnExit(GameObject go)
        {
            // With a null action, the click does nothing.
            if (leave != null)
            {
                this.leave();
            }
        }

        private void OnRetry(GameObject go)
        {
            if (retry != null)
            {
                this.retry();
            }
        }

        protected override void HandleAfterOpenView()
        {
            base.HandleAfterOpenView();

            // Only OpenViewWithTips sets openType to 1. On that path, a missing retry action gets
            // the same layout as the dead-player case.
            if(openType==1)
            {
                UILabel labelTip = FindInChild<UILabel>("panel/tip");
                labelTip.text = this.tip;
                NGUITools.SetActive(labelTip, true);
                if(retry==null)
                {
                    btn_retry.SetActive(false);
                    btn_exit.transform.localPosition = new Vector3(-6, -84, 0);
                }
            }
        }
        /// <summary>
        /// The empty override means the base Update never runs for this view.
        /// </summary>
        public override void Update()
        {

        }
        public void OpenView(int delay, Action leave, Action retry)
        {
            this.delay = delay;
            this.leave = leave;
            this.retry = retry;
            base.OpenView();
        }
        private int openType;
        private string tip;
        public void OpenViewWithTips(int delay, Action leave, Action retry,string tip)
        {
            this.openType = 1;
            this.tip = tip;
            // Going through OpenView means the tip path stores delay and actions the same way as a
            // plain open.
            this.OpenView(delay, leave, retry);
        }
    }
}
