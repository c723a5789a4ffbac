/*
 * Holds the daily gift list from the server and works out whether the activity is open and whether
 * a red point is shown. Each update replaces the list, sets both flags and raises
 * UPDATE_DAILY_GIFT_INFO.
 */
using com.game.module.test;
using PCustomDataType;
using System.Collections.Generic;

namespace Com.Game.Module.DaysGift
{
    public class DaysGiftMode: BaseMode<DaysGiftMode>
    {
        public bool IsGiftClear
        {
            get { return CheakDaysGiftClear(); }
        }
        public bool IsActivityOpen;
        public bool IsShowRedPoint;
        public bool IsOpenedView;

        public readonly int UPDATE_DAILY_GIFT_INFO = 1;

        public List<PDailyGiftItem> GiftsList =new List<PDailyGiftItem>();
        public void UpdateGiftsInfo(Proto.GiftDailyGiftMsg_29_102 msg)
        {
            // Keeps the message's list itself instead of copying it, replacing the previous list.
            GiftsList = msg.list;

            // An empty list from the server marks the activity as closed.
            if (msg.list.Count == 0)
                IsActivityOpen = false;
            else
                IsActivityOpen = true;
            IsShowRedPoint = CheckRedPointActive();

            // Listeners are told only after the list and both flags have been set.
            DataUpdate(UPDATE_DAILY_GIFT_INFO);
        }

        /// <summary>
        /// Returns true when the list is empty or when no entry has state 0. A single entry with
        /// state 0 makes it false.
        /// </summary>
        public bool CheakDaysGiftClear()
        {
            if(GiftsList.Count==0)
            {
                return true;
            }
            for(int i=0;i<GiftsList.Count;i++)
            {
                if(GiftsList[i].state==0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns true when any entry has state 0, and false for an empty list, so it is the
        /// opposite of CheakDaysGiftClear.
        /// </summary>
        public bool CheckRedPointActive()
        {
            if ( GiftsList.Count==0)
            {
                return false;
            }
            for(int i=0;i<GiftsList.Count;i++)
            {
                if(GiftsList[i].state==0)
                {
                    return true;
                }
            }
            return false;
        }
    
    }
}
