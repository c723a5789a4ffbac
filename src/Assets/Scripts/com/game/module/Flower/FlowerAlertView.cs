/*
 * Shows a popup for a received flower gift, with the sender's name, the flower item and count, the
 * charm gained and the send time, read from FlowerMode.ReceiveFlowerMsg. The data comes through a
 * request loop: request6 goes to the server, FlowerControl stores the 52_6 reply in FlowerMode and
 * then opens this view. The requsetData flag decides whether HandleAfterOpenView renders or sends
 * that request. One button starts a private chat with the sender and the other opens FlowerView to
 * send flowers back; both then close the popup.
 */
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.game.Public.Message;
using com.game.utils;
using Com.Game.Module.Chat;
using Com.Game.Module.Waiting;
using PCustomDataType;
using Proto;

namespace Assets.Scripts.com.game.module.Flower
{
    class FlowerAlertView : BaseView<FlowerAlertView>
    {
        private UILabel txtName;
        private UILabel txtContent;
        private UILabel txtButtonName;
        private Button btnChat;
        private Button btnFeedback;
        /// <summary>
        /// Sender of the displayed gift. It is set only in updateView, so both button handlers
        /// depend on a render having happened.
        /// </summary>
        private PFlowerRole data;
        /// <summary>
        /// When true, the next HandleAfterOpenView renders from FlowerMode; when false, it sends
        /// request6 instead.
        /// </summary>
        private bool requsetData;
        /// <summary>
        /// Message type sent with request6. It stays 1 until OpenView(bool, byte) overwrites it.
        /// </summary>
        private byte type = 1;
        public override string url
        {
            get{return "UI/Flower/FlowerReceiveAlert.assetbundle";}
        }

        public override ViewType viewType
        {
            get { return ViewType.CityView; }
        }

        public override ViewLayer layerType
        {
            get { return ViewLayer.MiddleLayer; }
        }

        public override bool isDestroy
        {
            get {

                return true;
            }
        }

        protected override void Init()
        {
            txtContent = FindInChild<UILabel>("content");
            txtName = FindInChild<UILabel>("name");
            btnChat = FindInChild<Button>("btn_chat");
            btnFeedback = FindInChild<Button>("btn_flower");
            txtButtonName = NGUITools.FindInChild<UILabel>(btnFeedback.gameObject, "label");
            FindInChild<Button>("btn_close").onClick = go =>
            {
                CloseView();
            };
            btnChat.onClick = OnPrivateChatClick;
            btnFeedback.onClick = OnFeedBackClick;
        }

        /// <summary>
        /// With requestdata true the view is not opened here: the request goes out with a waiting
        /// indicator, and FlowerControl's 52_6 handler opens the view once FlowerMode holds the
        /// reply. With false the view opens empty and asks for the data itself.
        /// </summary>
        public void OpenView(bool requestdata,byte type)
        {
            
            requsetData = requestdata;
            if (requsetData)
            {
                this.type = type;
                Singleton<FlowerControl>.Instance.request6(type);
                Singleton<WaitingView>.Instance.OpenView();
            }
            else
            {
                this.type = type;
                OpenView();
            }
        }
        protected override void HandleAfterOpenView()
        {
            if (requsetData)
            {
                updateView();
            }
            else
            {
                // Flipped before sending, so that when the 52_6 reply opens the view again this
                // method takes the render branch instead of requesting again.
                requsetData = true;
                Singleton<FlowerControl>.Instance.request6(type);
            }
            
        }

        protected override void HandleBeforeCloseView()
        {
            
        }

        private void updateView()
        {
            FlowerReadMsg_52_6 dataMsg = Singleton<FlowerMode>.Instance.ReceiveFlowerMsg;
            data = dataMsg.sender;
            txtName.text = data.name;
            // FlowerDic maps the message's flower type to the item id whose config supplies the
            // display name and quality color.
            uint flowerId = FlowerMode.FlowerDic[(FlowerType)dataMsg.type];
            SysItemVo itemVo = BaseDataMgr.instance.GetDataById<SysItemVo>(flowerId);
            string color = ColorUtils.GetEquipColor(itemVo.color, itemVo.name);
            color += "×" + dataMsg.times;
            // Charm is the per-flower value times the count, wrapped in an NGUI color tag; for
            // example 10 per flower sent 3 times shows 30.
            string charmValue = string.Format("[00cc2d]{0}[-]", Singleton<FlowerMode>.Instance.getFlowerCharmValue(dataMsg.type, true) * dataMsg.times);
            // Picks one of two localized words, depending on whether the sender's job maps to sex
            // 2.
            string sex = PlayerConst.getSexByJob((PlayerConst.PlayerJobConst)data.job) == 2 ? LanguageManager.GetWord("FlowerAlertView_100") : LanguageManager.GetWord("FlowerAlertView_200");
            string sendTime = TimeUtil.GetTimemmddHhmm(dataMsg.presentTime);
            // Spaces are stripped from the formatted date and time before it is inserted into the
            // text.
            sendTime = sendTime.Replace(" ", string.Empty);
            // Type four uses its own button label and text keys; every other type shares the
            // second pair.
            if (dataMsg.type == (int)FlowerType.four)
            {
                txtButtonName.text = "回敬";
                txtContent.text = string.Format(LanguageManager.GetWord("FlowerAlertView_500"), sendTime, color)+string.Format(LanguageManager.GetWord("FlowerAlertView_600"), charmValue, sex);
            }
            else
            {
                txtButtonName.text = "回赠";
                txtContent.text = string.Format(LanguageManager.GetWord("FlowerAlertView_300"), sendTime, color)+string.Format(LanguageManager.GetWord("FlowerAlertView_400"), charmValue, sex);
               
            }
            
        }

        private void OnPrivateChatClick(UnityEngine.GameObject go)
        {
            Singleton<ChatMode>.Instance.requestChatRoleInfo(data.roleId, (int)ChatMode.ChatRequestInfoType.OTHER_PERSON);
            CloseView();
        }
        private void OnFeedBackClick(UnityEngine.GameObject go)
        {
            Singleton<FlowerView>.Instance.OpenView(data.roleId);
            CloseView();
        }
    }
}
