/*
 * Drives a collapsible function menu on the main screen: one button shows or hides a child node
 * holding red packet, title and flower buttons, whose backing sprite is sized to the buttons left
 * visible. Opening the menu also shows the mask owned by MainTopRightView and installs a global
 * click handler, so a click anywhere but the menu button closes it again. Each grid button closes
 * all views before opening its own view. Once per second Update refreshes the red dots from the
 * flower and red packet modes, and the menu button's dot lights when either one has a dot.
 */
using Assets.Scripts.com.game.module.Flower;
using Assets.Scripts.com.game.module.RedPacket;
using com.game;
using com.game.Module.Title;
using com.game.module.test;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace com.game.module.main
{
    internal class MainFunctionView : BaseView<MainFunctionView>
    {
        /// <summary>
        /// Mirrors whether the nodes child is shown; after Init only FunctionMenuSwitch changes it.
        /// </summary>
        private bool gnIsOpen = false;
        private Button btnGongNeng;
        private Button btnHongBao;
        private Button btnTitle;
        private Button btnFlower;
        private UISprite hhd_gongneng;
        private UISprite hhhd_HongBao;
        private UISprite hhhd_flower;
        private GameObject gnObj;
        public UIGrid grid;
        private float nextShowTipsTime;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        protected override void Init()
        {
            this.gnIsOpen = false;
            this.gnObj = base.FindChild("nodes");
            this.grid = base.FindInChild<UIGrid>("nodes/grid");
            this.btnGongNeng = base.gameObject.GetComponent<Button>();
            this.btnHongBao = base.FindInChild<Button>("nodes/grid/btn_hongbao");
            this.btnTitle = base.FindInChild<Button>("nodes/grid/btn_title");
            this.btnFlower = base.FindInChild<Button>("nodes/grid/btn_flower");
            this.hhd_gongneng = NGUITools.FindInChild<UISprite>(this.btnGongNeng.gameObject, "hhhd");
            this.hhhd_HongBao = NGUITools.FindInChild<UISprite>(this.btnHongBao.gameObject, "hhhd");
            this.hhhd_flower = NGUITools.FindInChild<UISprite>(this.btnFlower.gameObject, "hhhd");
            // Red dots start hidden and are set on the first Update, since nextShowTipsTime starts
            // at zero.
            NGUITools.SetActive(this.hhd_gongneng, false);
            NGUITools.SetActive(this.hhhd_HongBao, false);
            NGUITools.SetActive(this.hhhd_flower, false);
            this.btnGongNeng.onClick = obj => this.ToggleMenuSwitch();
            this.btnHongBao.onPress = new UIWidgetContainer.BoolDelegate(this.HongBaoOnClick);
            this.btnTitle.onPress = new UIWidgetContainer.BoolDelegate(this.TitleOnClick);
            this.btnFlower.onPress = new UIWidgetContainer.BoolDelegate(this.FlowerOnClick);
            if (GameConfig.FuncMode == FUNCTION_MODE.TW_CHECK)
            {
                this.btnTitle.SetActive(false);
            }
            // Title and red packet buttons are hidden in TW_CHECK mode, and IS_BANSHU hides the
            // red packet button as well.
            this.btnTitle.SetActive(GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK);
            this.btnHongBao.SetActive(GameConfig.FuncMode != FUNCTION_MODE.TW_CHECK);
            if (GameConfig.IS_BANSHU)
            {
                this.btnHongBao.SetActive(false);
            }
            // Must follow the visibility changes above, because the backing sprite is sized from
            // the children that are active at this point.
            this.ReSizeGrid();
        }

        private void ReSizeGrid()
        {
            // Counts only children whose own active flag is set; e.g. three visible buttons give a
            // 168 by 82 background, and then the grid repositions them.
            int childCount = this.grid.transform.childCount;
            int activeCount = 0;
            for (int i = 0; i < childCount; i++)
            {
                if (this.grid.transform.GetChild(i).gameObject.activeSelf)
                {
                    activeCount++;
                }
            }
            base.FindInChild<UISprite>("nodes/Sprite").SetDimensions(activeCount * 56, 82);
            this.grid.Reposition();
        }

        public override void Update()
        {
            if (Time.time > this.nextShowTipsTime)
            {
                this.nextShowTipsTime = Time.time + 1f;
                // The menu button's dot is the OR of the two entries' dots, so it stays lit until
                // both are cleared.
                NGUITools.SetActive(this.hhd_gongneng, Singleton<FlowerMode>.Instance.isShowLogRed || Singleton<RedPacketMode>.Instance.ShowMainViewTips);
                NGUITools.SetActive(this.hhhd_HongBao, Singleton<RedPacketMode>.Instance.ShowMainViewTips);
                NGUITools.SetActive(this.hhhd_flower, Singleton<FlowerMode>.Instance.isShowLogRed);
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Map type 7 hides the whole view; on any other map it is shown, and in both cases the
            // menu starts collapsed.
            if (MapParser.Instance.MapVo.type == 7)
            {
                base.gameObject.SetActive(false);
            }
            else
            {
                base.gameObject.SetActive(true);
            }
            this.FunctionMenuSwitch(false);
        }

        private void ToggleMenuSwitch()
        {
            this.FunctionMenuSwitch(!this.gnIsOpen);
        }

        private void FunctionMenuSwitch(bool open)
        {
            this.gnIsOpen = open;
            this.gnObj.SetActive(open);
            // The mask belongs to MainTopRightView, so that view's mask must already be set before
            // the menu is switched.
            Singleton<MainTopRightView>.Instance.mask.SetActive(this.gnIsOpen);
            if (this.gnIsOpen)
            {
                // The handler is installed only on opening; globalHandler then closes the menu on
                // the next click elsewhere.
                UICamera.SetUIGlobalClickHandler(new UICamera.GlobalClickHandler(this.globalHandler), false);
            }
        }

        private void globalHandler(GameObject target)
        {
            // Clicks on the menu button are skipped here because its onClick already toggles the
            // menu, and handling them here too would flip it twice.
            if (this.gnIsOpen && target != this.btnGongNeng.gameObject)
            {
                this.ToggleMenuSwitch();
            }
        }

        private void HongBaoOnClick(GameObject go, bool state)
        {
            ViewManager.CloseAllView(false, null);
            Singleton<RedPacketView>.Instance.OpenView();
        }

        private void TitleOnClick(GameObject go, bool state)
        {
            // The title view opens only when the open-level check passes; otherwise no view is
            // closed.
            if (OpenLevelLimitManager.CheckOpenState(66, true))
            {
                ViewManager.CloseAllView(false, null);
                Singleton<SubTitleView>.Instance.OpenView();
            }
        }

        private void FlowerOnClick(GameObject go, bool state)
        {
            ViewManager.CloseAllView(false, null);
            Singleton<FlowerLogView>.Instance.OpenView();
        }
    }
}
