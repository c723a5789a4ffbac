/*
 * Dialog for changing the auction password. The old, new and confirmation inputs all start with
 * defaultPsw and take up to 8 alphanumeric characters. On confirm, the new password must equal the
 * confirmation, be at least 6 characters long and differ from defaultPsw. Then the old and new
 * passwords are sent with requestModifyPsw and the dialog closes. A failed check shows a single
 * error and keeps the dialog open.
 */
using System;
using com.game.module.test;
using com.game.Public.Message;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Auction
{
    class AuctionPswModify : BaseView<AuctionPswModify>
    {
        private UIInput input1;
        private UIInput input2;
        private UIInput input0;

        public override string url
        {
            get { return "UI/Auction/AuctionPswModify.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopUILabyer; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate { CloseView(); };
            FindInChild<Button>("confirm").onClick = onConfirm;
            input1 = FindInChild<UIInput>("inp_1");
            input2 = FindInChild<UIInput>("inp_2");
            input0 = FindInChild<UIInput>("inp_0");
            input1.characterLimit = input2.characterLimit = input0.characterLimit = 8;
            input1.validation = input2.validation = input0.validation = UIInput.Validation.Alphanumeric;
            input0.value = input2.value = input1.value = Singleton<AuctionMode>.Instance.defaultPsw;
        }

        private void onConfirm(GameObject go)
        {
            // The old password is only trimmed and is not checked here, so it is sent even if it
            // is still the prefilled default.
            string old = input0.value.Trim();
            string newP = input1.value.Trim();
            string confirm = input2.value.Trim();
            if ( newP != confirm )
            {
                MessageManager.ShowError(LanguageManager.GetWord("AuctionPasswordSetting_100"));
            }
            else if ( newP.Length < 6 )
            {
                MessageManager.ShowError(LanguageManager.GetWord("AuctionPasswordSetting_200"));
            }
            else if ( newP == Singleton<AuctionMode>.Instance.defaultPsw )
            {
                MessageManager.ShowError(Singleton<AuctionMode>.Instance.pswTip);
            }
            else
            {
                Singleton<AuctionControl>.Instance.requestModifyPsw(old, newP);
                CloseView();
            }
        }
    }
}
