/*
 * Tracks the current map and phase, answers tile-level walkability and area queries against that
 * map's data, and drives the load of a new map scene with its NPCs, traps, barriers and scene
 * effects. LoadMap sets MapId and then Phase, which fill MapVo and mapDataVo; the tile and flag
 * queries read those two, so they must be set first. Unless the map and phase are unchanged,
 * LoadMap runs the LoadMapAssets coroutine. That coroutine waits for the player character, the
 * scene download and the scene prefab, then ResetLayer locates the layer transforms. Its final
 * callback reaches LoadSceneBack, which spawns map contents, starts the scene effect load and
 * passes the map id to the caller's MapCallback. Barrier state lives both in barrierGameObjects
 * and in the A* grid from AutoRoad, and the two are changed together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.com.game.module.Task;
using Assets.Scripts.com.game.utils.Tile;
using com.game.autoroad;
using com.game.basescript;
using com.game.consts;
using com.game.data;
using com.game.manager;
using com.game.module.copy;
using com.game.module.effect;
using com.game.module.GameSetting;
using com.game.module.loading;
using com.game.module.map;
using com.game.module.test;
using com.game.Public.LocalVar;
using com.game.start;
using com.game.utils;
using com.game.vo;
using com.u3d.bases.display.character;
using Assets.Scripts.com.game.module.Story;
using Com.Game.Module.Story;
using com.game.module.hud;
using com.game.module;
using com.game;
using Grid = Assets.Scripts.com.game.utils.Tile.Grid;

namespace com.game
{
    public class MapParser
    {
        /// <summary>
        /// Map display that LoadMap stops and disposes; it is set through SetAppMap and must be set
        /// before LoadMap runs.
        /// </summary>
        private AppMap _map;
        public MapDataVo mapDataVo;
        public SysMapVo MapVo;
        /// <summary>
        /// 1-based index into the entries of MapVo.resource; it is 0 only after construction or
        /// ResetMap.
        /// </summary>
        private uint _phase;
        /// <summary>
        /// Stored by LoadMap and invoked with the map id once LoadSceneBack has spawned the map
        /// contents.
        /// </summary>
        private MapCallback _callback;
        /// <summary>
        /// Instantiated scene prefab; destroyed at the start of each asset load and hidden or shown
        /// by HideMap and ShowMap.
        /// </summary>
        private GameObject _mapGameObject;
        private Transform _cameraTransform;
        private Transform midTransform = null;

        private uint _mapId;
        /// <summary>
        /// Number of entries in MapVo.resource, refreshed each time Phase is set; LoadMap compares
        /// the requested phase against it to detect the last phase.
        /// </summary>
        private uint _totalPhase;

        //进入场景出场效果 
        private byte _comeInPhaseType;
        /// <summary>
        /// Together with _comeInPhaseType, holds the second and third comma fields of the current
        /// phase entry, parsed by the Phase setter and exposed read-only.
        /// </summary>
        private byte _goOutPhaseType;

        /// <summary>
        /// Map data id taken from the first comma field of the current phase entry; for an entry
        /// such as "1001,2,3" it is 1001.
        /// </summary>
        private uint _mapResouceId;
        /// <summary>
        /// Written by the Phase setter with the same value as _mapResouceId, but only when the
        /// come-in and go-out fields parse.
        /// </summary>
        private uint _mapResouceIdPrev;///上一张地图

        //存储多个场景文件
        private Dictionary<string, string[]> dependDic = new Dictionary<string, string[]>();

        
        /// <summary>
        /// Special element positions cached by CacheMapTypes from mapDataVo and set to null by the
        /// Phase setter when its entry parses fully, so between those two calls they read null.
        /// </summary>
        public MapElementVo startPointVo;
        public MapElementVo bronPointVo;
        public MapTransferVo transPointVo;
        public MapTransferVo copyPointVo;
        public MapElementVo endPointVo;

        /// <summary>
        /// Last mode applied by UpdateFightMode; it starts at None, so the first chosen value that
        /// differs from None triggers a name refresh.
        /// </summary>
        public FightMode fightMode = FightMode.None;

		/// <summary>
		/// Barrier effect objects keyed by monsterBarrierGroup; an active object means the barrier
		/// is up and its tiles are unwalkable in the A* grid.
		/// </summary>
		public Dictionary<int, GameObject> barrierGameObjects = new Dictionary<int, GameObject>();
		/// <summary>
		/// NPC elements of the current map, rebuilt by ShowNpc and sorted nearest-first to the
		/// player as of that call.
		/// </summary>
		public List<MapElementVo> npcs = new List<MapElementVo> ();

        //预加载阶段场景
        private AssetBundleLoader _preloadPhaseLoader;
        /// <summary>
        /// _isPreloadPhaseLoadFinish gates checkMap; doRealLoadPreloadedMap clears it together with
        /// the loader and the preloaded data once the preloaded scene has been switched in.
        /// </summary>
        private bool _isPreloadPhaseLoadFinish;
        private bool _isPreloadPhaseLoad;
        private MapDataVo _preloadMapDataVo;

        /// <summary>
        /// Single shared parser created at type initialization; MachineNotRelive reads some of its
        /// values through this field directly.
        /// </summary>
        public static MapParser Instance = new MapParser();

        /// <summary>
        /// A map whose choice_pk has exactly one entry forces that entry, and any other length
        /// falls back to the player's own mode. Role names are re-initialized only when the chosen
        /// byte differs from fightMode. Any exception is logged, not thrown.
        /// </summary>
        public void UpdateFightMode()
        {
            try
            {
                if (this.MapVo == null) return;
                byte _val = 0;
                if (this.MapVo.choice_pk.Length == 1)
                {
                    _val = (byte)this.MapVo.choice_pk[0];
                }
                else
                {
                    _val = (byte)MeVo.instance.FightMode;
                }
                //没设置过新战斗模式，才刷头顶UI
                if ((byte)this.fightMode != _val)
                {
                    this.fightMode = (FightMode)_val;
                    AppMap.Instance.InitAllRoleName();
                }
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogError(ex.StackTrace);
            }
        }

        /// <summary>
        /// Compares the current id with a fixed value; LoadMapAssets uses it to decide on guide
        /// preloading and the one-time intro.
        /// </summary>
        public bool IsFirstMap
        {
            get {
                return _mapId == 99999;
            }
        }

        public void SetAppMap(AppMap map)
        {
            _map = map;
        }

        /// <summary>
        /// Zeroing id and phase makes the next LoadMap's same-map-and-phase shortcut fail for any
        /// nonzero id, so a full reload runs; MapVo and mapDataVo keep their values.
        /// </summary>
        public void ResetMap()
        {
            _mapId = 0;
            _phase = 0;
        }
		
		/// <summary>
		/// Copy-clear requirements parsed from MapVo.through_data on each LoadMap; ClearType holds
		/// through_con, and MonsterNum holds the monster count taken on the last phase.
		/// </summary>
		public List<CopyClearData> ClearData = new List<CopyClearData>();
		public int ClearType;
		public int MonsterNum;
        public bool IsShowMount;

        /// <summary>
        /// Copied from MapVo.need_synchronization by CacheMapTypes and cleared by its reset path.
        /// </summary>
        private bool _NeedSyn = false;
        public bool NeedSyn
        {
            get { return _NeedSyn; }
            set { _NeedSyn = value; }
        }

	    public bool IsAllCopyType;
        public bool IsCampWarMap;
		public bool IsPVPMap;
        public bool IsWildBoss;
        public bool IsCrystal;
        public bool IsShenMoDian;
        public bool IsMarryMap;  //婚礼地图
        public bool IsGuildMap;  //争霸赛地图
        public bool IsKingWarRank;  //王城争霸中立专区地图
        public bool IsKingWarFinals;    //王城争霸沙城决战地图
        public bool IsMySticalFb;    //神秘副本
        public bool IsJueZhanYiJi;
        public bool IsGuildPreBattleMap; //争霸赛预赛地图
        public bool IsGuildPromotionMap; //争霸赛晋级赛地图
        public bool IsConvoyMap;         //护送副本
        public bool IsCrossBoss;        //跨服世界BOSS
        public bool IsMPAKMap;           //多人切磋玩法
        public bool IsWildMap;
        public bool IsMirrorCopy;
        public bool IsSiege;            //攻城
        public bool IsCityMap;          //城镇 （安全点）
        public bool IsShowCallLove;      //是否显示呼叫情人
        public bool IsShowQuitTips;     //野外图不显示退出副本按钮
        public bool IsBabelTower;       //巴别塔副本
        public bool IsPUBGMap;
        public bool IsVoidLordMap;
        public bool IsStarCraftMap;
        public bool IsDevilsTowerMap;
        public bool IsAdamTempleMap;
        public bool IsWildLeaderMap;
        public bool IsDungeonTeamMap;
        public bool IsVoidInvasion;
        public bool IsGuildWar;
        public bool IsGuildRobber;
        public bool IsBloonTask;
        public bool IsTeamMap;          //组队地图
        public bool IsYearMonsterMap;   //年兽地图
        public bool IsDarkBoss;         //黑暗BOSS
        public bool IsFalseDarkBoss;    //霸业黑暗 boss
        public bool IsZorkDoorBoss;     //兹洛克之门
        public bool IsGuildBoss;        //公会BOSS
        public bool IsFalseWildLeaderMap;//虚假野外领主
		
		public bool Is4_1; //是否是祭坛复活地图

        public bool IsHangUp;
		public bool Is3_10;  // 不死神殿
        public bool IsGoldCopy;  // 金币副本
        public bool IsExpCopy;   // 经验副本
        public bool IsStarMaze;   // 星陨迷宫
        public bool IsPkRoom;     // 组队赛副本
        public bool isRedTower;   //红色塔吧
        public bool isLoveCopy;   //情人节副本
        public bool IsGuardMap;      // 气运守护副本
        public bool IsCrossTeamDuel; //	跨服大乱斗地图
        public bool IsPartyMap;
        public bool isBraveDuel;	//  勇者试炼副本
        public bool isStarWar;		// 	格斗之王副本
        public bool isTeamDungeon;	//  组队副本
        public bool isLevelingPlace;    // 练级之处
        public bool isDreamDemon;      // 梦境恶魔副本
        public bool isClimbTower;	//爬塔副本
        public bool isMaterialCopy;	//材料副本
        public bool isLimitTimeChallenge;	//限时挑战副本
        public bool IsMiningWarMap;    //矿坑地图
        public bool IsSoloMap;         //单人抢地雷
        public bool IsKingWarMap;       //王城争霸
        public bool isChallengeBoss;   //挑战BOSS副本
        public bool isChallengeBattle; //挑战战阵副本
        public bool isChallengeScore;  //战斗力挑战副本
        public bool isDragonBall;	//太古战场副本
        public bool isRobberTreasure;	//盗宝神殿地图
        public bool IsFishingMap;			//钓鱼
        public bool IsWorldLeader;			//世界BOSS
        public bool IsSYMK;			//霸业魔窟
        public bool IsVIPBOSS;				//VIPBOSS
        public bool IsBloodRuin;            //嗜血废墟
        public bool IsMySteriousPlacesMap;  //神秘之地
        public bool isChangeJob;

		/// <summary>
		/// With reset, writes false to each flag it names. Otherwise it derives the flags from
		/// MapVo.type, subtype, id or MapId and caches the point elements from mapDataVo, so both
		/// must already be loaded; LoadMap does this by setting MapId and Phase first. Several
		/// flags can be true together: type 4 with subtype 1 sets IsWildMap, Is4_1, IsShowCallLove
		/// and IsWildBoss, and clears IsShowQuitTips.
		/// </summary>
		public void CacheMapTypes(bool reset = false){
			if(reset){
                IsAllCopyType = IsGuildBoss = IsZorkDoorBoss = IsDarkBoss = IsFalseDarkBoss = IsAdamTempleMap = IsWildLeaderMap = IsFalseWildLeaderMap = IsShowQuitTips= IsJueZhanYiJi = IsMySticalFb= IsPVPMap = IsWildBoss = IsCrystal = IsShenMoDian = IsPUBGMap = IsMarryMap = IsGuildPreBattleMap = IsGuildPromotionMap = IsGuildMap = IsKingWarRank = IsKingWarFinals = IsGoldCopy = IsExpCopy = IsPkRoom = IsCrossBoss = IsGuardMap = isChangeJob = isMaterialCopy = IsShowCallLove =  IsVoidLordMap = IsBabelTower = IsSoloMap = IsKingWarMap = IsWorldLeader = false;
                isRedTower = IsSYMK = IsVIPBOSS = false;
                IsShowMount = false;
                IsStarMaze = false;
                IsFishingMap = false;
                NeedSyn = false;
                IsMPAKMap = false;
                IsCrossTeamDuel = false;
                IsWildMap = false;
                isStarWar = false;
                isTeamDungeon = false;
                isBraveDuel = false;
                IsMirrorCopy = false;
                IsMiningWarMap = false;
                IsCampWarMap = false;
                IsSiege = false;
                IsCityMap = false;
                isLevelingPlace = false;
                isDreamDemon = false;
                isClimbTower = false;
                isLimitTimeChallenge = false;
                isChallengeBoss = false;
                isChallengeBattle = false;
                IsStarCraftMap = false;
                IsDevilsTowerMap = false;
                IsDungeonTeamMap = false;
                isDragonBall = false;
                isRobberTreasure = false;
                IsVoidInvasion = false;
                IsBloonTask = false;
                IsTeamMap = false;
                IsYearMonsterMap = false;
                IsBloodRuin = false;
				Is4_1 = false;
                isChallengeScore = false;
                IsHangUp = false;
				Is3_10 = false;
			}
			else{
				IsAllCopyType = (MapVo.type == 2 || MapVo.type == 5 || MapVo.type == 6);
                // Delegates to IsBloodRuinMap, so the same type and subtype test also serves
                // checks on other maps.
                IsBloodRuin = IsBloodRuinMap(MapVo.type, MapVo.subtype);
                IsSYMK = (MapVo.type == 6 && MapVo.subtype == 39);
                IsVIPBOSS = (MapVo.type == 2 && MapVo.subtype == 39);
                IsFishingMap = (MapVo.type == 4 && MapVo.subtype == 7);
                IsSoloMap = (MapVo.type == 3 && MapVo.subtype == 6);  
                IsKingWarMap = (MapVo.type == 3 && MapVo.subtype == 9);
                IsShowCallLove = (MapVo.type == 4 && (MapVo.subtype == 1 || MapVo.subtype == 2));
                isDreamDemon = (MapVo.type == 4 && MapVo.subtype == 4);  // 梦境恶魔地图
                IsCityMap = (MapVo.type == 1);
				Is4_1 = (MapVo.type == 4 && MapVo.subtype == 1);
                IsMiningWarMap = (MapVo.type == 2 && MapVo.subtype == 37);      //矿坑  不死心脏
                // Tested against MapId, which the MapId setter has already stored, rather than
                // against the type fields.
                IsSiege = (MapId == 60008 || MapId == 60009);	//攻城战地图
                isBraveDuel = (MapVo.type == 5 && MapVo.subtype == 10);		//勇者试炼副本
                isStarWar = (MapVo.type == 5 && MapVo.subtype == 7); 			// 格斗之王副本
                IsCrossTeamDuel = (MapVo.type == 5 && MapVo.subtype == 31); // 跨服大乱斗地图
                IsMPAKMap = (MapVo.type == 6 && MapVo.subtype == 20);			// 多人切磋
                IsGuardMap = (MapVo.type == 2 && MapVo.subtype == 16);     //气运守护副本
                IsPVPMap = (MapVo.type == 5 && MapId == 40007 || MapId == 40006);
                IsWildBoss = (MapVo.type == 4 && MapVo.subtype != 4 && MapVo.type == 4 && MapVo.subtype != 5);
                IsWildMap = (MapVo.type == 4 && MapVo.subtype == 1);
                IsCrystal = ((MapVo.type == 5) && (MapVo.subtype == 6));
                IsShenMoDian = ((MapVo.type == 3) && (MapVo.subtype == 8));
                IsPUBGMap = ((MapVo.type == 6) && (MapVo.subtype == 24));
                IsStarCraftMap = ((MapVo.type == 6) && (MapVo.subtype == 25));
                IsVoidLordMap = ((MapVo.type == 6) && (MapVo.subtype == 26));
                IsAdamTempleMap = ((MapVo.type == 6) && (MapVo.subtype == 27));
                IsWildLeaderMap = ((MapVo.type == 6) && (MapVo.subtype == 28));
                IsDevilsTowerMap = (MapVo.type == 2 && MapVo.subtype == 4);
				IsFalseWildLeaderMap = (MapVo.type == 2 && MapVo.subtype == 40);
                IsDungeonTeamMap = (MapVo.type == 2 && MapVo.subtype == 31);
                IsGuildWar = (MapVo.type == 6 && MapVo.subtype == 30);
                IsVoidInvasion = (MapVo.type == 2 && MapVo.subtype == 33);
                IsMarryMap = (MapVo.type == 8);
                IsBabelTower = (MapVo.type == 6 && 23 == MapVo.subtype);
                IsGuildMap = (MapVo.type == 9);
                IsGuildPreBattleMap = (MapVo.type == 5 && MapVo.subtype == 11);
                IsGuildPromotionMap = (MapVo.id == 40015);
                IsKingWarRank = (MapVo.id == 96201);
                IsKingWarFinals = (MapVo.id == 96202);
                IsPartyMap = (MapVo.type == 11);
                IsMySticalFb = (MapVo.type == 6 && MapVo.subtype == 13);
                IsCrossBoss = (MapVo.type == 5 && MapVo.subtype == 4);
                IsGoldCopy = (MapVo.type == 2 && MapVo.subtype == 21);
                IsExpCopy = (MapVo.type == 2 && MapVo.subtype == 20);
                isLoveCopy = (MapVo.type == 6 && MapVo.subtype == 19);
                IsStarMaze = ((MapVo.type == 2 && MapVo.subtype == 22) || (MapVo.type == 6 && MapVo.subtype == 12));
                isRedTower = (MapVo.type == 6 && MapVo.subtype == 18);
                IsPkRoom = (MapVo.type == 6 && MapVo.subtype == 16);
                IsConvoyMap = (MapVo.type == 6 && MapVo.subtype == 17);
                IsCampWarMap = (MapVo.type == 4 && MapVo.subtype == 5);
                // Plain copies of table booleans rather than type tests.
                IsShowMount = MapVo.can_ride;
                NeedSyn = MapVo.need_synchronization;
                // Reads IsWildMap and IsGuildMap, so it must stay after the lines that set them;
                // type 4 with subtype 2 gives false here.
                IsShowQuitTips =  (!IsWildMap) && (!IsGuildMap) && !(MapVo.type==4 && MapVo.subtype==2);
                // Element lookups on mapDataVo that refill the fields the Phase setter set to
                // null.
                startPointVo = mapDataVo.getStartPointVo();
                bronPointVo = mapDataVo.getBornPointVo();
                transPointVo = mapDataVo.getTransPointVo();
                copyPointVo = mapDataVo.getCopyPointVo();
                endPointVo = mapDataVo.getEndPointVo();
                isTeamDungeon = (MapVo.type == 5 && MapVo.subtype == 8);
                IsMirrorCopy = (MapVo.mirror_mapid != 0);
                isLevelingPlace = (MapVo.id == 60020);
                isClimbTower = (MapVo.type == 2 && MapVo.subtype == 4);
                isMaterialCopy = (MapVo.type == 2 && MapVo.subtype == 1);
                isLimitTimeChallenge = (MapVo.type == 2 && MapVo.subtype == 27);
                isChallengeBoss = (MapVo.type == 2 && MapVo.subtype == 30);
                isChallengeBattle = (MapVo.type == 3 && MapVo.subtype == 34);
                isDragonBall = (MapVo.type == 2 && MapVo.subtype == 32);
                isRobberTreasure = (MapVo.type == 6 && MapVo.subtype == 29);
                isChangeJob = (MapVo.type == 2 && MapVo.subtype == 6);
                IsGuildRobber = (MapVo.type == 6 && MapVo.subtype == 11);
                IsBloonTask = (MapVo.type == 2 && MapVo.subtype == 34);
                // Composite of flags set above, so it must follow all of them.
                IsTeamMap = (IsBloonTask || IsDungeonTeamMap || isDragonBall || IsVoidInvasion || IsGuildRobber);//组队副本
                IsYearMonsterMap = (MapVo.type == 2 && MapVo.subtype == 35);
                IsFalseDarkBoss = (MapVo.type == 2 && MapVo.subtype == 41);
                // Includes IsFalseDarkBoss from the previous line, so the two lines must stay in
                // this order.
                IsDarkBoss = ((MapVo.type == 6 && MapVo.subtype == 31) || IsFalseDarkBoss);//BOSS王城
                IsZorkDoorBoss = (MapVo.type == 6 && MapVo.subtype == 32);
                IsWorldLeader = (MapVo.type == 6 && MapVo.subtype == 33);
                IsGuildBoss = (MapVo.type == 6 && MapVo.subtype == 38);
                IsMySteriousPlacesMap = (MapVo.type == 2 && MapVo.subtype == 38);
                isChallengeScore = (MapVo.type == 3 && MapVo.subtype == 34);
                IsHangUp = (MapVo.type == 6 && MapVo.subtype == 20);
				Is3_10 = (MapVo.type == 3 && MapVo.subtype == 10);
			}
		}
		
		/// <summary>
		/// True when any of four cached flags is set; meaningful only after CacheMapTypes has run
		/// for the current map.
		/// </summary>
		public bool IsBossMap
		{
			get{
                return IsWorldLeader || IsDarkBoss || IsFalseWildLeaderMap || IsSYMK;
			}
		}

        /// <summary>
        /// Type and subtype test kept outside CacheMapTypes so callers can check a map other than
        /// the current one.
        /// </summary>
        public bool IsBloodRuinMap(int type, int subType)
        {
            return (type == 2 && subType == 36);
        }

		/// <summary>
		/// Combines two cached flags with a fixed map id and Is3_10; the last two are read through
		/// the static Instance rather than through this object.
		/// </summary>
		public bool MachineNotRelive
		{
			get{
                return IsSoloMap || IsMiningWarMap || Instance.MapId == 12012 || Instance.Is3_10;
			}
		}
		
		/// <summary>
		/// Only monsters qualify. For them the result is true on a dark boss map that is not the
		/// false variant, or on robber treasure or world leader maps. Because &amp;&amp; binds
		/// tighter than ||, the false dark boss exclusion applies only to the dark boss term.
		/// </summary>
		public bool IsNotCutHpMonsterMap(BaseRoleVo vo)
		{
            if (vo is MonsterVo)
            {
                if (IsDarkBoss && !IsFalseDarkBoss || isRobberTreasure || IsWorldLeader)
                {
                    return true;
                }
            }

            return false;
		}

        /// <summary>
        /// Needs both the fishing map flag and the player's own IsSafe state from
        /// AppMap.Instance.me, so the player must exist.
        /// </summary>
        public bool IsFishArea()
        {
            return IsFishingMap && AppMap.Instance.me.IsSafe;
        }

        /// <summary>
        /// 根据地图ID和阶段获取MapDataVo.
        /// </summary>
        /// <returns>The map data vo.</returns>
        /// <param name="tMapId">T map identifier.</param>
        /// <param name="tPhase">T phase.</param>
        public static MapDataVo GetMapDataVo(uint tMapId, uint tPhase)
        {
            // Picks the phase entry from the map's resource list and returns the map data named by
            // the entry's first comma field. tPhase is 1-based, and 0 wraps round as uint, leaving
            // no valid entry. GetTileVal, isCanMoveByTile and IsClickOutOfMap call this with phase
            // 1 for maps other than the current one.
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(tMapId);
            string[] arr = StringUtils.GetValueListFromString1(mapVo.resource);
            string mapDataVoId = arr[tPhase - 1].ToString();
            string[] vars = StringUtils.GetValueListFromString(mapDataVoId, ',');
            mapDataVoId = vars[0];
            return BaseDataMgr.instance.GetMapDataVo(Convert.ToUInt32(mapDataVoId));
        }

        //当前加载地图id
        public uint MapId
        {
            get { return _mapId; }
            set
            {
                // Setting the id also looks up MapVo and reapplies the fight mode, so Phase, which
                // reads MapVo.resource, must be set after it.
                _mapId = value;
                MapVo = BaseDataMgr.instance.GetMapVo(_mapId);
                UpdateFightMode();
            }
        }
        ///<summary>
        ///地图的总阶段数
        ///</summary>
        public uint TotalPhase
        {
            get
            {
                return _totalPhase;
            }
        }
        //新建当前阶段  地图场景文件名中就包含当前阶段
        public uint Phase
        {
            get
            {
                return _phase;
            }
            set
            {
                // Parses the same resource string as GetMapDataVo: arr holds one entry per phase,
                // and an entry such as "1001,2,3" gives map data 1001, come-in type 2 and go-out
                // type 3. mapDataVo and the resource id are updated before the try, so they change
                // even when a short entry makes Byte.Parse throw. In that case the previous-id and
                // point resets inside the try are skipped and the error is logged.
                _phase = value;
                string[] arr = StringUtils.GetValueListFromString1(MapVo.resource);
                string mapDataVoId = arr[Phase - 1].ToString();
                string[] vars = StringUtils.GetValueListFromString(mapDataVoId, ',');
                mapDataVoId = vars[0];

                _totalPhase = (uint)arr.Length;

                _mapResouceId = Convert.ToUInt32(mapDataVoId);
                mapDataVo = BaseDataMgr.instance.GetMapDataVo(_mapResouceId);

                try
                {
                    _comeInPhaseType = Byte.Parse(vars[1]);
                    _goOutPhaseType = Byte.Parse(vars[2]);

                    _mapResouceIdPrev = _mapResouceId;

                    startPointVo = null;
                    bronPointVo = null;
                    transPointVo = null;
                    endPointVo = null;
                    copyPointVo = null;
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogError(e.StackTrace);
                }
            }
        }

        /// <summary> 获取当前地图的主怪物名字（用于战报界面）

        public string GetMonsterName()
        {
            
            // Returns the name of the first type-5 element that has a monster record. If there is
            // none, it falls back to the first SysBossFight row whose map equals MapId, and
            // finally to an empty string.
            if (mapDataVo!=null )
            {
                foreach (MapElementVo mapelement in mapDataVo.elements)
                {
                    if (mapelement.itemType == 5)
                    {
                        SysMonsterVo monsterinfo = BaseDataMgr.instance.GetDataById<SysMonsterVo>((uint)mapelement.id);
                        if (monsterinfo != null)
                        {
                            return monsterinfo.name;
                        }
                    }
                }
            }
            SysBossFight boss = BaseDataMgr.instance.GetDataListByType<SysBossFight>().Find(o =>
            {
                return o.map == MapId;
            });
            if (boss != null)
            {
                SysMonsterVo monster = BaseDataMgr.instance.GetDataById<SysMonsterVo>(boss.monster);
                if (monster != null)
                {
                    return monster.name;
                }
            }
            return string.Empty;
        }
        public byte comeInPhaseType
        {
            get { return _comeInPhaseType; }
        }

        public byte goOutPhaseType
        {
            get { return _goOutPhaseType; }
        }

        //小场景资源ID  04003047.unity3d
        public uint MapResouceId
        {
            get { return _mapResouceId; }
        }

        //最后一张场景资源ID  04003047.unity3d
        public uint MapResouceIdPrev
        {
            get { return _mapResouceIdPrev; }
        }
        /// <summary>
        /// 最远景层，天空地图视差的时候需要.
        /// </summary>
        /// <value>The far layer1.</value>
        public Transform FarLayer1{get;set;}

        /// <summary>
        /// 相机层
        /// </summary>
        /// <value>The camera transform.</value>
        public Transform CameraTransform
        {
            get { return _cameraTransform; }
        }

        public Transform MidTransform
        {
            get { return midTransform; }
        }
        /// <summary>
        /// Map width and height from mapDataVo, written by ResetLayer after each scene load.
        /// </summary>
        public Vector2 MapWh{get;set;}
        private bool _isChange = true;

        /// <summary>
        /// Mirrors its value into the player's IsUnbeatable. LoadMap sets it true before tearing
        /// down the old map, and LoadSceneBack sets it false once the new map is populated, so the
        /// player stays flagged unbeatable in between.
        /// </summary>
        public bool IsChange
        {
            get
            {
                return _isChange;
            }
            set
            {
                _isChange = value;
                if (_isChange)
                {
                    MeVo.instance.IsUnbeatable = true;
                }
                else
                {
                    MeVo.instance.IsUnbeatable = false;
                }
            }
        }

        public GameObject MapGameObject
        {
            get { return _mapGameObject; }
        }

        /// <summary>
        /// 当前地图出生后是否需要播放出生带来的动作.
        /// </summary>
        /// <returns><c>true</c>, if born show was needed, <c>false</c> otherwise.</returns>
        public bool NeedBornShow()
        {
            // Scans type-5 elements for a monster record with born_show equal to 1; returns false
            // when there is no map data or no such monster.
            if (mapDataVo == null)
            {
                return false;
            }
            foreach (MapElementVo mapelement in mapDataVo.elements)
            {
                if (mapelement.itemType == 5)
                {
                    SysMonsterVo monsterinfo = BaseDataMgr.instance.GetDataById<SysMonsterVo>((uint)mapelement.id);
                    if (monsterinfo != null && monsterinfo.born_show == 1)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The float helpers here convert both coordinates with TileConstant.ToTile and test bits
        /// of the tile value through isType; positions off the grid read 0 and so test false.
        /// </summary>
        public bool isHalf_Transparent(float fx, float fy)
        {
            return isType(fx, fy, 2);
        }

        public bool IsStairs(float fx, float fy)
        {
            return isType(fx, fy, 32);
        }

        public bool IsFallArea(float fx, float fy)
        {
            return isType(fx, fy, 128);
        }

        ///不可行走点（墙壁...）
        public bool IsStopArea(float fx, float fy)
        {
            return isType(fx, fy, 16);
        }

        public bool IsStopAreaTile(int tx, int ty)
        {
            return IsTypeTile(tx, ty, 16);
        }

        public bool IsGround(float fx, float fy)
        {
            return IsGroundTile(TileConstant.ToTile(fx), TileConstant.ToTile(fy));
        }

        /// <summary>
        /// Ground means bit 1 is set and none of bits 32, 16 or 128 is set; a value of 9 (1|8) is
        /// ground, while 33 (1|32) is not.
        /// </summary>
        public bool IsGroundTile(int tx, int ty)
        {
            byte val = GetTileVal(tx, ty);
            if (!IsTypeByVal(val, 1))
            {
                return false;
            }

            if (IsTypeByVal(val, 32))
            {
                return false;
            }

            if (IsTypeByVal(val, 16))
            {
                return false;
            }

            if (IsTypeByVal(val, 128))
            {
                return false;
            }

            return true;
        }

        /**
         * 是否可选中的点
         * 可行走的区域可被选中
         * 障碍物不可被选中
         * 危险区域不可被选中
         * 楼梯/下坠区域可被选中
         */
        public bool CanSelect(int tx, int ty, uint mapId = 0)
        {
            // Runs the same tests as IsGroundTile except that bit 32 is allowed, so a value of 33
            // can be selected but is not ground. A nonzero mapId other than the current one reads
            // that map's phase-1 tiles.
            byte val = GetTileVal(tx, ty, mapId);
            if (!IsTypeByVal(val, 1))
            {
                return false;
            }

            if (IsTypeByVal(val, 16))
            {
                return false;
            }

            if (IsTypeByVal(val, 128))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares tile coordinates, so two positions inside one tile count as the same even when
        /// their floats differ.
        /// </summary>
        public bool IsSameTile(float fx1, float fy1, float fx2, float fy2)
        {
            int tx1 = TileConstant.ToTile(fx1);
            int ty1 = TileConstant.ToTile(fy1);

            int tx2 = TileConstant.ToTile(fx2);
            int ty2 = TileConstant.ToTile(fy2);
            return tx1 == tx2 && ty1 == ty2;
        }

        /// <summary>
        /// True if any of bits 64, 128 or 32 is set on the tile under the position.
        /// </summary>
        public bool CanJumpDown(float fx, float fy)
        {
            return isType(fx, fy, 64) || isType(fx, fy, 128) || isType(fx, fy, 32); ;
        }
        /// <summary>
        /// 是否是安全区
        /// </summary>
        public bool isHalf_Safe(float fx, float fy)
        {
            // Uses fx * 5 truncated toward zero instead of TileConstant.ToTile, so 2.3 becomes
            // tile 11. A value of 0, which GetTileVal also returns off the grid, counts as safe,
            // as does any value with bit 8.
            int tx = (int)(fx * 5f);
            int ty = (int)(fy * 5f);
            byte val = GetTileVal(tx, ty);
            if (val == 0)
            {
                return true;
            }
               
            if ((val & 8) != 0) 
            {
                return true; 
            }
            return false;
        }

        /// <summary>
        /// Same rule as the overload above, but it also returns the raw tile value through type, so
        /// callers can test further bits without a second lookup.
        /// </summary>
        public bool isHalf_Safe(float fx, float fy, out byte type)
        {
            int tx = (int)(fx * 5f);
            int ty = (int)(fy * 5f);
            type = GetTileVal(tx, ty);
            if (type == 0)
            {
                return true;
            }

            if ((type & 8) != 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tests bit 8 only; unlike isHalf_Safe, a zero value is not safe here.
        /// </summary>
        public bool IsSafeTile(int tx , int ty)
        {
            return IsTypeTile(tx, ty, 8);
        }

        public bool isType(float fx, float fy, int type)
        {
            int tx = TileConstant.ToTile(fx);
            int ty = TileConstant.ToTile(fy);
            return IsTypeTile(tx, ty, type);
        }

        /// <summary>
        /// True when any bit of type is set in val, so a mask with several bits, such as 48,
        /// matches a tile carrying either one.
        /// </summary>
        public bool IsTypeByVal(byte val, int type)
        {
            return (val & type) != 0;
        }

        public bool IsTypeTile(int tx, int ty, int type)
        {
            return IsTypeByVal(GetTileVal(tx,ty), type);
        }

        public bool IsStairsTile(int tx, int ty)
        {
            return IsTypeTile(tx, ty, 32);
        }

        /// <summary>
        /// Reads the current map's tiles unless tarMapId names another map; in that case it looks
        /// up that map's phase-1 data on each call. Coordinates outside tileCol by tileRow return
        /// 0, and the array is indexed [column, row].
        /// </summary>
        public byte GetTileVal(int tx, int ty,uint tarMapId = 0)
        {
            MapDataVo dataVo = mapDataVo;
            if (tarMapId != 0 && tarMapId != MapId)
            {
                dataVo = GetMapDataVo(tarMapId, 1);
            }
            if (tx < 0 || ty < 0 || ty >= dataVo.tileRow || tx >= dataVo.tileCol)
            {
                return 0;
            }
           return dataVo.tiles[tx, ty];
        }

        /// <summary>
        /// Keeps the A* grid and the tile array in step. A value of 1 installs a fresh walkable
        /// node, while any other value passes null for that node, and then the raw value is stored.
        /// </summary>
        public void ChangeTileVal(int tx, int ty, byte val)
        {
            Astar astar = AutoRoad.intance.GetAstar();
            Node node = null;

            if (val == 1) node = new Node(tx, ty);
            astar.grid.ChangeGridNode(tx, ty, node);
            mapDataVo.tiles[tx, ty] = val;
        }
        /// <summary>
        /// For the current map this is the tile test below. For another map it builds a Grid from
        /// that map's phase-1 data and treats a tile as walkable when the grid has a node there; it
        /// returns false when no data is found.
        /// </summary>
        public bool isCanMoveByTile(uint mapId, int x, int y)
        {
            if (mapId == MapId)
            {
                return isCanMoveByTile(x, y);
            }
            MapDataVo vo = GetMapDataVo(mapId, 1);
            if (vo == null)
            {
                return false;
            }
            Grid grid = new Grid(vo);
            return grid.getNode(x, y) != null;
        }

        /**
         * 当前点是否可以行走
         * 

         * @return
         */
        public bool isCanMoveByTile(int x, int y)
        {
            // Rejects out-of-range tiles, then any zero value or one with bit 16; unlike
            // IsCanMoveByVal it does not require bit 1, so a value of 8 passes here.
            if (x < 0 || y < 0 || y >= mapDataVo.tileRow || x >= mapDataVo.tileCol)
            {
                return false;
            }
            byte val = GetTileVal(x, y);
            if (val == 0 || (val & 16) != 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Decides walkability from the value alone: bit 16 blocks, and otherwise bit 1 is
        /// required, so 17 fails and 9 passes.
        /// </summary>
        public bool IsCanMoveByVal(byte val)
        {
            if (IsTypeByVal(val, 16))
            {
                return false;
            }
            return IsTypeByVal(val, 1);
        }

        /**
         * // 区域4 危险区域
         * // 16 不可行走点
        */
        public bool isCanStandByTile(int x, int y)
        {
            // A zero value, bit 16 or bit 128 each make a tile unfit to stand on; bit 32 is still
            // accepted, so 33 passes.
            byte val = GetTileVal(x, y);
            if (val == 0) return false;
            if ((val & 16) != 0) return false;//不可行走点
            if ((val & 128) != 0) return false;//下坠区域
            return true;
        }
        /// <summary>
        /// 判断一个点是否出了地图边界（根据新加的左下角为正方形区域）
        /// </summary>
        /// <returns></returns>
        public bool IsClickOutOfMap(int x,int y,uint mapId)
        {
            // Chooses its data the same way as GetTileVal, then reports out of map for negative
            // coordinates or a column at or past tileCol.
            MapDataVo dataVo = mapDataVo;
            if (mapId != 0 && mapId != MapId)
            {
                dataVo = GetMapDataVo(mapId, 1);
            }
            if (x < 0 || y < 0 || x >= dataVo.tileCol)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Asks the A* grid rather than the tile array, so the answer reflects barriers raised
        /// through DoTileDataByBarrier.
        /// </summary>
        public bool IsWalkable(int x, int y)
        {
            return AutoRoad.intance.GetAstar().getTileWalkable(x, y);
        }

        /// <summary>
        /// Runs after the scene prefab is instantiated: it stores the map size, reactivates the map
        /// object or finds one named Map, and reloads its shaders. The object must contain Stages,
        /// whose first child holds bg and mid; FarLayer1, CameraTransform and MidTransform then
        /// serve as parents for scene effects.
        /// </summary>
        private void ResetLayer()
        {
            MapControl.Instance.curMapId = this.MapId;

            Vector2 t_size = new Vector2();
            t_size.x = mapDataVo.width;
            t_size.y = mapDataVo.height;
            MapWh = t_size;
            if (_mapGameObject != null)
            {
                _mapGameObject.SetActive(true);
            }
            else
            {
                _mapGameObject = GameObject.Find("Map");
            }
            ModelEffectManager.ReloadShader(MapGameObject);
            Transform t_stop = MapGameObject.transform.Find("Stages");
            Transform t_stage0 = FarLayer1 = t_stop.GetChild(0);
            _cameraTransform = t_stage0.Find("bg");
            midTransform = t_stage0.Find("mid");
        }

        /// <summary>
        /// 隐藏地图
        /// </summary>
        public void HideMap()
        {
            if (MapGameObject == null)
            {
                return;
            }
            MapGameObject.SetActive(false);
        }

        /// <summary>
        /// 显示地图
        /// </summary>
        public void ShowMap()
        {
            if (MapGameObject == null)
            {
                return;
            }
            MapGameObject.SetActive(true);
        }

        /// <summary>
        /// 地图是否显示聊天
        /// </summary>
        public bool IsShowChat(uint mapId)
        {
            // Returns false when the map's talk_button flag is set, and true otherwise, including
            // when no map record exists.
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapId);
            if (mapVo != null && mapVo.talk_button)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取地图名字
        /// </summary>
        public string GetMapName(uint mapId)
        {
            string mapName = string.Empty;
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapId);
            if (mapVo != null)
            {
                mapName = mapVo.name;
            }
            return mapName;
        }

		/**** 障碍物处理 **/
		public MapElementVo GetBarrierVo(byte monsterWave){
			// Returns the first barrier whose monsterBarrierGroup equals the wave, or null when
			// the map has no barrier data or no barrier matches.
			if (mapDataVo == null || mapDataVo.barriers == null) return null;
			for(int i = 0; i< mapDataVo.barriers.Length; i++){
				if (mapDataVo.barriers[i].monsterBarrierGroup == monsterWave) {
					return mapDataVo.barriers [i];
				}
			}
			return null;
		}
		
		/**
		 * 只能同时只能打开一个障碍物
		 * */
		public void DoTileDataByBarrier(byte monsterWave,bool value,bool force = false){
			// value true raises a barrier (object shown, tiles blocked) and false lowers it.
			// Lowering a wave without force first raises every lower-numbered wave's barrier, then
			// lowers the requested one: for wave 3 that raises 0, 1 and 2 and lowers 3. Higher
			// waves are left alone, and raising or forcing skips the loop.
			if (!value && !force) {
				for(byte i=0; i< monsterWave; i++){
					MapElementVo temp = GetBarrierVo(i);
					if(temp != null){
						DoTileDataByBarrier(temp,true);
					}
				}
			}
			DoTileDataByBarrier (GetBarrierVo (monsterWave), value);
		}
        /// <summary>
        /// 得到当前没有被筑起的障碍物
        /// </summary>
        /// <returns></returns>
        public MapElementVo GetCurrentOpenBarrier()
        {
            // Returns the barrier data for the first registered object that exists but is
            // inactive; when several qualify, which one comes first depends on the dictionary's
            // enumeration order.
            foreach (int key in barrierGameObjects.Keys)
            {
                if (barrierGameObjects[key] != null && barrierGameObjects[key].activeSelf == false)
                {
                    return GetBarrierVo((byte)key);
                }
            }
            return null;
        }
		
		/// <summary>
		/// Returns early for a null barrier, a group with no registered object, or an object
		/// already in the requested state. Otherwise true shows the object and marks each listed
		/// tile unwalkable in A*, and false does the reverse. barriersX and barriersZ are read in
		/// pairs, so barriersZ must be at least as long as barriersX.
		/// </summary>
		public void DoTileDataByBarrier(MapElementVo barrier,bool value,bool force = false){
			if (barrier == null)
				return;
			if (!barrierGameObjects.ContainsKey (barrier.monsterBarrierGroup))
				return;
			if (barrierGameObjects[barrier.monsterBarrierGroup].activeSelf == value)
				return;
			barrierGameObjects[barrier.monsterBarrierGroup].SetActive(value);
			for (int i = 0; i < barrier.barriersX.Length; i++) {
				AutoRoad.intance.GetAstar().setTileWalkable (barrier.barriersX [i], barrier.barriersZ [i], !value);
			}
		}
		
		/// <summary>
		/// 解锁一个地图上的所有障碍
		/// </summary>
		/// <param name="unlock">If set to <c>true</c> unlock.</param>
		public  void UnLockAllBarrier(bool unlock = true)
		{
			// With unlock, every barrier tile becomes walkable in A* while the barrier objects
			// stay as they are. Without it, each tile's walkability is restored from its object,
			// walkable when the object is inactive. That second path needs every group already in
			// barrierGameObjects, since the indexer is used directly.
			MapElementVo[] t_barriers = mapDataVo.barriers;
			if(t_barriers!=null && t_barriers.Length > 0)
			for(int i = 0; i < t_barriers.Length;i++)
			{
				MapElementVo temp = t_barriers[i];
					for (int j = 0; j < temp.barriersX.Length; j++) {
					if(unlock)
					{
						AutoRoad.intance.GetAstar().setTileWalkable (temp.barriersX [j], temp.barriersZ [j], unlock);
					}
					else
					{
						AutoRoad.intance.GetAstar().setTileWalkable (temp.barriersX [j], temp.barriersZ [j],!barrierGameObjects[temp.monsterBarrierGroup].activeSelf);

					}
					}
			}
		}
        /// <summary>
        /// 创建地图障碍
        /// </summary>
		private void ShowBarrier()
		{
			//障碍特效
			MapElementVo[] barriers = mapDataVo.barriers;
			// Creates one effect per barrier. Each creation callback registers its object and
			// raises the barrier. The last callback to finish lowers the player's current monster
			// wave, if one is set, which also keeps the earlier waves raised.
			if (barriers != null) {
				int count = 0;
				for (int j = 0; j < barriers.Length; j++) {
					// temp is declared inside the loop, so each callback captures its own barrier,
					// while count is shared by all of them.
					MapElementVo temp = barriers[j];
					Effect effect = new Effect ();
					effect.URL = UrlUtils.GetMainEffectUrl("20057");
					effect.BasePosition = Vector3.zero;
					effect.Offset = Vector3.zero;
					effect.NeedCache = true; 
					effect.CreatedCallback = 
                                        delegate(GameObject gameobject) 
                                        { 
	                        // Stretches the effect between the two end points: centre at their
	                        // midpoint, right axis along the segment, x scale of distance / 4. End
	                        // points (0,0) and (8,6) give distance 10, position (4, 0, 3) and x
	                        // scale 2.5.
	                        float xa = temp.barrierPt1X;
							float za = temp.barrierPt1Z;
							float xb = temp.barrierPt2X;
							float zb = temp.barrierPt2Z;
							float distance = Vector2.Distance (new Vector2 (xa, za), new Vector2 (xb, zb));
							// Starting inactive lets the DoTileDataByBarrier call below see a
							// state change, activate the object and block its tiles.
							// Dictionary.Add throws if the group is already registered.
							gameobject.SetActive (false);
							gameobject.name = "barrier" + temp.monsterBarrierGroup;
							gameobject.transform.position = new Vector3 ((xa + xb) / 2, 0, (za + zb) / 2);
							gameobject.transform.right = new Vector3 (xb - xa, 0, zb - za);
							gameobject.transform.localScale = new Vector3 (distance / 4, 1, 1);
							barrierGameObjects.Add (temp.monsterBarrierGroup, gameobject);
							DoTileDataByBarrier (temp, true);
							count++;
							// Comparing against barriers.Length waits for every creation callback,
							// in whatever order they arrive.
							if (count == barriers.Length) {
								if(MeVo.instance.monWave != 0)
								DoTileDataByBarrier (MeVo.instance.monWave, false);
							}
										};
                        EffectMgr.Instance.CreateSkillEffect(effect, true, true);

				}
			}
		}

        /// <summary>
        /// 创建场景陷阱（装饰物）
        /// </summary>
		private void ShowTrap()
		{
			// Background elements with a nonzero id become traps; the element's z goes into the
			// trap's Y, and its id serves as both Id and TrapId.
			List<MapElementVo> mapelements = mapDataVo.getMapBackGroundVos();
            if (mapelements != null)
            {
                for (int i = 0; i < mapelements.Count; i++)
                {
                    MapElementVo mapelement = mapelements[i];
                    if (mapelement.id == 0)
						continue;
                    TrapVo imgVo = new TrapVo();
                    imgVo.Id = (uint)mapelement.id;
                    imgVo.X = mapelement.x;
                    imgVo.Y = mapelement.z;
                    imgVo.TrapId = (uint)mapelement.id;

                    DisplayCreater.CreateTrap(imgVo, true);
                }
            }
		}

        /// <summary>
        /// 创建助手/NPC/便利店
        /// </summary>
		private void ShowNpc()
		{
			// Rebuilds npcs from type-4 elements, sorts them nearest-first and creates them in
			// that order, so NPCs near the player are requested first.
			npcs.Clear();
			
			foreach(MapElementVo mapelement in mapDataVo.elements)
			{
				if(mapelement.itemType != 4)
					continue;
				uint npcId = (uint)mapelement.id;
				npcs.Add(mapelement);
			}
			SortNpcByDis (npcs);
			for(int i = 0; i < npcs.Count; i++)
			{
				MapElementVo t_mapelement = npcs[i];
				NpcMgr.Instance.CreateNpc((uint)t_mapelement.id,t_mapelement.x,t_mapelement.z);
			}
		}
		/**根据身边距离远近从新排序 **/
		void SortNpcByDis(List<MapElementVo> list){
			// Orders by Manhattan tile distance from the player's tile: with the player at (10,
			// 10), an NPC at (12, 7) scores 2 + 3 = 5 and sorts before one at (10, 16) scoring 6.
			// Equal distances compare as 0, and List.Sort is not stable, so the relative order of
			// ties is not fixed.
			ushort meX,meY;
			AppMap.Instance.me.GetTilePos (out meX, out meY);
			list.Sort (delegate(MapElementVo x, MapElementVo y) {
				int disX = Math.Abs (meX - x.tx) + Math.Abs (meY - x.ty);
				int disY = Math.Abs (meX - y.tx) + Math.Abs (meY - y.ty);
				if(disX<disY) return -1;
				if(disX == disY) return 0; 
                else return 1;
			}
			);
		}

        /// <summary>
        /// 设置NPC任务标识
        /// </summary>
		public void SetNpcTaskEffect()
        {
			// Applies the task marker to every NPC display currently listed by AppMap.
			List<NpcDisplay> t_npcDisplayList = AppMap.Instance.NpcDisplayList;
			for(int i = 0 ; i < t_npcDisplayList.Count ; i++)
			{
				TaskNavigator.Instance.SetNpcTaskEffect(t_npcDisplayList[i]);
			}
		}

        /// <summary>
        /// 下墙壁和墙壁上是否可以行走.
        /// </summary>
        /// <returns><c>true</c>, if can move was ised, <c>false</c> otherwise.</returns>
        /// <param name="fx">Fx.</param>
        /// <param name="fy">Fy.</param>
        public bool isCanMove(float fx, float fy)
        {
            // Negative positions are rejected first because the int cast truncates toward zero, so
            // -0.1 * 5 would otherwise become tile 0. A position of 2.3 maps to tile 11.
            if (fx < 0 || fy < 0)
            {
                return false;
            }
            int  tx = (int)(fx * 5f);
            int ty = (int)(fy * 5f);
            return isCanMoveByTile(tx, ty);
        }

        /// <summary>
        /// 是否可以移动和当前 tile坐标.
        /// </summary>
        /// <returns><c>true</c>, if can move was ised, <c>false</c> otherwise.</returns>
        /// <param name="fx">Fx.</param>
        /// <param name="fy">Fy.</param>
        /// <param name="x">The x coordinate.</param>
        /// <param name="y">The y coordinate.</param>
        public bool CanMove(float fx, float fy, out int tx, out int ty)
        {
             // Applies the same times-five truncation as isCanMove without its sign check, and
             // returns the computed tile through tx and ty whatever the result.
             tx = (int)(fx * 5f);
             ty = (int)(fy * 5f);
             return isCanMoveByTile(tx, ty);
        }

		
        /**
         * 返回一条飞行路径
         */ 
        public List<int> GetFlyPath(uint k1, uint k2)
        {
            // Looks up the node list stored under k1 and then k2 in the map's jump data; returns
            // null when there is no jump data or either key is missing.
            Dictionary<uint, Dictionary<uint, MapJumpVo>> flyData = mapDataVo.jumpNodes;
            if (flyData == null)
            {
                return null;
            }

            if (flyData.ContainsKey(k1) && flyData[k1].ContainsKey(k2))
            {
                return flyData[k1][k2].nodes;
            }

            return null;
        }

        /// <summary>
        /// 是否是普通地图
        /// </summary>
        /// <returns></returns>
        public bool IsCommonMap()
        {
            // True for types 1 and 4, and false before any map record is loaded.
            return MapVo != null && (MapVo.type == 1 || MapVo.type == 4);
        }

        /// <summary>
        /// Compares against the SysMapVo enums and reads MapVo directly, so a map must already be
        /// loaded.
        /// </summary>
        public bool IsStoryCopy()
        {
            return MapVo.type == (int)SysMapVo.MapType.dungeon && MapVo.subtype == (int)SysMapVo.DungeonType.pve;
        }

        /// <summary>
        /// 获取当前位置(pixels)前方（向量）最多(max)个可行走的位置(pixels)。并且返回前方
        /// </summary>
        /// <param name="max"></param>
        /// <param name="dir"></param>
        /// <param name="curPos"></param>
        /// <returns></returns>
        public Vector3 FindForward(int max, int dir,Vector3 curPos)
        {
            // Walks tile by tile along x, left for direction 4 and right otherwise, for up to max
            // steps, stopping on the last movable tile; y is unchanged. Starting at x = 10 with
            // max 3 heading right, if tile 12 is blocked the walk ends at 11. A max of 0 returns
            // the starting tile converted back to pixels.
            Vector3 nextTiles = TileConstant.ToTile(curPos);
            int x = (int)nextTiles.x;
            int y = (int)nextTiles.y;
            int c = 0;
            int move = dir == 4 ? -1 : 1;//4 left 6 right
            while (c < max)
            {
                c++;
                x += move;
                if (!isCanMoveByTile(x, y))
                {
                    x -= move;
                    break;
                }
            }
            nextTiles.x = x;
            return TileConstant.ToPiexls(nextTiles);
        }

        /// <summary>
        /// 切换到已预加载的阶段场景
        /// </summary>
        private void doRealLoadPreloadedMap()
        {
            // Plays the phase-change effect, which closes the settings view when it ends, and
            // switches Unity to the preloaded level by name. After a 0.01 s timer the loader's
            // bundle is unloaded and the preload fields are reset so another preload can start.
            // The usual LoadSceneCallBack path then spawns the map contents.
            GameSettingView.ShowChangePhaseEffect(() =>
            {
                GameSettingView.Instance.CloseView();
            }, 2, 1f);
            Application.LoadLevel(_preloadPhaseLoader.assetName);
            vp_Timer.In(0.01f, () =>
            {
                if (_preloadPhaseLoader == null)
                {
                    UnityEngine.Debug.LogError("PreloadPhaseLoader null");
                    return;
                }
                _preloadPhaseLoader.UnloadAssetBundle(false);
                _isPreloadPhaseLoadFinish = false;
                _isPreloadPhaseLoad = false;
                _preloadPhaseLoader = null;
                _preloadMapDataVo = null;
                LoadSceneCallBack(null);
            });
        }

        /// <summary>
        /// Polls once per frame until the preload reports finished, then switches to it; while the
        /// flag stays false, it keeps waiting.
        /// </summary>
        private IEnumerator checkMap()
        {
            while (!_isPreloadPhaseLoadFinish)
            {
                yield return null;
            }
            doRealLoadPreloadedMap();
            yield return null;
        }

        /// <summary>
        /// 是否是镜像副本之间的传送
        /// </summary>
        private bool IsMirrorCopyTransfer(uint lastMapId)
        {
            // If the current map names a mirror, the move counts only when the previous map is
            // that mirror. Otherwise it counts when the previous map's record names the current
            // map as its mirror; a missing previous record gives false.
            if (MapVo.mirror_mapid != 0)
            {
                return MapVo.mirror_mapid == lastMapId;
            }
            SysMapVo lastMapVo = BaseDataMgr.instance.GetMapVo(lastMapId);
            return lastMapVo != null && lastMapVo.mirror_mapid != 0 && lastMapVo.mirror_mapid == MapId;
        }

        /// <summary>
        /// Sets MapId before Phase because the Phase setter parses the resource string of the
        /// record that MapId has just loaded; oldMapId and oldPhase are captured first so the
        /// same-map check below can compare them.
        /// </summary>
        public void LoadMap(uint mapId, uint phase, MapCallback callback)
        {
            IsChange = true;
            IsSpecialChangeMapType = false;
            uint oldMapId = MapId;
            uint oldPhase = Phase;
            MapId = mapId;
            Phase = phase;

            // The map data's name is parsed as the scene resource number, so a name of "1001"
            // later gives Scene/1001.assetbundle; a non-numeric name throws before any teardown.
            uint resourceId = Convert.ToUInt32(mapDataVo.name);
            this._callback = callback;
            try
            {
				CacheMapTypes();

				// through_data entries with two comma fields become id and count pairs, and a
				// single non-empty field becomes a count alone: "1001,5" gives id 1001 and num 5,
				// while "3" gives num 3. A field int.Parse cannot read throws to the catch below,
				// which also skips the teardown calls later in this block.
				ClearData.Clear ();
				ClearType = MapVo.through_con;
				string t_reqTips = MapVo.through_data;
				string[] t_temps = StringUtils.GetValueListFromString1 (t_reqTips);
				if (t_temps != null) {
					for (int i=0; i<t_temps.Length; i++) {
						string[] t_reqs = StringUtils.GetValueListFromString (t_temps [i], ',');
						if (t_reqs != null && t_reqs.Length == 2) {
							ClearData.Add (new CopyClearData (){ id = int.Parse (t_reqs [0]), num = int.Parse (t_reqs [1]) });
						} else if (t_reqs != null && t_reqs.Length == 1 && t_reqs[0] != string.Empty) {
							ClearData.Add (new CopyClearData (){ num = int.Parse (t_reqs [0]) });
						}
					}
				}

				// Only the final phase counts monsters: ClearType 1 and 14 call
				// getMonstersInMap(false), and 3 calls it with true; other clear types leave
				// MonsterNum as it was. Earlier phases set NotComputeData instead.
				if (phase == _totalPhase) {
					if(ClearType == 1)
					{
						MonsterNum = mapDataVo.getMonstersInMap (false);
					}
					else if(ClearType == 3)
					{
						MonsterNum = mapDataVo.getMonstersInMap (true);
					}
					else if (ClearType == 14)
					{
						MonsterNum = mapDataVo.getMonstersInMap(false);
					}
					CopyClearManager.Instance.clearCopyClearData ();
				}
				else {
					CopyClearManager.Instance.NotComputeData = true;
				}

                // The old map's display, elements and monster cache are released only after the
                // new map's flags and clear data are ready.
                _map.stopRender();
                _map.dispose();//清除之前地图数据（地图元素，地图特效，npc，怪物数据等）
                MonsterMgr.Instance.ClearMonCache(); //清除后需要清怪物数据缓存（下一步先do在创建怪物才可用）
				StartLoadingView.Instance.loaderList.Clear ();

            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError(e.StackTrace);
            }
            // Reloading the same map and phase skips the asset load: the player is repositioned
            // and the scene contents are recreated at once on the existing scene object.
            if (oldMapId == mapId && oldPhase == phase)
            {
                MapControl.Instance.InitMePos();
                LoadSceneBack(false);
                return;
            }
            SysMapVo oldMapVo = null;
            try
            {
                oldMapVo = BaseDataMgr.instance.GetMapVo(oldMapId);
                SysMapVo newMapVo = BaseDataMgr.instance.GetMapVo(mapId);
                if (!StartLoadingView.Instance.IsOpened)
                    StartLoadingView.Instance.OpenView();
				MapControl.Instance.TestLog ("4");
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogError(ex.StackTrace);
            }
            // The completion delegate enters LoadSceneCallBack, the same path that
            // doRealLoadPreloadedMap uses.
            CoroutineManager.StartCoroutineNoManager(LoadMapAssets(resourceId, delegate()
            {
                LoadSceneCallBack(null);
            }));
        }

        /// <summary>
        /// Resource 1001 gives "Scene/1001.assetbundle"; the same path is used both to check for a
        /// pending download and to load the scene prefab.
        /// </summary>
        private string GetSceneUrl(uint resourceId)
        {
            string url0 = "Scene/" + resourceId + ".assetbundle";
            return url0;
        }

        /// <summary>
        /// Keeps the first list stored for a file name and ignores later calls with the same name;
        /// GetDependMapAssets returns null for an unknown name.
        /// </summary>
        private void SetDependMapAssets(string fileName, string[] assets)
        {
            if (!dependDic.ContainsKey(fileName))
                dependDic.Add(fileName, assets);
        }

        public string[] GetDependMapAssets(string fileName)
        {
            if (dependDic.ContainsKey(fileName))
                return dependDic[fileName];
            return null;
        }

        /// <summary>
        /// Requests the first-creation and first-move story data and the guide view ahead of time,
        /// with null callbacks.
        /// </summary>
        private void PreLoadFirstGuide()
        {
            AssetManager.Instance.LoadAsset<TextAsset>("Xml/Story/first_create.assetbundle", null, null, true, true, Priority.res);
            AssetManager.Instance.LoadAsset<TextAsset>("Xml/Story/first_move.assetbundle", null, null, true, true, Priority.res);
            AssetManager.Instance.LoadAsset<GameObject>("UI/Guide/GuideView.assetbundle", null, null, true, true, Priority.res);
        }

        /// <summary>
        /// Coroutine that drives the loading view while it plays the one-time intro on the first
        /// map. It destroys the old scene object, waits for the player character, any pending scene
        /// download and the scene prefab, then lays out the layers and calls call. The intro
        /// callback closes the loading view itself only if the map has already loaded, and the load
        /// waits at its end while the intro still plays.
        /// </summary>
        private IEnumerator LoadMapAssets(uint resourceId, Action call)
        {
            StartLoadingView loadingView = StartLoadingView.Instance;
            loadingView.SetProgress(1, 10, false);
            bool isLoaded = false;
            bool isPlayCG = false;
            if (IsFirstMap)
            {
                if (MeVo.instance.Level == 1)
                {
                    PreLoadFirstGuide();
                }
                // The local flag is written right after the intro starts, so a later first-map
                // load skips the intro even if this one is interrupted.
                if(!LocalVarManager.GetBool("FIRST_ENTER_STORY_NAME"))
                {
                    loadingView.SetProgress(10, 99, false);
                    yield return Assets.Scripts.com.game.module.Story.CGManager.LoadCGAssets();
                    loadingView.SetProgress(100, 100, true);
                    yield return 0;
                    loadingView.ResetProgress();
                    isPlayCG = true;
                    StoryView.Instance.ShowIntroduce(()=>
                        {
                            isPlayCG = false;
                            AppStart.StepLog(GameConst.LOAD_STEP_URL,8023);
                            Assets.Scripts.com.game.module.Story.CGManager.ReleaseCGAssets();
                            if (isLoaded)
                            {
                                StartLoadingView.Instance.CloseView();
                            }
                        });
                    
                    LocalVarManager.SetBool("FIRST_ENTER_STORY_NAME", true);
                }
            }


            //if show effect before load map,wait for 0.5s
            if (MapMode.Instance.NeedShowEnterEffect())
            {
                yield return new WaitForSeconds(0.5f);
            }

            // The previous scene object is destroyed immediately, before the new prefab loads, so
            // ResetLayer later sees only the new instance.
            if(_mapGameObject!=null)
                GameObject.DestroyImmediate(_mapGameObject);

            GameDownLoadingManager download = GameDownLoadingManager.instance;
            string sceneFileName = GetSceneUrl(resourceId);
            loadingView.SetProgress(1, 20, false);
            yield return 0;
            bool isCreateMe = false;
            // CreateMe is requested on every frame the HUD reports loaded until its callback sets
            // isCreateMe, so the player exists before the scene download check starts.
            while (!isCreateMe)
            {
                if (HudView.Instance.IsLoaded)
                {
                    MapControl.Instance.CreateMe(() => { isCreateMe = true; });
                }
                yield return 0;
            }
            string text = string.Empty;
            try
            {
                loadingView.SetProgress(1, 80, false);
                if (AppStart.IsWiFi)
                {
                    text = "正在下载场景资源：{0}%";
                }
                else
                {
                    text = "正在下载场景资源（建议在wifi网络环境下载）：{0}%";
                }
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogError(e.StackTrace);
            }
            yield return 0;
            // Shows the download text on each frame while the scene file still needs downloading;
            // filling the {0} placeholder is left to SetLoadText.
            while (download.CheckNeedDownLoad(sceneFileName))
            {
                loadingView.SetLoadText(text);
                yield return 0;
            }
            loadingView.SetProgress(90, 90, true);
            yield return 0;
            loadingView.SetProgress(1, 98, false);
            bool mapLoaded = false;
            // If the callback receives null, mapLoaded stays false and the wait below keeps
            // yielding.
            AssetManager.Instance.LoadAsset<GameObject>(sceneFileName, delegate(GameObject model)
            {

             
                if (model != null)
                {
                    _mapGameObject = GameObject.Instantiate(model);
                    GameScene.Instance.Enter(GameScene.SceneNodeType.Map, _mapGameObject, true, Vector3.one);
                    mapLoaded = true;
                }
            }, null, false, true, Priority.scene);
            while (!mapLoaded)
            {
                yield return 0;
            }
            ResetLayer();

            StartLoadingView.Instance.SetProgress(99, 99, true);
            isLoaded = true;
            // While the intro still plays, the player's camera is re-initialized each frame until
            // the intro callback clears isPlayCG.
            while (isPlayCG)
            {
                MapControl.Instance.InitMyCamera();
                yield return 0;
            }
            yield return 0;
            // Unused assets are released and garbage collected only for Is4_1 maps that are not
            // the first entry into a scene.
            if (!MapMode.Instance.IsFirstInToScene && Is4_1)
            {
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
            }
            yield return 0;
            call();
            yield return 0;
        }
        

        #region Scene
        /// <summary>
        /// Adapter with a UnityEngine.Object signature so it can serve as a load callback; it
        /// always requests the scene setup with showMapEffect true.
        /// </summary>
        public void LoadSceneCallBack(UnityEngine.Object obj)
        {
            LoadSceneBack(true);
        }

        /// <summary>
        /// Clears IsChange, and with it the player's unbeatable state, then spawns NPCs, traps and
        /// barriers and starts the scene effect load. An exception in any of these is logged and
        /// stops the later ones, but the MapCallback still runs with MapId.
        /// </summary>
        private void LoadSceneBack(bool showMapEffect)
        {
            MapControl.Instance.TestLog("5");
            IsChange = false;
            try
            {
                MapControl.Instance.TestLog("6");
                ShowNpc();
				ShowTrap ();
				ShowBarrier ();
                LoadMapEffect();
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogError(ex.StackTrace);
            }
            if (_callback != null)
            {
                _callback(MapId);
            }
        }
        #endregion

        #region MapEffect

        /// <summary>
        /// Reset to false at the start of every LoadMap.
        /// </summary>
        public bool IsSpecialChangeMapType = false;
        /// <summary>
        /// When true, scene effects are kept hidden; it is set through UpdateMapEffectScreen and
        /// also applies to effects that finish loading later.
        /// </summary>
        private bool mapEffectScreenState = false;

        public void UpdateMapEffectScreen(bool state)
        {
            mapEffectScreenState = state;
            ShowMapEffect();
        }

        /// <summary>
        /// Scene effect instances of the current map, created lazily by LoadMesTextCallBack and
        /// emptied by ClearMapEffect.
        /// </summary>
        private List<GameObject> sceneEffectList;
        /// <summary>
        /// The map id is captured before the asynchronous load, so LoadMesTextCallBack ignores a
        /// text that arrives after another map has loaded.
        /// </summary>
        void LoadMapEffect()
        {
            ClearMapEffect();
            string mefFileName = "Scene/" + mapDataVo.name + "_mes.assetbundle";
            uint currentMapId = MapId;
            AssetManager.Instance.LoadAsset<TextAsset>(mefFileName, (TextAsset text) =>
                {
                    LoadMesTextCallBack(text, currentMapId);
                });
        }
        /// <summary>
        /// Destroys only objects still alive, since destroyed Unity objects convert to false, then
        /// empties the list.
        /// </summary>
        void ClearMapEffect()
        {
            if (sceneEffectList != null)
            {
                foreach (GameObject e in sceneEffectList)
                {
                    if (e)
                    { 
                        GameObject.Destroy(e);
                    }
                }
                sceneEffectList.Clear();
            }

        }
        /// <summary>
        /// Drops destroyed entries, then hides every effect when the screen state is set and shows
        /// them all when it is not.
        /// </summary>
        void ShowMapEffect()
        {
            if (mapEffectScreenState)
            {
                if (sceneEffectList != null)
                {
					sceneEffectList.RemoveAll(x => x == null);
                    for (int i = sceneEffectList.Count - 1; i >= 0; i--)
                    {
                        sceneEffectList[i].SetActive_EX(false);
                    }
                }
            }
            else
            {
				if (sceneEffectList != null) {
					sceneEffectList.RemoveAll(x => x == null);
				}
				if (sceneEffectList != null) {
                    for (int i = sceneEffectList.Count - 1; i >= 0; i--)
                    {
                        sceneEffectList[i].SetActive_EX(true);
                    }
                }
            }
        }
        /// <summary>
        /// Each line of at least four characters reads name:x,y,z,rx,ry,rz,sx,sy,sz[,group] and
        /// loads Effect/Map/&lt;name&gt;.assetbundle. The map id is checked again when each effect
        /// arrives, because the map can change between the text load and the effect load.
        /// </summary>
        void LoadMesTextCallBack(TextAsset text, uint mapId)
        {
            if (text == null)
            {
                return;
            }
            if (mapId != MapId)
            {
                return;
            }
            string c = text.text;
            string[] cs = c.Split(new char[2] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string t in cs)
            {
                if (t.Length < 4)
                {
                    continue;
                }
                // A line needs a colon and at least nine comma fields after it; the floats are
                // parsed only inside the callback, so a bad value throws there.
                string[] view = t.Split(':');
                string[] floats = StringUtils.GetValueListFromString(view[1], ',');
                string effectId = "Effect/Map/" + view[0] + ".assetbundle";
                AssetManager.Instance.LoadAsset<GameObject>(effectId, (GameObject obj) =>
                {
                    if (obj == null)
                    {
                        return;
                    }
                    if (mapId != MapId)
                    {
                        return;
                    }
                    Vector3 pos = new Vector3();
                    pos.x = float.Parse(floats[0]);
                    pos.y = float.Parse(floats[1]);
                    pos.z = float.Parse(floats[2]);

                    Vector3 rotation = new Vector3();
                    rotation.x = float.Parse(floats[3]);
                    rotation.y = float.Parse(floats[4]);
                    rotation.z = float.Parse(floats[5]);

                    Vector3 scale = new Vector3();
                    scale.x = float.Parse(floats[6]);
                    scale.y = float.Parse(floats[7]);
                    scale.z = float.Parse(floats[8]);

                    GameObject effect = GameObject.Instantiate(obj);
                    CommonEffectControler.DoGameObject(effect, effectId);
                    // Kept inactive while it is reparented and positioned, then activated only if
                    // effects are not hidden.
                    effect.SetActive(false);
                    Transform pt = FarLayer1;
                    // Group 1 parents the effect to the mid layer and group 9 to the bg transform;
                    // any other group, or no tenth field, keeps FarLayer1. A line
                    // "fx:1,2,3,0,90,0,1,1,1,1" places the effect at local (1, 2, 3), rotated 90
                    // degrees about y, at unit scale, under mid.
                    if (floats.Length >= 10)
                    {
                        int group = int.Parse(floats[9]);
                        if (group == 1)
                        {
                            pt = MidTransform;
                        }
                        else if (group == 9)
                        {
                            pt = CameraTransform;
                        }
                    }
                    effect.transform.parent = pt;
                    effect.transform.localPosition = pos;
                    effect.transform.localEulerAngles = rotation;
                    effect.transform.localScale = scale;
                    if (sceneEffectList == null)
                    {
                        sceneEffectList = new List<GameObject>();
                    }
                    sceneEffectList.Add(effect);
                    effect.SetActive(!mapEffectScreenState);


                }, null, true);
            }
        }
        #endregion

    }
}
