/*
 * Tracks the hundred-gift activity. UpdateHundredGiftInfo keeps only the first entry of the server
 * list, or clears it when the list is empty. It sets a per-player first-seen flag saved in
 * PlayerPrefs, passes the time left to HundredGiftView and raises UPDATE_HUNDRED_GIFT.
 * UpdateActivityId clears the entry and raises the same code.
 */
using com.game.module.SystemData;
using com.game.module.test;
using Proto;

namespace Com.Game.Module.Activity
{
    public partial class ActivityMode : BaseMode<ActivityMode>
    {
        public bool firsthundredGift;
        public PCustomDataType.PHundredGift hundredGift;
        public bool isGetHundred
        {
            get
            {
                // True when there is no entry or server time has reached endTime, so an expired
                // entry reads the same as none.
                return hundredGift == null || !(ServerTime.Instance.Timestamp < hundredGift.endTime);
            }
        }

        public void UpdateHundredGiftInfo(GiftHundredInfoMsg_29_72 msg)
        {
            if (msg.list.Count > 0)
            {
                hundredGift = msg.list[0];
                // The key is the player id plus a fixed suffix, so firsthundredGift becomes true
                // only for the first non-empty list this player gets on this device.
                if (UnityEngine.PlayerPrefs.GetInt(com.game.vo.MeVo.instance.Id + "firsthundredGift", 0) == 0)
                {
                    UnityEngine.PlayerPrefs.SetInt(com.game.vo.MeVo.instance.Id + "firsthundredGift", 1);
                    firsthundredGift = true;
                    UnityEngine.PlayerPrefs.Save();
                }
                HundredGiftView.Instance.UpdateTime(hundredGift.endTime- ServerTime.Instance.Timestamp);
            }
            else
            {
                hundredGift = null;
            }
            DataUpdate(UPDATE_HUNDRED_GIFT);
        }
        public void UpdateActivityId()
        {
            hundredGift = null;
            DataUpdate(UPDATE_HUNDRED_GIFT);
        }
    }
}
