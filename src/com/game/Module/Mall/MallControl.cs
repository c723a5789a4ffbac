/*
 * Routes mall and payment network traffic. NetListener maps server command numbers to handlers,
 * and each handler reads its message type from the stream, then passes the result to MallMode,
 * VIPModel or the SDK feedback call. Where a result code is checked, a non-zero code shows
 * ErrorCodeManager's message. Outgoing requests are built by Module_29 writers and sent on
 * AppNet.gameNet, and several replies close WaitingView. The class also starts auto-pathing to a
 * shop NPC.
 */
using System.IO;
using Com.Game.Module.Waiting;
using com.game.manager;
using com.game.consts;
using com.game.module.test;
using com.game.Public.LocalVar;
using com.game.Public.Message;
using com.net;
using com.net.interfaces;
using com.game.Main;
using Proto;
using LitJson;
using Assets.Scripts.com.game.module.Mall;
using com.game;
using com.u3d.bases.consts;
using com.u3d.bases.display;
using com.game.autoroad;
using com.game.vo;
using Assets.Scripts.com.game.module.VIP;

namespace com.game.module.Mall
{
    public class MallControl : BaseControl<MallControl>
    {

        /// <summary>
        /// Each command number must match the message type its handler reads, so a new command
        /// needs both a registration here and a handler.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(11521, Fun_45_1);
            AppNet.main.addCMD(11523, Fun_45_3);
            AppNet.main.addCMD(11525, Fun_45_5);
            AppNet.main.addCMD(11526, Fun_45_6);//金立充值订单

            AppNet.main.addCMD(11527, Fun_45_7);//台湾充值订单

            AppNet.main.addCMD(11550, Fun_45_30);  //应用宝充值成功反馈

            AppNet.main.addCMD(3841, Fun_15_1);//购买物品
            AppNet.main.addCMD(3842, Fun_15_2);
            AppNet.main.addCMD(3843, Fun_15_3);
            AppNet.main.addCMD(3844, Fun_15_4);
            AppNet.main.addCMD(3845, Fun_15_5);
            AppNet.main.addCMD(7433, Fun_29_9);
            AppNet.main.addCMD(7434, Fun_29_10);
            AppNet.main.addCMD(11551, Fun_45_31);
            AppNet.main.addCMD(11552, Fun_45_32);
            AppNet.main.addCMD(11555, Fun_45_35);

            AppNet.main.addCMD(7500, Fun_29_76);
            AppNet.main.addCMD(7501, Fun_29_77);

            //商城折扣商品
            AppNet.main.addCMD(3850, Fun_15_10);
            AppNet.main.addCMD(3851, Fun_15_11);

            //购买物品活动
            AppNet.main.addCMD(3852, Fun_15_12);
            AppNet.main.addCMD(7438, Fun_29_14);     //充值活动列表
            AppNet.main.addCMD(7439, Func_29_15); //单个充值活动
            AppNet.main.addCMD(7440, Fun_29_16); //领取奖励
        }

        /// <summary>
        /// Stores the first-pay info without checking any result code.
        /// </summary>
        private void Fun_45_35(INetData receiveData)
        {
            PayFirstPayInfoMsg_45_35 msg = new PayFirstPayInfoMsg_45_35();
            msg.read(receiveData.GetMemoryStream());
            Singleton<MallMode>.Instance.UpdateFirstPayMsg(msg);
        }
        /// <summary>
        /// 返回购买限购数量。
        /// </summary>
        /// <param name="data"></param>
        public void Fun_15_12(INetData data)
        {
            // Passes the lifetime purchase counts to an updateLimitInfo overload, as Fun_15_2 does
            // for its own message.
            MallALifetimeForPurchasingMsg_15_12 msg = new MallALifetimeForPurchasingMsg_15_12();
            msg.read(data.GetMemoryStream());
            Singleton<MallMode>.Instance.updateLimitInfo(msg);
        }
        /// <summary>
        /// 折扣商品购买返回
        /// </summary>
        /// <param name="data"></param>
        private void Fun_15_11(INetData data)
        {
            MallDiscountGoodsBuyMsg_15_11 msg = new MallDiscountGoodsBuyMsg_15_11();
            msg.read(data.GetMemoryStream());
            // A non-zero code shows the error and skips the MallMode update, so the discount state
            // stays unchanged.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<MallMode>.Instance.UpdateMallDiscountGoodsBuyMsg(msg);

        }
        /// <summary>
        /// 折扣商品信息
        /// </summary>
        /// <param name="data"></param>
        private void Fun_15_10(INetData data)
        {
            MallDiscountGoodsMsg_15_10 msg = new MallDiscountGoodsMsg_15_10();
            msg.read(data.GetMemoryStream());
            Singleton<MallMode>.Instance.UpdateMallDiscountGoodsMsg(msg);
        }

        //赠送物品的通知
        private void Fun_15_4(INetData data)
        {
            MallNoticeGiveMsg_15_4 msg = new MallNoticeGiveMsg_15_4();
            msg.read(data.GetMemoryStream());
            // The localized template receives a color code and the friend's name as its two
            // arguments.
            MessageManager.Show(string.Format(LanguageManager.GetWord("MallControl_100"), "[00cc2d]", msg.friendName), MessageManager.ShowType.NORMAL);
        }
        //推送随机折扣商品
        private void Fun_15_5(INetData data)
        {
            MallPushGoodsMsg_15_5 msg = new MallPushGoodsMsg_15_5();
            msg.read(data.GetMemoryStream());
            Singleton<MallMode>.Instance.PushGoodsID = msg.id;
            Singleton<MallMode>.Instance.PushGoodsPage = msg.page;
            // The countdown becomes an absolute deadline on Time.time: a countdown of 30 received
            // at Time.time 100 stores 130. The remaining time is therefore this value minus the
            // current Time.time.
            Singleton<MallMode>.Instance.PushGoodsCountdown = msg.countdown + UnityEngine.Time.time;
        }
        private void Fun_15_3(INetData data)
        {
            MallGiveGoodsMsg_15_3 msg = new MallGiveGoodsMsg_15_3();
            msg.read(data.GetMemoryStream());
            // On success a confirmation is shown and then MallMode records the gift; on failure
            // neither happens.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            else
            {
                MessageManager.Show(LanguageManager.GetWord("MallControl_200"), MessageManager.ShowType.NORMAL);
            }
            Singleton<MallMode>.Instance.updateGiftGoods(msg);
        }

        /// <summary>
        /// 购买物品返回
        /// </summary>
        /// <param name="data"></param>
        public void Fun_15_1(INetData data)
        {
            MallBuyGoodsMsg_15_1 msg = new MallBuyGoodsMsg_15_1();
            msg.read(data.GetMemoryStream());
            // Only code 0 updates the purchase in MallMode; any other code only shows the error.
            if (msg.code == 0)
            {
                Singleton<MallMode>.Instance.updateBuyGoods(msg);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        public void Fun_15_2(INetData data)
        {
            MallLimitInfoMsg_15_2 msg = new MallLimitInfoMsg_15_2();
            msg.read(data.GetMemoryStream());
            Singleton<MallMode>.Instance.updateLimitInfo(msg);

            // Closes WaitingView once the limit info has been applied.
            Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.CloseView();
        }

        public void Fun_45_3(INetData data)
        {
            PayPayGoodsInfoMsg_45_3 msg = new PayPayGoodsInfoMsg_45_3();
            msg.read(data.GetMemoryStream());
            Singleton<MallMode>.Instance.updatePayInfo(msg);
        }
        public void Fun_45_1(INetData data)
        {
            PayIosVerifyMsg_45_1 msg = new PayIosVerifyMsg_45_1();
            msg.read(data.GetMemoryStream());
            // Only on the platform this check selects does the reply clear the stored
            // pay-confirmation flag; otherwise the message is read and nothing else happens.
            if (GameConst.IsYingYongBao())
            {
                LocalVarManager.SetBool("Tencent_Pay_Need_Confirm", false);
            }
        }
        public void Fun_45_6(INetData data)
        {
            // The returned order is handed to MallMode.GetPayOrderInfo, which records it.
            PayGioneePayOrderMsg_45_6 msg = new PayGioneePayOrderMsg_45_6();
            msg.read(data.GetMemoryStream());

            // 请求订单,记录订单
            Singleton<MallMode>.Instance.GetPayOrderInfo(msg);
        }

        public void Fun_45_7(INetData data)
        {
            PayTwPayOrderMsg_45_7 msg = new PayTwPayOrderMsg_45_7();
            msg.read(data.GetMemoryStream());

            // 记录订单信息
            if (!string.IsNullOrEmpty(msg.order))
            {
                // A null or empty order is ignored; otherwise the order string is passed to the
                // SDK as payment feedback.
                MySDKManager.PayFeedback(msg.order);
            }
        }

        public void Fun_45_30(INetData data)
        {
            PayTencentPay2Msg_45_30 msg = new PayTencentPay2Msg_45_30();
            msg.read(data.GetMemoryStream());

            // On success PayUtils clears this order id from the stored orders; on an error the
            // order is left in place.
            if (msg.code == 0)
            {
                // 清除充值订单。
                PayUtils.ClearTencentOrder(msg.orderId);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        public void Fun_45_31(INetData data)
        {
            PayGpPayMsg_45_31 msg = new PayGpPayMsg_45_31();
            msg.read(data.GetMemoryStream());
            // Unlike most handlers here, this one does not return on error. The SDK always
            // receives JSON holding productId and the code as a string, so a failure with code 5
            // still sends code "5".
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
            }

            JsonData js = new JsonData();
            js["productId"] = msg.productId;
            js["code"] = msg.code.ToString();

            MySDKManager.PayFeedback(JsonMapper.ToJson(js));
        }

        public void Fun_45_32(INetData data)
        {
            PayPayResultMsg_45_32 msg = new PayPayResultMsg_45_32();
            msg.read(data.GetMemoryStream());

            // Formats the diamond amount into the localized message, then flags MallMode.IsPay.
            string mgs = string.Format(LanguageManager.GetWord("MallControl_300"), msg.diam);
            MessageManager.Show(mgs, MessageManager.ShowType.NORMAL);


            Singleton<MallMode>.Instance.IsPay = true;
        }
        public void Fun_45_5(INetData data)
        {
            PayPayCodeMsg_45_5 msg = new PayPayCodeMsg_45_5();
            msg.read(data.GetMemoryStream());

            // Forwards the two info fields unchanged to MallMode.updateGoodsCode.
            Singleton<MallMode>.Instance.updateGoodsCode(msg.info1, msg.info2);
        }

        /// <summary>
        /// 获取VIP首冲信息返回处理
        /// </summary>
        /// <param name="receiveData"></param>
        public void Fun_29_9(INetData receiveData)
        {
            GiftVipPayInfoMsg_29_9 msg = new GiftVipPayInfoMsg_29_9();
            msg.read(receiveData.GetMemoryStream());
            // VIP award ids go to VIPModel, and the first-pay state goes to MallMode with a fixed
            // second argument of 0.
            Singleton<VIPModel>.Instance.UpdateVipAwardl(msg.vipIds);
            Singleton<MallMode>.Instance.updateFirstPayInfo(msg.firstPayState, 0);
        }

        /// <summary>
        /// 领取首冲奖励的返回处理
        /// </summary>
        /// <param name="receiveData"></param>
        public void Fun_29_10(INetData receiveData)
        {
            GiftGetVipPayRewardMsg_29_10 msg = new GiftGetVipPayRewardMsg_29_10();
            msg.read(receiveData.GetMemoryStream());
            // WaitingView is closed whether or not the claim succeeded.
            Singleton<WaitingView>.Instance.CloseView();
            if (msg.code == 0)
            {
                Singleton<MallMode>.Instance.FirstPayRewardSucc();

            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }

        #region view
        public void OpenView()
        {
            // Opens MallMainView on its Pay tab.
            Singleton<MallMainView>.Instance.OpenView(MallMainView.OpenType.Pay);
        }
        #endregion

        #region 首冲

        /// <summary>
        /// 请求VIP首冲信息
        /// </summary>
        public void RequestFirstPayInfo()
        {
            // The reply is handled by Fun_29_9.
            MemoryStream stream = Module_29.write_29_9();
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 请求领取首冲奖励 
        /// </summary>
        public void GetFirstPayReward(byte type)
        {
            // The reply is handled by Fun_29_10, which closes WaitingView.
            MemoryStream stream = Module_29.write_29_10(type);
            AppNet.gameNet.send(stream);
        }

        /// <summary>
        /// 自动寻路商店采购商人
        /// </summary>
        public void AutoRunOpenNpcShop()
        {
            // In map 10000, NPC 100006 is looked up directly and walked to only if found. From any
            // other map, AutoRoad is given a RunPathVo naming map 10000 and that NPC id.
            if (MeVo.instance.mapId == 10000)
            {
                BaseDisplay npc = AppMap.Instance.GetNpc("100006");
                if (npc!=null)
                {
                    AutoRoad.intance.moveTo(npc, null);
                }
            }
            else
            {
                AutoRoad.intance.moveTo(new RunPathVo(10000, 0, 0, "100006", "n", 1), null, false);
            }
        }

        #endregion

        #region 拉新

        public void Send29_76()
        {
            // InitalChargeView sends this on open; Fun_29_76 handles the reply.
            MemoryStream stream = Module_29.write_29_76();
            AppNet.gameNet.send(stream);
        }

        private void Fun_29_76(INetData receiveData)
        {
            // WaitingView is closed before the message is read.
            Singleton<WaitingView>.Instance.CloseView();
            GiftInitalChargeMsg_29_76 msg = new GiftInitalChargeMsg_29_76();
            msg.read(receiveData.GetMemoryStream());
            Singleton<MallMode>.Instance.UpdateInitalInfo(msg);
        }

        public void Send29_77(byte id, byte day)
        {
            // On success, Fun_29_77 passes the id and day echoed in the reply to
            // MallMode.UpdateInitalReward.
            MemoryStream stream = Module_29.write_29_77(id, day);
            AppNet.gameNet.send(stream);
        }

        private void Fun_29_77(INetData receiveData)
        {
            Singleton<WaitingView>.Instance.CloseView();
            GiftInitalChargeRewardMsg_29_77 msg = new GiftInitalChargeRewardMsg_29_77();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<MallMode>.Instance.UpdateInitalReward(msg.id, msg.day);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        #endregion

        #region 充值活动
        /// <summary>
        /// 游戏启动时科申请充值活动列表
        /// </summary>
        public void Request_29_14()
        {
            MemoryStream stream = Module_29.write_29_14();
            AppNet.gameNet.send(stream);

        }
        private void Fun_29_14(INetData receiveData)
        {
            GiftPayActivityInfoMsg_29_14 msg = new GiftPayActivityInfoMsg_29_14();
            msg.read(receiveData.GetMemoryStream());
            // The activity list is forwarded only if it holds at least one entry of type 1. A null
            // list, or one with only other types, is dropped and leaves MallMode's previous state
            // unchanged.
            bool hasFind = false;
            if(msg.info!=null)
            {
                foreach (var activity in msg.info)
                {
                    if (activity.type == 1)
                    {
                        hasFind = true;
                        break;
                    }
                }
            }
            if (hasFind)
            {
                Singleton<MallMode>.Instance.UpdateMsg_29_14(msg);
            }
        }

        /// <summary>
        /// 更新充值活动信息
        /// </summary>
        /// <param name="receiveData"></param>
        private void Func_29_15(INetData receiveData)
        {
            GiftUpdatePayActivityInfoMsg_29_15 msg = new GiftUpdatePayActivityInfoMsg_29_15();
            msg.read(receiveData.GetMemoryStream());
            // Applies a single activity update without the type filter used in Fun_29_14.
            Singleton<MallMode>.Instance.UpdateMsg_29_15(msg);
        }
        /// <summary>
        /// 请求领取某个充值活动奖励
        /// </summary>
        /// <param name="id"></param>
        public void Request_29_16(uint id, byte index)
        {
            // On success, Fun_29_16 passes the id and index from the reply to
            // MallMode.UpdateMsg_29_16.
            MemoryStream stream = Module_29.write_29_16(id, index);
            AppNet.gameNet.send(stream);
        }
        private void Fun_29_16(INetData receiveData)
        {
            GiftGetPayActivityRewardMsg_29_16 msg = new GiftGetPayActivityRewardMsg_29_16();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code == 0)
            {
                Singleton<MallMode>.Instance.UpdateMsg_29_16(msg.id, msg.index);
            }
            else
            {
                ErrorCodeManager.ShowError(msg.code);
            }
        }
        #endregion
    }
}
