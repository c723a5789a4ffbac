/*
 * Asks for the auction password before an action. OpenView(callBack) stores the action, and a
 * valid entry is written to AuctionMode.psw before the action runs, so the action can send it. The
 * entry must have at least 6 trimmed characters and differ from defaultPsw, or an error is shown.
 */
using System;
using com.game.module.test;
using com.game.Public.Message;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Auction
{
    class AuctionPswVerify : BaseView<AuctionPswVerify>
    {
        private UIInput input2;
        private EventDelegate.Callback callBack;

        public override string url
        {
            get { return "UI/Auction/AuctionPswVerify.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate { CloseView(); };
            FindInChild<Button>("confirm").onClick = onConfirm;
            input2 = FindInChild<UIInput>("inp_2");
            input2.characterLimit = 8;
            input2.validation = UIInput.Validation.Alphanumeric;
            input2.value = Singleton<AuctionMode>.Instance.defaultPsw;
        }

        private void onConfirm(GameObject go)
        {
            string nPsw = input2.value.Trim();
            if (nPsw.Length < 6)
            {
                MessageManager.ShowError(LanguageManager.GetWord("AuctionPasswordSetting_200"));
            }
            else if (nPsw == Singleton<AuctionMode>.Instance.defaultPsw)
            {
                MessageManager.ShowError(Singleton<AuctionMode>.Instance.pswTip);
            }
            else
            {
                // The "don't remind" toggle goes to the temporary flag; AuctionMode makes it
                // permanent only after a buy or sell succeeds.
                Singleton<AuctionMode>.Instance.noMoreTipAuctionPswTmp = FindInChild<UIToggle>("notTips/ckb_danxuan_gou").value;
                Singleton<AuctionMode>.Instance.psw = nPsw;
                if (callBack != null) callBack();
                CloseView();
            }
        }

        /// <summary>
        /// Stores the action to run after a valid entry; the plain OpenView keeps whatever callback
        /// was set last on this instance.
        /// </summary>
        public void OpenView(EventDelegate.Callback callBack)
        {
            this.callBack = callBack;
            OpenView();
        }
    }
}
