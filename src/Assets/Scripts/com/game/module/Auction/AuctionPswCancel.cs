/*
 * Dialog that removes the auction password. Its single input starts with defaultPsw and takes up
 * to 8 alphanumeric characters. A trimmed entry of 6 or more characters that differs from
 * defaultPsw is sent with requestCancelPsw and the dialog closes; otherwise an error is shown and
 * the dialog stays open.
 */
using com.game.module.test;
using com.game.Public.Message;
using UnityEngine;

namespace Assets.Scripts.com.game.module.Auction
{
    class AuctionPswCancel : BaseView<AuctionPswCancel>
    {
        private UIInput input2;

        public override string url
        {
            get { return "UI/Auction/AuctionPswCancel.assetbundle"; }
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
            input2 = FindInChild<UIInput>("inp_2");
            input2.characterLimit = 8;
            input2.validation = UIInput.Validation.Alphanumeric;
            input2.value = Singleton<AuctionMode>.Instance.defaultPsw;
            FindInChild<Button>("confirm").onClick = onConfirm;
        }

        private void onConfirm(GameObject go)
        {
            // Example: "abc12" has 5 characters and gets the length error; the comparison with
            // defaultPsw runs only after the length check.
            string p = input2.value.Trim();
            if (p.Length < 6)
            {
                MessageManager.ShowError(LanguageManager.GetWord("AuctionPasswordSetting_200"));
            }
            else if (p == Singleton<AuctionMode>.Instance.defaultPsw)
            {
                MessageManager.ShowError(Singleton<AuctionMode>.Instance.pswTip);
            }
            else
            {
                Singleton<AuctionControl>.Instance.requestCancelPsw(p);
                CloseView();
            }
        }
    }
}
