/*
 * Builds the lists of team destinations from the daily and scheduled activity tables, and holds
 * the client's team state: the current team, applicants, invitations, experience bonus and follow
 * state taken from server messages. Each change goes to listeners through DataUpdateWithParam with
 * one of the UPDATE_ codes below. UpdateMyTeam does most of the work: it announces joins, repaints
 * name colors and health for members who joined or left, merges robot teammates into both the
 * member list and TeamCopyMode, and then replaces MyTeamInfo. OnQuit resets that state and passes
 * each member id to TeamKickRole. IsTeamMemberInTheSameMap, GetTeamFightPoint, MeIsLeave and
 * OnChangeMap read MyTeamInfo without a null check, so they need a team to be set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.game;
using com.game.cmd;
using com.game.data;
using com.game.manager;
using com.game.module.Experience;
using com.game.Public.Message;
using com.game.vo;
using Com.Game.Module.Chat;
using Com.Game.Module.Copy;
using Com.Game.Module.Friend;
using Com.Game.Module.Role;
using Com.Game.Module.SystemSetting;
using Com.Game.Module.TeamCopy;
using com.game.module.login.rolecreate;
using com.game.module.main;
using com.game.module.map;
using com.game.module.test;
using com.u3d.bases.display.character;
using Assets.Scripts.com.game.module.BloodTask;
using Proto;
using UnityEngine;

namespace com.game.module.Team
{
    /// <summary>
    /// DataUpdateWithParam, inherited from BaseMode&lt;TeamMode&gt;, is called with one of the
    /// codes below and the data that changed.
    /// </summary>
    class TeamMode : BaseMode<TeamMode>
    {
        /// <summary>
        /// Codes passed as the first argument of DataUpdateWithParam so listeners can tell which
        /// part changed; no code 2 is defined here.
        /// </summary>
        public const byte UPDATE_TEAM_LIST = 1;                     // 更新组队列表
        public const byte UPDATE_TEAM_APPLY_LIST = 3;               // 更新组队请求列表
        public const byte UPDATE_MYTEAM = 4;                        // 更新队伍信息
        public const byte UPDATE_CAN_INVITE = 5;                    // 更新可邀请列表
        public const byte UPDATE_EXP_RATE = 6;                      // 更新组队经验加成
        public const byte UPDATE_BE_INVITE = 7;                     // 更新被邀请列表
        public const byte UPDATE_FOLLOW_STATE = 8;                  // 更新队友跟随状态

        public bool isCreateTram = false;                           // 是否已经创建队伍
        /// <summary>
        /// isJoin and isExit are read by UpdateMyTeam, which opens TeamSelectView on the next team
        /// snapshot and then resets the flag.
        /// </summary>
        public bool isJoin = false;                                 // 是否加入队伍
        public bool isExit = false;                                 // 是否退出队伍
        public bool isChat = false;                                 // 队伍聊天


        public bool needInviteAfterCreateTeam = false;


        /// <summary>
        /// Builds a flat destination list. It starts with a fixed entry whose mapId is 1 and an
        /// entry for the current map. Then, for each activity that is open, has ranks == 1 and has
        /// at least one map, it adds either one entry (one map) or a parent entry followed by one
        /// child per sub-map. Daily activities come before scheduled ones.
        /// </summary>
        public List<TeampMap> GetTeampMapList()
        {
            List<SysDailyActivityVo> actiList = BaseDataMgr.instance.GetDataListByType<SysDailyActivityVo>();
            List<SysCrontabActivity> actiList1 = BaseDataMgr.instance.GetDataListByType<SysCrontabActivity>();
            List<TeampMap> list = new List<TeampMap>();

            TeampMap temp = new TeampMap();
            temp.mapName = LanguageManager.GetWord("TeamMode_900");
            temp.mapId = 1;
            list.Add(temp);

            temp = new TeampMap();
            temp.mapName = LanguageManager.GetWord("TeamMode_100");
            temp.mapId = MapParser.Instance.MapId;
            list.Add(temp);

            foreach (SysDailyActivityVo item in actiList)
            {
                // For an activity with several maps, the parent entry keeps mapId 0 and lvl 0;
                // only its children carry map data.
                if (item.ranks == 1 && item.map.Length > 0 && ExperienceMode.CheckIsOpen(item))
                {
                    TeampMap tba = new TeampMap();
                    // The entry is added before its fields are filled; the list holds the
                    // reference, so later assignments still show.
                    list.Add(tba);
                    tba.mapName = item.name;
                    tba.is_inter = item.is_inter;
                    tba.is_match = item.is_match;
                    if (item.map.Length == 1)
                    {
                        tba.mapId = item.map[0];
                        // The id read back from the map record replaces the configured one, and
                        // the record also supplies the level.
                        var map = BaseDataMgr.instance.GetDataById<SysMapVo>(tba.mapId);
                        tba.mapId = (uint)map.id;
                        tba.lvl = map.lvl;
                    }
                    else
                    {
                        // Sub-maps above the player's level are skipped. Example: maps A (lvl 30)
                        // and B (lvl 60) with player level 45 give the parent plus one child, for
                        // A. Each child links back through superMap.
                        for (int i = 0; i < item.map.Length; i++)
                        {
                            SysMapVo mapData = BaseDataMgr.instance.GetDataById<SysMapVo>(item.map[i]);
                            if (mapData.lvl > MeVo.instance.Level)
                            {
                                continue;
                            }

                            TeampMap tba1 = new TeampMap();
                            list.Add(tba1);
                            tba1.superMap = tba;
                            tba1.is_inter = item.is_inter;
                            tba1.is_match = item.is_match;
                            tba1.mapName = mapData.name;
                            tba1.mapId = (uint)mapData.id;
                            tba1.lvl = mapData.lvl;

                            // Maps of type 2 and subtype 31 lose the "（普通）" text from their name
                            // and get diff 2 when a SysDungeonTeam record exists at mapId + 2
                            // (5001 checks 5003), otherwise diff 1. All other maps get diff 0.
                            if (mapData.type == 2 && mapData.subtype == 31)
                            {
                                tba1.mapName = tba1.mapName.Replace("（普通）", string.Empty);
                                if (BaseDataMgr.instance.GetDataById<SysDungeonTeam>(tba1.mapId + 2) != null)
                                {
                                    tba1.diff = 2;
                                }
                                else
                                {
                                    tba1.diff = 1;
                                }
                            }
                            else
                            {
                                tba1.diff = 0;
                            }
                        }
                    }
                }
            }

            // Scheduled activities go through the same filter and the same parent/child expansion
            // as the daily ones above.
            foreach (var item in actiList1)
            {
                if (item.ranks == 1 && item.map.Length > 0 && ExperienceMode.CheckIsOpen(item))
                {
                    TeampMap tba = new TeampMap();
                    list.Add(tba);
                    tba.mapName = item.name;
                    tba.is_inter = item.is_inter;
                    tba.is_match = item.is_match;
                    if (item.map.Length == 1)
                    {
                        tba.mapId = item.map[0];
                        var map = BaseDataMgr.instance.GetDataById<SysMapVo>(tba.mapId);
                        tba.mapId = (uint)map.id;
                        tba.lvl = map.lvl;
                    }
                    else
                    {
                        for (int i = 0; i < item.map.Length; i++)
                        {
                            SysMapVo mapData = BaseDataMgr.instance.GetDataById<SysMapVo>(item.map[i]);
                            if (mapData.lvl > MeVo.instance.Level)
                            {
                                continue;
                            }

                            TeampMap tba1 = new TeampMap();
                            list.Add(tba1);
                            tba1.superMap = tba;
                            tba1.is_inter = item.is_inter;
                            tba1.is_match = item.is_match;
                            tba1.mapName = mapData.name;
                            tba1.mapId = (uint)mapData.id;
                            tba1.lvl = mapData.lvl;

                            if (mapData.type == 2 && mapData.subtype == 31)
                            {
                                tba1.mapName = tba1.mapName.Replace("（普通）", string.Empty);
                                if (BaseDataMgr.instance.GetDataById<SysDungeonTeam>(tba1.mapId + 2) != null)
                                {
                                    tba1.diff = 2;
                                }
                                else
                                {
                                    tba1.diff = 1;
                                }
                            }
                            else
                            {
                                tba1.diff = 0;
                            }
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Builds a one-level list: a fixed entry with Id 0 and mapId 0, then one entry per open
        /// team activity, using the activity id as Id and its first map as mapId.
        /// </summary>
        public List<TeampMap> GetTeampTypeList()
        {
            List<SysDailyActivityVo> actiList = BaseDataMgr.instance.GetDataListByType<SysDailyActivityVo>();
            List<SysCrontabActivity> actiList1 = BaseDataMgr.instance.GetDataListByType<SysCrontabActivity>();
            List<TeampMap> list = new List<TeampMap>();

            TeampMap temp = new TeampMap();
            temp.mapName = LanguageManager.GetWord("TeamMode_900");
            temp.mapId = 0;
            temp.Id = 0;
            list.Add(temp);

            for (int i = 0; i < actiList.Count; i++)
            {
                if (actiList[i].ranks == 1 && actiList[i].map.Length > 0 && ExperienceMode.CheckIsOpen(actiList[i]))
                {
                    TeampMap tba1 = new TeampMap();
                    list.Add(tba1);
                    tba1.Id = (uint)actiList[i].id;
                    tba1.mapId = actiList[i].map[0];
                    tba1.mapName = actiList[i].name;
                    tba1.is_inter = actiList[i].is_inter;
                    tba1.is_match = actiList[i].is_match;

                    // A daily activity with one map gets diff 0 and no sub-types. A daily activity
                    // with several maps gets diff 1 and ishasSubType true, so a view can ask for
                    // the sub-map list.
                    if (actiList[i].map.Length == 1)
                    {
                        tba1.diff = 0;
                        tba1.ishasSubType = false;
                    }
                    else
                    {
                        tba1.diff = 1;
                        tba1.ishasSubType = true;
                    }
                }
            }

            // Scheduled activities keep the defaults diff 0 and ishasSubType false, whatever their
            // map count.
            for (int i = 0; i < actiList1.Count; i++)
            {
                if (actiList1[i].ranks == 1 && actiList1[i].map.Length > 0 && ExperienceMode.CheckIsOpen(actiList1[i]))
                {
                    TeampMap tba1 = new TeampMap();
                    list.Add(tba1);
                    tba1.Id = actiList1[i].id;
                    tba1.mapId = actiList1[i].map[0];
                    tba1.mapName = actiList1[i].name;
                    tba1.is_inter = actiList1[i].is_inter;
                    tba1.is_match = actiList1[i].is_match;
                }
            }
            return list;
        }

        /// <summary>
        /// 队伍信息
        /// </summary>
        public void OnTeamList(TeamViewListMsg_50_15 msg)
        {
            // The message is passed on unchanged; the team list is not stored here.
            DataUpdateWithParam(UPDATE_TEAM_LIST, msg);
        }

        public void OnViewTeamInfo(TeamViewInfoMsg_50_16 msg)
        {
            // Opens the info view directly from the message; nothing is stored in this class.
            Singleton<TeamInfoView>.Instance.OpenView(msg.info, msg.expAddRate, false);
        }

        /// <summary>
        /// 申请加入队伍列表
        /// </summary>
        public List<PCustomDataType.PTeamApply> ApplyList { get; private set; }
        /// <summary>
        /// Replaces the applicant list and clears _ShowIvite. After that, the leader's apply tip
        /// depends only on whether ApplyList has entries.
        /// </summary>
        public void OnApplyList(List<PCustomDataType.PTeamApply> list)
        {
            ApplyList = list;
            DataUpdateWithParam(UPDATE_TEAM_APPLY_LIST, list);
            _ShowIvite = false;
        }

        /// <summary>
        /// Removes every applicant with the answered id and sends the list again. ApplyList must
        /// already have been set by OnApplyList.
        /// </summary>
        public void OnAnswerApply(ulong id)
        {
            ApplyList.RemoveAll(a => a.id == id);
            DataUpdateWithParam(UPDATE_TEAM_APPLY_LIST, ApplyList);
        }

        /// <summary>
        /// 我的队伍信息
        /// </summary>
        /// <value>My team info.</value>
        public PCustomDataType.PTeam MyTeamInfo { get; private set; }

        /// <summary>
        /// False when there is no team; otherwise true when some member has the given id.
        /// </summary>
        public bool CheckTeamMember(ulong roleId)
        {
            return MyTeamInfo != null && MyTeamInfo.list.Find(m => m.id == roleId) != null;
        }

        /// <summary>
        /// The leader is the member at pos 1. The result is false with no team, with no pos 1
        /// member, or when pos 1 belongs to someone else.
        /// </summary>
        public bool IsLeader()
        {
            if (MyTeamInfo == null)
                return false;
            PCustomDataType.PTeamMember t = MyTeamInfo.list.Find(m => m.pos == 1);
            return t != null && t.id == MeVo.instance.Id;
        }

        public bool IsTeamNull()
        {
            return MyTeamInfo == null || MyTeamInfo.list == null || MyTeamInfo.list.Count == 0;
        }

        /// <summary>
        /// A team counts as full at four or more members, the same limit as the "/4" shown in
        /// invitation chat lines.
        /// </summary>
        public bool IsTeamFull()
        {
            return MyTeamInfo != null && MyTeamInfo.list != null && MyTeamInfo.list.Count >= 4;
        }

        /// <summary>
        /// The first member's mapId is the reference. A later member on another map makes the
        /// result false only when its id is above 1000000000; members with lower ids are never
        /// compared. If the reference is still 0, the next member's mapId becomes the reference.
        /// Example: (map 10, id 2000000000) then (map 20, id 5) gives true.
        /// </summary>
        public bool IsTeamMemberInTheSameMap()
        {
            uint mapId = 0;
            foreach (var item in MyTeamInfo.list)
            {
                if (mapId == 0)
                {
                    mapId = item.mapId;
                }
                else if (mapId != item.mapId && item.id > 1000000000)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Adds up the members' fightPoint values, each cast to int before it is added.
        /// </summary>
        public int GetTeamFightPoint()
        {
            int fightPoint = 0;
            foreach (var item in MyTeamInfo.list)
            {
                fightPoint += (int)item.fightPoint;
            }
            return fightPoint;
        }

        /// <summary>
        /// Applies a full team snapshot. The order matters: join messages and display resets
        /// compare the new list with the old MyTeamInfo, robots are merged into msg.info before it
        /// is stored, and only then is MyTeamInfo replaced, the present members repainted and
        /// UPDATE_MYTEAM sent.
        /// </summary>
        public void UpdateMyTeam(TeamInfoMsg_50_2 msg)
        {
            if (msg.info != null)
            {
                // With no previous team, joining a team of more than one member announces its
                // leader. If the player is on a wild map and the leader's map is of type 4,
                // subtype 1, the player also starts following the leader.
                if (MyTeamInfo == null)
                {
                    if (msg.info.list.Count > 1)
                    {
                        PCustomDataType.PTeamMember leader = msg.info.list.Find(m => m.pos == 1);
                        if (leader != null)
                        {
                            MessageManager.Show(string.Format(LanguageManager.GetWord("TeamMode_200"), leader.name), MessageManager.ShowType.NORMAL);
                            var map = BaseDataMgr.instance.GetDataById<SysMapVo>(leader.mapId);
                            if (MapParser.Instance.IsWildMap && map.type == 4 && map.subtype == 1) // 打坐地图
                            {
                                Singleton<TeamControl>.Instance.FollowLeader();
                            }
                        }
                    }
                }
                else
                {
                    // With an existing team, only the first new member found is announced, and the
                    // loop then stops.
                    foreach (var tm in msg.info.list)
                    {
                        PCustomDataType.PTeamMember c = MyTeamInfo.list.Find(m => m.id == tm.id);
                        if (c == null)
                        {
                            MessageManager.Show(string.Format(LanguageManager.GetWord("TeamMode_300"), tm.name), MessageManager.ShowType.NORMAL);
                            break;
                        }
                    }
                }
                //清除之前的邀请信息

                InviteList.Clear();
            }
            else
            {
                // A snapshot without info ends follow mode, hides the follow tip and tells
                // listeners the follow state is now false.
                MeVo.instance.TeamFollowState = false;
                Singleton<MainBottomView>.Instance.ShowTeamFollowTips(false);
                DataUpdateWithParam(UPDATE_FOLLOW_STATE, false);
            }
            // Old members missing from the new snapshot (isContain stays true) have their name
            // color and health reset as non-teammates, except the player. They are removed from
            // the old list, and i steps back so the next entry is not skipped. Members with no
            // display on the map stay in the old list, which is replaced below.
            if (MyTeamInfo != null)
            {
                for (int i = 0; i < MyTeamInfo.list.Count; i++)
                {
                    bool isContain = true;
                    for (int j = 0; j < msg.info.list.Count; j++)
                    {
                        if (msg.info.list[j].id == MyTeamInfo.list[i].id)
                        {
                            isContain = false;
                        }
                    }
                    if (isContain == true)
                    {
                        RoleDisplay rd = AppMap.Instance.GetPlayer(MyTeamInfo.list[i].id.ToString());
                        if (rd != null)
                        {
                            if (MyTeamInfo.list[i].id != MeVo.instance.Id)
                            {
                                MyTeamInfo.list.Remove(MyTeamInfo.list[i]);
                                i--;
                                bool isEmeny = Singleton<SkillMode>.Instance.CheckEmenyByFightMode(MeVo.instance, rd.GetVo() as PlayerVo);
                                rd.ResetNameColor(false, isEmeny);
                                rd.ResetHealth(isEmeny);
                            }

                        }
                    }
                }
            }

            // Rebuilds TeamCopyMode's robot teammates from msg.robotList, each with a random name
            // chosen by sex. Robots of this team that are not yet in msg.info.list are appended as
            // members built by GetTeamMember.
            Singleton<TeamCopyMode>.Instance.ListTeammate.Clear();
            for (int i = 0; i < msg.robotList.Count; i++)
            {
                PCustomDataType.PRobot robot = msg.robotList[i];
                PlayerVo pVo = robot.ToPlayerVo();
                pVo.Name = Singleton<RobotrandomnameMode>.Instance.getRandomName(pVo.sex);
                Singleton<TeamCopyMode>.Instance.ListTeammate.Add(pVo);

                if (msg.info.teamId == robot.teamId && msg.info.list != null)
                {
                    PCustomDataType.PTeamMember tmpr = msg.info.list.Find(j => j.id == pVo.Id);
                    if (tmpr == null)
                    {
                        msg.info.list.Add(GetTeamMember(pVo));
                    }
                }
            }

            // Robots are added to the map only when the teammates are robots and the current map
            // allows robots. Each one first gets the player's fightCamp.
            if (Singleton<TeamCopyMode>.Instance.IsTeammateRobot() && MapParser.Instance.MapVo.with_robot)
            {
                foreach (var item in Singleton<TeamCopyMode>.Instance.ListTeammate)
                {
                    //跟机器人同阵营
                    item.fightCamp = MeVo.instance.fightCamp;
                    PlayerMgr.instance.addPlayer(item);  //自己队友的处理
                }
            }
           
            MyTeamInfo = msg.info;

            // Repaints every displayed member other than the player as a teammate (third argument
            // true) and recomputes their health display.
            for (int i = 0; i < msg.info.list.Count; i++)
            {
                RoleDisplay rd = AppMap.Instance.GetPlayer(MyTeamInfo.list[i].id.ToString());
                if (rd != null)
                {
                    if (MyTeamInfo.list[i].id != MeVo.instance.Id)
                    {
                        bool isEmeny = Singleton<SkillMode>.Instance.CheckEmenyByFightMode(MeVo.instance, rd.GetVo() as PlayerVo);
                        rd.ResetNameColor(false, isEmeny, true);
                        rd.ResetHealth(isEmeny);
                    }
                }
            }

            // When the player turns out to be the leader, an active follow state is switched off
            // and its tip hidden.
            if (MeVo.instance.TeamFollowState && IsLeader())
            {
                MeVo.instance.TeamFollowState = false;
                Singleton<MainBottomView>.Instance.ShowTeamFollowTips(false);
            }
            DataUpdateWithParam(UPDATE_MYTEAM, msg.info);

            // Both flags open TeamSelectView once and are then cleared, so the view opens only for
            // the snapshot after a join or exit request.
            if (isJoin)
            {
                Singleton<TeamSelectView>.Instance.OpenView(false, 0);
                isJoin = false;
            }
            if (isExit)
            {
                Singleton<TeamSelectView>.Instance.OpenView(false, 0);
                isExit = false;
            }
        }

        /// <summary>
        /// Turns a robot PlayerVo into a member entry placed on the player's own map, with sn set
        /// to 1.
        /// </summary>
        private PCustomDataType.PTeamMember GetTeamMember(PlayerVo pr)
        {
            return new PCustomDataType.PTeamMember
            {
                lvl = (ushort)pr.Level,
                name = pr.Name,

                mapId = MeVo.instance.mapId,
                id = pr.Id,
                job = pr.job,
                sex = pr.sex,
                sn = 1,
            };
        }

        /// <summary>
        /// Reason codes 1, 2 and 3 each show a message; any other value shows none. Each member id
        /// is then passed to TeamKickRole. After that, team, follow, matching, robot and blood task
        /// state are cleared, and listeners get UPDATE_MYTEAM with null.
        /// </summary>
        public void OnQuit(byte reason)
        {
            if (reason == 1) //队长
            {
                MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_100"), MessageManager.ShowType.NORMAL);
            }
            else if (reason == 2) //副本已结束
            {
                MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_200"), MessageManager.ShowType.NORMAL);
            }else if (reason == 3)//清除队友
            {
                MessageManager.Show(LanguageManager.GetWord("TeamCopyControl_1000"), MessageManager.ShowType.NORMAL);                
            }

            if (MyTeamInfo != null)
                for (int i = 0; i < MyTeamInfo.list.Count; i++)
                {
                    this.TeamKickRole(MyTeamInfo.list[i].id);
                }

            MyTeamInfo = null;
            MeVo.instance.TeamFollowState = false;
            Singleton<TeamCopyMode>.Instance.isMatching = false;
            Singleton<TeamCopyMode>.Instance.UpdateRobot(null);
            Singleton<BloodTaskMode>.Instance.deleteTeamTask();

            Singleton<MainBottomView>.Instance.ShowTeamFollowTips(false);
            DataUpdateWithParam(UPDATE_MYTEAM, null);
        }


       /// <summary>
       /// Only ids below 1000000000 are handled. If such an id has a display, it is disposed and
       /// its PlayerVo removed from ListTeammate. If it has none, the whole ListTeammate is
       /// cleared. Higher ids are left untouched.
       /// </summary>
       public void TeamKickRole(ulong roleid)
        {
            if (roleid < 1000000000)
            {
                RoleDisplay rd = AppMap.Instance.GetPlayer(roleid.ToString());
                if (rd != null)
                {
                    rd.Dispose();
                    Singleton<TeamCopyMode>.Instance.ListTeammate.Remove(rd.PlayerVo);
                }
                else
                {
                    Singleton<TeamCopyMode>.Instance.ListTeammate.Clear();
                }
            }
        }

        /// <summary>
        /// Keeps the friends whose roleId appears in idList, in friend-list order, and copies each
        /// into a PTeamApply. turnLvl is narrowed to byte.
        /// </summary>
        public void UpdateCanInviteFriend(List<ulong> idList)
        {
            var cmd = new List<PCustomDataType.PTeamApply>();
            List<PCustomDataType.PRelationInfo> list = Singleton<FriendMode>.Instance.friendsList;
            for (int i = 0; i < list.Count; i++)
            {
                PCustomDataType.PRelationInfo data = list[i];
                if (idList.Contains(data.roleId))
                {
                    PCustomDataType.PTeamApply sendData = new PCustomDataType.PTeamApply();
                    sendData.id = data.roleId;
                    sendData.job = data.job;
                    sendData.lvl = data.lvl;
                    sendData.name = data.name;
                    sendData.sex = data.sex;
                    sendData.turnLvl = (byte)data.turnLvl;
                    cmd.Add(sendData);
                }
            }
            DataUpdateWithParam(UPDATE_CAN_INVITE, cmd);
        }

        public void UpdateCanInviteOther(List<PCustomDataType.PTeamApply> list)
        {
            DataUpdateWithParam(UPDATE_CAN_INVITE, list);
        }

        /// <summary>
        /// Needs MyTeamInfo to be set. It copies the team's new target map and level range, then
        /// sends UPDATE_MYTEAM.
        /// </summary>
        public void OnChangeMap(TeamChangeMapMsg_50_11 msg)
        {
            MyTeamInfo.mapId = msg.mapId;
            MyTeamInfo.minLvl = msg.minLvl;
            MyTeamInfo.maxLvl = msg.maxLvl;
            DataUpdateWithParam(UPDATE_MYTEAM, MyTeamInfo);
        }

        /// <summary>
        /// Returns silently when there is no team or the member is unknown. Type 2 sets the level,
        /// type 3 the name and type 4 the fight point. Any other type changes nothing but still
        /// notifies listeners.
        /// </summary>
        public void UpdateMember(TeamMemberUpdateMsg_50_18 msg)
        {
            if (MyTeamInfo == null)
            {
                return;
            }
            PCustomDataType.PTeamMember c = MyTeamInfo.list.Find(m => m.id == msg.roleId);
            if (c == null)
            {
                return;
            }

            if (msg.type == 1)
            {
                // For type 1 the value is a packed number: mapId = value / 100000 and instance =
                // value % 100000. Example: "1002300007" gives mapId 10023 and instance 7.
                c.mapId = (uint)(long.Parse(msg.value) / 100000);
                c.instance = (uint)(long.Parse(msg.value) % 100000);

                var map = BaseDataMgr.instance.GetDataById<SysMapVo>(c.mapId);
            }
            if (msg.type == 2)
            {
                c.lvl = ushort.Parse(msg.value);
            }
            if (msg.type == 3)
            {
                c.name = msg.value;
            }

            if (msg.type == 4)
            {
                c.fightPoint = ulong.Parse(msg.value);
            }

            DataUpdateWithParam(UPDATE_MYTEAM, MyTeamInfo);
        }

        /// <summary>
        /// Sets the member's sn and notifies listeners; returns when there is no team.
        /// </summary>
        public void UpdateMemberSn(TeamUpdateMemberSnMsg_50_31 msg)
        {
            if (MyTeamInfo == null)
            {
                return;
            }
            PCustomDataType.PTeamMember c = MyTeamInfo.list.Find(m => m.id == msg.roleId);
            c.sn = msg.sn;
            DataUpdateWithParam(UPDATE_MYTEAM, MyTeamInfo);
        }

        public void CheckIsTeamer(ulong id)
        {
        }

        public uint ExpAddRate { get; private set; }
        public void UpdateExpAddRate(uint value)
        {
            // Integer division by 100, so a server value of 1550 is stored and sent as 15.
            ExpAddRate = value / 100;
            DataUpdateWithParam(UPDATE_EXP_RATE, ExpAddRate);
        }

        /// <summary>
        /// Sets _ShowIvite so that IsShowApplyTips turns true for the leader even while ApplyList
        /// is still empty.
        /// </summary>
        public void OnNewApply(PCustomDataType.PTeamApply pTeamApply)
        {
            MessageManager.Show(pTeamApply.name + LanguageManager.GetWord("TeamMode_400"), MessageManager.ShowType.NORMAL);
            _ShowIvite = true;
        }

        /// <summary>
        /// Set by OnNewApply and cleared by OnApplyList; read by IsShowApplyTips and ShowIvite.
        /// </summary>
        private bool _ShowIvite;
        /// <summary>
        /// True only when the player is the pos 1 member and there is either a pending apply notice
        /// or a non-empty ApplyList.
        /// </summary>
        public bool IsShowApplyTips
        {
            get
            {
                if (MyTeamInfo != null)
                {
                    return MyTeamInfo.list.Find(m => (m.pos == 1 && m.id == MeVo.instance.Id)) != null && (_ShowIvite || (ApplyList != null && ApplyList.Count > 0));
                }
                return false;
            }
        }

        /// <summary>
        /// The getter is true when the player's own member entry has sn 1. The setter ignores the
        /// assigned value and always writes 0. Both need a team that contains the player.
        /// </summary>
        public bool MeIsLeave
        {
            get
            {
                return MyTeamInfo.list.Where(i => i.id == MeVo.instance.Id).ToList()[0].sn == 1;
            }
            set
            {
                MyTeamInfo.list.Where(i => i.id == MeVo.instance.Id).ToList()[0].sn = 0;
            }
        }

        /// <summary>
        /// In a team this follows the apply notice flag; with no team it is true while invitations
        /// are pending.
        /// </summary>
        public bool ShowIvite
        {
            get
            {
                if (MyTeamInfo != null)
                {
                    return _ShowIvite;
                }
                return InviteList.Count > 0;
            }
        }

        /// <summary>
        /// Pending invitations, at most one per inviter. UpdateMyTeam clears the list on every
        /// snapshot that has team info.
        /// </summary>
        public List<TeamInviteMsg_50_4> InviteList = new List<TeamInviteMsg_50_4>();

        /// <summary>
        /// Only channels 3 and 4 are handled. An invitation aimed at the player is accepted or
        /// declined automatically when the system settings say so. Otherwise it is stored and
        /// listeners are notified, unless the player is inviting themselves. An invitation with
        /// invitedId 0 becomes a chat line showing the map name, member count out of 4, level range
        /// and leader fight power.
        /// </summary>
        public void OnInvite(TeamInviteMsg_50_4 msg)
        {
            string word = string.Empty;
            SysMapVo mvo = BaseDataMgr.instance.GetDataById<SysMapVo>(msg.mapId);
            if (msg.channel == 4 || msg.channel == 3)
            {
                if (MeVo.instance.Id == msg.invitedId)
                {
                    if (Singleton<SystemSettingMode>.Instance.sysAutoAccept)
                    {
                        Singleton<TeamControl>.Instance.AgreeInvite(msg.teamId, msg.mapId);
                    }
                    else if (Singleton<SystemSettingMode>.Instance.sysAutoDecline)
                    {
                        Singleton<TeamControl>.Instance.TeamRejectInvite(msg.teamId, msg.roleId);
                    }
                    else
                    {
                        if (MeVo.instance.Id != msg.roleId)
                        {
                            if (InviteList.Find(i => i.roleId == msg.roleId) == null)
                            {
                                InviteList.Add(msg);
                            }
                            else
                            {
                                // The inviter's earlier invitation is dropped and the new one
                                // appended, so the latest one moves to the end.
                                InviteList.Remove(InviteList.Find(i => i.roleId == msg.roleId));
                                InviteList.Add(msg);
                            }
                            DataUpdateWithParam(UPDATE_BE_INVITE, InviteList);
                        }
                    }
                }
                else if (msg.invitedId == 0)
                {
                    word = string.Format("[007dfc]{0}({1}/4)[-]\n[15B218]{2}-{3}[-][007dfc]级\n队长战力：[-] [15B218]{4}[-]", mvo.name, msg.teamMemberNum, msg.minLvl, msg.maxLvl, msg.fight);
                    Singleton<ChatMode>.Instance.AddMsg(msg.roleId, msg.name, msg.turnLvl, msg.sex, msg.job, msg.lvl, msg.vip, word, msg.channel, msg.bubble, msg.customIcon, true, msg.teamId, msg.mapId);
                }
            }
        }

        /// <summary>
        /// Stores the flag only; no update is sent to listeners.
        /// </summary>
        public void OnAutoJoin(bool autoJoin)
        {
            if (MyTeamInfo != null)
            {
                MyTeamInfo.autoJoin = autoJoin;
            }
        }

        public void TeamUpdateState(byte state)
        {
            if (MyTeamInfo != null)
            {
                MyTeamInfo.state = state;
                DataUpdateWithParam(UPDATE_MYTEAM, MyTeamInfo);
            }
        }

        /// <summary>
        /// Returns when the state is unchanged, so repeated messages show no duplicate tips. actor
        /// 1 picks the leader messages. When following stops for a member, the follow target is
        /// reset to Vector3.zero, the tip is hidden and half AI is turned off.
        /// </summary>
        public void UpdateTeamFollowState(bool state, byte actor)
        {
            if (MeVo.instance.TeamFollowState == state)
                return;
            MeVo.instance.TeamFollowState = state;
            DataUpdateWithParam(UPDATE_FOLLOW_STATE, state);
            if (state)
            {
                if (actor == 1) //我是队长
                {
                    MessageManager.Show(LanguageManager.GetWord("TeamMode_500"), MessageManager.ShowType.NORMAL);
                }
                else //队员跟随
                {
                    MessageManager.Show(LanguageManager.GetWord("TeamMode_600"), MessageManager.ShowType.NORMAL);
                }
            }
            else
            {
                if (actor == 1)
                {
                    MessageManager.Show(LanguageManager.GetWord("TeamMode_700"), MessageManager.ShowType.NORMAL);
                }
                else
                {
                    MessageManager.Show(LanguageManager.GetWord("TeamMode_800"), MessageManager.ShowType.NORMAL);
                    if (AppMap.Instance.me != null)
                    {
                        AppMap.Instance.me.FollowTarget = Vector3.zero;
                        Singleton<MainBottomView>.Instance.ShowTeamFollowTips(false);
                        AppMap.Instance.me.SetHalfAi(false);
                    }
                }
            }
        }
    }
}
