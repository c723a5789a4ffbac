/*
 * Holds the client-side state of the party activity and broadcasts each change to views. Each
 * Update method stores what it receives and raises dataUpdatedWithParam with one of the three
 * UPDATE_ codes; UpdateChangeTime stores nothing and only forwards the time. The countdown is kept
 * as an absolute endTime on the real-time clock, so Countdown can be read at any moment.
 */
using com.game.module.Experience;
using com.game.module.test;
using com.net;
using Proto;
using UnityEngine;

namespace com.game.module.Party
{
    class PartyMode : BaseMode<PartyMode>
    {
        public Proto.BallStateMsg_94_1 State;
        public const byte UPDATE_STATE = 1;
        public const byte UPDATE_FIREWORKSINFO = 2;
        public const byte UPDATE_CHANGETIME = 3;

        private float endTime;

        public float Countdown
        {
            get
            {
                // Remaining seconds are endTime minus now, clamped at 0. For example, a countdown
                // of 30 received at 100 gives endTime 130, so a read at 125 returns 5 and a read
                // at 140 returns 0.
                var value = endTime - Time.realtimeSinceStartup;
                if (value < 0)
                {
                    return 0;
                }
                else
                {
                    return value;
                }
            }
        }

        public bool IsStart
        {
            get
            {
                if (State == null)
                {
                    return false;
                }
                else
                {
                    // Any positive state counts as started; a null State or state 0 does not.
                    return State.state > 0;
                }
            }
        }
        public BallFireworksInfoMsg_94_3 MarryFireworksInfoMsg { get; private set; }

        

        public void UpdateState(BallStateMsg_94_1 msg)
        {
            State = msg;
            // Turns the server's relative countdown into an absolute time, so Countdown stays
            // correct between messages.
            endTime = msg.countdown + Time.realtimeSinceStartup;
            // The activity button gets the new started flag before listeners are notified.
            Singleton<ExperienceMode>.Instance.UpdateActBtn(230, IsStart);
            DataUpdateWithParam(UPDATE_STATE, msg);
        }

        public void UpdateFireworksInfo(BallFireworksInfoMsg_94_3 msg)
        {
            MarryFireworksInfoMsg = msg;
            DataUpdateWithParam(UPDATE_FIREWORKSINFO, msg);
        }

        public void UpdateChangeTime(int time)
        {
            DataUpdateWithParam(UPDATE_CHANGETIME, time);
        }
    }
}
