/*
 * Recycle window hosting three sub-panels (normal recycle, orange recycle, orange exchange) under
 * a caller-supplied parent. Init binds each sub-view singleton to its child object and closes it,
 * and the tab buttons then switch so only the chosen one stays open while a shared marker moves
 * under the pressed button. On open the window is reattached under the parent, its panel depths
 * are lifted above the parent's, the exchange red dot is refreshed and a tab is chosen from
 * subType. On close the marker returns home and every sub-view is closed.
 */
using System.Collections.Generic;
using UnityEngine;
using com.game.module.test;
using Assets.Scripts.com.game.module.MagicCrystalExchange;
namespace Com.Game.Module.Equip
{
    public class EquipDestroyView : BaseView<EquipDestroyView>
    {
        /// <summary>
        /// Holds the three sub-views so Open can close the non-selected ones and
        /// HandleBeforeCloseView can close them all.
        /// </summary>
        List<IView> viewList = new List<IView>();

        /// <summary>
        /// 装备分解界面
        /// </summary>

        private Transform parent;

        public override ViewLayer layerType
        {
            get
            {
                return ViewLayer.NoneLayer;
            }
        }

        public override string url
        {
            get
            {
                return "UI/Equip/EquipDestoryView.assetbundle";
            }
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        /// <summary>
        /// Must be called before the window opens, because HandleAfterOpenView attaches to this
        /// transform and reads its UIPanel depth.
        /// </summary>
        public void setParent(Transform transform)
        {
            this.parent = transform;
        }



        GameObject go_funcRoot;

        GameObject go_child;

        /// <summary>
        /// Home parent of the tab marker; the marker is moved back here on close.
        /// </summary>
        GameObject go_markRoot;

        GameObject go_btnMark;
        Button btn_normal;

        Button btn_highter;
        Button btn_exchange;

        protected override void Init()
        {
            base.Init();
            
            go_child = FindChild("go_child");

            go_markRoot = FindChild("go_markRoot");
            go_btnMark = NGUITools.FindChild(go_markRoot, "go_btnMark");

            this.go_funcRoot = FindChild("go_funcRoot");
            this.btn_normal = NGUITools.FindInChild<Button>(this.go_funcRoot, "btn_normal");
            this.btn_highter = NGUITools.FindInChild<Button>(this.go_funcRoot, "btn_highter");
            this.btn_exchange = NGUITools.FindInChild<Button>(this.go_funcRoot, "btn_exchange");

            // Each sub-view is bound and closed immediately, so none is visible until a tab is
            // selected.
            Singleton<EquipDestory_HighterView>.Instance.gameObject = NGUITools.FindChild(this.go_child, "EquipDestory_HighterView");
            Singleton<EquipDestory_HighterView>.Instance.CloseView();
            // Cleared before refilling so a repeated Init does not add the sub-views twice.
            viewList.Clear();
            viewList.Add(Singleton<EquipDestory_HighterView>.Instance);

            Singleton<EquipDestory_NormalView>.Instance.gameObject = NGUITools.FindChild(this.go_child, "EquipDestory_NormalView");
            Singleton<EquipDestory_NormalView>.Instance.CloseView();
            viewList.Add(Singleton<EquipDestory_NormalView>.Instance);

            Singleton<EquipDestory_ExchangeView>.Instance.gameObject = NGUITools.FindChild(this.go_child, "EquipDestory_ExchangeView");
            Singleton<EquipDestory_ExchangeView>.Instance.CloseView();
            viewList.Add(Singleton<EquipDestory_ExchangeView>.Instance);
        }

        protected override void AfterInit()
        {
            base.AfterInit();

            // Assigned here because the buttons are only looked up in Init.
            this.btn_normal.onClick = OnNomarlBtnClick;
            this.btn_highter.onClick = this.OnHighterBtnClick;
            this.btn_exchange.onClick = this.OnExchangeBtnClick;
        }

        protected override void DisposeLangText()
        {
            base.DisposeLangText();
            this.btn_normal.label.text = "普通回收";
            this.btn_highter.label.text = "橙装回收";
            this.btn_exchange.label.text = "橙装兑换";
        }

        /// <summary>
        /// 520, 521 and 522 select the normal, orange recycle and exchange tabs; any other value,
        /// including this default of 1, selects normal.
        /// </summary>
        private int subType = 1;
        public void OpenView(int subType)
        {
            this.subType = subType;
            OpenView();
        }

        protected override void HandleAfterOpenView()
        {
            UtilsHelper.AddChild(this.parent, this.transform);

            // Example: parent depth 10, a child panel at 3 becomes 13, while one at 15 is left as
            // it is; only panels below the parent depth are raised.
            int depth = parent.GetComponent<UIPanel>().depth;

            // The true argument includes inactive children, so closed sub-views are raised too.
            UIPanel[] ps = this.transform.GetComponentsInChildren<UIPanel>(true);
            if (ps != null)
            {
                foreach (UIPanel p in ps)
                {
                    if (p.depth < depth)
                    {
                        p.depth += depth;
                    }
                }
            }

            base.HandleAfterOpenView();

            SetHHHD();

            // The tab handlers are called directly, so opening by subType has the same effect as a
            // click.
            switch (this.subType)
            {
                case 520:
                    OnNomarlBtnClick(this.btn_normal.gameObject);
                    break;
                case 521:
                    OnHighterBtnClick(this.btn_highter.gameObject);
                    break;
                case 522:
                    OnExchangeBtnClick(this.btn_exchange.gameObject);
                    break;
                default:
                    OnNomarlBtnClick(this.btn_normal.gameObject);
                    break;
            }
        }

        protected override void HandleBeforeCloseView()
        {
            // Reset so a later OpenView() without a subType shows the normal tab.
            subType = 1;

            UtilsHelper.AddChild(this.go_markRoot.transform, this.go_btnMark.transform, false);

            foreach (IView v in viewList)
            {
                v.CloseView();
            }

            base.HandleBeforeCloseView();
        }

        //数据处理
        //更新数据
        public override void RegisterUpdateHandler()
        {
            base.RegisterUpdateHandler();
            Singleton<MagicExchangeMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            base.CancelUpdateHandler();
            Singleton<MagicExchangeMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            base.DataUpdated(sender, code);

            // Only code 3 from MagicExchangeMode refreshes the red dot; other senders and codes
            // are ignored.
            if (sender == Singleton<MagicExchangeMode>.Instance && code == 3)
            {
                SetExchangeHHHD();
            }
        }

        private void SetHHHD()
        {
            SetExchangeHHHD();
        }

        //设置兑换红点
        private void SetExchangeHHHD()
        {
            // The child "hhhd_" under the exchange button is shown or hidden according to
            // EquipExchangeHHHDState.
            ExtendUtils.SetActive_EX(this.btn_exchange.FindChild("hhhd_").gameObject, Singleton<MagicExchangeMode>.Instance.EquipExchangeHHHDState);
        }

        /// <summary>
        /// The target is opened first and then every other sub-view is closed, leaving just this
        /// one open.
        /// </summary>
        private void Open(IView view)
        {
            view.OpenView();
            foreach (IView v in viewList)
            {
                if (v != view)
                {
                    v.CloseView();
                }
            }
        }

        private void OnNomarlBtnClick(GameObject go)
        {
            // Reparenting the shared marker under the clicked button marks it as the current tab.
            UtilsHelper.AddChild(go.transform, go_btnMark.transform);

            Open(Singleton<EquipDestory_NormalView>.Instance);

            SetBtnLabelColor(go);
        }

        private void OnHighterBtnClick(GameObject go)
        {
            UtilsHelper.AddChild(go.transform, go_btnMark.transform);

            Open(Singleton<EquipDestory_HighterView>.Instance);

            SetBtnLabelColor(go);
        }

        private void OnExchangeBtnClick(GameObject go)
        {
            UtilsHelper.AddChild(go.transform, go_btnMark.transform);

            Open(Singleton<EquipDestory_ExchangeView>.Instance);

            SetBtnLabelColor(go);
        }

        private void SetBtnLabelColor(GameObject go)
        {

        }
    }
}
