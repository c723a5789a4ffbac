/*
 * Carries the king war requests to the server and routes each reply to KingWarMode. Each
 * Send_155_n method asks Module_155 to write a stream for its arguments and sends it through
 * AppNet.gameNet, while NetListener binds each incoming command id to the Fun_155_n handler of the
 * same number. A handler reads its message from the stream and, where it checks a code, a non-zero
 * code is shown through ErrorCodeManager and the handler returns before the mode is touched.
 * Otherwise the message goes to the matching Update method on the KingWarMode singleton, which
 * stores it and notifies views.
 */
using System.IO;
using com.game;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace Com.Game.Module.KingWar
{
    public class KingWarControl : BaseControl<KingWarControl>
    {
        public KingWarControl() { }
        /// <summary>
        /// Command ids run in order, so the nth id is paired with Fun_155_n; a reply whose id is
        /// not bound here reaches none of these handlers.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(39681, Fun_155_1);
            AppNet.main.addCMD(39682, Fun_155_2);
            AppNet.main.addCMD(39683, Fun_155_3);
            AppNet.main.addCMD(39684, Fun_155_4);
            AppNet.main.addCMD(39685, Fun_155_5);
            AppNet.main.addCMD(39686, Fun_155_6);
            AppNet.main.addCMD(39687, Fun_155_7);
            AppNet.main.addCMD(39688, Fun_155_8);
            AppNet.main.addCMD(39689, Fun_155_9);
            AppNet.main.addCMD(39690, Fun_155_10);
            AppNet.main.addCMD(39691, Fun_155_11);
            AppNet.main.addCMD(39692, Fun_155_12);
            AppNet.main.addCMD(39693, Fun_155_13);
            AppNet.main.addCMD(39694, Fun_155_14);
            AppNet.main.addCMD(39695, Fun_155_15);
            AppNet.main.addCMD(39696, Fun_155_16);
        }
        
        /// <summary>
        /// Nothing is stored on send, so the outcome arrives only through the matching Fun_155_n
        /// handler.
        /// </summary>
        public void Send_155_1() 
        {
            MemoryStream stream = Module_155.write_155_1();
            AppNet.gameNet.send(stream);
        }
        
        /// <summary>
        /// King info replies are not checked for a code; each one is passed straight to
        /// UpdateKingInfo.
        /// </summary>
        private void Fun_155_1(INetData data)
        {
            KingHegemonyKingInfoMsg_155_1 msg = new KingHegemonyKingInfoMsg_155_1();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateKingInfo(msg);
        }
        
        /// <summary>
        /// roleId and isRecall are sent as given; the reply's own isRecall decides in
        /// UpdateHegemonyRecall whether an appointment or a dismissal is applied.
        /// </summary>
        public void Send_155_2(ulong roleId,byte isRecall) 
        {
            MemoryStream stream = Module_155.write_155_2(roleId,isRecall);
            AppNet.gameNet.send(stream);
        }
        
        private void Fun_155_2(INetData data)
        {
            KingHegemonyRecallMsg_155_2 msg = new KingHegemonyRecallMsg_155_2();
            msg.read(data.GetMemoryStream());
            // On a non-zero code the error is shown and the mode keeps its old princess data.
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<KingWarMode>.Instance.UpdateHegemonyRecall(msg);
        }
        
        public void Send_155_3() 
        {
            MemoryStream stream = Module_155.write_155_3();
            AppNet.gameNet.send(stream);
        }
        
        private void Fun_155_3(INetData data)
        {
            KingHegemonyWorshipMsg_155_3 msg = new KingHegemonyWorshipMsg_155_3();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<KingWarMode>.Instance.UpdateWorship();
        }
        
        public void Send_155_4() 
        {
            MemoryStream stream = Module_155.write_155_4();
            AppNet.gameNet.send(stream);
        }
        
        /// <summary>
        /// Task panel data has no code check, so the whole task state in the mode is replaced on
        /// every reply.
        /// </summary>
        private void Fun_155_4(INetData data)
        {
            KingHegemonyTaskBingoMsg_155_4 msg = new KingHegemonyTaskBingoMsg_155_4();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateTaskInfo(msg);
        }

        public void Send_155_5(byte type,ulong id)
        {
            MemoryStream stream = Module_155.write_155_5(type,id);
            AppNet.gameNet.send(stream);
        }

        private void Fun_155_5(INetData data)
        {
            KingHegemonyChallengeTheObjectMsg_155_5 msg = new KingHegemonyChallengeTheObjectMsg_155_5();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Only the first vsInfo entry becomes the opponent's attributes; an empty list changes
            // nothing and shows no message.
            if (msg.vsInfo.Count > 0)
            {
                Singleton<KingWarMode>.Instance.UpdateVserAttr(msg.vsInfo[0]);
            }
        }

        public void Send_155_6()
        {
            MemoryStream stream = Module_155.write_155_6();
            AppNet.gameNet.send(stream);
        }

        private void Fun_155_6(INetData data)
        {
            KingHegemonyInspireMsg_155_6 msg = new KingHegemonyInspireMsg_155_6();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<KingWarMode>.Instance.UpdateInspire(msg);
        }

        public void Send_155_7(ulong id)
        {
            MemoryStream stream = Module_155.write_155_7(id);
            AppNet.gameNet.send(stream);
        }

        private void Fun_155_7(INetData data)
        {
            KingHegemonyAssaultMsg_155_7 msg = new KingHegemonyAssaultMsg_155_7();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // UpdateAssault only shows a message, so no stored state changes on success.
            Singleton<KingWarMode>.Instance.UpdateAssault();
        }

        public void Send_155_8()
        {
            MemoryStream stream = Module_155.write_155_8();
            AppNet.gameNet.send(stream);
        }

        private void Fun_155_8(INetData data)
        {
            KingHegemonyContentionMsg_155_8 msg = new KingHegemonyContentionMsg_155_8();
            msg.read(data.GetMemoryStream());
            // The ranking reply is not checked for a code; contention is replaced whole.
            Singleton<KingWarMode>.Instance.UpdateContention(msg);
        }

        public void Send_155_9()
        {
            MemoryStream stream = Module_155.write_155_9();
            AppNet.gameNet.send(stream);
        }

        private void Fun_155_9(INetData data)
        {
            KingHegemonyRenovateObjectMsg_155_9 msg = new KingHegemonyRenovateObjectMsg_155_9();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // A successful refresh brings the new cd along with the new challenge list.
            Singleton<KingWarMode>.Instance.UpdateRenovateObject(msg);
        }

        public void Send_155_10(byte result)
        {
            // AutoResult gates this request: the first call sends and sets it true, and later
            // calls send nothing while it stays true. This class never sets it back to false.
            if (!Singleton<KingWarMode>.Instance.AutoResult)
            {
                MemoryStream stream = Module_155.write_155_10(result);
                AppNet.gameNet.send(stream);
                Singleton<KingWarMode>.Instance.AutoResult = true;
            }
        }

        private void Fun_155_10(INetData data)
        {
            KingHegemonyChallengeMsg_155_10 msg = new KingHegemonyChallengeMsg_155_10();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Stores the result and sets isResult, which feeds the mode's red-dot check.
            Singleton<KingWarMode>.Instance.UpdateResults(msg);
        }
        
        public void Send_155_11() 
        {
            MemoryStream stream = Module_155.write_155_11();
            AppNet.gameNet.send(stream);
        }
        
        private void Fun_155_11(INetData data)
        {
            KingHegemonyHistoryPeronalMsg_155_11 msg = new KingHegemonyHistoryPeronalMsg_155_11();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateHeroesHistory(msg);
        }
        
        /// <summary>
        /// type goes into the request unchanged; the reply replaces the stored items whatever type
        /// was asked for.
        /// </summary>
        public void Send_155_12(byte type) 
        {
            MemoryStream stream = Module_155.write_155_12(type);
            AppNet.gameNet.send(stream);
        }
        
        private void Fun_155_12(INetData data)
        {
            KingHegemonyShopInfoMsg_155_12 msg = new KingHegemonyShopInfoMsg_155_12();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateShopItems(msg);
        }
        
        /// <summary>
        /// pos names the shop row; the reply's pos and count are matched against the stored items
        /// in UpdateBuyItems.
        /// </summary>
        public void Send_155_13(byte type,byte pos,uint goodsId,byte count) 
        {
            MemoryStream stream = Module_155.write_155_13(type,pos,goodsId,count);
            AppNet.gameNet.send(stream);
        }
        
        private void Fun_155_13(INetData data)
        {
            KingHegemonyBuyShopGoodsMsg_155_13 msg = new KingHegemonyBuyShopGoodsMsg_155_13();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<KingWarMode>.Instance.UpdateBuyItems(msg);
        }
        
        /// <summary>
        /// The reply's latticeNumber decides the outcome: 0 makes UpdateGetAward clear the claimed
        /// list, any other value is added to it.
        /// </summary>
        public void Send_155_14(byte way,ushort latticeNumber) 
        {
            MemoryStream stream = Module_155.write_155_14(way,latticeNumber);
            AppNet.gameNet.send(stream);
        }
        
        private void Fun_155_14(INetData data)
        {
            KingHegemonyActivationAwardMsg_155_14 msg = new KingHegemonyActivationAwardMsg_155_14();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<KingWarMode>.Instance.UpdateGetAward(msg);
        }
        
        /// <summary>
        /// Handled only as an incoming message; this class writes no request for it, and the reply
        /// has no code to check.
        /// </summary>
        private void Fun_155_15(INetData data)
        {
            KingHegemonyGainPropMsg_155_15 msg = new KingHegemonyGainPropMsg_155_15();
            msg.read(data.GetMemoryStream());
            Singleton<KingWarMode>.Instance.UpdateSomeTaskInfo(msg);
        }
        
        public void Send_155_16(byte type) 
        {
            MemoryStream stream = Module_155.write_155_16(type);
            AppNet.gameNet.send(stream);
        }
        
        private void Fun_155_16(INetData data)
        {
            KingHegemonyRefreshShopMsg_155_16 msg = new KingHegemonyRefreshShopMsg_155_16();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                com.game.Public.Message.ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // UpdateRefreshShop changes only the refresh count, not the item list, which only
            // UpdateShopItems replaces.
            Singleton<KingWarMode>.Instance.UpdateRefreshShop(msg);
        }
    }
}
