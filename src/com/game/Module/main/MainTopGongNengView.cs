/*
 * Drives the top function menu: a grid of buttons that each open another view, mostly after
 * ViewManager.CloseAllView. OpenHdOrGnView toggles the menu; opening it shows MainTopRightView's
 * mask and installs GlobalClickHandler, so a click outside the grid closes the menu again. The
 * OpenView and CloseView overrides hide GlobalBuffView and MainTopLeftView's role area while the
 * menu is open and restore them when it closes. After each toggle, MainTopRightView refreshes its
 * button state.
 */
using System.Collections.Generic;
using Com.Game.Module.Arena;
using com.game.module.test;
using UnityEngine;
using com.game.module.Achievement;
using com.game.module.Mall;
using Com.Game.Module.Pet;
using Com.Game.Module.Role;
using Assets.Scripts.com.game.module.Alchemy;
using Assets.Scripts.com.game.module.WaBao;

namespace com.game.module.main 
{
    public class MainTopGongNengView : BaseView<MainTopGongNengView>
    {
        public Button btn_wabao;//挖宝

        private UISprite hhhd_bossBook;
        private UISprite hhhd_qiyue;
        private UISprite hhhd_achievement;
        private UISprite hhhd_Skill;
        private UISprite hhhd_Zongpai;
        private UISprite hhhd_Fabao;
        private UISprite hhhd_Mount;
        private UISprite hhhd_Qianghua;
        private UISprite hhhd_PaiMai;
        private UISprite hhhd_Bag;
        private UISprite hhh_PersonalZone;
        private UISprite hhhd_role;
        private UIGrid grid;
        private float nextShowTipsTime = 0;
        /// <summary>
        /// Every Button under the grid, gathered in Init; setBtnStatus shows or hides all of them
        /// together.
        /// </summary>
        private List<Button> list_allBtn = new List<Button>();

        protected override void Init() {
           
             grid = this.FindInChild<UIGrid>("grid");
            // GetComponentsInChildren skips inactive objects by default, so only buttons active at
            // Init time are collected.
            list_allBtn.AddRange(grid.gameObject.GetComponentsInChildren<Button>());

            // The hhhd sprites under these two buttons start hidden.
            hhhd_bossBook = this.FindInChild<UISprite>("grid/btn_bosstj/hhhd");
            NGUITools.SetActive(hhhd_bossBook, false);

            hhhd_qiyue = this.FindInChild<UISprite>("grid/btn_qiyue/hhhd");
            NGUITools.SetActive(hhhd_qiyue, false);

            // The menu's entries, buttons of the grid.
            this.FindInChild<Button>("grid/btn_zhufu").onClick = MrifOnClick;
            this.FindInChild<Button>("grid/btn_beibao").onClick = BagOnClick;
            this.FindInChild<Button>("grid/btn_gonghui").onClick = GongHuiOnClick;
            this.FindInChild<Button>("grid/btn_fabao").onClick = FabaoOnClick;
            this.FindInChild<Button>("grid/btn_zuoqi").onClick = MountOnClick;
            this.FindInChild<Button>("grid/btn_jineng").onClick = SkillOnClick;
            this.FindInChild<Button>("grid/btn_qianghua").onClick = AlchemyOnClick;
            this.FindInChild<Button>("grid/btn_paihangbang").onClick = PaiHangOnClick;
            this.FindInChild<Button>("grid/btn_yingxiongbang").onClick = YingXiongBOnClick;
            this.FindInChild<Button>("grid/btn_renwu").onClick = renWuIconOnClick;
            this.FindInChild<Button>("grid/btn_chengjiu").onClick = achievementOnClick;
        }

        /// <summary>
        /// Activates the object before repositioning, so the grid lays out its buttons while they
        /// are active.
        /// </summary>
        protected override void HandleAfterOpenView() {
            gameObject.SetActive(true);
            grid.Reposition();
        }
        protected override void HandleBeforeCloseView() {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// 每日祝福
        /// </summary>
        /// <param name="go"></param>
        private void MrifOnClick(GameObject go)
        {
            // Most handlers close every view first, so the target opens alone; renWuIconOnClick
            // and achievementOnClick open their views without closing others.
            ViewManager.CloseAllView();
            // Opens through UIGuideConst by guide id rather than by a view instance.
            Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(58);
        }



        /// <summary>
        /// 背包
        /// </summary>
        /// <param name="go"></param>
        private void BagOnClick(GameObject go) {
            ViewManager.CloseAllView();
            Singleton<GoodsView>.Instance.OpenView();
        }

        /// <summary>
        /// 公会
        /// </summary>
        /// <param name="go"></param>
        private void GongHuiOnClick(GameObject go) {
            ViewManager.CloseAllView();
            Assets.Scripts.com.game.consts.UIGuideConst.openByUIGuideID(7);
        }

        /// <summary>
        /// 法宝
        /// </summary>
        /// <param name="go"></param>
        private void FabaoOnClick(GameObject go) {
            ViewManager.CloseAllView();
            Singleton<PetView>.Instance.OpenView(PetView.OpenType.Advance);
        }
        /// <summary>
        /// 坐骑
        /// </summary>
        /// <param name="go"></param>
        private void MountOnClick(GameObject go)
        {
            ViewManager.CloseAllView();

            Singleton<MountView>.Instance.OpenView(1);
        }

        /// <summary>
        /// 技能
        /// </summary>
        /// <param name="go"></param>
        private void SkillOnClick(GameObject go) {
            ViewManager.CloseAllView();
            Singleton<SkillMainView>.Instance.OpenView(162);
        }

        /// <summary>
        /// 商城
        /// </summary>
        /// <param name="go"></param>
        private void ShangChengOnClick(GameObject go) {
            ViewManager.CloseAllView();
            Singleton<MallShopView>.Instance.OpenView(MallShopView.OpenType.HotSell, com.game.consts.StoreShopConst.StoreType.STORE_TYPE_SERVER);
        }
        /// <summary>
        ///炼金
        /// </summary>
        /// <param name="go"></param>
        private void AlchemyOnClick(GameObject go)
        {
            ViewManager.CloseAllView();
            // The navigation entry is set before OpenView, so the view can read it as it opens.
            Singleton<AlchemyView>.Instance.currentClickNavID = AlchemyView.NAVIGATION_TYPE.NAV_ALCHEMY;
            Singleton<AlchemyView>.Instance.OpenView();
        }

        /// <summary>
        /// 排行榜
        /// </summary>
        /// <param name="go"></param>
        private void PaiHangOnClick(GameObject go) {
            ViewManager.CloseAllView();
        }
        /// <summary>
        /// 英雄榜
        /// </summary>
        /// <param name="go"></param>
        private void YingXiongBOnClick(GameObject go) {
            ViewManager.CloseAllView();
            Singleton<ArenaView>.Instance.OpenArenaMainView();
        }

        /// <summary>
        /// 挖宝
        /// </summary>
        /// <param name="go"></param>
        private void WabaoClick(GameObject go) {
            Singleton<DiggerModle>.Instance.Request67_2();
        }
        
        /// <summary>
        /// 打开角色界面
        /// </summary>
        /// <param name="go"></param>
        private void renWuIconOnClick(GameObject go)
        {
            Singleton<RoleView>.Instance.OpenView();
        }

        /// <summary>
        /// 成就
        /// </summary>
        private void achievementOnClick(GameObject go) {
            Singleton<AchievementView>.Instance.OpenView();
        }

        /// <summary>
        /// Shows or hides every button gathered in Init.
        /// </summary>
        void setBtnStatus(bool state) {
            for (int i = 0; i < list_allBtn.Count; i++) {
                list_allBtn[i].SetActive(state);
            }
        }

        /// <summary>
        /// 打开或关闭活动和功能界面
        /// </summary>
        /// <param name="isHideAll">是否隐藏（关闭）全部页面</param>
        public void OpenHdOrGnView(bool isHideAll = false) {
            // With isHideAll, the menu closes, and if it was open its mask and global click
            // handler are cleared; this path returns before UpdateButtonOpenStatus. Otherwise the
            // call toggles the menu. Closing leaves the mask and handler to the caller, and
            // GlobalClickHandler hides the mask itself before calling. Opening shows the mask and
            // installs GlobalClickHandler.
            if (isHideAll) {
                // A menu the toggle opened also gives up its mask and global click handler.
                if (IsOpened) {
                    Singleton<MainTopRightView>.Instance.mask.SetActive(false);
                    UICamera.SetUIGlobalClickHandler(null);
                }
                Singleton<MainTopGongNengView>.Instance.CloseView();
                return;
            }

            if (IsOpened) {
                Singleton<MainTopGongNengView>.Instance.CloseView();
            } else {
                Singleton<MainTopGongNengView>.Instance.OpenView();
                Singleton<MainTopRightView>.Instance.mask.SetActive(true);
                UICamera.SetUIGlobalClickHandler(GlobalClickHandler);
            }

            Singleton<MainTopRightView>.Instance.UpdateButtonOpenStatus();
        }

        /// <summary>
        /// Example: a press on a grid button keeps the menu open; a press on the head button only
        /// hides the mask; any other press hides the mask and toggles the open menu closed.
        /// </summary>
        private void GlobalClickHandler(GameObject obj)
        {
            // A direct child of the grid is one of the menu's own buttons.
            if (obj.transform.parent == this.grid.transform)
            {
                // Reinstalled through vp_Timer with zero delay, so the handler is set again only
                // after the current click has been handled.
                vp_Timer.In(0, () =>
                    {
                        UICamera.SetUIGlobalClickHandler(GlobalClickHandler);
                    });
                return;
            }
            //点击头像按钮不要关掉活动和功能菜单
            // The head's own press closes the menu, so only the mask is hidden here.
            if (obj == Singleton<MainTopLeftView>.Instance.btn_head.gameObject)
            {
                Singleton<MainTopRightView>.Instance.mask.SetActive(false);
                return;
            }

            // The menu is open whenever this handler runs from OpenHdOrGnView, so the toggle below
            // closes it and refreshes MainTopRightView's buttons.
            Singleton<MainTopRightView>.Instance.mask.SetActive(false);
            OpenHdOrGnView();
        }

        /// <summary>
        /// The gameObject checks skip views not yet created; CloseView reverses both steps.
        /// </summary>
        public override void OpenView()
        {
            base.OpenView();
            if (Singleton<GlobalBuffView>.Instance.gameObject != null)
            {
                Singleton<GlobalBuffView>.Instance.CloseView();
            }
            if (Singleton<MainTopLeftView>.Instance.gameObject != null)
            {
                Singleton<MainTopLeftView>.Instance.ShowJuese(false);
            }
        }

        public override void CloseView()
        {
            base.CloseView();
            if (Singleton<GlobalBuffView>.Instance.gameObject != null)
            {
                Singleton<GlobalBuffView>.Instance.OpenView();
            }
            if (Singleton<MainTopLeftView>.Instance.gameObject != null)
            {
                Singleton<MainTopLeftView>.Instance.ShowJuese(true);
            }
        }

        /// <summary>
        /// Closing through this path also clears the mask and the global click handler; both paths
        /// refresh MainTopRightView's button state.
        /// </summary>
        public void ShowView(bool bOpen)
        {
            if (bOpen)
            {
                OpenView();
            }
            else
            {
                CloseView();
                // Its callers close the toggle's menu: its mask and global click handler go with it.
                Singleton<MainTopRightView>.Instance.mask.SetActive(false);
                UICamera.SetUIGlobalClickHandler(null);
            }

            Singleton<MainTopRightView>.Instance.UpdateButtonOpenStatus();
        }

        public override void Update()
        {
            // Moves nextShowTipsTime one second past the current time once that mark has passed.
            if (Time.time > nextShowTipsTime)
            {
                nextShowTipsTime = Time.time + 1;
            }
  
        }
    }
}
