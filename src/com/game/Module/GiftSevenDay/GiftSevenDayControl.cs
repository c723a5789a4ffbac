/*
 * Routes the seven-day gift network traffic. NetListener binds five server command ids to
 * handlers. Each handler decodes its message and forwards it to the GiftSevenDayMode singleton,
 * which holds the state. GetReward and GetDailyReward send claim requests. Their replies come back
 * through Fun_29_64 and Fun_29_66, which show the error and stop when the code is nonzero.
 */
using System.IO;
using com.net;
using com.net.interfaces;
using com.game.module.test;
using com.game.Public.Message;
using Proto;

namespace com.game.module.GiftSevenDay
{
    class GiftSevenDayControl : BaseControl<GiftSevenDayControl>
    {

        protected override void NetListener()
        {
            AppNet.main.addCMD(0x1D3F, Fun_29_63);//7487
            AppNet.main.addCMD(0x1D40, Fun_29_64);//7488
            AppNet.main.addCMD(0x1D41, Fun_29_65);//7489
            AppNet.main.addCMD(0x1D42, Fun_29_66);//7490
            AppNet.main.addCMD(0x1D43, Fun_29_67);//7491
        }

        private void Fun_29_67(INetData receiveData)
        {
            GiftSevenDayDailyRewardUpdateMsg_29_67 msg = new GiftSevenDayDailyRewardUpdateMsg_29_67();
            msg.read(receiveData.GetMemoryStream());
            Singleton<GiftSevenDayMode>.Instance.UpdateDailyReward(msg);
        }

        /// <summary>
        /// Sends the claim for one day's reward. A success reply reaches Fun_29_66, which marks
        /// that day claimed in the mode.
        /// </summary>
        public void GetDailyReward(byte days)
        {
            MemoryStream ms = Module_29.write_29_66(days);
            AppNet.gameNet.send(ms);
        }
        private void Fun_29_66(INetData receiveData)
        {
            GiftGetSevenDayDailyRewardMsg_29_66 msg = new GiftGetSevenDayDailyRewardMsg_29_66();
            msg.read(receiveData.GetMemoryStream());
            // A nonzero code means the claim failed, so the mode is left untouched and only the
            // error message appears.
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }

            Singleton<GiftSevenDayMode>.Instance.OnGetDailyReward(msg.days);
        }

        private void Fun_29_65(INetData receiveData)
        {
            GiftSevenDayUpdateMsg_29_65 msg = new GiftSevenDayUpdateMsg_29_65();
            msg.read(receiveData.GetMemoryStream());
            Singleton<GiftSevenDayMode>.Instance.UpdateInfo(msg);
        }

        /// <summary>
        /// Sends the claim for one achievement reward id. On success Fun_29_64 has the mode move
        /// that id from doList to doneList.
        /// </summary>
        public void GetReward(ushort id)
        {
            MemoryStream ms = Module_29.write_29_64(id);
            AppNet.gameNet.send(ms);
        }
        private void Fun_29_64(INetData receiveData)
        {
            GiftGetSevenDayRewardMsg_29_64 msg = new GiftGetSevenDayRewardMsg_29_64();
            msg.read(receiveData.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            Singleton<GiftSevenDayMode>.Instance.UpdateReward(msg.id);
        }

        /// <summary>
        /// The full snapshot message. The mode must receive it before any of the incremental
        /// updates above have anything to patch.
        /// </summary>
        private void Fun_29_63(INetData receiveData)
        {
            GiftSevenDayAchieveMsg_29_63 msg = new GiftSevenDayAchieveMsg_29_63();
            msg.read(receiveData.GetMemoryStream());
            Singleton<GiftSevenDayMode>.Instance.OnInfo(msg);
        }
    }
}
