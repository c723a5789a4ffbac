/*
 * Holds the client's marriage state as the server reports it and passes each change on to views.
 * Each Update or handler method takes one proto message of group 152 and either stores it whole or
 * patches the cached box, wish, ring, room or fireworks record. It then calls DataUpdate with one
 * of the UPDATE codes, so any view subscribed to dataUpdated can redraw. The wedding-state handler
 * records the couple and prompts the partners or invited guests to enter the wedding map.
 * MarryStart then places players on fixed spots chosen by the booked order type and plays the
 * ceremony story, and UseFireworks spawns firework effects at server coordinates.
 */
using System.Collections.Generic;
using Assets.Scripts.com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.effect;
using com.game.module.SystemData;
using com.game.module.test;
using com.game.module.Experience;
using com.game.module.map;
using com.game.module.main;
using Com.Game.Module.Chat;
using Com.Game.Module.Story;
using com.game.Public.Message;
using com.game.Public.Confirm;
using com.game.utils;
using com.game.vo;
using PCustomDataType;
using Proto;
using com.game;
using UnityEngine;

namespace com.game.module.marry
{
    public class MarryMode : BaseMode<MarryMode>
    {
        /// <summary>
        /// Codes handed to DataUpdate or DataUpdateWithParam; a view compares the code it receives
        /// against these to decide what to refresh, and several handlers share a code (all three
        /// ring handlers send UPDATE_ADVANCE).
        /// </summary>
        public const int UPDATE_INFO = 1;
        public const int UPDATE_ROOM = 2;
        public const int UPDATE_ORDER = 3;
        public const int UPDATE_MYROOM = 4;
        public const int UPDATE_PROPOSE = 5;
        public const int UPDATE_HOT = 6;
        public const int UPDATE_GOLD = 7;
        public const int UPDATE_FIRE = 8;
        public const int UPDATE_MARRY_STATE = 9;
        public const int UPDATE_ADVANCE = 10;
        public const int UPDATE_WISH_TIMES = 11;
        public const int UPDATE_WISH = 12;
        public const int UPDATE_WISH_UP = 13;
        public const int UPDATE_BOX_INFO = 14;
        public const int UIDATE_GET_BOX = 15;
        public const int UPDATE_BUBBLE = 16;
        public const int UPDATE_MARRMAP = 17;
        /// <summary>
        /// Latest whole messages; UpdateInfo, UpdateRoomInfo, UpdatePropose, UpdateLoveInfo and
        /// MarryWeddingState replace these references outright instead of copying fields.
        /// </summary>
        public Proto.MarryUpInfoMsg_152_1 info = new Proto.MarryUpInfoMsg_152_1();
        public Proto.MarryUpRoomInfoMsg_152_2 roomInfo = new Proto.MarryUpRoomInfoMsg_152_2();
        public Proto.MarryUpProposeMsg_152_5 proposeInfo = new Proto.MarryUpProposeMsg_152_5();
        public Proto.MarryUpUpdateLoveInfoMsg_152_12 loveInfo = new Proto.MarryUpUpdateLoveInfoMsg_152_12();
        public Proto.MarryUpWeddingStateMsg_152_10 MarryWeddingStateMsg = new Proto.MarryUpWeddingStateMsg_152_10();
        /// <summary>
        /// The box record, like the wish and ring records below, starts empty and is swapped for
        /// the first element of a list in a full-info message; the smaller handlers then patch
        /// single fields on whichever instance is current.
        /// </summary>
        public PCrystalBox boxInfo = new PCrystalBox();
        public List<PFireworksInfo> fireInfo = new List<PFireworksInfo>();
        public PBestWish wishInfo = new PBestWish();
        /// <summary>
        /// The two partners of the wedding last reported; set only by MarryWeddingState and read
        /// when staging the ceremony.
        /// </summary>
        public ulong MarryIdA { get; private set; }
        public ulong MarryIdB { get; private set; }
        public uint hot;
        /// <summary>
        /// Ring level table, read once when this mode is built; AllAttr looks rows up by lvl and
        /// takes its base item from the first row.
        /// </summary>
        public List<SysLoveRingVo> ringDic = BaseDataMgr.instance.GetDataListByType<SysLoveRingVo>();
        public PWeddingRing ringInfo = new PWeddingRing();
        /// <summary>
        /// Booked room id from the booking message; the order-room view treats 0 as no booking yet
        /// and only then offers its book button.
        /// </summary>
        public ushort MyRoomId;
        public byte bubbleNum;
        /// <summary>
        /// IsOver is true once the booking's countdown timestamp is at or before the current server
        /// timestamp; IsOrder mirrors isOrder == 1.
        /// </summary>
        public bool IsOver = false;
        public bool IsOrder = false;
        /// <summary>
        /// Values of state in the wedding-state message; Ready, Start and Starting keep the
        /// activity button on, and any other state turns it off.
        /// </summary>
        public const int WeddingState_Ready = 1;
        public const int WeddingState_Start = 2;
        public const int WeddingState_Starting = 3;
        public const int WeddingState_End = 4;
        /// <summary>
        /// True from MarryStart until the ceremony story's finish callback runs; read through
        /// IsOnMarryStroy.
        /// </summary>
        private bool onMarryStory;

        /// <summary>
        /// Guest spots indexed as [orderType - 1, slot, x or y]: three layouts of 21 slots each,
        /// handed out in player-list order by SetAllPlayer.
        /// </summary>
        private readonly int[,,] playerPoint =
            new int[,,]
                {
                    {
                        {
                            61, 9
                        },
                        {
                            59, 9
                        },
                        {
                            57, 9
                        },
                        {
                            61, 7
                        },
                        {
                            59, 7
                        },
                        {
                            57, 7
                        },
                        {
                            55, 9
                        },
                        {
                            55, 7
                        },
                        {
                            53, 9
                        },
                        {
                            53, 7
                        },
                        {
                            51, 9
                        },
                        {
                            51, 7
                        },
                        {
                            49, 9
                        },
                        {
                            49, 7
                        },
                        {
                            47, 9
                        },
                        {
                            47, 7
                        },
                        {
                            45, 9
                        },
                        {
                            45, 7
                        },
                        {
                            43, 9
                        },
                        {
                            43, 7
                        },
                        {
                            41, 7
                        }
                    },
                    {
                        {
                            61, 9
                        },
                        {
                            59, 9
                        },
                        {
                            57, 9
                        },
                        {
                            61, 7
                        },
                        {
                            59, 7
                        },
                        {
                            57, 7
                        },
                        {
                            55, 9
                        },
                        {
                            55, 7
                        },
                        {
                            53, 9
                        },
                        {
                            53, 7
                        },
                        {
                            51, 9
                        },
                        {
                            51, 7
                        },
                        {
                            49, 9
                        },
                        {
                            49, 7
                        },
                        {
                            47, 9
                        },
                        {
                            47, 7
                        },
                        {
                            45, 9
                        },
                        {
                            45, 7
                        },
                        {
                            43, 9
                        },
                        {
                            43, 7
                        },
                        {
                            41, 7
                        }
                    },
                    {
                        {
                            118, 10
                        },
                        {
                            118, 6
                        },
                        {
                            120, 10
                        },
                        {
                            120, 6
                        },
                        {
                            122, 10
                        },
                        {
                            122, 6
                        },
                        {
                            124, 10
                        },
                        {
                            124, 6
                        },
                        {
                            126, 10
                        },
                        {
                            126, 6
                        },
                        {
                            128, 10
                        },
                        {
                            128, 6
                        },
                        {
                            130, 10
                        },
                        {
                            130, 6
                        },
                        {
                            132, 10
                        },
                        {
                            132, 6
                        },
                        {
                            134, 10
                        },
                        {
                            134, 6
                        },
                        {
                            136, 10
                        },
                        {
                            136, 6
                        },
                        {
                            138, 6
                        }
                    }
                };

        /// <summary>
        /// Fixed spot for partner A per layout, indexed [orderType - 1, x or y]; playerBPoint below
        /// does the same for partner B.
        /// </summary>
        private readonly int[,] playerAPoint = new[,]
            {
                {
                    69, 15
                },
                {
                    159, 10
                },
                {
                    100, 9
                }
            };

        private readonly int[,] playerBPoint = new[,]
            {
                {
                    79, 15
                },
                {
                    159, 7
                },
                {
                    100, 7
                }
            };

        /// <summary>
        /// Stores the full snapshot, then pulls the box, wish and ring records out of their lists;
        /// an empty list leaves the previous record in place instead of clearing it.
        /// </summary>
        public void UpdateInfo(Proto.MarryUpInfoMsg_152_1 msg)
        {
            info = msg;
            if (msg.crystalBox.Count > 0) boxInfo = msg.crystalBox[0];
            if (msg.bestWish.Count > 0) wishInfo = msg.bestWish[0];
            if (msg.ring.Count > 0) ringInfo = msg.ring[0];
            DataUpdate(UPDATE_INFO);
        }

        public void UpdateBabble(Proto.MarryUpBubbleCatchMsg_152_19 msg)
        {
            // The count is taken when the server sends a non-zero count or a zero bubble id, so a
            // catch reply with an id and a zero count keeps the old count; the current count is
            // broadcast either way.
            if (msg.bubbleNum != 0 || msg.bubbleId == 0) bubbleNum = msg.bubbleNum;
            DataUpdateWithParam(UPDATE_BUBBLE, bubbleNum);
            // Every balloon on the map whose id matches the caught bubble is disposed, not just
            // the first.
            for (int i = 0; i < AppMap.Instance.balloonList.Count; i++)
            {
                if (msg.bubbleId == AppMap.Instance.balloonList[i].balloonID)
                {
                    AppMap.Instance.balloonList[i].Dispose();
                }
            }
        }

        public void UpdateGetBox(Proto.MarryUpReceiveRewardMsg_152_39 msg)
        {
            // Type 2 marks the box reward as claimed and type 1 marks the box as bought; any other
            // type changes nothing but still fires the update.
            if (msg.type == 2) boxInfo.isReward = 1;
            else if (msg.type == 1) boxInfo.isPurchase = 1;
            DataUpdate(UIDATE_GET_BOX);
        }

        public void UpdateBoxInfo(Proto.MarryUpCrystalBoxInfoMsg_152_36 msg)
        {
            if (msg.crystalBox.Count > 0) boxInfo = msg.crystalBox[0];
            DataUpdate(UPDATE_BOX_INFO);
        }

        public void UpdateAsk(Proto.MarryUpSubAnswerMsg_152_34 msg)
        {
            // Patches wish progress after an answer and reuses UPDATE_WISH_UP, the same code the
            // level-up handler sends.
            wishInfo.exp = msg.exp;
            wishInfo.count = msg.count;
            wishInfo.breakThrough = msg.breakThrough;
            DataUpdate(UPDATE_WISH_UP);
        }

        public void UpdateWishUp(Proto.MarryUpUpgradeMsg_152_33 msg)
        {
            // The level is narrowed to a byte to fit the wish record.
            wishInfo.lvl = (byte) msg.level;
            wishInfo.exp = msg.exp;
            DataUpdate(UPDATE_WISH_UP);
        }

        public void UpdateWish(Proto.MarryUpBestWishMsg_152_32 msg)
        {
            // Asks the question view to open with the server's subject before broadcasting, so
            // listeners get UPDATE_WISH after the view has been asked to open.
            Singleton<MarryQuestionView>.Instance.OpenTheView(msg.subject);
            DataUpdate(UPDATE_WISH);
        }

        public void UpdateWishTimes(Proto.MarryUpPurchaseMsg_152_31 msg)
        {
            // Sets the count and flags isOur; way 1 also shows a fixed notice before listeners are
            // told.
            wishInfo.count = msg.count;
            wishInfo.isOur = 1;
            if (msg.way == 1)
            {
                MessageManager.Show("你的伴侣购买了许愿次数，请前往许愿树许愿");
            }
            DataUpdate(UPDATE_WISH_TIMES);
        }

        public void UpdateWishInfo(Proto.MarryUpBestWishInfoMsg_152_29 msg)
        {
            // Shares UPDATE_WISH_TIMES with the purchase handler, so one listener covers both a
            // full wish refresh and a count change.
            if (msg.bestWish.Count > 0) wishInfo = msg.bestWish[0];
            DataUpdate(UPDATE_WISH_TIMES);
        }

        public void UpdateRingBreak(Proto.MarryUpBreakThroughMsg_152_28 msg)
        {
            ringInfo.exp = msg.exp;
            ringInfo.level = msg.level;
            DataUpdate(UPDATE_ADVANCE);
        }

        public void UpdateRingAdvance(Proto.MarryUpAdvanceMsg_152_27 msg)
        {
            ringInfo.exp = msg.exp;
            // Only exp is taken from this message; when it flags a breakthrough, Request_152_28 is
            // sent before listeners are told.
            if (msg.breakThrough == 1) Singleton<MarryControl>.Instance.Request_152_28();
            DataUpdate(UPDATE_ADVANCE);
        }

        public void UpdateRingInfo(Proto.MarryUpRingInfoMsg_152_26 msg)
        {
            ringInfo = msg.ring[0];
            DataUpdate(UPDATE_ADVANCE);
        }

        public void UpdateFireInfo(Proto.MarryUpFireworksInfoMsg_152_16 msg)
        {
            // Replaces the whole list; UpdateFireTimes indexes into whichever list is current.
            fireInfo = msg.list;
            DataUpdate(UPDATE_FIRE);
        }

        public void UpdateFireTimes(Proto.MarryUpUseFireworksMsg_152_14 msg)
        {
            // msg.type is a 1-based firework kind, so type 1 updates fireInfo[0]; the list must
            // already hold that entry.
            fireInfo[msg.type - 1].useTimes = msg.count;
            DataUpdate(UPDATE_FIRE);
        }

        public void UpdateLoveInfo(Proto.MarryUpUpdateLoveInfoMsg_152_12 msg)
        {
            // The love fields on MeVo and the cached loveInfo change only when the message is
            // about the local player.
            if (msg.roleId == MeVo.instance.Id)
            {
                MeVo.instance.loveId = msg.loveId;
                MeVo.instance.loveName = msg.loveName;
                MeVo.instance.loveState = (LoveState)msg.loveState;
                loveInfo = msg;
            }
            // Any player visible on the current map, the local one included, gets the new partner
            // name on its label; roles not on the map are skipped.
            var vo = AppMap.Instance.GetPlayer(msg.roleId.ToString());
            if (vo != null)
            {
                vo.SetLoveName(msg.loveName);
            }
            // loveState 0 for the local player shows a fixed notice; this handler sends no UPDATE
            // code.
            if (msg.loveState == 0 && msg.roleId == MeVo.instance.Id)
            {
                MessageManager.Show("离婚成功");
            }
        }

        public void UpdateRoomInfo(Proto.MarryUpRoomInfoMsg_152_2 msg)
        {
            roomInfo = msg;
            // Rooms are kept in ascending time order so the order view lists slots
            // chronologically, e.g. times 600, 540 and 570 end up as 540, 570, 600.
            roomInfo.list.Sort((a, b) => a.time - b.time);
            DataUpdate(UPDATE_ROOM);
        }

        public void UpdateOrder(Proto.MarryUpOrderRoomMsg_152_3 msg)
        {
            // The booking reply's contents are ignored; only UPDATE_ORDER is fired.
            DataUpdate(UPDATE_ORDER);
        }

        public void UpdateRoomInfo(Proto.MarryUpMyBookRoomMsg_152_4 msg)
        {
            MyRoomId = msg.roomId;
            // Here the countdown is compared as an absolute server timestamp, unlike the
            // wedding-state countdown, which is shifted onto the local clock.
            IsOver = msg.countdown <= ServerTime.Instance.Timestamp;
            IsOrder = msg.isOrder == 1;
            DataUpdate(UPDATE_MYROOM);
        }

        public void UpdatePropose(Proto.MarryUpProposeMsg_152_5 msg)
        {
            // Stored without firing an update, so no view is told when a proposal arrives through
            // this handler.
            proposeInfo = msg;
        }

        public Dictionary<PropertyConst, int> AllAttr()
        {
            // Parses the attr string of the item named by the first goods entry of the first ring
            // row into [property, value] pairs; ringDic must hold at least one row.
            int[][] dd1 = StringUtils.GetArrayStringToInt2(BaseDataMgr.instance.GetDataById<SysItemVo>(ringDic[0].goods[0][0]).attr);
            Dictionary<PropertyConst, int> dic = new Dictionary<PropertyConst, int>();
            // Uses the row for the current ring level and falls back to level 1 when none matches,
            // e.g. level 0 before any ring data has arrived.
            var vo = ringDic.Find(o => o.lvl == ringInfo.level);
            if (vo == null) vo = ringDic.Find(o => o.lvl == 1);
            // Adds the level row's flat bonuses, summing the values when the same property appears
            // twice.
            for (int i = 0; i < vo.attribute.Length; i++)
            {
                if (!dic.ContainsKey((PropertyConst) vo.attribute[i][0]))
                    dic.Add((PropertyConst) vo.attribute[i][0], (int) vo.attribute[i][1]);
                else dic[(PropertyConst) vo.attribute[i][0]] += (int) vo.attribute[i][1];
            }
            // Adds the item's values scaled by ring exp: with the level row giving property 1 a
            // value of 100 and the item giving property 1 a value of 5, exp 10 yields 100 + 50 =
            // 150.
            for (int i = 0; i < dd1.Length; i++)
            {
                if (!dic.ContainsKey((PropertyConst)dd1[i][0])) dic.Add((PropertyConst)dd1[i][0], (int) (dd1[i][1] * ringInfo.exp));
                else dic[(PropertyConst)dd1[i][0]] += (int)(dd1[i][1] * ringInfo.exp);
            }
            return dic;
        }

        public void MarryWeddingState(Proto.MarryUpWeddingStateMsg_152_10 msg)
        {
            MarryWeddingStateMsg = msg;
            // The server countdown is relative; adding realtimeSinceStartup, truncated to whole
            // seconds, turns it into a deadline on the local clock, e.g. 300 received 1000.7 s
            // after startup becomes 1300.
            MarryWeddingStateMsg.countdown += (uint)Time.realtimeSinceStartup;
            MarryIdA = msg.aId;
            MarryIdB = msg.bId;
            // Turns the activity button on for Ready, Start and Starting and off for any other
            // state.
            Singleton<ExperienceMode>.Instance.UpdateActBtn(115, msg.state == WeddingState_Ready || msg.state == WeddingState_Start || msg.state == WeddingState_Starting);
            if (msg.state == WeddingState_Start || msg.state == WeddingState_Starting)
            {
                // The prompt appears only for players not already on the wedding map. A partner
                // gets a choice dialog, an invited guest gets the invite view, and anyone else
                // gets nothing.
                if (!MapParser.Instance.IsMarryMap)
                {
                    if (MeVo.instance.Id == msg.aId || MeVo.instance.Id == msg.bId)
                    {
                        // The highlighted name is always the other partner's: A sees bName and B
                        // sees aName. Choosing the confirm option changes scene to the map id in
                        // the message.
                        ConfirmMgr.Instance.ShowSelectOneAlert(string.Format(LanguageManager.GetWord("MarryMode_100"), string.Format("[00aeee]{0}[-]", MeVo.instance.Id == msg.aId ? msg.bName : msg.aName)), "SELECT_ONE", () =>
                        {
                            Singleton<MapMode>.Instance.changeScene(msg.mapId, false, 0f, 0f, 0u, null, false, false, true);
                        }, LanguageManager.GetWord("MarryMode_200"), null, LanguageManager.GetWord("MarryMode_300"));
                    }
                    else if (msg.haveInvited)
                    {
                        // Reached only for a player who is neither partner, so the couple never
                        // sees the guest invite view.
                        Singleton<MarryInviteView>.Instance.OpenView();
                    }
                }
            }
            // Listeners are told in every state, after any prompt above.
            DataUpdate(UPDATE_MARRY_STATE);
        }

        public void UpdateHot(Proto.MarryUpHotUpdateMsg_152_17 msg)
        {
            hot = msg.hot;
            DataUpdate(UPDATE_HOT);
        }

        public void MarryStart()
        {
            // The flag is raised before staging, so IsOnMarryStroy already reads true while
            // players are moved and views close.
            onMarryStory = true;
            SetAllPlayer(false);
            // The story refers to the couple through the roles A and B, bound here to the ids from
            // the last wedding-state message.
            Singleton<StoryMode>.Instance.SetSpecialRole("A", MarryIdA);
            Singleton<StoryMode>.Instance.SetSpecialRole("B", MarryIdB);
            ViewManager.CloseAllView();
            Singleton<ChatView>.Instance.CloseView();
            // When the story finishes, the flag clears and the main view reopens, since every view
            // was closed before the story started.
            Singleton<StoryControl>.Instance.MarryStart(() =>
            {
                onMarryStory = false;
                Singleton<MainView>.Instance.OpenView();
            });
        }

        private void SetAllPlayer(bool bVisible)
        {
            // Counts guest slots handed out; the partners do not advance it, so they never take a
            // guest slot.
            int i = 0;
            foreach (var vo in AppMap.Instance.playerList)
            {
                if (vo != null)
                {
                    vo.StopMove();
                    // orderType from the wedding-state message picks the layout, so types 1 to 3
                    // map to rows 0 to 2.
                    int GroundId = Singleton<MarryMode>.Instance.MarryWeddingStateMsg.orderType - 1;
                    if (vo.GetVo().Id == Singleton<MarryMode>.Instance.MarryIdA)
                    {
                        // A table entry becomes a position by adding 0.5 and scaling by 0.2:
                        // playerAPoint row 0 (69, 15) gives (13.9, 3.1).
                        vo.SetPos((playerAPoint[GroundId, 0] + 0.5f) * 0.2f, (playerAPoint[GroundId, 1] + 0.5f) * 0.2f);
                        continue;
                    }
                    if (vo.GetVo().Id == Singleton<MarryMode>.Instance.MarryIdB)
                    {
                        vo.SetPos((playerBPoint[GroundId, 0] + 0.5f) * 0.2f, (playerBPoint[GroundId, 1] + 0.5f) * 0.2f);
                        continue;
                    }
                    // Guests beyond the 21 slots are stopped but left where they stand.
                    if (i >= playerPoint.GetLength(1)) continue;
                    vo.SetPos((playerPoint[GroundId, i, 0] + 0.5f) * 0.2f, (playerPoint[GroundId, i, 1] + 0.5f) * 0.2f);
                    i++;
                }
            }
        }

        public bool IsMarryPlayer(ulong id)
        {
            return false;
        }

        public bool IsOnMarryStroy
        {
            // True only while the ceremony story runs and the current map is the wedding map; a
            // null MapParser reads as false.
            get { return MapParser.Instance != null && MapParser.Instance.IsMarryMap && onMarryStory; }
        }

        public void UseFireworks(Proto.MarryUpFireworksEffectMsg_152_15 msg)
        {
            // msg.type 1 to 3 picks one of three effect ids; x and y are scaled by 0.2, the same
            // factor SetAllPlayer uses, and the effect is placed at height 0.
            string[] Effectlist = new[] {"20076", "20077", "20078"};
            float x = msg.x*0.2f;
            float y = msg.y*0.2f;
            EffectMgr.Instance.CreateMainEffect(Effectlist[msg.type - 1], new Vector3(x, 0, y), true, null, true, 0, 0.0f, null, false, true, Priority.sceneEff);
        }
    }
}
