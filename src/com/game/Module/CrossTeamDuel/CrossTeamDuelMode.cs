/*
 * Holds the client-side state of the cross-server team duel: the latest state, info, match result
 * and statistics messages. The network handlers store them here, and listeners are then told
 * through DataUpdate or DataUpdateWithParam with one of the UPDATE_ codes. Storing also has side
 * effects: it refreshes the activity button, closes or opens the matching view, and opens the
 * statistics view.
 */
using com.game.module.Role;
using Com.Game.Copy;
using UnityEngine;
using Com.Game.Module.InterGroup;
using Com.Game.Module.Pet;
using com.game.consts;
using com.game.module.core;
using com.game.module.test;
using com.game.vo;
using com.game.module.SystemData;
using com.game.module.map;
using com.game.data;
using com.u3d.bases.display;
using Proto;
using PCustomDataType;
using com.game.module.Experience;
using Com.Game.Module.TeamCopy;

namespace com.game.module.CrossTeamDuel
{
    class CrossTeamDuelMode : BaseMode<CrossTeamDuelMode>
    {
        public const byte UPDATE_DUEL_STATE = 1;
        public const byte UPDATE_DUEL_INFO = 2;
        public const byte UPDATE_DUEL_MATCHRESULT = 3;
        public const byte UPDATE_MATCH_MULTI = 4;
        public const byte UPDATE_CTDCOIN = 5;

        public MultiDuelStateMsg_93_3 duelState;
        public MultiDuelInfoMsg_93_1 duelInfo;
        public MultiDuelMatchResultMsg_93_6 matchResult;
        public MultiDuelStatResultMsg_93_9 statResult;
        //查询是否在活动开启状态
        public bool IsStart
        {
            get
            {
                // Before any state message arrives, the activity counts as not started.
                if (duelState == null) return false;
                return duelState.state == (int)(CTDState.OPEN);
            }
        }
        public void UpdateDuelState(MultiDuelStateMsg_93_3 msg)
        {
            duelState = msg;
            // Every state message refreshes the activity button, and IsStart decides its state.
            Singleton<ExperienceMode>.Instance.UpdateActBtn((int)(ActivityNameType.CTD), IsStart);
            if (msg.state == (int)(CTDState.CLOSE))
            {
                // A CLOSE state dismisses the matching view.
                Singleton<MatchingView>.Instance.CloseView();
            }
            DataUpdateWithParam(UPDATE_DUEL_STATE, msg);
        }
        public void UpdateCTDCoin(uint num)
        {
            MeVo.instance.ctdCoin = num;
            DataUpdate(UPDATE_CTDCOIN);
        }

        public void UpdateDuelInfo(MultiDuelInfoMsg_93_1 msg)
        {
            duelInfo = msg;
            DataUpdateWithParam(UPDATE_DUEL_INFO, msg);
        }

        public void UpdateMatchResult(MultiDuelMatchResultMsg_93_6 msg)
        {
            matchResult = msg;
            // matchResult is stored before anything else happens; the fight view reads it from
            // here when it opens.
            Singleton<MatchingView>.Instance.CloseView();
            DataUpdateWithParam(UPDATE_DUEL_MATCHRESULT, msg);
        }

        public void UpdateMatchOK(byte matchType)
        {
            // Type 1 opens the matching view with a cancel action that cancels through
            // TeamCopyMode and then closes the view. Any other type only notifies listeners with
            // UPDATE_MATCH_MULTI.
            if (matchType == 1)
            {
                Singleton<MatchingView>.Instance.OpenView(() => {
                    Singleton<TeamCopyMode>.Instance.CancelMatch();
                    Singleton<MatchingView>.Instance.CloseView();
                });
                return;
            }
            DataUpdate(UPDATE_MATCH_MULTI);
        }

        public void OnMultiDuelStatResult(MultiDuelStatResultMsg_93_9 msg)
        {
            // statResult is stored before the statistics view opens.
            statResult = msg;
            Singleton<CrossTeamDuelStatResultView>.Instance.OpenView();
        }
    }
}
