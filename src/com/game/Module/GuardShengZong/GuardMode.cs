/*
 * Holds the client-side state of a guard dungeon: entry counts, the paged list of teammates that
 * can be placed into three slots, the current wave, and the guarded monster whose HP drops each
 * time an enemy finishes its route. The Apply methods send requests built by Module_8 writers. The
 * Update methods store the replies and call DataUpdate with one of the UPDATE_GUARD_* codes so
 * views can refresh. ChangeSceneOk must run on each map entry: it resets wave, paging, slots and
 * boss references, and builds the world-space waypoint paths that GetCacheMovePath turns into
 * PPath lists. Success and failure both end guarding; failure runs a camera tween, then an effect,
 * then the fail view.
 */
namespace Com.Game.Module.GuardShengZong
{
    using System;
    using System.Collections.Generic;


    using com.game; 
    using com.game.data;
    using com.game.start;
    using com.game.module.test;
    using com.game.module.Team;
    using com.game.module.map;
    using com.game.vo;
	using com.u3d.bases.display.character;
    using UnityEngine;
    using Com.Game.Module.Copy;
    using com.game.module.effect;
    using com.game.Public.Message;
    using PCustomDataType;
    using Proto;
	using System.IO;

    public partial class GuardMode : BaseMode<GuardMode>
    {
        /// <summary>
        /// Event codes passed to DataUpdate so listeners can tell which part changed: HP and enemy
        /// count, entry counts, the teammate list, or the sweep result.
        /// </summary>
        public readonly int UPDATE_GUARD_HP_ENEMYNUM = 1;
        public readonly int UPDATE_GUARD_COPY_INFO = 2;
        public readonly int UPDATE_GUARD_TEAMMATE_INFO = 3;
        public readonly int UPDATE_GUARD_SWEEP = 4;

        /// <summary>
        /// HP taken from guardBoss by MonsterRunEnd when a monster finishes its route. Ordinary
        /// monsters take 1 and monsterType 3 takes 3. A type-3 monster whose typeId equals
        /// LAST_BOSS_TYPEID takes 5, and MonsterBorn uses the same id to set bBoss.
        /// </summary>
        public readonly int MONSTER_END_REDUCE_HP = 1;
        public readonly int BOSS_END_REDUCE_HP = 3;
        public readonly int LAST_BOSS_END_REDUCE_HP = 5;
        public readonly int LAST_BOSS_TYPEID = 710099;
        

        /// <summary>
        /// The reported enemy count is AppMap's monster count minus two, never below zero: 5
        /// monsters give 3, and a single monster gives 0.
        /// </summary>
        public int enemyNum
        {
            get
            {
                return Math.Max(0, AppMap.Instance.MonsterNumber - 2);
            }
        }
        /// <summary>
        /// Set once guardBoss reaches 0 HP, after which MonsterRunEnd deducts nothing more.
        /// ChangeSceneOk clears it on every scene change.
        /// </summary>
        public bool theEnd;
        public byte maxTime = 3;        //最大可进次数
        public byte useTime;            //已经使用的次数
        public DungeonMopUpMsg_8_15 SweepMsg;       //扫荡信息
        public ushort curWave = 1;      //当前波数
        public ushort maxWave = 3;      //最大波数
        public List<PlayerVo> teammateAttrs;          //队友的战力(战力对比时需要使用)
        public List<PlayerVo> baseTeammateAttrs;          //队友的战力(战力对比时需要使用)
        /// <summary>
        /// True once the monster with LAST_BOSS_TYPEID has spawned. From then on CheckRoleCanGo no
        /// longer limits movement by distance.
        /// </summary>
        public bool bBoss;
        public bool bGuardMap;
        public bool bGuarding;
        /// <summary>
        /// Paging state for the teammate list. curPage is the highest page received, curPageShow is
        /// how many pages are revealed, and sumPage is the total number of pages. Each page is
        /// expected to hold NUM_PER_PAGE (6) entries.
        /// </summary>
        public byte curPage;
        public byte sumPage = 1;
        public byte curPageShow;
        public readonly int NUM_PER_PAGE = 6;
        /// <summary>
        /// True while a page request is outstanding or while a cached page is being revealed, so
        /// ApplyTeammateInfo sends no second request.
        /// </summary>
        public bool bApplying;
        /// <summary>
        /// Largest distance between a role's birth point and an enemy that CheckRoleCanGo allows
        /// before the last boss appears.
        /// </summary>
        public float roleActivityDis = 9.45f;


        private const int DEST_CENTER_X = 8;
        private const int DEST_CENTER_Y = 53;
        private const int GUARD_EFFECT_X = 10;
        private const int GUARD_EFFECT_Y = 53;

        public MonsterVo guardBoss;
        public MonsterDisplay guardBossDisplay;
        public Vector3 guardPoint;
        public Vector3 effectPoint;
        /// <summary>
        /// Three teammate slots, where a null entry is an empty slot. allTeammates collects every
        /// fetched page in page order.
        /// </summary>
        public PDefendTeammate[] selectTeammates = new PDefendTeammate[3];
        public List<PDefendTeammate> allTeammates = new List<PDefendTeammate>();

        EffectControler _guardEffect;
        float nextTime;

        private Dictionary<Vector2, List<Vector2>> cachePaths = new Dictionary<Vector2, List<Vector2>>();
        /// <summary>
        /// World-space copies of refreshGridPath, rebuilt by ChangeSceneOk with (cell + 0.5) * 0.2
        /// per axis, so cell (48, 70) becomes x 9.7, z 14.1. Every grid path ends at cell (30, 52),
        /// and GetRefreshPoint picks one of these paths.
        /// </summary>
        public Vector3[][] refreshPointsPath;
        //以机关中心为点，靠近刷新点的路径
        //右上,右下,左
        Vector2[][] refreshGridPath = new Vector2[][]
        {
            new Vector2[]{new Vector2(48, 70), new Vector2(30, 52)},
            new Vector2[]{new Vector2(54, 46), new Vector2(30, 52)},
            new Vector2[]{new Vector2(48, 37), new Vector2(30, 52)},
        };

        public void ApplyGuradInfo()
        {
            MemoryStream ms = Module_8.write_8_33();
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// Shows one more page of teammates, either from pages already received or by requesting
        /// the next page from the server.
        /// </summary>
        public void ApplyTeammateInfo()
		{
            // A page that has been received but not yet shown is revealed locally, with no
            // request. For example, curPage 2 and curPageShow 1 makes curPageShow 2, and listeners
            // refresh.
            if (curPageShow < curPage)
            {
                bApplying = true;
                curPageShow++;
                DataUpdate(UPDATE_GUARD_TEAMMATE_INFO);
                bApplying = false;
                return;
            }
            else if (bApplying || curPage >= sumPage)
            {
                return;
            }

            // Asks for page curPage + 1. bApplying stays set after sending, so further calls
            // return at the check above.
            bApplying = true;
            MemoryStream ms = Module_8.write_8_34((byte)(curPage + 1));
            AppNet.gameNet.send(ms);
		}

        //返回扫荡信息（保证在回包之前可以更新信息）
        public void UpdateSweep(DungeonMopUpMsg_8_15 msg)
        {
            SweepMsg = msg;
            DataUpdate(UPDATE_GUARD_SWEEP);
        }

        //点击开始闯关
        public void ApplyStartChallenge()
        {
            // One id per slot in slot order, with 0 for an empty slot. Slots [A, null, B] send
            // [A.roleId, 0, B.roleId].
            List<ulong> roleIds = new List<ulong>();
            for (int i = 0; i < selectTeammates.Length; i++)
            {
                if (selectTeammates[i] != null)
                {
                    roleIds.Add(selectTeammates[i].roleId);
                }
                else
                {
                    roleIds.Add(0);
                }
            }
            MemoryStream ms = Module_8.write_8_35(roleIds);
            AppNet.gameNet.send(ms);
        }

        /// <summary>
        /// Builds the candidate list for slot index. The slot's current teammate comes first, then
        /// every fetched teammate not already in any slot, in fetch order.
        /// </summary>
        public List<PDefendTeammate> GetCanFights(int index)
        {
            List<PDefendTeammate> teammates = new List<PDefendTeammate>();
            List<ulong> roleIds = new List<ulong>();
            if (selectTeammates[index] != null)
            {
                teammates.Add(selectTeammates[index]);
            }

            for (int i = 0; i < selectTeammates.Length; i++)
            {
                if (selectTeammates[i] != null)
                {
                    roleIds.Add(selectTeammates[i].roleId);
                }
            }

            for (int j = 0; j < allTeammates.Count; j++)
            {
                if (!roleIds.Contains(allTeammates[j].roleId))
                {
                    teammates.Add(allTeammates[j]);
                }

                // The cap is checked after each addition, so with curPageShow 1 the list stops at
                // 6 entries, counting the slot's own teammate.
                if (teammates.Count >= curPageShow * NUM_PER_PAGE)
                {
                    break;
                }
            }

            return teammates;
        }

        /// <summary>
        /// Stores the entry limit and used count that CheckEnterTime compares.
        /// </summary>
        public void UpdateGuardCopyInfo(byte max, byte use)
        {
            this.maxTime = max;
            this.useTime = use;
            this.DataUpdate(UPDATE_GUARD_COPY_INFO);
        }

        public void UpdateWaveInfo(ushort wave, ushort waveSum)
        {
            this.curWave = wave;
            this.maxWave = waveSum;
            this.DataUpdate(UPDATE_GUARD_HP_ENEMYNUM);
        }

        /// <summary>
        /// Handles a page of teammates. The paging counters update on every call, but the teammates
        /// are appended only when this page follows directly after those already stored.
        /// </summary>
        public void UpdateGuardTeammateInfo(byte page, byte pageSum, List<PDefendTeammate> teammates)
        {
            curPage = page;
            curPageShow++;
            sumPage = pageSum;
            // With two full pages stored (12 entries), page 3 passes since (3 - 1) * 6 = 12. A
            // repeated page 2 gives 6 and is dropped, which keeps allTeammates free of duplicate
            // pages.
            if ((curPage - 1) * NUM_PER_PAGE == allTeammates.Count)
            {
                allTeammates.AddRange(teammates);
                DataUpdate(UPDATE_GUARD_TEAMMATE_INFO);
            }
        }

        /// <summary>
        /// Resets guard state on every scene change. Off the guard map it only stops guarding and
        /// releases the camera.
        /// </summary>
        public void ChangeSceneOk()
        {
            theEnd = false;
            bGuardMap = IsGuardMap();
            if (bGuardMap)
            {
                ClearTeamateData();
                curWave = 1;
                DataUpdate(UPDATE_GUARD_TEAMMATE_INFO);
                bBoss = false;
                bGuarding = true;
                // The slots are cleared only after CreateGuardTeammates has run, so the selection
                // made before entering is still in place during that call.
                Singleton<MapControl>.Instance.CreateGuardTeammates();
                for (int i = 0; i < selectTeammates.Length; i++)
                {
                    selectTeammates[i] = null;
                }
                guardPoint = new Vector3(1.7f, 0, 10.7f);
                effectPoint = new Vector3(2.1f, 0, 10.7f);
                guardBoss = null;
                guardBossDisplay = null;
                // Two seconds after entry, StartTeammateAi creates the looping guard effect.
                vp_Timer.In(2.0f, StartTeammateAi);
                cachePaths = new Dictionary<Vector2, List<Vector2>>();

                refreshPointsPath = new Vector3[refreshGridPath.Length][];
                for (int i = 0; i < refreshGridPath.Length; i++ )     //计算出刷新点的世界坐标
                {
                    refreshPointsPath[i] = new Vector3[refreshGridPath[i].Length];
                    for (int j = 0; j < refreshPointsPath[i].Length; j++)
                    {
                        // Grid cells are converted to world x/z as (cell + 0.5) * 0.2, so each
                        // point sits at the centre of its cell. The y component stays 0.
                        refreshPointsPath[i][j].x = (refreshGridPath[i][j].x + 0.5f) * 0.2f;
                        refreshPointsPath[i][j].z = (refreshGridPath[i][j].y + 0.5f) * 0.2f;
                    }
                }


                Singleton<CopyMode>.Instance.SetAfterExitCopyOpenPanel(CopyType.GuardShengZong, null);
            }
            else
            {
                bGuarding = false;
                MyCamera.stopMove = false;
            }
        }

        private void StartTeammateAi()
        {
            // Creates the looping effect at effectPoint. The load callback keeps the instance so
            // ClearGuardEffect can remove it later.
            EffectMgr.Instance.CreateMainEffect("20032", effectPoint, true, null, true, 0, 0, guardEffectLoadCallBack1);
        }

        private void guardEffectLoadCallBack1(GameObject go)
        {
            _guardEffect = go.GetComponent<EffectControler>();
            _guardEffect.SetLoop(true);
        }

        /// <summary>
        /// 副本成功处理
        /// </summary>
        public void GuardSuccess()
        {
            // Success only stops guarding and removes the looping effect.
            if (bGuardMap)
            {
                bGuarding = false;
                ClearGuardEffect();
            }
        }

        /// <summary>
        /// 副本失败处理
        /// </summary>
        public void GuardFail()
        {
            // On failure, monsters stop and the camera tweens to the guard area. CameraStop then
            // clears the loop, plays a one-shot effect, and opens the fail view through
            // GuardFailEffectEnd when that effect ends.
            if (bGuardMap)
            {
                bGuarding = false;
                Singleton<MonsterMgr>.Instance.stop();
                Singleton<MapControl>.Instance.MyCamera.StartMoveToPointTween(new Vector3(2.1f, 0, 10.7f), CameraStop);
            }
        }

        /// <summary>
        /// 切换地图时重置队友的翻页信息
        /// </summary>
        private void ClearTeamateData()
        {
            // Paging restarts from zero, so the next ApplyTeammateInfo requests page 1.
            curPage = 0;
            curPageShow = 0;
            allTeammates.Clear();
        }

        private void CameraStop()
        {
            ClearGuardEffect();
            EffectMgr.Instance.CreateMainEffect("20033", effectPoint, true, GuardFailEffectEnd);
        }

        private void GuardFailEffectEnd()
        {
            Singleton<CopyControl>.Instance.OpenCopyFailView(1, 0);
        }

        private void ClearGuardEffect()
        {
            // Drops the reference after clearing, so a second call does nothing.
            if (_guardEffect != null)
            {
                _guardEffect.Clear(true);
                _guardEffect = null;
            }
        }

        public void Update()
        {
            if (bGuardMap)
            {
                float ftime = Time.time;

                if (ftime > nextTime)
                {
                    nextTime = ftime + 30f;
                }
            }
        }

        public bool IsGuardMap()
        {
            // A guard map is a dungeon-type map whose subtype is 16.
            return MapParser.Instance.MapVo.type == (int)SysMapVo.MapType.dungeon && MapParser.Instance.MapVo.subtype == 16;
        }

        /// <summary>
        /// 怪物跑完一圈后掉血
        /// </summary>
        public void MonsterRunEnd(int typeId, int monsterType)
        {
            // Each enemy that finishes its route takes HP from guardBoss. With 4 HP left, the last
            // boss reaching the end gives max(0, 4 - 5) = 0, which ends the run through
            // ShowFailEffect.
            if (!theEnd)
            {
                int hpRedece = MONSTER_END_REDUCE_HP;
                if (monsterType == 3)
                {
                    if (typeId == LAST_BOSS_TYPEID)
                    {
                        hpRedece = LAST_BOSS_END_REDUCE_HP;
                    }
                    else
                    {
                        hpRedece = BOSS_END_REDUCE_HP;
                    }
                }
                // The subtraction is done on int before clamping, because subtracting from the
                // unsigned CurHp directly would wrap around instead of going below zero.
                guardBoss.CurHp = (uint)Math.Max(0, (int)guardBoss.CurHp - hpRedece);
                ShowFailEffect();
            }
        }

        /// <summary>
        /// 怪物死亡需要更新怪物数
        /// </summary>
        public void MonsterDeath()
        {
            if (IsGuardMap())
            {
                DataUpdate(UPDATE_GUARD_HP_ENEMYNUM);
            }
        }

        /// <summary>
        /// 判断如果为0则立即死亡，跟血量判断无关
        /// </summary>
        private void ShowFailEffect()
        {
            // CurHp is unsigned, so this fires only at exactly 0. Setting theEnd here stops later
            // deductions in MonsterRunEnd.
            if (guardBoss.CurHp <= 0)
            {
                theEnd = true;
                guardBossDisplay.DoDeath();
            }
        }

        public bool CheckEnterTime()
        {
            // Entry is allowed while useTime < maxTime. Otherwise a localized error message is
            // shown and false is returned.
            if (useTime < maxTime)
            {
                return true;
            }
            MessageManager.ShowError(LanguageManager.GetWord("GuardMode_100"));
            return false;
        }

        /// <summary>
        /// True when at least one slot is empty and some fetched teammate with a flag other than 1
        /// is not in any slot. With all three slots filled it returns false at once.
        /// </summary>
        public bool CheckNeedTips()
        {
            List<ulong> roleIds = new List<ulong>();
            for (int i = 0; i < selectTeammates.Length; i++)
            {
                if (selectTeammates[i] != null)
                {
                    roleIds.Add(selectTeammates[i].roleId);
                }
            }

            // selectTeammates has three slots, so a count of 3 means every slot is filled.
            if (roleIds.Count == 3)
            {
                return false;
            }

            for (int j = 0; j < allTeammates.Count; j++)
            {
                if (allTeammates[j].flag != 1 && !roleIds.Contains(allTeammates[j].roleId))
                {
                    return true;
                }
            }
            return false;
        }

        public bool CheckRoleCanGo(Vector3 bornPoint, Vector3 enemyPoint)
        {
            // Outside the guard map, or once the last boss has spawned, every move is allowed.
            // Otherwise the enemy must be within roleActivityDis (9.45) of the birth point, so an
            // enemy 10 units away is refused.
            if (!bGuardMap || bBoss)
            {
                return true;
            }
            float distance = Vector3.Distance(bornPoint, enemyPoint);
            if (distance <= roleActivityDis)
            {
                return true;
            }
            return false;
        }
        
        public void MonsterBorn(MonsterVo monsterVo)
        {
            if (monsterVo.SysMonsterVO.id == LAST_BOSS_TYPEID)
            {
                bBoss = true;
            }
            DataUpdate(UPDATE_GUARD_HP_ENEMYNUM);
        }

        /// <summary>
        /// Must run before any monster finishes its route, because MonsterRunEnd and ShowFailEffect
        /// dereference guardBoss and guardBossDisplay.
        /// </summary>
        public void GuardBossBorn(MonsterVo monsterVo, MonsterDisplay md)
        {
            guardBoss = monsterVo;
            guardBossDisplay = md;
        }

        /// <summary>
        /// 更新自己属性时，需要演算队友的信息
        /// </summary>
        public void UpdateTeammateAttr(List<PRobot> allTeammates)
		{
            teammateAttrs = new List<PlayerVo>();
            baseTeammateAttrs = new List<PlayerVo>();
            for (int i = 0; i < allTeammates.Count; i++)
            {
            }
        }

        private PDefendTeammate GetDefendInfo(ulong roleId)
        {
            for (int i = 0; i < allTeammates.Count; i++)
            {
                if (allTeammates[i].roleId == roleId)
                {
                    return allTeammates[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Linear search of baseTeammateAttrs by Id, returning null when no entry matches.
        /// </summary>
        public PlayerVo GetBaseAttr(ulong roleId)
        {
            for (int i = 0; i < baseTeammateAttrs.Count; i++)
            {
                if (baseTeammateAttrs[i].Id == roleId)
                {
                    return baseTeammateAttrs[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 根据人在区域中的位置，得到寻路的路线
        /// </summary>
        /// <param name="bornPoint"></param>
        private Vector3[] GetRefreshPoint(Vector3 bornPoint)
        {
            // Picks the path whose first waypoint is nearest to bornPoint. On a tie the lower
            // index wins, because only a strictly smaller distance replaces the best. Needs
            // refreshPointsPath from ChangeSceneOk.
            int index = 0;
            float dis = float.MaxValue;
            for (int i = 0; i < refreshPointsPath.Length; i++)
            {
                float cDis = Vector3.Distance(refreshPointsPath[i][0], bornPoint);
                if (cDis < dis)
                {
                    index = i;
                    dis = cDis;
                }
            }
            return refreshPointsPath[index];
        }

        /// <summary>
        /// Builds the move route for a monster born at bornPoint: the waypoints of the nearest
        /// refresh path, then a final point chosen by GetRandomDest from the path's last waypoint,
        /// which also sets destPoint.
        /// </summary>
        public List<PPath> GetCacheMovePath(Vector3 bornPoint, out Vector3 destPoint)
        {
            int x = (int)(bornPoint.x * 5);
            int y = (int)(bornPoint.z * 5);
            Vector3[] points = GetRefreshPoint(bornPoint);
            Vector2 curDest = new Vector2(DEST_CENTER_X, DEST_CENTER_Y);
            List<PPath> paths = new List<PPath>();
            PPath path;
            for (int i = 0; i < points.Length; i++)
            {
                path = new PPath();
                // Waypoints are sent as hundredths of a world unit, so x 9.7, z 14.1 becomes (970,
                // 1410).
                path.x = (ushort)(points[i].x * 100);
                path.y = (ushort)(points[i].z * 100);
                paths.Add(path);
            }
            //根据最后的目标点求出可以作为最终目标的点
            Vector2 lastV2 = GetRandomDest(points[points.Length - 1].x, points[points.Length - 1].z, out destPoint);
            path = new PPath();
            // The final grid cell goes through the same centre-of-cell conversion before scaling
            // by 100: cell (30, 52) gives (610, 1050).
            path.x = (ushort)((lastV2.x + 0.5f) * 100 * 0.2f);
            path.y = (ushort)((lastV2.y + 0.5f) * 100 * 0.2f);
            paths.Add(path);
            return paths;
        }
    }
}
