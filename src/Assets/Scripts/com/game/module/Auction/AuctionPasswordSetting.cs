/*
 * Dialog for setting the auction password. Both inputs start with defaultPsw and accept at most 8
 * alphanumeric characters. On confirm, the trimmed values must match, be at least 6 characters
 * long and differ from defaultPsw, checked in that order. Only then is requestSetPsw sent and the
 * dialog closed. Any failed check shows one error and leaves the dialog open.
 */
using com.game.module.test;
using UnityEngine;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.Auction
{
    class AuctionPasswordSetting : BaseView<AuctionPasswordSetting>
    {
        private UIInput input1;
        private UIInput input2;

        public override string url
        {
            get { return "UI/Auction/AuctionPasswordSetting.assetbundle"; }
        }

        public override bool isDestroy
        {
            get { return true; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.TopLayer; }
        }

        protected override void Init()
        {
            FindInChild<Button>("btn_close").onClick = delegate { CloseView(); };
            FindInChild<Button>("confirm").onClick = onConfirm;
            input1 = FindInChild<UIInput>("inp_1");
            input2 = FindInChild<UIInput>("inp_2");
            input1.value = input2.value = Singleton<AuctionMode>.Instance.defaultPsw;
            input1.characterLimit = input2.characterLimit = 8;
            input1.validation = input2.validation = UIInput.Validation.Alphanumeric;
        }

        private void onConfirm(GameObject go)
        {
            // input1 is read as the confirmation and input2 as the password; since the two must be
            // equal, which is which does not matter.
            string confirm = input1.value.Trim();
            string pwd = input2.value.Trim();
            if (confirm != pwd)
            {
                MessageManager.ShowError(LanguageManager.GetWord("AuctionPasswordSetting_100"));
            }
            else if (pwd.Length < 6)
            {
                MessageManager.ShowError(LanguageManager.GetWord("AuctionPasswordSetting_200"));
            }
            else if (pwd == Singleton<AuctionMode>.Instance.defaultPsw)
            {
                MessageManager.ShowError(Singleton<AuctionMode>.Instance.pswTip);
            }
            else
            {
                Singleton<AuctionControl>.Instance.requestSetPsw(pwd);
                CloseView();
            }
        }
    }
}
