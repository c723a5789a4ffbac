/*
 * Hosts the King War window as three tabs, each a sub-view built on its own child object, with
 * toggles choosing which one shows. OpenViewByType records the tab to select. After opening, the
 * view sends three requests, selects that tab and refreshes the red dots on the king and war
 * toggles. Update forwards per-frame ticks to the war and shop sub-views, and closing clears all
 * three. Red dots are refreshed again whenever KingWarMode reports code 3, 4, 14 or 15.
 */
using Com.Game.Module.KingWar;
using com.game.module.test;
using com.game.module.SystemData;
using com.game.module.main;
using com.game.utils;
using PCustomDataType;
using com.u3d.bases.display.character;
using UnityEngine;

namespace Com.Game.Module.KingWar
{
    public class KingWarView : BaseView<KingWarView>
    {
        public KingInfoSimpleView kinginfo;
        public KingWarSimpleView kingwar;
        public KingShopSimpleView kingshop;

        private UIToggle tog_king;
        private UIToggle tog_war;
        private UIToggle tog_shop;

        private GameObject King_hhhd;
        private GameObject War_hhhd;

        public enum KingWarEnum
        {
            king,
            war,
            shop
        }

        /// <summary>
        /// Passed to Send_155_12 as the shop type when the view opens.
        /// </summary>
        public const int KINGSHOPTYPE = 16;

        #region 重写父类方法
        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.MiddleLayer;
            }
        }
        public override ShowTweenType isShowTween
        {
            get
            {
                return ShowTweenType.NORMAL;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override string url
        {
            get
            {
                return "UI/KingWar/KingWarView.assetbundle";
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        protected override void Init()
        {
            tog_king = FindInChild<UIToggle>("toggles/ckb_king");
            tog_war = FindInChild<UIToggle>("toggles/ckb_war");
            tog_shop = FindInChild<UIToggle>("toggles/ckb_shop");

            kinginfo = new KingInfoSimpleView();
            kinginfo.buildView(FindChild("KingInfoView"));
            kingwar = new KingWarSimpleView();
            kingwar.buildView(FindChild("KingWarView"));
            kingshop = new KingShopSimpleView();
            kingshop.buildView(FindChild("KingShopView"));

            // One handler serves all three toggles, and it tells them apart through
            // UIToggle.current.
            tog_king.onStateChange = tog_war.onStateChange = tog_shop.onStateChange = OnChangeTogState;

            King_hhhd = FindChild("toggles/ckb_king/hhhd");
            War_hhhd = FindChild("toggles/ckb_war/hhhd");
        }

        private void Updatehhhds()
        {
            King_hhhd.SetActive(Singleton<KingWarMode>.Instance.KingWorshipTips);
            // The war dot lights up if any one of the task-reward, war or result flags is set.
            War_hhhd.SetActive(Singleton<KingWarMode>.Instance.KingTaskRewardTips||Singleton<KingWarMode>.Instance.KingWarTips||Singleton<KingWarMode>.Instance.isResult);
        }

        private void OnChangeTogState(bool state)
        {
            // Off events are ignored; only the toggle turning on decides which sub-view shows and
            // hides the other two.
            if (state)
            {
                if (UIToggle.current == tog_king)
                {
                    kinginfo.Show();
                    kingwar.Hide();
                    kingshop.Hide();
                }
                else if (UIToggle.current == tog_war)
                {
                    kinginfo.Hide();
                    kingwar.Show();
                    kingshop.Hide();
                }
                else if (UIToggle.current == tog_shop)
                {
                    kinginfo.Hide();
                    kingwar.Hide();
                    kingshop.Show();
                }
            }
        }

        /// <summary>
        /// Defaults to king, the first enum member, and keeps its last value, so a later OpenView
        /// call without OpenViewByType reopens the last requested tab.
        /// </summary>
        private KingWarEnum InitOpenEnum;
        public void OpenViewByType(KingWarEnum type)
        {
            InitOpenEnum = type;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            // The three requests go out before a tab is selected, so the sub-views first show
            // whatever model data is already held.
            Singleton<KingWarControl>.Instance.Send_155_1();
            Singleton<KingWarControl>.Instance.Send_155_4();
            Singleton<KingWarControl>.Instance.Send_155_12(KINGSHOPTYPE);
            switch (InitOpenEnum)
            {
                case KingWarEnum.king:
                    tog_king.value = true;
                    break;
                case KingWarEnum.war:
                    tog_war.value = true;
                    break;
                case KingWarEnum.shop:
                    tog_shop.value = true;
                    break;
                // Any value outside the three members falls back to the king tab.
                default:
                    tog_king.value = true;
                    break;
            }
            Updatehhhds();
        }

        protected override void HandleBeforeCloseView()
        {
            base.HandleBeforeCloseView();
            kinginfo.Clear();
            kingwar.Clear();
            kingshop.Clear();
        }
        
        public override void Update()
        {
            base.Update();
            // Only the war and shop sub-views receive per-frame Update; the king info sub-view
            // does not.
            kingwar.Update();
            kingshop.Update();
        }

        public override void RegisterUpdateHandler()
        {
            Singleton<KingWarMode>.Instance.dataUpdated += UpdateHHHd;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<KingWarMode>.Instance.dataUpdated -= UpdateHHHd;
        }

        private void UpdateHHHd(object sender, int code)
        {
            // Only these codes affect the red-dot flags, so other KingWarMode updates skip the
            // refresh.
            if (code == 3 || code == 4 || code == 14 || code == 15)
            {
                Updatehhhds();
            }
        }
        #endregion
    }
}
