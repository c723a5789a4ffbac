/*
 * Client-side network layer for a set of reward activities: daily gifts, the monthly card, growth
 * funds, daily pay rewards and total pay rewards. Each public method builds a request stream with
 * a Module_29 or Module_45 writer and sends it on AppNet.gameNet without waiting; the answer
 * arrives later in the matching private handler. Handlers decode the stream into a message object
 * and forward the data to the CActivityMode singleton, which holds all activity state, since this
 * control keeps none. Claim replies carry a code, and any nonzero code shows an error and skips
 * the CActivityMode update.
 */
using com.game;
using com.game.Public.Message;
using com.game.module.test;
using com.net;
using com.net.interfaces;
using Proto;
using System.IO;

namespace Assets.Scripts.com.game.module.CActivity
{
    public class CActivityControl : BaseControl<CActivityControl>
    {
        public CActivityControl()
        {
        }

        /// <summary>
        /// Maps each server command id to the handler that decodes it; a reply can only be decoded
        /// after this registration, and each id here is bound to exactly one handler.
        /// </summary>
        protected override void NetListener()
        {
            AppNet.main.addCMD(7526u, Fun_29_102);
            AppNet.main.addCMD(7528u, Fun_29_104);
            AppNet.main.addCMD(11553u, this.Fun_45_33);
            AppNet.main.addCMD(11554u, this.Fun_45_34);
            AppNet.main.addCMD(7435u, Fun_29_11);
            AppNet.main.addCMD(7436u, Fun_29_12);

            AppNet.main.addCMD(7529u, Fun_29_105);
            AppNet.main.addCMD(7530u, Fun_29_106);
            AppNet.main.addCMD(7531u, Fun_29_107);
            AppNet.main.addCMD(7532u, Fun_29_108);
        }

        /// <summary>
        /// Takes no arguments and returns nothing; the list comes back asynchronously through
        /// Fun_29_102.
        /// </summary>
        public void RequestForDailyGiftlist()
        {
            MemoryStream stream = Module_29.write_29_102();
            AppNet.gameNet.send(stream);
        }

        private void Fun_29_102(INetData data)
        {
            GiftDailyGiftMsg_29_102 mgs = new GiftDailyGiftMsg_29_102();
            mgs.read(data.GetMemoryStream());

            // The whole decoded message is passed on, so CActivityMode decides which of its fields
            // to use.
            Singleton<CActivityMode>.Instance.UpdateDailyGiftlist(mgs);
        }

        /// <summary>
        /// The gift id is written into the request as given; success or failure is only known when
        /// Fun_29_104 runs.
        /// </summary>
        public void GetFreeDailyGift(uint id)
        {
            MemoryStream stream = Module_29.write_29_104(id);
            AppNet.gameNet.send(stream);
        }

        private void Fun_29_104(INetData data)
        {
            GiftGetDailyGiftMsg_29_104 mgs = new GiftGetDailyGiftMsg_29_104();
            mgs.read(data.GetMemoryStream());

            // Nonzero code means the server rejected the claim, so the error is shown and the
            // returned id is never applied to CActivityMode.
            if (mgs.code != 0)
            {
                ErrorCodeManager.ShowError(mgs.code);
                return;
            }

            Singleton<CActivityMode>.Instance.UpdateDailyGiftTreasurebox(mgs.id);
        }

        // - - - - - - - - - - - - 月卡 - - - - - - - - - - - -

        private void Fun_45_33(INetData data)
        {
            PayMonthCardViewInfoMsg_45_33 mgs = new PayMonthCardViewInfoMsg_45_33();
            mgs.read(data.GetMemoryStream());

            // The full message goes to UpdateMonthlyCardDailyRewardlist, while Fun_45_34 passes
            // only remainDays to another overload of the same method.
            Singleton<CActivityMode>.Instance.UpdateMonthlyCardDailyRewardlist(mgs);
        }

        /// <summary>
        /// Unlike the other claim requests, no id is sent, so the server picks the card.
        /// </summary>
        public void ClaimMonthlyCardDailyReward()
        {
            MemoryStream stream = Module_45.write_45_34();
            AppNet.gameNet.send(stream);
        }

        private void Fun_45_34(INetData data)
        {
            PayGetMonthCardRewardMsg_45_34 mgs = new PayGetMonthCardRewardMsg_45_34();
            mgs.read(data.GetMemoryStream());

            if (mgs.code != 0)
            {
                ErrorCodeManager.ShowError(mgs.code);
                return;
            }

            // After a successful claim only the remaining day count is forwarded, not a full
            // reward list.
            Singleton<CActivityMode>.Instance.UpdateMonthlyCardDailyRewardlist(mgs.remainDays);
        }

        // - - - - - - - - - - - - 成长基金 - - - - - - - - - - - -

        public void RequestForGrowthFundlist()
        {
            MemoryStream stream = Module_29.write_29_11();
            AppNet.gameNet.send(stream);
        }

        private void Fun_29_11(INetData data)
        {
            GiftGrowFundInfoMsg_29_11 msg = new GiftGrowFundInfoMsg_29_11();
            msg.read(data.GetMemoryStream());
            // With isUpdate set, each PGrowFund entry goes through the single-entry overload one
            // at a time; otherwise the whole info list goes to the list overload in one call.
            if (msg.isUpdate)
            {
                foreach (PCustomDataType.PGrowFund pGrowFund in msg.info)
                {
                    Singleton<CActivityMode>.Instance.UpdateGrowthFundlist(pGrowFund);
                }
            }
            else
            {
                Singleton<CActivityMode>.Instance.UpdateGrowthFundlist(msg.info);
            }
        }

        public void GetGrowFundReward(ushort id)
        {
            MemoryStream stream = Module_29.write_29_12(id);
            AppNet.gameNet.send(stream);
        }

        private void Fun_29_12(INetData data)
        {
            GiftGetGrowFundRewardMsg_29_12 msg = new GiftGetGrowFundRewardMsg_29_12();
            msg.read(data.GetMemoryStream());
            if (msg.code != 0)
            {
                ErrorCodeManager.ShowError(msg.code);
                return;
            }
            // Only the claimed id is forwarded after a zero code, using a third
            // UpdateGrowthFundlist overload.
            Singleton<CActivityMode>.Instance.UpdateGrowthFundlist(msg.id);
        }

        // - - - - - - - - - - - - 每日充值 - - - - - - - - - - - -

        public void RequestForDailyPaylist()
        {
            MemoryStream stream = Module_29.write_29_105();
            AppNet.gameNet.send(stream);
        }

        private void Fun_29_105(INetData data)
        {
            GiftDailyPayMsg_29_105 mgs = new GiftDailyPayMsg_29_105();
            mgs.read(data.GetMemoryStream());
            Singleton<CActivityMode>.Instance.UpdateDailyPaylist(mgs);
        }

        public void GetDailyPayReward(uint diam)
        {
            // The activity id is read from CActivityMode at call time, so the request carries
            // whatever dailyPayId holds then, paired with the diam tier being claimed.
            MemoryStream stream = Module_29.write_29_106(Singleton<CActivityMode>.Instance.dailyPayId, diam);
            AppNet.gameNet.send(stream);
        }

        private void Fun_29_106(INetData data)
        {
            GiftGetDailyPayRewardMsg_29_106 mgs = new GiftGetDailyPayRewardMsg_29_106();
            mgs.read(data.GetMemoryStream());

            if (mgs.code != 0)
            {
                ErrorCodeManager.ShowError(mgs.code);
                return;
            }
            // Success forwards only the claimed diam value to the single-value overload.
            Singleton<CActivityMode>.Instance.UpdateDailyPaylist(mgs.diam);
        }

        // - - - - - - - - - - - - 累计充值 - - - - - - - - - - - -

        public void RequestForGiftTotalPaylist()
        {
            MemoryStream stream = Module_29.write_29_107();
            AppNet.gameNet.send(stream);
        }

        private void Fun_29_107(INetData data)
        {
            GiftTotalPayMsg_29_107 mgs = new GiftTotalPayMsg_29_107();
            mgs.read(data.GetMemoryStream());
            Singleton<CActivityMode>.Instance.UpdateGiftTotalPaylist(mgs);
        }

        public void GetTotalPayReward(byte days)
        {
            // Same pattern as GetDailyPayReward: totalPayId comes from CActivityMode at call time
            // and days selects the tier.
            MemoryStream stream = Module_29.write_29_108(Singleton<CActivityMode>.Instance.totalPayId, days);
            AppNet.gameNet.send(stream);
        }

        private void Fun_29_108(INetData data)
        {
            GiftGetTotalPayRewardMsg_29_108 mgs = new GiftGetTotalPayRewardMsg_29_108();
            mgs.read(data.GetMemoryStream());

            if (mgs.code != 0)
            {
                ErrorCodeManager.ShowError(mgs.code);
                return;
            }
            // Success forwards only the claimed days value.
            Singleton<CActivityMode>.Instance.UpdateGiftTotalPaylist(mgs.days);
        }
    }

}
