/*
 * Lists the exchange activities in a scroll grid on the middle layer, with the money bar shown and
 * the view destroyed on close. Init wires the close button and wraps the grid's template row as
 * the first ActExchangeItem. Opening draws the cached ActExchanges and then requests fresh data;
 * both ExchangeMode update codes redraw the list. UpdateActExchange clones the template until
 * there are enough rows, binds each row to an entry or hides it, and repositions the grid. Update
 * forwards every frame to each row for its countdown and held buttons.
 */
using com.game.consts;
using com.game.vo;
using UnityEngine;
using com.game.module.test;
using System.Collections.Generic;
using System;
using com.game.manager;
using PCustomDataType;
using Com.Game.Module.Waiting;

namespace Com.Game.Module.Exchange
{
    class ActExchangeView : BaseView<ActExchangeView>
    {
        public enum OpenType
        {
            Pay, FirstPay,
        }
        private Button btn_close;
        public UIToggle btn_pay;
        public UIToggle btn_firstpay;
        public UIToggle btn_otherPay;
        private UILabel labTitle;
        private UIGrid grid;
        private UIScrollView scrollView;
        /// <summary>
        /// Grows to the longest list shown. Surplus rows are hidden through SetExchangeInfo(null)
        /// rather than removed.
        /// </summary>
        private List<ActExchangeItem> itemList;
        private GameObject itemObj;
        private GameObject noneObj; // 未配置时

        public override string url
        {
            get { return "UI/Exchange/ActExchangeView.assetbundle"; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override int panelID
        {
            get
            {
                return 97;
            }
        }

        public override bool IsShowMoney
        {
            get
            {
                return true;
            }
        }

        public override bool isDestroy
        {
            get
            {
                return true;
            }
        }

        public override void Destroy()
        {
            itemList.Clear();
        }

        protected override void Init()
        {
            btn_close = this.FindInChild<Button>("all/btn_close");

            btn_close.onClick = onCloseClick;

            grid = this.FindInChild<UIGrid>("all/scrollView/grid");
            scrollView = this.FindInChild<UIScrollView>("all/scrollView");

            itemObj = FindChild("all/scrollView/grid/item");
            // Each grid reposition also resets the scroll position.
            grid.onReposition = scrollView.ResetPosition;

            noneObj = FindChild("all/none");
            noneObj.SetActive(false);

            itemList = new List<ActExchangeItem>();
            // The template object itself serves as row 0.
            ActExchangeItem item = new ActExchangeItem();
            item.Init(itemObj);
            itemList.Add(item);
        }

        public override void Update()
        {
            // Skips frames before Init has built the list.
            if (itemList == null)
            {
                return;
            }
            for (int i = 0; i < itemList.Count; i++)
            {
                itemList[i].Update();
            }
        }

        protected override void HandleAfterOpenView()
        {
            // Draws the cached data at once; the request's reply arrives through DataUpdated.
            UpdateActExchange();
            Singleton<ExchangeMode>.Instance.RequestActExchange();
        }

        public override void RegisterUpdateHandler()
        {
            // Paired with CancelUpdateHandler so that the handler is removed again.
            Singleton<ExchangeMode>.Instance.dataUpdated += DataUpdated;
        }

        public override void CancelUpdateHandler()
        {
            Singleton<ExchangeMode>.Instance.dataUpdated -= DataUpdated;
        }

        public override void DataUpdated(object sender, int code)
        {
            // Both the list update and an exchange result redraw every row.
            if (ExchangeMode.UPDATE_ACT_EXCHANGE == code)
            {
                UpdateActExchange();
            }
            else if (ExchangeMode.UPDATE_DO_ACT_EXCHANGE == code)
            {
                UpdateActExchange();
            }
        }

        private void UpdateActExchange()
        {
            List<PExchange> list = Singleton<ExchangeMode>.Instance.ActExchanges;

            int i = itemList.Count;
            int length = list.Count;

            noneObj.SetActive(length == 0);

            // Clones one row per missing slot; for example, with 1 row and 4 entries it clones 3.
            // When there are enough rows, the loop does not run.
            for (int j = 0; j < length - i; j++)
            {
                GameObject it = UnityEngine.Object.Instantiate(itemObj);
                ActExchangeItem item = new ActExchangeItem();
                item.Init(it);

                it.gameObject.name = itemObj.gameObject.name;
                // Placed under the template's grid with a reset transform and the NGUI layer, so
                // the clone renders like the template.
                it.transform.parent = itemObj.transform.parent.transform;
                it.transform.localPosition = Vector3.zero;
                it.transform.localRotation = Quaternion.identity;
                it.transform.localScale = Vector3.one;
                NGUITools.SetLayer(it, LayerMask.NameToLayer("NGUI"));

                itemList.Add(item);
            }

            // Rows past the list length receive null and hide themselves.
            for (int j = 0; j < itemList.Count; j++)
            {
                if (j < length)
                {
                    itemList[j].SetExchangeInfo(list[j]);
                }
                else
                {
                    itemList[j].SetExchangeInfo(null);
                }
            }

            grid.Reposition();
        }

        private void onCloseClick(GameObject go)
        {
            CloseView();
        }
    }
}
