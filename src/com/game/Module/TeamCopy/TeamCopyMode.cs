/*
 * Keeps the client-side state of the team dungeon feature and turns server data into UI events.
 * Update methods store incoming team, match, invite, damage and activity data, then call
 * DataUpdate with an event code so listeners can refresh. Request methods build Module_49 messages
 * and send them through AppNet.gameNet. Setting TeamInfo recomputes leadership, announces members
 * who left, and opens the team view at once or defers it until EnterSceneOk runs on a type-1 map.
 * Invites pass a membership check and a 15-second per-role cooldown. Damage reports reuse a cached
 * payload that UpdateRobot clears when the robot lineup changes.
 */
namespace Com.Game.Module.TeamCopy
{
    using Com.Game.Module.Friend;
    using Com.Game.Module.Guild;
    using com.game;
    using com.game.data;
    using com.game.manager;
    using com.game.module.map;
    using com.game.module.SystemData;
    using com.game.module.Team;
    using com.game.module.test;
    using com.game.utils;
    using com.game.vo;
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class TeamCopyMode : BaseMode<TeamCopyMode>
    {
        /// <summary>
        /// Event codes for DataUpdate. The calls below pass them as literals, such as DataUpdate(4)
        /// after a team-info change, so a value changed here must also be changed at those calls.
        /// </summary>
        public const int UPDATE_TEAMCOPY_INFO = 1;
        public const int UPDATE_MATCH_SINGLE = 2;
        public const int UPDATE_MATCH_CANCEL = 3;
        public const int UPDATE_TEAM_INFO = 4;
        public const int UPDATE_MEMBER_DAMAGE = 5;
        public const int UPDATE_QUIT_TEAM = 6;
        public const int UPDATE_MATCH_MULTI = 7;
        public const int UPDATE_CAN_INVITE = 8;
        public const int UPDATE_STATE = 9;
        public const int UPDATE_ZAN = 10;
        public const int UPDATE_RECEIVEZAN = 11;
        public const byte UPDATE_TEAM_LIST = 12;
        public const int UPDATE_CHANGECOPY = 0x12;
        public const int UPDATE_TeamDungeonQuitFlag = 30;

        /// <summary>
        /// Event ids under the names the dungeon hub compares against.
        /// </summary>
        public enum DataUpdateCode
        {
            /// <summary>
            /// TEAMCOPY_UPDATE has the same value as UPDATE_TEAMCOPY_INFO, which is the event
            /// UpdateTeamCopyInfo raises.
            /// </summary>
            TEAMCOPY_UPDATE = UPDATE_TEAMCOPY_INFO,
        }
        /// <summary>
        /// UpdateMatchOK compares matchType with the literal 1, so any value other than 1 is
        /// handled as a multi match.
        /// </summary>
        public const byte MATCH_TYPE_SINGLE = 1;
        public const byte MATCH_TYPE_MULTI = 2;
        /// <summary>
        /// TeamInvite compares channel with the literal 1, so every other channel value gets the
        /// second message.
        /// </summary>
        public const byte CHANNEL_WORLD = 1;
        public const byte CHANNEL_FRIEND = 2;
        public const byte CHANNEL_GUILD = 2;
        /// <summary>
        /// Holds the caller's list itself, not a copy, and it is sorted in place, so the sender's
        /// list is reordered too.
        /// </summary>
        private List<PCustomDataType.PTeamDungeon> dungeonList;
        public Dictionary<int, List<PCustomDataType.PTeamDungeon>> dungeonDic = new Dictionary<int, List<PCustomDataType.PTeamDungeon>>();
        public uint IntoMapId;
        /// <summary>
        /// Activity state from the server. A value of 1 makes IsDoubleTime true and is one of the
        /// conditions for ShowTips.
        /// </summary>
        private byte _state;
        public uint zanNum;
        public List<PCustomDataType.PTeamListInfo> ListTeamList;
        public bool IsLeader;
        public bool isMatching;
        public uint mapId;
        public bool bShowTeamNext;
        /// <summary>
        /// Server timestamp that RequestCanInvite compares against before it moves the deadline 60
        /// ahead.
        /// </summary>
        private float inviteCd;
        private int oldTimeCode;
        public Proto.TeamDungeonTaskCountMsg_49_27 teamDungeonTaskCount;
        public bool TeamDungeonQuitFlag;
        /// <summary>
        /// Both start at 6. ShowTips and ShowTeamCopyTips are true only while remainTime is above
        /// 0.
        /// </summary>
        public byte maxTime = 6;
        public byte remainTime = 6;
        public List<ulong> friendList = new List<ulong>();
        public List<ulong> guildMemberList = new List<ulong>();
        public List<PCustomDataType.PMemberDamage> damageList = new List<PCustomDataType.PMemberDamage>();
        public List<PCustomDataType.PMemberGrade> teamCopyRateList = new List<PCustomDataType.PMemberGrade>();
        public int group = -1;
        /// <summary>
        /// Starts as a new message instead of null, so the null checks in ShowTeamView, QuitTeamOk
        /// and ChangeCopy pass before any server data arrives.
        /// </summary>
        private Proto.TeamDungeonTeamInfoMsg_49_5 _teamInfo = new Proto.TeamDungeonTeamInfoMsg_49_5();
        /// <summary>
        /// IsTeammateRobot is true when this list is non-empty. UpdateRobot compares its count with
        /// the incoming robot list.
        /// </summary>
        public List<PlayerVo> ListTeammate = new List<PlayerVo>();
        /// <summary>
        /// Keyed by display name and set to true in PlayerDeath. UpdateRobot clears it.
        /// </summary>
        private Dictionary<string, bool> dicRobotDeathState = new Dictionary<string, bool>();
        /// <summary>
        /// Maps a role id to the Unity Time.time of its last accepted invite. CheckInviteCd reads
        /// and writes it.
        /// </summary>
        private Dictionary<ulong, float> inviteCds = new Dictionary<ulong, float>();
        public List<com.game.module.fight.arpg.CacheDamageVo> ListDamages = new List<com.game.module.fight.arpg.CacheDamageVo>();
        private Dictionary<ulong, com.u3d.bases.display.BaseDisplay> dicRobotDisplay = new Dictionary<ulong, com.u3d.bases.display.BaseDisplay>();
        /// <summary>
        /// Damage payload reused between SendDamageList calls. Entries are created from ListDamages
        /// only while it is empty, so a record added to ListDamages later is not sent until
        /// UpdateRobot clears this list.
        /// </summary>
        private List<PCustomDataType.PMemberDamage> list = new List<PCustomDataType.PMemberDamage>();
        private List<string> lastNames = new List<string>();

        public override bool ShowTips
        {
            // All three conditions must hold: state 1, the open-state check for feature 0x3e, and
            // remainTime above 0.
            get {
                return (((this._state == 1) && OpenLevelLimitManager.CheckOpenState(0x3e, false)) && (this.remainTime > 0));
            }
        }

        public bool IsDoubleTime
        {
            get {
                return (this._state ==  1);
            }
        }

        public bool ShowTeamCopyTips
        {
            get {
                // Same as ShowTips, but without the activity-state condition.
                return (OpenLevelLimitManager.CheckOpenState(0x3e, false) && (this.remainTime > 0));
            }
        }

        public Proto.TeamDungeonTeamInfoMsg_49_5 TeamInfo
        {
            get {
                return this._teamInfo;
            }
            set {
                // Must run before _teamInfo is replaced, because it compares the old roster with
                // the incoming one.
                this.ShowQuitTipMatching(value);
                this._teamInfo = value;
                // Reset first, then set only when an entry has the local player's id and pos 1. If
                // no such entry exists, the player is not leader.
                this.IsLeader = false;
                for (int i = 0; i < this._teamInfo.list.Count; i++)
                {
                    if ((this._teamInfo.list[i].id == MeVo.instance.Id) && (this._teamInfo.list[i].pos == 1))
                    {
                        this.IsLeader = true;
                    }
                }
                base.DataUpdate(4);
                this.CheckShowTeamView();
            }
        }

        /// <summary>
        /// Compares rosters only when the team id is unchanged, and shows a message for each old
        /// member missing from the new list. Example: old [A,B,C] and new [A,C] gives one message,
        /// for B. A different team id gives no messages.
        /// </summary>
        private void ShowQuitTipMatching(Proto.TeamDungeonTeamInfoMsg_49_5 teamInfo)
        {
            if ((this._teamInfo != null) && (this._teamInfo.teamId == teamInfo.teamId))
            {
                for (int i = 0; i < this._teamInfo.list.Count; i++)
                {
                    bool found = false;
                    for (int j = 0; j < teamInfo.list.Count; j++)
                    {
                        if (teamInfo.list[j].id == this._teamInfo.list[i].id)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        global::com.game.Public.Message.MessageManager.Show(this._teamInfo.list[i].name + LanguageManager.GetWord("TeamCopyMode_100"), global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
                    }
                }
            }
        }

        private void CheckShowTeamView()
        {
            // On any map whose type is not 1, opening is deferred through bShowTeamNext.
            // EnterSceneOk opens the view later.
            if (MapParser.Instance.MapVo.type != 1)
            {
                this.bShowTeamNext = true;
            }
            else
            {
                this.ShowTeamView();
            }
        }

        /// <summary>
        /// Must be called after a scene loads, or a deferred view never appears.
        /// </summary>
        public void EnterSceneOk()
        {
            if ((MapParser.Instance.MapVo.type == 1) && this.bShowTeamNext)
            {
                this.ShowTeamView();
            }
        }

        private void ShowTeamView()
        {
            // Clears the deferred flag first so EnterSceneOk does not open the view a second time.
            this.bShowTeamNext = false;
            // For map 0x177cb, each of the two duel views is opened only if it is not already
            // open. Any other map opens TeamCopyView. resetAllDepth runs after either branch.
            if ((this.TeamInfo != null) && (this.TeamInfo.mapId == 0x177cb))
            {
                if (!Singleton<com.game.module.CrossTeamDuel.CrossTeamDuelView>.Instance.IsOpened)
                {
                    Singleton<com.game.module.CrossTeamDuel.CrossTeamDuelView>.Instance.OpenView();
                }
                if (!Singleton<com.game.module.CrossTeamDuel.CrossTeamDuelStartView>.Instance.IsOpened)
                {
                    Singleton<com.game.module.CrossTeamDuel.CrossTeamDuelStartView>.Instance.OpenView();
                }
            }
            else if (!Singleton<TeamCopyView>.Instance.IsOpened)
            {
                Singleton<TeamCopyView>.Instance.OpenView();
            }
            ViewManager.resetAllDepth();
        }

        public void UpdateTeamCopyInfo(List<PCustomDataType.PTeamDungeon> list)
        {
            // Stores and sorts the list, clears dungeonDic, and raises event 1.
            this.dungeonList = list;
            this.dungeonList.Sort(new Comparison<PCustomDataType.PTeamDungeon>(this.SortTeamCopyInfo));
            this.dungeonDic.Clear();
            for (int i = 0; i < this.dungeonList.Count; i++)
            {
            }
            base.DataUpdate(1);
        }

        public void UpdateActivityState(byte state)
        {
            this._state = state;
            base.DataUpdate(9);
            // Runs after _state is assigned, so ShowTips already reflects the new state when it is
            // pushed to ExperienceMode's activity button for feature 0x3e.
            Singleton<com.game.module.Experience.ExperienceMode>.Instance.DataUpdateWithParam(1, new global::com.game.module.Experience.ExperienceActBtnUpdateEvent(0x3e, this.ShowTips));
        }

        /// <summary>
        /// Sorts by ascending id. List.Sort is not stable, so entries with equal ids may come out
        /// in either order.
        /// </summary>
        public int SortTeamCopyInfo(PCustomDataType.PTeamDungeon x, PCustomDataType.PTeamDungeon y)
        {
            if (x.id < y.id)
            {
                return -1;
            }
            if (x.id > y.id)
            {
                return 1;
            }
            return 0;
        }

        public bool CheckCanInvite(ulong roleId)
        {
            // A roleId of 0 skips the membership check but still passes through the cooldown. A
            // current member gets an error and false, and no cooldown is recorded for them.
            if (roleId > 0L)
            {
                for (int i = 0; i < this.TeamInfo.list.Count; i++)
                {
                    if (roleId == this.TeamInfo.list[i].id)
                    {
                        global::com.game.Public.Message.MessageManager.ShowError(LanguageManager.GetWord("TeamCopyMode_200"));
                        return false;
                    }
                }
            }
            return this.CheckInviteCd(roleId);
        }

        public bool CheckInviteCd(ulong roleId)
        {
            // A role with no entry counts as last invited at time 0.
            float lastInviteTime = 0f;
            if (this.inviteCds.ContainsKey(roleId))
            {
                lastInviteTime = this.inviteCds[roleId];
            }
            float elapsed = UnityEngine.Time.time - lastInviteTime;
            if (elapsed > 15f)
            {
                if (this.inviteCds.ContainsKey(roleId))
                {
                    this.inviteCds[roleId] = UnityEngine.Time.time;
                }
                else
                {
                    this.inviteCds.Add(roleId, UnityEngine.Time.time);
                }
                return true;
            }
            // Shows the whole seconds left, truncated. Example: last invite at 100 and now 108.4
            // gives elapsed 8.4, and 15 − 8.4 = 6.6 shows as 6. The stored time is not changed on
            // refusal.
            global::com.game.Public.Message.MessageManager.ShowError(((int)(15f - elapsed)).ToString() + LanguageManager.GetWord("TeamCopyMode_300"));
            return false;
        }

        public void UpdateCanInviteList(List<ulong> list1, List<ulong> list2)
        {
            // Replaces both id lists. GetCanInviteFriends and GetCanInviteGuildMembers filter
            // against them.
            this.friendList = list1;
            this.guildMemberList = list2;
            base.DataUpdate(8);
        }

        public void UpdateMatchOK(byte matchType)
        {
            // Match type 1 raises event 2. Any other value raises event 7.
            if (matchType == 1)
            {
                base.DataUpdate(2);
            }
            else
            {
                base.DataUpdate(7);
            }
        }

        public void UpdateMatchCancel()
        {
            base.DataUpdate(3);
        }

        public void UpdateMemberDamage(List<PCustomDataType.PMemberDamage> list)
        {
            this.damageList = list;
            // Sorted in place through the PMemberDamage overload of SortTeamCopyInfo, with the
            // highest damage first. Then event 5 is raised.
            this.damageList.Sort(new Comparison<PCustomDataType.PMemberDamage>(this.SortTeamCopyInfo));
            base.DataUpdate(5);
        }

        /// <summary>
        /// The overload is chosen by parameter type. Example: x=500 and y=300 returns −1, so 500
        /// comes first. Ties return 0.
        /// </summary>
        public int SortTeamCopyInfo(PCustomDataType.PMemberDamage x, PCustomDataType.PMemberDamage y)
        {
            if (x.damage > y.damage)
            {
                return -1;
            }
            if (x.damage < y.damage)
            {
                return 1;
            }
            return 0;
        }

        public void QuitTeamOk()
        {
            if (this.TeamInfo != null)
            {
                // The TeamInfo object is kept and only its teamId is zeroed.
                this.TeamInfo.teamId = 0;
            }
            this.bShowTeamNext = false;
            // An empty list never meets UpdateRobot's early-return condition, so the robot caches
            // are always cleared here.
            this.UpdateRobot(new List<PCustomDataType.PRobot>());
            base.DataUpdate(6);
        }

        /// <summary>
        /// 刷新副本地图
        /// </summary>
        /// <param name="mapId"></param>
        public void ChangeCopy(uint mapId)
        {
            if (this.TeamInfo != null)
            {
                // Updates the map on the current TeamInfo. Event 0x12 is raised whether or not
                // TeamInfo is null.
                this.TeamInfo.mapId = mapId;
            }
            base.DataUpdate(0x12);
        }

        public bool IsOpen(uint mapId, out string tip)
        {
            tip = string.Empty;
            // Short-circuits. If the level check fails, tip keeps the level message and
            // preMapFinished does not run. Otherwise preMapFinished overwrites tip.
            return (this.lvEnough(mapId, out tip) && this.preMapFinished(mapId, out tip));
        }

        public bool lvEnough(uint mapId, out string tip)
        {
            // The player's level must be at least the map's lvl. On failure, tip is a color code
            // followed by the required level and a localized word.
            int lvl = BaseDataMgr.instance.GetMapVo(mapId).lvl;
            if (MeVo.instance.Level >= lvl)
            {
                tip = string.Empty;
                return true;
            }
            tip = "[9d7354]" + lvl + LanguageManager.GetWord("TeamCopyMode_500");
            return false;
        }

        public bool preMapFinished(uint mapId, out string tip)
        {
            bool finished = true;
            string pre_mapid = BaseDataMgr.instance.GetMapVo(mapId).pre_mapid;
            // Splits the map's comma-separated prerequisite ids. Empty pieces are skipped, and
            // uint.Parse throws on a piece that is not a number.
            string[] preMapIds = StringUtils.GetValueListFromString(pre_mapid, ',');
            tip = string.Empty;
            if (preMapIds.Length > 0)
            {
                for (uint i = 0; i < preMapIds.Length; i++)
                {
                    if (!string.IsNullOrEmpty(preMapIds[i]))
                    {
                        uint preMapId = uint.Parse(preMapIds[i]);
                        // A star count of 0 or less counts as not finished. Each failing
                        // prerequisite overwrites tip, so tip names the last unfinished one in
                        // list order.
                        if (this.GetStarNum(preMapId) <= 0)
                        {
                            tip = "[9d7354]" + LanguageManager.GetWord("TeamCopyMode_800") + "[-][96612d]" + BaseDataMgr.instance.GetMapVo(preMapId).name + "[9d7354]" + LanguageManager.GetWord("TeamCopyMode_900");
                            finished = false;
                        }
                    }
                }
            }
            return finished;
        }

        /// <summary>
        /// 获得副本星数
        /// </summary>
        /// <param name="mapId"></param>
        /// <returns>没通关过返回-1</returns>
        public int GetStarNum(uint mapId)
        {
            int starNum = -1;
            return starNum;
        }

        /// <summary>
        /// Returns FriendMode's friends whose roleId is in friendList, in FriendMode's order. A
        /// null friends list gives an empty result.
        /// </summary>
        public List<PCustomDataType.PRelationInfo> GetCanInviteFriends()
        {
            List<PCustomDataType.PRelationInfo> friendsList = Singleton<FriendMode>.Instance.friendsList;
            List<PCustomDataType.PRelationInfo> result = new List<PCustomDataType.PRelationInfo>();
            if (friendsList == null)
            {
                return result;
            }
            for (int i = 0; i < friendsList.Count; i++)
            {
                if (this.friendList.Contains(friendsList[i].roleId))
                {
                    result.Add(friendsList[i]);
                }
            }
            return result;
        }

        public List<PCustomDataType.PGuildMember> GetCanInviteGuildMembers()
        {
            // Refreshes guild member info before the member list for the player's guildId is read.
            // A null list gives an empty result.
            Singleton<GuildMode>.Instance.CheckMemberInfos();
            List<PCustomDataType.PGuildMember> members = Singleton<GuildMode>.Instance.GetGuildMembersList(MeVo.instance.guildId).list;
            List<PCustomDataType.PGuildMember> result = new List<PCustomDataType.PGuildMember>();
            if (members == null)
            {
                return result;
            }
            for (int i = 0; i < members.Count; i++)
            {
                if (this.guildMemberList.Contains(members[i].id))
                {
                    result.Add(members[i]);
                }
            }
            return result;
        }

        public bool IsTeamCopyMap()
        {
            // True only on a dungeon-type map with subtype 0x1f. SendDamageList also accepts the
            // map that IsXiaoLingShi checks.
            return ((MapParser.Instance.MapVo.type == (int)SysMapVo.MapType.dungeon) && (MapParser.Instance.MapVo.subtype == 0x1f));
        }

        public bool IsXiaoLingShi()
        {
            return ((MapParser.Instance.MapVo.type == 5) && (MapParser.Instance.MapVo.subtype == 8));
        }

        /// <summary>
        /// 请求队伍
        /// </summary>
        public void GetTeamCopyInfo()
        {
            // Sends request 49_1 only when feature 0x3e is open, and opens the waiting view before
            // sending.
            if (OpenLevelLimitManager.CheckOpenState(0x3e, false))
            {
                Singleton<Com.Game.Module.Waiting.WaitingView>.Instance.OpenView(true, null);
                MemoryStream msg = Proto.Module_49.write_49_1();
                AppNet.gameNet.send(msg);
            }
        }

        public void GetTeamCopyList()
        {
        }

        /// <summary>
        /// 匹配
        /// </summary>
        public void Match(uint mapId)
        {
            MemoryStream msg = Proto.Module_49.write_49_2(mapId);
            AppNet.gameNet.send(msg);
        }

        public void CancelMatch()
        {
            // isMatching is cleared locally before the cancel request is sent.
            this.isMatching = false;
            MemoryStream msg = Proto.Module_49.write_49_3();
            AppNet.gameNet.send(msg);
        }

        public void CreateTeam(uint mapId)
        {
        }

        public void SendDamageList()
        {
            // Sends only on one of the two accepted maps and only while ListTeammate is non-empty.
            if (this.IsTeamCopyMap() || this.IsXiaoLingShi())
            {
                if (this.IsTeammateRobot())
                {
                    if (this.list.Count == 0)
                    {
                        // First call: one payload entry per ListDamages record, copying id, name
                        // and DamageReal cast to uint.
                        foreach (com.game.module.fight.arpg.CacheDamageVo damageVo in this.ListDamages)
                        {
                            PCustomDataType.PMemberDamage item = new PCustomDataType.PMemberDamage();
                            item.id = damageVo.Id;
                            item.name = damageVo.Name;
                            item.damage = (uint) damageVo.DamageReal;
                            this.list.Add(item);
                        }
                    }
                    else
                    {
                        // Later calls refresh damage by matching ids in ListDamages. An entry with
                        // no match keeps its previous value. Example: entry id 7 at 300 and a
                        // record with id 7 at 450 gives 450.
                        using (List<PCustomDataType.PMemberDamage>.Enumerator enumerator = this.list.GetEnumerator())
                        {
                            while (enumerator.MoveNext())
                            {
                                PCustomDataType.PMemberDamage pMemberDamage = enumerator.Current;
                                com.game.module.fight.arpg.CacheDamageVo damageVo = this.ListDamages.Find(o => o.Id == pMemberDamage.id);
                                if (damageVo != null)
                                {
                                    pMemberDamage.damage = (uint) damageVo.DamageReal;
                                }
                            }
                        }
                    }
                    MemoryStream msg = Proto.Module_49.write_49_21(this.list);
                    AppNet.gameNet.send(msg);
                }
            }
        }

        public void QuitTeam()
        {
        }

        public void TeamInvite(byte channel, ulong roleId)
        {
            // Only shows a local message, chosen by channel. Nothing is sent.
            if (channel == 1)
            {
                global::com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("TeamCopyMode_1000"), global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
            }
            else
            {
                global::com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("TeamCopyMode_1100"), global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
            }
        }

        public void AgreeInvite(uint teamId, uint mapId)
        {
        }

        public void KickOther(ulong roleId)
        {
        }

        public void FirstKillerInfo(uint mapId)
        {
            MemoryStream msg = Proto.Module_49.write_49_11(mapId);
            AppNet.gameNet.send(msg);
        }

        private void robotCopyFail()
        {
            MemoryStream msg = Proto.Module_49.write_49_20(0);
            AppNet.gameNet.send(msg);
        }

        public void RequestCanInvite(uint mapId)
        {
            // Moves the deadline 60 ahead only once it has been reached. Calls made inside the
            // window change nothing.
            if (ServerTime.Instance.Timestamp >= this.inviteCd)
            {
                this.inviteCd = ServerTime.Instance.Timestamp + 60;
            }
        }

        public void Request49_15(ulong playerId)
        {
            MemoryStream msg = Proto.Module_49.write_49_15(playerId);
            AppNet.gameNet.send(msg);
        }

        public void Request49_16()
        {
            MemoryStream msg = Proto.Module_49.write_49_16();
            AppNet.gameNet.send(msg);
        }

        public void Request49_18(uint mapId)
        {
        }

        public void Request49_29()
        {
            MemoryStream msg = Proto.Module_49.write_49_29();
            AppNet.gameNet.send(msg);
        }

        internal void UpdateRobot(List<PCustomDataType.PRobot> list)
        {
            // Keeps the caches when the incoming non-empty list has the same count as ListTeammate
            // and its first robot's teamId equals TeamMode's team id. A null or empty list always
            // clears them. ListTeammate itself is not changed here.
            if ((list != null) && (list.Count > 0) && ((list.Count == this.ListTeammate.Count) && (Singleton<TeamMode>.Instance.MyTeamInfo.teamId == list[0].teamId)))
            {
                return;
            }
            this.dicRobotDeathState.Clear();
            this.dicRobotDisplay.Clear();
            this.ListDamages.Clear();
            this.list.Clear();
        }

        public bool IsTeammateRobot()
        {
            return (this.ListTeammate.Count > 0);
        }

        internal void PlayerDeath(com.u3d.bases.display.BaseDisplay baseDisplay)
        {
            // Marks death by display name, then calls SendDeath.
            this.dicRobotDeathState[baseDisplay.GetVo().Name] = true;
            this.SendDeath();
        }

        public void SendDeath()
        {
        }

        public void UpdateTeamList(List<PCustomDataType.PTeamListInfo> list)
        {
            // Stores the list and raises event 12.
            this.ListTeamList = list;
            base.DataUpdate(12);
        }

        public void UpdateTeamDungeonTaskCount(Proto.TeamDungeonTaskCountMsg_49_27 msg)
        {
            // Stores the message only. No event is raised.
            this.teamDungeonTaskCount = msg;
        }

        /// <summary>
        /// 显示前往副本的提示
        /// </summary>
        /// <param name="id"></param>
        public void ShowIntoCopyTips(uint id)
        {
            string mapName = BaseDataMgr.instance.GetDataById<SysMapVo>(id).name;
            // For map 0xea6b, confirming switches scene directly through MapMode with the captured
            // id. Any other id sends request 49_29 on confirm instead.
            if (id == 0xea6b)
            {
                com.game.Public.Confirm.ConfirmMgr.Instance.ShowOkCancelAlert(string.Format(LanguageManager.GetWord("TeamCopyMode_1200"), mapName), null, delegate {
                    Singleton<MapMode>.Instance.changeScene(id, false, 0f, 0f, 0, null, false, false, true);
                }, 0, NGUIText.Alignment.Automatic);
            }
            else
            {
                com.game.Public.Confirm.ConfirmMgr.Instance.ShowOkCancelAlert("进入副本" + mapName, null, delegate {
                    this.Request49_29();
                }, 0, NGUIText.Alignment.Automatic);
            }
        }

        /// <summary>
        /// 召唤玩家进入队伍副本
        /// </summary>
        public void CallIntoCopy()
        {
            // Shows a local notice, then sends request 49_28.
            global::com.game.Public.Message.MessageManager.Show(LanguageManager.GetWord("TeamControl_300"), global::com.game.Public.Message.MessageManager.ShowType.NORMAL);
            MemoryStream msg = Proto.Module_49.write_49_28();
            AppNet.gameNet.send(msg);
        }

        public bool IsOpendCopy(uint mapId)
        {
            // The map counts as open if it has stars. Otherwise the pre-task check, the level
            // check and the prerequisite check must all pass, evaluated in that order with
            // short-circuiting.
            return ((this.GetStarNum(mapId) > 0) || ((Singleton<Com.Game.Module.Copy.CopyPointMode>.Instance.takePreTask(mapId) && Singleton<Com.Game.Module.Copy.CopyPointMode>.Instance.lvEnough(mapId)) && this.preMapFinished(mapId)));
        }

        /// <summary>
        /// Same rule as the preMapFinished overload with a tip, but without building a tip. The
        /// loop still checks every listed prerequisite.
        /// </summary>
        public bool preMapFinished(uint mapId)
        {
            bool finished = true;
            string pre_mapid = BaseDataMgr.instance.GetMapVo(mapId).pre_mapid;
            string[] preMapIds = StringUtils.GetValueListFromString(pre_mapid, ',');
            if (preMapIds.Length > 0)
            {
                for (uint i = 0; i < preMapIds.Length; i++)
                {
                    if (!string.IsNullOrEmpty(preMapIds[i]) && (this.GetStarNum(uint.Parse(preMapIds[i])) <= 0))
                    {
                        finished = false;
                    }
                }
            }
            return finished;
        }

        public void UpdateTeamDungeonQuitFlag(byte b)
        {
            // Any nonzero byte sets the flag to true. Event 30 is raised either way.
            this.TeamDungeonQuitFlag = (b ==  0) ? false : true;
            base.DataUpdate(30);
        }

        /// <summary>
        /// 更新机器人是属于谁的
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateRobotMaster(Proto.TeamDungeonUpdateMirrorOwerMsg_49_32 msg)
        {
            // Finds the owner's display by the id as a string. If it is found, every robot in
            // playerList follows it. If it is not found, nothing changes.
            com.u3d.bases.display.character.RoleDisplay display = AppMap.Instance.GetPlayer(msg.owerId.ToString());
            if (display != null)
            {
                for (int i = 0; i < AppMap.Instance.playerList.Count; i++)
                {
                    if (AppMap.Instance.playerList[i].IsRobot)
                    {
                        AppMap.Instance.playerList[i].MyFollowTarget = display;
                    }
                }
            }
        }
    }
}
