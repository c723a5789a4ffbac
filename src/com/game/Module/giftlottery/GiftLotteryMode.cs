/*
 * Holds the client-side state of the gift lottery and notifies the view through dataUpdated codes.
 * Code 1 means the selected lottery changed, 2 that its live draw info arrived, 3 that a draw
 * succeeded, and 4 that a page of the participant list arrived. The basic-info reply can hold
 * several lotteries: the first becomes current when it arrives, and SetCurInfo switches between
 * them by type. Both paths set curId, the id that every later request from the control sends.
 */
using com.game.module.test;
using Proto;
using System;
using System.Collections.Generic;

using UnityEngine;

namespace com.game.module.giftlottery
{
    class GiftLotteryMode : BaseMode<GiftLotteryMode>
    {
        public const int UPDATE_CODE_1 = 1;
        public const int UPDATE_CODE_2 = 2;
        public const int UPDATE_CODE_3 = 3;
        public const int UPDATE_CODE_4 = 4;

        public uint curId;
        private bool isactivity;
        /// <summary>
        /// Starts as an empty object so ShowGiftLottery and the view can read expire before any
        /// reply arrives. In the inactive case only its id and expire are overwritten.
        /// </summary>
        public PCustomDataType.PLottery GiftLotteryBasicInfoMsg = new PCustomDataType.PLottery();
        public GiftLotteryBasicInfoMsg_29_96 GiftLotteryBasicInfo = new GiftLotteryBasicInfoMsg_29_96();
        public bool ShowGiftLottery
        {
            get
            {
                // The lottery shows only when its panel is unlocked, the last basic info marked it
                // active, and its expire is still later than the server timestamp.
                return OpenLevelLimitManager.CheckOpenState(Singleton<GiftLotteryView>.Instance.panelID, false) && isactivity && GiftLotteryBasicInfoMsg != null && GiftLotteryBasicInfoMsg.expire > com.game.module.SystemData.ServerTime.Instance.Timestamp;

            }
        }

        public GiftLotteryDrawInfoMsg_29_97 GiftLotteryDrawInfoMsg;

        public GiftLotteryJoinInfoMsg_29_99 GiftLotteryJoinInfoMsg;



        public void UpdateGiftLotteryBasicInfoMsg(GiftLotteryBasicInfoMsg_29_96 GiftLotteryBasicInfo)
        {
            this.GiftLotteryBasicInfo = GiftLotteryBasicInfo;
            // An empty list leaves curId, the active flag and the current entry as they were.
            if (GiftLotteryBasicInfo.list.Count > 0)
            {
                SetGiftLotteryBasicInfo(GiftLotteryBasicInfo.list[0]);
            }
           
        }

        public void SetCurInfo(int type)
        {
            // type chooses the entry; the view passes the selected toggle's object name parsed as
            // an int.
            GiftLotteryBasicInfoMsg = GiftLotteryBasicInfo.list.Find(i => i.type == type);
            curId = GiftLotteryBasicInfoMsg.id;
            DataUpdate(UPDATE_CODE_1);
        }

        public void SetGiftLotteryBasicInfo(PCustomDataType.PLottery msg)
        {

            // An id of 0 or an expire already in the past marks the lottery inactive. The previous
            // entry is then kept and only id and expire are copied into it, so its rewards and
            // cost stay as they were.
            if (msg.id > 0 && msg.expire > com.game.module.SystemData.ServerTime.Instance.Timestamp)
            {
                isactivity = true;
                GiftLotteryBasicInfoMsg = msg;
            }
            else
            {
                isactivity = false;
                GiftLotteryBasicInfoMsg.id = msg.id;
                GiftLotteryBasicInfoMsg.expire = msg.expire;
            }
            curId = msg.id;
            DataUpdate(UPDATE_CODE_1);
        }
        public void UpdateGiftLotteryDrawInfoMsg(GiftLotteryDrawInfoMsg_29_97 msg)
        {
            GiftLotteryDrawInfoMsg = msg;
            // Sorted ascending in place, so the view lists the player's numbers in order.
            GiftLotteryDrawInfoMsg.myNumList.Sort();
            DataUpdate(UPDATE_CODE_2);
        }


        public void UpdateGiftLotteryDrawMsg()
        {
            DataUpdate(UPDATE_CODE_3);
        }

        public void UpdateGiftLotteryJoinInfoMsg(GiftLotteryJoinInfoMsg_29_99 msg)
        {
            // The first page becomes the list, and later pages append their rows, so the view's
            // row index i always matches drawLog[i]. The view sets this back to null when the
            // popup is hidden or the panel closes, so the next request starts again at page 1.
            if (GiftLotteryJoinInfoMsg == null)
            {
                GiftLotteryJoinInfoMsg = msg;
            }
            else
            {

                GiftLotteryJoinInfoMsg.page = msg.page;
                GiftLotteryJoinInfoMsg.maxPage = msg.maxPage;
                GiftLotteryJoinInfoMsg.drawLog.AddRange(msg.drawLog);
            }
            

            DataUpdate(UPDATE_CODE_4);
        }
    }
}
