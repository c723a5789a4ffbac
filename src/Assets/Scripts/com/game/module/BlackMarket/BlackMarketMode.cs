/*
 * Holds the client-side black-market state: coin balance, slot list, diamond refresh counts and
 * the countdown to the next refresh. Each update method overwrites fields from a server message
 * and raises DataUpdate with a code: 1 for coin, 2 for a new slot list, 3 for a purchase and 4 for
 * each countdown tick; BlackMarketView.DataUpdated dispatches on these codes. Info and refresh
 * replies restart a vp_Timer countdown that decrements nextTimeRe.
 */
using System.Collections.Generic;
using com.game;
using com.game.module.test;
using PCustomDataType;

using Proto;
using com.game.manager;
using com.game.consts;
using com.game.data;
using com.game.Public.Message;

namespace Assets.Scripts.com.game.module.BlackMarket
{
    class BlackMarketMode : BaseMode<BlackMarketMode>
    {
        /// <summary>
        /// Codes passed to DataUpdate. BlackMarketView compares against these instance fields, not
        /// literals.
        /// </summary>
        public readonly int UPDATE_CODE_1 = 1;
        public readonly int UPDATE_CODE_2 = 2;
        public readonly int UPDATE_CODE_3 = 3;
        public readonly int UPDATE_CODE_4 = 4;

        /// <summary>
        /// Never assigned after this line, so ShowTips always returns false.
        /// </summary>
        private bool _isShowTips = false;
        public override bool ShowTips
        {
            get { return _isShowTips; }
        }

        //当前拥有的黑市币
        public uint coin = 0;
        //下一次刷新需要的时间
        public ushort nextTimeRe = 0;
        //钻石刷新次数
        public ushort diamRefreshCount = 0;
        //钻石刷新总次数
        public ushort diamRefreshCountMax = 0;

        //信息列表
        public List<PCustomDataType.PBlackMarket> posInfo = new List<PCustomDataType.PBlackMarket>();

        public void updateCoin(uint _coin)
        {
            coin = _coin;
            DataUpdate(UPDATE_CODE_1);
        }
        public void updateInfo(BlackMarketInfoMsg_70_2 msg)
        {
            nextTimeRe = msg.nextTimeRe;
            diamRefreshCount = msg.diamRefreshCount;
            diamRefreshCountMax = msg.diamRefreshMaxCount;
            // The list is replaced by the message's own list rather than merged, so views must
            // re-read posInfo after each update.
            posInfo = msg.posInfo;
            timeFunc();
            DataUpdate(UPDATE_CODE_2);
        }
        public void buySucceed(BlackMarketBuyMsg_70_3 msg)
        {
            // Marks the first slot with a matching pos as sold; a pos missing from the list
            // changes nothing.
            foreach (var item in posInfo)
            {
                if (item.pos == msg.pos)
                {
                    item.canBuy = false;
                    break;
                }
            }

            // If the view left a callback, it runs once and is cleared, then the market panel
            // closes. That path raises no DataUpdate and no new-items alert.
            if (Singleton<BlackMarketView>.Instance.updateCallback != null)
            {
                Singleton<BlackMarketView>.Instance.updateCallback();
                Singleton<BlackMarketView>.Instance.updateCallback = null;

                Singleton<BlackMarketView>.Instance.CloseView();
            }
            else
            {
                DataUpdate(UPDATE_CODE_3);

                // Looks up the bought slot again so the new-items alert can show its goods id and
                // amount.
                PCustomDataType.PBlackMarket blackMarket = posInfo.Find(i => i.pos == msg.pos);

                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addOneGoods(blackMarket.goodsId, (uint)blackMarket.num);
                Singleton<Com.Game.Module.CommonNewItemsAlert.CommonNewItemsAlertView>.Instance.addComplete();
            }
        }
        public void reFreshSucceed(BlackMarketRefreshMsg_70_4 msg)
        {
            diamRefreshCount = msg.diamRefreshCount;
            diamRefreshCountMax = msg.diamRefreshMaxCount;
            // nextTimeRe is not in the refresh reply, so the restarted countdown continues from
            // the remaining value.
            posInfo = msg.posInfo;
            timeFunc();
            DataUpdate(UPDATE_CODE_2);
        }

        private void timeFunc()
        {
            if (nextTimeRe > 0)
            {
                // Cancelling first means only one Countdown timer runs when replies arrive back to
                // back. When nextTimeRe is 0, nothing is scheduled.
                vp_Timer.CancelAll("Countdown");
                // Schedules Countdown nextTimeRe times with a delay of 1 between runs.
                vp_Timer.In(1, Countdown, nextTimeRe, null);
            }
        }
        private void Countdown()
        {
            if (nextTimeRe > 0)
            {
                // Example: starting from 3, the ticks give 2, 1 and 0. At 0 the timer is
                // cancelled, and that last tick still raises code 4.
                --nextTimeRe;

                if (nextTimeRe == 0)
                {
                    vp_Timer.CancelAll("Countdown");
                }
                DataUpdate(UPDATE_CODE_4);
            }
        }
    }
}
