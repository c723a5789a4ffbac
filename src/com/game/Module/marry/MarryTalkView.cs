/*
 * Dialog with three marriage actions, each of which closes the dialog first. The first button
 * divorces when MarryMode reports a positive days value, after a priced confirmation, and
 * otherwise opens MarryGoView. The second button opens MarryGoView for a player in the Love state
 * and otherwise opens MarryOrderRoomView. The third button moves to the banquet map whose ID
 * arrives through MarryMode's code 17 event after Init sends Request_152_40. Until that reply
 * arrives mapid stays 0, and the third button only shows a message.
 */
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.Public.Confirm;
using com.game.Public.Message;
using UnityEngine;
using com.game.vo;
using com.game.module.test;
using com.game.module.map;

namespace com.game.module.marry
{
    public class MarryTalkView : BaseView<MarryTalkView>
    {
        public override string url
        {
            get
            {
                return "UI/Marry/MarryTalkView.assetbundle";
            }
        }

        public override ShowTweenType isShowTween
        {
            get { return ShowTweenType.NONE; }
        }

        public override bool IsShowMoney
        {
            get
            {
                return false;
            }
        }
        public override ViewLayer layerType { get { return ViewLayer.MiddleLayer; } }

        public override bool isDestroy { get { return true; } }

        private Button btn_marry;
        private uint mapid;
        protected override void Init()
        {
            btn_marry = FindInChild<Button>("GameObject/func/0");
            // The dialog is closed before the next view or confirm prompt opens.
            btn_marry.onClick = delegate(GameObject o) {
                CloseView();
                // The divorce cost is read from price row 4507: diam[0] is the amount and money is
                // the currency type.
                if (Singleton<MarryMode>.Instance.info.days > 0)
                {
                    SysPriceVo price = BaseDataMgr.instance.GetDataById<SysPriceVo>(4507);
                    ConfirmMgr.Instance.ShowOkCancelAlert(string.Format("是否花费{0}{1}和伴侣协议离婚？", price.diam[0], VoUtils.GetMoneyName((uint)price.money)), "OK_CANCEL",
                        delegate() {
                            // Sent only after the player confirms.
                            Singleton<MarryControl>.Instance.Request_152_6(false);
                        }, 0);
                }
                else
                {
                    Singleton<MarryGoView>.Instance.OpenView();
                }
            };

            // Players already in the Love state go to MarryGoView, and everyone else goes to
            // MarryOrderRoomView.
            FindInChild<Button>("GameObject/func/1").onClick = delegate(GameObject o)
            {
                CloseView();
                if (MeVo.instance.loveState == LoveState.Love)
                {
                    Singleton<MarryGoView>.Instance.OpenView();
                }
                else
                {
                    Singleton<MarryOrderRoomView>.Instance.OpenView(0);
                }
            };

            FindInChild<Button>("GameObject/func/2").onClick = delegate(GameObject o)
            {
                CloseView();
                // A mapid of 0 means no banquet has been reported.
                if (mapid == 0)
                {
                    MessageManager.Show("当前没有正在进行的婚宴");
                    return;
                }
                else
                {
                    Singleton<MapMode>.Instance.changeScene(mapid, true);
                }
            };

            FindInChild<Button>("GameObject/bg/diban/Sprite").onClick = delegate(GameObject o) {
                CloseView();
            };

            // mapid is reset before each query, so a value from an earlier opening is not reused.
            mapid = 0;
            Singleton<MarryControl>.Instance.Request_152_40();
        }

        protected override void HandleAfterOpenView()
        {
            // The label is chosen by the same days value the button checks. 0 gives the marry
            // text, and anything else gives the divorce text.
            this.btn_marry.label.text = Singleton<MarryMode>.Instance.info.days == 0 ? "结婚" : "离婚";
            this.FindInChild<UIAnchor>("GameObject").enabled = true;
        }


        public override void CloseView()
        {
            base.CloseView();
        }
        public override void RegisterUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdatedWithParam += UpdateHandle;
        }

        /// <summary>
        /// Only code 17 is handled here, and its param is treated as the banquet map ID.
        /// </summary>
        private void UpdateHandle(object sender, int code, object param)
        {
            if (code == 17)
            {
                mapid = (uint)param;
            }
        }

        public override void CancelUpdateHandler()
        {
            Singleton<MarryMode>.Instance.dataUpdatedWithParam -= UpdateHandle;
        }
    }
}
