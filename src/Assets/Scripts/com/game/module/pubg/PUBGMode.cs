/*
 * Keeps the latest PUBG server state and turns it into client actions. info and battleInfo hold
 * the last snapshots, and each update raises a code through DataUpdate so views registered on
 * dataUpdated can refresh. UpdateMyBattleInfo and UpdateRound write into battleInfo, so
 * UpdateBattleInfo must have stored a snapshot first. UpdateRound uses each round result to decide
 * whether to show the result panel, leave the battle, or offer the next round's map. UpdateEffect
 * places two looping effects on the edges of the safe zone.
 */
using System.Collections.Generic;
using Proto;
using Com.Game.Module.Role;
using com.game.manager;
using com.game.module.test;
using com.game.module.map;
using com.game.Public.Confirm;
using com.game.Public.Revive;
using com.game.module.effect;
using com.game.data;
using com.game;
using com.game.vo;
using UnityEngine;

namespace Assets.Scripts.com.game.module.pubg
{
    public class PUBGMode : BaseMode<PUBGMode>
    {
        /// <summary>
        /// Change codes passed to dataUpdated listeners; PUBGView acts only on UPDATE_INFO.
        /// </summary>
        public const int UPDATE_INFO = 1;
        public const int UPDATE_BATTLE_INFO = 2;
        public const int UPDATE_ALL_RANK = 3;
        public const int UPDATE_POISON_START = 4;

        /// <summary>
        /// Snapshots replaced whole by UpdateInfo and UpdateBattleInfo; the later per-field
        /// messages change battleInfo in place.
        /// </summary>
        public PubgInfoMsg_130_1 info;
        public PubgBattleInfoMsg_130_2 battleInfo;

        /// <summary>
        /// Loaded from BaseDataMgr on the first read and cached for the life of the singleton;
        /// PUBGOverView treats each id as the top rank of a reward band.
        /// </summary>
        public List<SysPubgRankReward> RankList
        {
            get
            {
                if (rankList == null)
                {
                    rankList = BaseDataMgr.instance.GetDataListByType<SysPubgRankReward>();
                }
                return rankList;
            }
        }
        /// <summary>
        /// Same lazy cache; PUBGOverView treats each id as the score needed for that goal's reward.
        /// </summary>
        public List<SysPubgGoalReward> GoalList
        {
            get
            {
                if (goalList == null)
                {
                    goalList = BaseDataMgr.instance.GetDataListByType<SysPubgGoalReward>();
                }
                return goalList;
            }
        }

        private List<SysPubgRankReward> rankList;
        private List<SysPubgGoalReward> goalList;

        public void UpdateInfo(PubgInfoMsg_130_1 msg)
        {
            info = msg;
            DataUpdate(UPDATE_INFO);
        }

        /// <summary>
        /// Stores the full battle snapshot and notifies listeners with UPDATE_BATTLE_INFO.
        /// </summary>
        public void UpdateBattleInfo(PubgBattleInfoMsg_130_2 msg)
        {
            battleInfo = msg;
            for (int i = 0; i < msg.battleRanks.Count; i++)
            {
                if (i >= 3)
                {
                    break;
                }
            }
            DataUpdate(UPDATE_BATTLE_INFO);
        }

        /// <summary>
        /// Applies key/value deltas to the stored battleInfo, then raises UPDATE_BATTLE_INFO once
        /// after all entries are applied.
        /// </summary>
        public void UpdateMyBattleInfo(PubgBattleUpdateMsg_130_3 msg)
        {
            for (int i = 0; i < msg.updateList.Count; i++)
            {
                // Key 1 is rank, 2 is score, 3 is roleNum, and any other key is read as killNum;
                // each value is cast to ushort, so values above 65535 wrap.
                if (msg.updateList[i].key == 1)
                {
                    battleInfo.myRank = (ushort)msg.updateList[i].val;
                }
                else if (msg.updateList[i].key == 2)
                {
                    battleInfo.myScore = (ushort)msg.updateList[i].val;
                }
                else if (msg.updateList[i].key == 3)
                {
                    battleInfo.roleNum = (ushort)msg.updateList[i].val;
                }
                else
                {
                    battleInfo.killNum = (ushort)msg.updateList[i].val;
                }
            }

            // The rank table is replaced only when the first delta is a rank change (key 1).
            if (msg.updateList[0].key == 1)
            {
                battleInfo.battleRanks = msg.battleRanks;
            }
            DataUpdate(UPDATE_BATTLE_INFO);
        }

        /// <summary>
        /// Handles the end of a round, using msg.round and msg.rank as the new round and rank.
        /// </summary>
        public void UpdateRound(PubgRoundResultMsg_130_4 msg)
        {
            battleInfo.myRank = msg.rank;
            battleInfo.round = msg.round;

            // A dead player is revived, and any open ReviveView closed, before the result is acted
            // on.
            if (AppMap.Instance.me.IsDie)
            {
                if (Singleton<ReviveView>.Instance.IsOpened)
                    Singleton<ReviveView>.Instance.CloseView();

                Singleton<RoleMode>.Instance.ReLife(4);
            }

            // Round 3 has no next round: a killed player or a survivor below first place gets
            // PUBGOverView, and the survivor ranked first leaves through PUBGBattleView.Exit.
            if (msg.round == 3)
            {
                if (msg.beKilled == 1)
                {
                    Singleton<PUBGOverView>.Instance.OpenView();
                }
                else
                {
                    if (msg.rank == 1)
                    {
                        Singleton<PUBGBattleView>.Instance.Exit();
                    }
                    else
                    {
                        Singleton<PUBGOverView>.Instance.OpenView();
                    }
                }
            }
            else
            {
                if (msg.nextRound == 1)
                {
                    // Example: after round 1 the prompt names round 2, and confirming loads the
                    // map of SysPubgVo id 2.
                    var str = "您获得热血高校第" + VoUtils.GetChineseNum(msg.round + 1) + "场资格，是否前往？";
                    // On a PUBG map the battle view's Over handles the move; anywhere else the
                    // player confirms first.
                    if (MapParser.Instance.IsPUBGMap)
                    {
                        Singleton<PUBGBattleView>.Instance.Over();
                    }
                    else
                    {
                        ConfirmMgr.Instance.ShowOkCancelAlert(str, "确定", () =>
                        {
                            Singleton<MapMode>.Instance.changeScene(BaseDataMgr.instance.GetDataById<SysPubgVo>(msg.round + 1).map, true);
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Kept between messages so later zone updates move the existing effects instead of
        /// creating new ones.
        /// </summary>
        private GameObject leftEffect;
        private GameObject rightEffect;

        public void UpdateEffect(PubgSafeZoneMsg_130_6 msg)
        {
            // Zone 1 creates no effects and raises no poison event; effects are also skipped off
            // PUBG maps.
            if (msg.zoneId == 1)
            { return; }

            if (!MapParser.Instance.IsPUBGMap)
            { return; }

            // Zone 2 is the first zone that raises UPDATE_POISON_START.
            if (msg.zoneId == 2)
            {
                DataUpdate(UPDATE_POISON_START);
            }

            var data = BaseDataMgr.instance.GetDataById<SysPubgSafeVo>(msg.zoneId);

            // Unity's bool test treats a destroyed object as missing, so it is recreated. The
            // field is assigned in the load callback, not at call time. X is (safe[0][0] + 0.5) *
            // 0.2, for example 10 gives 2.1, and Y is fixed at 3.
            if (!leftEffect)
            {
                EffectMgr.Instance.CreateStorySceneEffect("91857", new Vector3((data.safe[0][0] + 0.5f) * 0.2f, 3), null, o =>
                {
                    leftEffect = o;
                    o.GetComponent<EffectControler>().SetLoop(true);
                });
            }
            else
            {
                leftEffect.transform.position = new Vector3((data.safe[0][0] + 0.5f) * 0.2f, 3);
            }

            if (!rightEffect)
            {
                // The right edge comes from safe[2][0], and the effect is turned 180 degrees on Y
                // so it mirrors the left one.
                EffectMgr.Instance.CreateStorySceneEffect("91857", new Vector3((data.safe[2][0] + 0.5f) * 0.2f, 3), null, o =>
                {
                    rightEffect = o;
                    rightEffect.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
                    o.GetComponent<EffectControler>().SetLoop(true);
                });
            }
            else
            {
                rightEffect.transform.position = new Vector3((data.safe[2][0] + 0.5f) * 0.2f, 3);
            }

        }
    }
}
