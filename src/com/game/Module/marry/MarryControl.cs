/*
 * Carries the client's side of one server protocol group. The Request methods each serialise their
 * arguments with the Module_152 writer of the same number and send the stream over AppNet.gameNet.
 * NetListener binds command ids 0x9801 through 0x9828 to the handlers numbered 1 through 40, in
 * that order. Each handler builds a fresh message object and reads it from the incoming stream,
 * then does one of three things: shows the server's error code, forwards the data to the MarryMode
 * singleton, or opens a prompt. Several prompts call a Request method from their confirm callback,
 * so a server push can lead straight into the next request.
 */
namespace com.game.module.marry
{
    using com.game.data;
    using com.game.manager;
    using com.game.Public.Confirm;
    using com.game.Public.Message;
    using com.game.module.main;
    using com.game.module.test;
    using com.net;
    using com.net.interfaces;
    using Proto;
    using System.IO;

    /// <summary>
    /// Controller reached through Singleton&lt;MarryControl&gt;.Instance, as the lambda in
    /// Fun_152_20 does. Handlers keep nothing between messages; each one works only from the
    /// message it has just read.
    /// </summary>
    public class MarryControl : BaseControl<MarryControl>
    {
        private static ClickCallback dig;

        /// <summary>
        /// Command id 0x9800 + n is paired with handler n, so id 0x980a goes to the tenth handler.
        /// A new message needs both an addCMD line here and its handler method, or replies under
        /// that id do not reach the handler.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(0x9801, new NetMsgCallback(this.Fun_152_1));
            AppNet.main.addCMD(0x9802, new NetMsgCallback(this.Fun_152_2));
            AppNet.main.addCMD(0x9803, new NetMsgCallback(this.Fun_152_3));
            AppNet.main.addCMD(0x9804, new NetMsgCallback(this.Fun_152_4));
            AppNet.main.addCMD(0x9805, new NetMsgCallback(this.Fun_152_5));
            AppNet.main.addCMD(0x9806, new NetMsgCallback(this.Fun_152_6));
            AppNet.main.addCMD(0x9807, new NetMsgCallback(this.Fun_152_7));
            AppNet.main.addCMD(0x9808, new NetMsgCallback(this.Fun_152_8));
            AppNet.main.addCMD(0x9809, new NetMsgCallback(this.Fun_152_9));
            AppNet.main.addCMD(0x980a, new NetMsgCallback(this.Fun_152_10));
            AppNet.main.addCMD(0x980b, new NetMsgCallback(this.Fun_152_11));
            AppNet.main.addCMD(0x980c, new NetMsgCallback(this.Fun_152_12));
            AppNet.main.addCMD(0x980d, new NetMsgCallback(this.Fun_152_13));
            AppNet.main.addCMD(0x980e, new NetMsgCallback(this.Fun_152_14));
            AppNet.main.addCMD(0x980f, new NetMsgCallback(this.Fun_152_15));
            AppNet.main.addCMD(0x9810, new NetMsgCallback(this.Fun_152_16));
            AppNet.main.addCMD(0x9811, new NetMsgCallback(this.Fun_152_17));
            AppNet.main.addCMD(0x9812, new NetMsgCallback(this.Fun_152_18));
            AppNet.main.addCMD(0x9813, new NetMsgCallback(this.Fun_152_19));
            AppNet.main.addCMD(0x9814, new NetMsgCallback(this.Fun_152_20));
            AppNet.main.addCMD(0x9815, new NetMsgCallback(this.Fun_152_21));
            AppNet.main.addCMD(0x9816, new NetMsgCallback(this.Fun_152_22));
            AppNet.main.addCMD(0x9817, new NetMsgCallback(this.Fun_152_23));
            AppNet.main.addCMD(0x9818, new NetMsgCallback(this.Fun_152_24));
            AppNet.main.addCMD(0x9819, new NetMsgCallback(this.Fun_152_25));
            AppNet.main.addCMD(0x981a, new NetMsgCallback(this.Fun_152_26));
            AppNet.main.addCMD(0x981b, new NetMsgCallback(this.Fun_152_27));
            AppNet.main.addCMD(0x981c, new NetMsgCallback(this.Fun_152_28));
            AppNet.main.addCMD(0x981d, new NetMsgCallback(this.Fun_152_29));
            AppNet.main.addCMD(0x981e, new NetMsgCallback(this.Fun_152_30));
            AppNet.main.addCMD(0x981f, new NetMsgCallback(this.Fun_152_31));
            AppNet.main.addCMD(0x9820, new NetMsgCallback(this.Fun_152_32));
            AppNet.main.addCMD(0x9821, new NetMsgCallback(this.Fun_152_33));
            AppNet.main.addCMD(0x9822, new NetMsgCallback(this.Fun_152_34));
            AppNet.main.addCMD(0x9823, new NetMsgCallback(this.Fun_152_35));
            AppNet.main.addCMD(0x9824, new NetMsgCallback(this.Fun_152_36));
            AppNet.main.addCMD(0x9825, new NetMsgCallback(this.Fun_152_37));
            AppNet.main.addCMD(0x9826, new NetMsgCallback(this.Fun_152_38));
            AppNet.main.addCMD(0x9827, new NetMsgCallback(this.Fun_152_39));
            AppNet.main.addCMD(0x9828, new NetMsgCallback(this.Fun_152_40));
        }

        /// <summary>
        /// Every Request method has the same shape: the matching Module_152 writer turns the
        /// arguments into a MemoryStream, and gameNet.send transmits it. A reply carrying the same
        /// number, if the server sends one, arrives at the handler with that number.
        /// </summary>
        public void Request_152_1()
        {
            MemoryStream pobj = Module_152.write_152_1();
            AppNet.gameNet.send(pobj);
        }

        public void Request_152_11()
        {
            MemoryStream pobj = Module_152.write_152_11();
            AppNet.gameNet.send(pobj);
        }

        /// <summary>
        /// The reply comes back to Fun_152_14, which updates the fireworks counts in MarryMode only
        /// when its code is 0.
        /// </summary>
        public void Request_152_14(byte type)
        {
            MemoryStream pobj = Module_152.write_152_14(type);
            AppNet.gameNet.send(pobj);
        }

        /// <summary>
        /// The chosen bubble's id is sent. Fun_152_19 passes a successful catch back to MarryMode,
        /// while the bubble list itself comes in through Fun_152_18.
        /// </summary>
        public void Request_152_19(ushort bubbleId)
        {
            MemoryStream pobj = Module_152.write_152_19(bubbleId);
            AppNet.gameNet.send(pobj);
        }

        public void Request_152_2()
        {
            MemoryStream pobj = Module_152.write_152_2();
            AppNet.gameNet.send(pobj);
        }

        public void Request_152_21()
        {
            MemoryStream pobj = Module_152.write_152_21();
            AppNet.gameNet.send(pobj);
        }

        /// <summary>
        /// The reply to this request is the one Fun_152_23 shows, both as a barrage line and as a
        /// chat entry.
        /// </summary>
        public void Request_152_23(string barrage)
        {
            MemoryStream pobj = Module_152.write_152_23(barrage);
            AppNet.gameNet.send(pobj);
        }

        public void Request_152_25(string barrage)
        {
            MemoryStream pobj = Module_152.write_152_25(barrage);
            AppNet.gameNet.send(pobj);
        }

        public void Request_152_26()
        {
            MemoryStream pobj = Module_152.write_152_26();
            AppNet.gameNet.send(pobj);
        }

        /// <summary>
        /// Fun_152_27 handles the result and forwards it to UpdateRingAdvance only on code 0.
        /// </summary>
        public void Request_152_27(uint forageId)
        {
            MemoryStream pobj = Module_152.write_152_27(forageId);
            AppNet.gameNet.send(pobj);
        }

        public void Request_152_28()
        {
            MemoryStream pobj = Module_152.write_152_28();
            AppNet.gameNet.send(pobj);
        }

        public void Request_152_29()
        {
            MemoryStream pobj = Module_152.write_152_29();
            AppNet.gameNet.send(pobj);
        }

        /// <summary>
        /// Both the room and the type go into one payload. On success, Fun_152_3 passes the order
        /// result to MarryMode.UpdateOrder.
        /// </summary>
        public void Request_152_3(ushort roomId, byte type)
        {
            MemoryStream pobj = Module_152.write_152_3(roomId, type);
            AppNet.gameNet.send(pobj);
        }

        public void Request_152_30()
        {
            MemoryStream pobj = Module_152.write_152_30();
            AppNet.gameNet.send(pobj);
        }

        public void Request_152_31()
        {
            MemoryStream pobj = Module_152.write_152_31();
            AppNet.gameNet.send(pobj);
        }

        public void Request_152_32()
        {
            MemoryStream pobj = Module_152.write_152_32();
            AppNet.gameNet.send(pobj);
        }

        public void Request_152_33()
        {
            MemoryStream pobj = Module_152.write_152_33();
            AppNet.gameNet.send(pobj);
        }

        /// <summary>
        /// The answer byte is sent as given, and Fun_152_34 forwards a successful result to
        /// UpdateAsk.
        /// </summary>
        public void Request_152_34(byte solution)
        {
            MemoryStream pobj = Module_152.write_152_34(solution);
            AppNet.gameNet.send(pobj);
        }

        public void Request_152_35()
        {
            MemoryStream pobj = Module_152.write_152_35();
            AppNet.gameNet.send(pobj);
        }

        public void Request_152_36()
        {
            MemoryStream pobj = Module_152.write_152_36();
            AppNet.gameNet.send(pobj);
        }

        public void Request_152_37()
        {
            MemoryStream pobj = Module_152.write_152_37();
            AppNet.gameNet.send(pobj);
        }

        public void Request_152_38()
        {
            MemoryStream pobj = Module_152.write_152_38();
            AppNet.gameNet.send(pobj);
        }

        /// <summary>
        /// The type byte picks which reward is claimed. On success, Fun_152_39 forwards the result
        /// to UpdateGetBox.
        /// </summary>
        public void Request_152_39(byte type)
        {
            MemoryStream pobj = Module_152.write_152_39(type);
            AppNet.gameNet.send(pobj);
        }

        public void Request_152_40()
        {
            MemoryStream pobj = Module_152.write_152_40();
            AppNet.gameNet.send(pobj);
        }

        /// <summary>
        /// Fun_152_5 only reports errors, so a successful proposal changes nothing in this class.
        /// </summary>
        public void Request_152_5(ulong roleId)
        {
            MemoryStream pobj = Module_152.write_152_5(roleId);
            AppNet.gameNet.send(pobj);
        }

        /// <summary>
        /// The prompts in Fun_152_6 and Fun_152_9 call this with true. Its reply returns to
        /// Fun_152_6, so a forced request that fails with the same code prompts the player again.
        /// </summary>
        public void Request_152_6(bool isForce)
        {
            MemoryStream pobj = Module_152.write_152_6(isForce);
            AppNet.gameNet.send(pobj);
        }

        /// <summary>
        /// Fun_152_8 calls this with type 2 and the requester's roleId, and isAgree carries the
        /// button the player chose.
        /// </summary>
        public void Request_152_7(byte type, ulong roleId, bool isAgree)
        {
            MemoryStream pobj = Module_152.write_152_7(type, roleId, isAgree);
            AppNet.gameNet.send(pobj);
        }

        /// <summary>
        /// For handlers that test code, 0 means success. Any other value goes to
        /// ErrorCodeManager.ShowError and MarryMode is not touched, so a failed reply never reaches
        /// the model.
        /// </summary>
        public void Fun_152_1(INetData data)
        {
            MarryUpInfoMsg_152_1 _pobj = new MarryUpInfoMsg_152_1();
            _pobj.read(data.GetMemoryStream());
            if (_pobj.code != 0)
            {
                ErrorCodeManager.ShowError(_pobj.code);
            }
            else
            {
                Singleton<MarryMode>.Instance.UpdateInfo(_pobj);
            }
        }

        /// <summary>
        /// Pushed state messages like this one have no code check and are forwarded to MarryMode as
        /// soon as they are read.
        /// </summary>
        public void Fun_152_10(INetData data)
        {
            MarryUpWeddingStateMsg_152_10 _pobj = new MarryUpWeddingStateMsg_152_10();
            _pobj.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.MarryWeddingState(_pobj);
        }

        /// <summary>
        /// Only a failure has a visible effect here; a successful cancel reply does nothing in this
        /// handler.
        /// </summary>
        public void Fun_152_11(INetData data)
        {
            MarryUpCancelOrderMsg_152_11 _pobj = new MarryUpCancelOrderMsg_152_11();
            _pobj.read(data.GetMemoryStream());
            if (_pobj.code != 0)
            {
                ErrorCodeManager.ShowError(_pobj.code);
            }
        }

        public void Fun_152_12(INetData data)
        {
            MarryUpUpdateLoveInfoMsg_152_12 _pobj = new MarryUpUpdateLoveInfoMsg_152_12();
            _pobj.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.UpdateLoveInfo(_pobj);
        }

        public void Fun_152_13(INetData data)
        {
            MarryUpAddGoldMsg_152_13 _pobj = new MarryUpAddGoldMsg_152_13();
            _pobj.read(data.GetMemoryStream());
            // Only the gold field is forwarded, with the literal 7 as the first argument.
            // Fun_152_40 calls the same method with 0x11 and mapId instead.
            Singleton<MarryMode>.Instance.DataUpdateWithParam(7, _pobj.gold);
        }

        public void Fun_152_14(INetData data)
        {
            MarryUpUseFireworksMsg_152_14 _pobj = new MarryUpUseFireworksMsg_152_14();
            _pobj.read(data.GetMemoryStream());
            if (_pobj.code != 0)
            {
                ErrorCodeManager.ShowError(_pobj.code);
            }
            else
            {
                Singleton<MarryMode>.Instance.UpdateFireTimes(_pobj);
            }
        }

        public void Fun_152_15(INetData data)
        {
            MarryUpFireworksEffectMsg_152_15 _pobj = new MarryUpFireworksEffectMsg_152_15();
            _pobj.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.UseFireworks(_pobj);
        }

        public void Fun_152_16(INetData data)
        {
            MarryUpFireworksInfoMsg_152_16 _pobj = new MarryUpFireworksInfoMsg_152_16();
            _pobj.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.UpdateFireInfo(_pobj);
        }

        public void Fun_152_17(INetData data)
        {
            MarryUpHotUpdateMsg_152_17 _pobj = new MarryUpHotUpdateMsg_152_17();
            _pobj.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.UpdateHot(_pobj);
        }

        public void Fun_152_18(INetData data)
        {
            MarryUpBubbleMsg_152_18 _pobj = new MarryUpBubbleMsg_152_18();
            _pobj.read(data.GetMemoryStream());
            // The bubble list goes to RobberTreasureBattleMode, not MarryMode. The catch result in
            // Fun_152_19 is the part that goes back to MarryMode.
            Singleton<RobberTreasureBattleMode>.Instance.ShowBubble(_pobj.list);
        }

        public void Fun_152_19(INetData data)
        {
            MarryUpBubbleCatchMsg_152_19 _pobj = new MarryUpBubbleCatchMsg_152_19();
            _pobj.read(data.GetMemoryStream());
            if (_pobj.code != 0)
            {
                ErrorCodeManager.ShowError(_pobj.code);
            }
            else
            {
                Singleton<MarryMode>.Instance.UpdateBabble(_pobj);
            }
        }

        public void Fun_152_2(INetData data)
        {
            MarryUpRoomInfoMsg_152_2 _pobj = new MarryUpRoomInfoMsg_152_2();
            _pobj.read(data.GetMemoryStream());
            // UpdateRoomInfo is also called from Fun_152_4 with a different message type, and
            // overload resolution picks the matching method.
            Singleton<MarryMode>.Instance.UpdateRoomInfo(_pobj);
        }

        public void Fun_152_20(INetData data)
        {
            MarryUpPushRitualReadyMsg_152_20 _pobj = new MarryUpPushRitualReadyMsg_152_20();
            _pobj.read(data.GetMemoryStream());
            // The message body is read but not used. Confirming the prompt sends Request_152_21,
            // and its reply in Fun_152_21 shows a notice when it succeeds.
            ConfirmMgr.Instance.ShowOkCancelAlert(LanguageManager.GetWord("MarryMode_1600"), "OK_CANCEL", () => Singleton<MarryControl>.Instance.Request_152_21(), 0, NGUIText.Alignment.Automatic);
        }

        public void Fun_152_21(INetData data)
        {
            MarryUpStartWeddingRitualMsg_152_21 _pobj = new MarryUpStartWeddingRitualMsg_152_21();
            _pobj.read(data.GetMemoryStream());
            if (_pobj.code != 0)
            {
                ErrorCodeManager.ShowError(_pobj.code);
            }
            else
            {
                // On success the fixed text tells the player that the invitation to start the
                // wedding banquet was sent to the partner.
                MessageManager.Show("已向对方发送开始婚宴邀请", MessageManager.ShowType.NORMAL);
            }
        }

        public void Fun_152_22(INetData data)
        {
            MarryUpWeddingStartNotifyMsg_152_22 _pobj = new MarryUpWeddingStartNotifyMsg_152_22();
            _pobj.read(data.GetMemoryStream());
            // The notify message is read only to consume its body, because MarryStart takes no
            // arguments.
            Singleton<MarryMode>.Instance.MarryStart();
        }

        public void Fun_152_23(INetData data)
        {
            MarryUpBarrageMsg_152_23 _pobj = new MarryUpBarrageMsg_152_23();
            _pobj.read(data.GetMemoryStream());
            if (_pobj.code != 0)
            {
                ErrorCodeManager.ShowError(_pobj.code);
            }
            else
            {
                // Each successful barrage is shown twice. It is queued on MainView.barrageQueue as
                // sender and text joined by a colon, so sender A with text hi becomes "A:hi". It
                // is also added to chat along with the sender's profile fields.
                MainView.barrageQueue.Enqueue(_pobj.senderName + ":" + _pobj.barrage);
                Singleton<Com.Game.Module.Chat.ChatMode>.Instance.AddMsg(_pobj.roleId, _pobj.senderName, (byte)_pobj.turnLvl, _pobj.senderSex, _pobj.senderJob, _pobj.senderLvl, _pobj.senderVip, _pobj.barrage, 10, 0, _pobj.senderCustomIcon, false, 0, 0);
            }
        }

        public void Fun_152_24(INetData data)
        {
            MarryUpRemindMsg_152_24 _pobj = new MarryUpRemindMsg_152_24();
            _pobj.read(data.GetMemoryStream());
        }

        public void Fun_152_25(INetData data)
        {
            MarryUpOathMsg_152_25 _pobj = new MarryUpOathMsg_152_25();
            _pobj.read(data.GetMemoryStream());
            if (_pobj.code != 0)
            {
                ErrorCodeManager.ShowError(_pobj.code);
            }
        }

        public void Fun_152_26(INetData data)
        {
            MarryUpRingInfoMsg_152_26 _pobj = new MarryUpRingInfoMsg_152_26();
            _pobj.read(data.GetMemoryStream());
            // Ring data is forwarded without a code check. Advance and break-through results come
            // back separately through Fun_152_27 and Fun_152_28.
            Singleton<MarryMode>.Instance.UpdateRingInfo(_pobj);
        }

        public void Fun_152_27(INetData data)
        {
            MarryUpAdvanceMsg_152_27 _pobj = new MarryUpAdvanceMsg_152_27();
            _pobj.read(data.GetMemoryStream());
            if (_pobj.code != 0)
            {
                ErrorCodeManager.ShowError(_pobj.code);
            }
            else
            {
                Singleton<MarryMode>.Instance.UpdateRingAdvance(_pobj);
            }
        }

        public void Fun_152_28(INetData data)
        {
            MarryUpBreakThroughMsg_152_28 _pobj = new MarryUpBreakThroughMsg_152_28();
            _pobj.read(data.GetMemoryStream());
            if (_pobj.code != 0)
            {
                ErrorCodeManager.ShowError(_pobj.code);
            }
            else
            {
                Singleton<MarryMode>.Instance.UpdateRingBreak(_pobj);
            }
        }

        public void Fun_152_29(INetData data)
        {
            MarryUpBestWishInfoMsg_152_29 _pobj = new MarryUpBestWishInfoMsg_152_29();
            _pobj.read(data.GetMemoryStream());
            // The wish info push goes straight to MarryMode. The purchase, wish and upgrade
            // replies that follow (31, 32, 33) each update it only on code 0.
            Singleton<MarryMode>.Instance.UpdateWishInfo(_pobj);
        }

        public void Fun_152_3(INetData data)
        {
            MarryUpOrderRoomMsg_152_3 _pobj = new MarryUpOrderRoomMsg_152_3();
            _pobj.read(data.GetMemoryStream());
            if (_pobj.code != 0)
            {
                ErrorCodeManager.ShowError(_pobj.code);
            }
            else
            {
                // The successful order result from Request_152_3 is stored here.
                Singleton<MarryMode>.Instance.UpdateOrder(_pobj);
            }
        }

        public void Fun_152_30(INetData data)
        {
            MarryUpOfferMsg_152_30 _pobj = new MarryUpOfferMsg_152_30();
            _pobj.read(data.GetMemoryStream());
            if (_pobj.code != 0)
            {
                ErrorCodeManager.ShowError(_pobj.code);
            }
        }

        public void Fun_152_31(INetData data)
        {
            MarryUpPurchaseMsg_152_31 _pobj = new MarryUpPurchaseMsg_152_31();
            _pobj.read(data.GetMemoryStream());
            if (_pobj.code != 0)
            {
                ErrorCodeManager.ShowError(_pobj.code);
            }
            else
            {
                // This reply also serves the confirm button of the prompt in Fun_152_35, which
                // resends Request_152_31.
                Singleton<MarryMode>.Instance.UpdateWishTimes(_pobj);
            }
        }

        public void Fun_152_32(INetData data)
        {
            MarryUpBestWishMsg_152_32 _pobj = new MarryUpBestWishMsg_152_32();
            _pobj.read(data.GetMemoryStream());
            if (_pobj.code != 0)
            {
                ErrorCodeManager.ShowError(_pobj.code);
            }
            else
            {
                Singleton<MarryMode>.Instance.UpdateWish(_pobj);
            }
        }

        public void Fun_152_33(INetData data)
        {
            MarryUpUpgradeMsg_152_33 _pobj = new MarryUpUpgradeMsg_152_33();
            _pobj.read(data.GetMemoryStream());
            if (_pobj.code != 0)
            {
                ErrorCodeManager.ShowError(_pobj.code);
            }
            else
            {
                Singleton<MarryMode>.Instance.UpdateWishUp(_pobj);
            }
        }

        public void Fun_152_34(INetData data)
        {
            MarryUpSubAnswerMsg_152_34 _pobj = new MarryUpSubAnswerMsg_152_34();
            _pobj.read(data.GetMemoryStream());
            if (_pobj.code != 0)
            {
                ErrorCodeManager.ShowError(_pobj.code);
            }
            else
            {
                Singleton<MarryMode>.Instance.UpdateAsk(_pobj);
            }
        }

        public void Fun_152_35(INetData data)
        {
            MarryUpPushPurchaseNumMsg_152_35 _pobj = new MarryUpPushPurchaseNumMsg_152_35();
            _pobj.read(data.GetMemoryStream());
            if (_pobj.code != 0)
            {
                ErrorCodeManager.ShowError(_pobj.code);
            }
            else
            {
                // The partner has asked this player to buy extra wish attempts for both of them.
                // Confirming sends Request_152_31, whose reply in Fun_152_31 updates the wish
                // counts.
                ConfirmMgr.Instance.ShowOkCancelAlert("你的伴侣请求你购买许愿次数，为彼此都增加许愿机会！", "OK_CANCEL", delegate {
                    this.Request_152_31();
                }, 0, NGUIText.Alignment.Automatic);
            }
        }

        public void Fun_152_36(INetData data)
        {
            MarryUpCrystalBoxInfoMsg_152_36 _pobj = new MarryUpCrystalBoxInfoMsg_152_36();
            _pobj.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.UpdateBoxInfo(_pobj);
        }

        public void Fun_152_37(INetData data)
        {
            MarryUpPurchaseBoxMsg_152_37 _pobj = new MarryUpPurchaseBoxMsg_152_37();
            _pobj.read(data.GetMemoryStream());
            // On code 0, a way value of 1 shows a notice that the partner bought the crystal box.
            // Code 0 with any other way value produces no output in this handler.
            if (_pobj.code != 0)
            {
                ErrorCodeManager.ShowError(_pobj.code);
            }
            else if (_pobj.way == 1)
            {
                MessageManager.Show("对方为你购买了水晶盒~", MessageManager.ShowType.NORMAL);
            }
        }

        public void Fun_152_38(INetData data)
        {
            MarryUpAskOthersMsg_152_38 _pobj = new MarryUpAskOthersMsg_152_38();
            _pobj.read(data.GetMemoryStream());
            if (_pobj.code != 0)
            {
                ErrorCodeManager.ShowError(_pobj.code);
            }
        }

        public void Fun_152_39(INetData data)
        {
            MarryUpReceiveRewardMsg_152_39 _pobj = new MarryUpReceiveRewardMsg_152_39();
            _pobj.read(data.GetMemoryStream());
            if (_pobj.code != 0)
            {
                ErrorCodeManager.ShowError(_pobj.code);
            }
            else
            {
                Singleton<MarryMode>.Instance.UpdateGetBox(_pobj);
            }
        }

        public void Fun_152_4(INetData data)
        {
            MarryUpMyBookRoomMsg_152_4 _pobj = new MarryUpMyBookRoomMsg_152_4();
            _pobj.read(data.GetMemoryStream());
            Singleton<MarryMode>.Instance.UpdateRoomInfo(_pobj);
        }

        public void Fun_152_40(INetData data)
        {
            MarryUpMarryAmpMsg_152_40 _pobj = new MarryUpMarryAmpMsg_152_40();
            _pobj.read(data.GetMemoryStream());
            if (_pobj.code != 0)
            {
                ErrorCodeManager.ShowError(_pobj.code);
            }
            else
            {
                // mapId is forwarded through the same DataUpdateWithParam call as Fun_152_13, but
                // with 0x11 as the first argument.
                Singleton<MarryMode>.Instance.DataUpdateWithParam(0x11, _pobj.mapId);
            }
        }

        public void Fun_152_5(INetData data)
        {
            MarryUpProposeMsg_152_5 _pobj = new MarryUpProposeMsg_152_5();
            _pobj.read(data.GetMemoryStream());
            if (_pobj.code != 0)
            {
                ErrorCodeManager.ShowError(_pobj.code);
            }
        }

        public void Fun_152_6(INetData data)
        {
            MarryUpDivorceMsg_152_6 _pobj = new MarryUpDivorceMsg_152_6();
            _pobj.read(data.GetMemoryStream());
            if (_pobj.code != 0)
            {
                ErrorCodeManager.ShowError(_pobj.code);
                // After the generic error text, code 0x17e8 also offers a paid forced divorce,
                // with prompt text saying the partner is offline. The price shown is diam[0]
                // together with the money name of SysPriceVo row 0x11c4, and confirming resends
                // the request with isForce true.
                if (_pobj.code == 0x17e8)
                {
                    SysPriceVo dataById = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x11c4);
                    ConfirmMgr.Instance.ShowOkCancelAlert($"对方不在线，是否花费{dataById.diam[0]}{VoUtils.GetMoneyName((uint)dataById.money)}强制离婚？", "OK_CANCEL", delegate {
                        this.Request_152_6(true);
                    }, 0, NGUIText.Alignment.Automatic);
                }
            }
            else
            {
                // Success only confirms that the divorce request was sent. The partner's answer
                // arrives later through Fun_152_9.
                MessageManager.Show("已向对方发送离婚", MessageManager.ShowType.NORMAL);
            }
        }

        public void Fun_152_7(INetData data)
        {
            MarryUpAnwserRequestMsg_152_7 _pobj = new MarryUpAnwserRequestMsg_152_7();
            _pobj.read(data.GetMemoryStream());
            if (_pobj.code != 0)
            {
                ErrorCodeManager.ShowError(_pobj.code);
            }
        }

        public void Fun_152_8(INetData data)
        {
            MarryUpPushRequestMsg_152_8 _pobj = new MarryUpPushRequestMsg_152_8();
            _pobj.read(data.GetMemoryStream());
            // Type 1 opens MarryPrayView with both flags false. Type 2 is a partner's divorce
            // request, answered through a two-button alert. Any other type is ignored.
            if (_pobj.type == 1)
            {
                Singleton<MarryPrayView>.Instance.OpenTheView(false, false);
            }
            else if (_pobj.type == 2)
            {
                // Both buttons reply with type 2 and the requester's roleId, which the closures
                // capture from _pobj; only isAgree differs between them.
                ConfirmMgr.Instance.ShowSelectOneAlert("你的伴侣申请和你解除伴侣关系，是否同意？", null, delegate {
                    this.Request_152_7(2, _pobj.roleId, true);
                }, "同意", delegate {
                    this.Request_152_7(2, _pobj.roleId, false);
                }, "拒绝", NGUIText.Alignment.Automatic, null);
            }
        }

        public void Fun_152_9(INetData data)
        {
            MarryUpPushAnwserMsg_152_9 _pobj = new MarryUpPushAnwserMsg_152_9();
            _pobj.read(data.GetMemoryStream());
            // The two checks are independent rather than chained with else, but one type value
            // cannot match both, so at most one branch runs. Type 1 with agreement opens
            // MarryPrayView with the second flag true. This differs from Fun_152_8 (both false)
            // and MarryGoView (first flag true).
            if ((_pobj.type == 1) && _pobj.isAgree)
            {
                Singleton<MarryPrayView>.Instance.OpenTheView(false, true);
            }
            if ((_pobj.type == 2) && !_pobj.isAgree)
            {
                // A refused divorce offers the same forced option as Fun_152_6, priced from the
                // same SysPriceVo row, and confirming sends Request_152_6(true).
                SysPriceVo dataById = BaseDataMgr.instance.GetDataById<SysPriceVo>(0x11c4);
                ConfirmMgr.Instance.ShowOkCancelAlert($"对方拒绝离婚，是否花费{dataById.diam[0]}{VoUtils.GetMoneyName((uint)dataById.money)}强制离婚？", "OK_CANCEL", delegate {
                    this.Request_152_6(true);
                }, 0, NGUIText.Alignment.Automatic);
            }
        }
    }
}
