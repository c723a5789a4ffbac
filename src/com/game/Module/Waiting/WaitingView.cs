/*
 * A waiting overlay with three modes kept in openType. Mode 1 (OpenView and DelayOpenView) shows
 * two rings turning in opposite directions. Mode 2 (OpenView2) shows only a clickable mask that
 * runs a callback, and mode 3 (OpenTip) shows a ring with a tip label. HandleAfterOpenView sets up
 * the parts for the mode, records the open time and delays the panel by 0.5 seconds. Update spins
 * the rings and closes the view once the auto-close time has passed. DelayOpenView disables the
 * given buttons while waiting, and CloseView enables them again.
 */
using System;
using Com.Game.Module.Manager;
using Com.Game.Module.Waiting;
using com.game.module.test;
using com.game.utils;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Com.Game.Module.Waiting
{
    public class WaitingView : BaseView<WaitingView>
    {
        public WaitingView() { }
        public override string url
        {
            get { return "UI/Waiting/WaitingView.assetbundle"; }
        }
        public delegate void ClickCallback();
        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }
        protected override bool FirstOpen
        {
            get { return true; }
        }
        /// <summary>
        /// Seconds after opening before Update closes the view: 10 by default and 60 when OpenView
        /// is called with autoClose false; CloseView sets it back to 10.
        /// </summary>
        private int _autoCloseTime = 10;
        public com.game.manager.AssetBundleLoader loadProcess;
        private GameObject nei;
        private GameObject wai;
        private UILabel tips;
        private UILabel content;//文本显示
        private float _currentRotation;//当前圆的旋转数
        private string _txt;
        private float lastOpenTime;

        /// <summary>
        /// 是否接收
        /// </summary>
        public Boolean bReceiving = false;

        /// <summary>
        /// 按钮入栈  2014/8/18
        /// </summary>
        public Button[] curButton;

        private GameObject go;

        /// <summary>
        /// 1, 2 or 3, as set by OpenView, OpenView2 or OpenTip.
        /// </summary>
        private int openType = 1;

        protected override void Init()
        {
            go = FindChild("panel");


            nei = NGUITools.FindChild(go, "Waiting_nei");
            wai = NGUITools.FindChild(go, "Waiting_wai");
            content = NGUITools.FindInChild<UILabel>(go, "content");
            tips = NGUITools.FindInChild<UILabel>(go, "tips");
            // The tips label stays hidden until mode 3 or a mask click in mode 2 shows it.
            tips.gameObject.SetActive(false);

            UIWidgetContainer mask = FindInChild<UIWidgetContainer>("mask");
            mask.onClick = onMaskClick;

            _currentRotation = 0;
        }

        private void onMaskClick(GameObject temp)
        {
            // Only mode 2 reacts: the first click shows the tips label, and the next click runs
            // the callback once and clears it, so later clicks do nothing.
            if (openType == 2)
            {
                if (!tips.gameObject.activeSelf)
                {
                    tips.gameObject.SetActive(true);
                }
                else
                {
                    if (this.callback != null)
                    {
                        callback();
                        this.callback = null;
                    }
                }
            }
        }

        public override void Update()
        {
            // Returns while the inner ring is not active in the hierarchy, which also skips the
            // auto-close check in mode 2 and during the first 0.5 seconds while the panel is
            // hidden.
            if (nei.activeInHierarchy == false) return;
            // The rings turn 5 degrees per frame in opposite directions; after 18 frames the inner
            // ring is at 90 degrees about forward and the outer at 90 degrees about back.
            _currentRotation = _currentRotation + 5f;
            Quaternion to_quart = Quaternion.AngleAxis(_currentRotation, Vector3.forward);
            Quaternion to_quart2 = Quaternion.AngleAxis(_currentRotation, Vector3.back);
            nei.transform.rotation = to_quart;
            wai.transform.rotation = to_quart2;
            // Example: opened with autoClose true at Time.time 100, the view closes on the first
            // spinning frame after 110.
            if (Time.time - lastOpenTime > _autoCloseTime)
            {
                CloseView();
            }
        }

        private ClickCallback callback;

        /// <summary>
        /// Id of the pending 0.5-second show timer, or 0 when none is pending.
        /// </summary>
        private int showId;

        public void OpenView2(ClickCallback _callback)
        {
            openType = 2;
            this.callback = _callback;
            _autoCloseTime = 10;
            base.OpenView();
        }

        public void OpenView(Boolean autoClose = true, string txt = null)
        {
            this._txt = txt;

            if (autoClose)
            {
                _autoCloseTime = 10;
            }
            else
            {
                _autoCloseTime = 60;
            }
            openType = 1;
            base.OpenView();
        }
        public void OpenTip(string tip = "界面加载中")
        {
            this.openType = 3;
            base.OpenView();
            // The tip text is set after the base open, and HandleAfterOpenView then shows the tips
            // label for mode 3.
            this.tips.text = tip;
        }

        /// <summary>
        /// 增加按钮  2014/8/18
        /// </summary>
        /// <param name="button"></param>
        public void DelayOpenView(params Button[] button)
        {
            // Buttons from an earlier call are enabled again before the new set replaces them, so
            // none are left disabled.
            if (curButton != null)
                foreach (Button btn in curButton)
                {
                    NGUITools.SetButtonEnabled(btn, true);
                }


            curButton = button;


            bReceiving = true;
            foreach (Button btn in curButton)
            {
                NGUITools.SetButtonEnabled(btn, false);
            }

            // bReceiving was just set, so this always opens in mode 1 with the 10-second
            // auto-close.
            CheckWaitingShow();
        }

        private void CheckWaitingShow()
        {
            if (bReceiving)
            {
                OpenView(true);
            }
        }
        /// <summary>
        /// 按钮出栈  2014/8/18
        /// </summary>
        public override void CloseView()
        {
            _autoCloseTime = 10;
            bReceiving = false;
            // Cancels any vp_Timer entries registered under the name CheckWaitingShow.
            vp_Timer.CancelAll("CheckWaitingShow");

            if (curButton != null)
            {
                foreach (Button btn in curButton)
                {
                    // Null entries, such as destroyed buttons, are skipped.
                    if(btn!=null)
                        NGUITools.SetButtonEnabled(btn, true);
                }

                curButton = null;
            }
            base.CloseView();
        }

        protected override void HandleAfterOpenView()
        {


            DelayShow();
   
            content.text = _txt;
            // Mode 3 turns on the inner ring and the tips but leaves the outer ring as it was;
            // mode 2 hides all three, and mode 1 shows both rings.
            if (openType == 3)
            {
                nei.SetActive(true);
                tips.gameObject.SetActive(true);
            }
            else if (openType == 2)
            {
                nei.SetActive(false);
                wai.SetActive(false);
                tips.gameObject.SetActive(false);
            }
            else
            {
                nei.SetActive(true);
                wai.SetActive(true);
                tips.gameObject.SetActive(false);
            }

            // Recorded after setup; Update measures the auto-close time from here.
            lastOpenTime = Time.time;
        }

        private void CancelDelayShow()
        {
            if (showId != 0)
            {
                vp_Timer.CancelById(showId);
                showId = 0;
            }
        }

        private void DelayShow()
        {
            // The panel starts hidden and a 0.5-second timer shows it; HandleBeforeCloseView
            // cancels that timer, so a wait closed within 0.5 seconds never shows the panel.
            go.SetActive(false);

            // Any earlier timer is cancelled first, so only one show is ever pending.
            CancelDelayShow();
            showId = vp_Timer.In(0.5f, delegate()
            {
                if (go != null)
                {
                    go.SetActive(true);
                }
                showId = 0;
            });
        }

        protected override void HandleBeforeCloseView()
        {
            CancelDelayShow();
        }
    }
}
