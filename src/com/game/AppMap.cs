/*
 * Tracks every display object on the current game map (players, monsters, NPCs, pets, traps,
 * drops, map points, elevators and the rest) through one shared singleton. AddDisplay files each
 * incoming display into the master objectList and, by its type code, into a typed list, and remove
 * undoes both. Render ticks the typed lists each frame and re-runs PopSort about every two
 * seconds. The lookup methods search these lists by id, string key, transform or position. dispose
 * and DiposeAllExcludeDrop empty the lists and dispose the objects on a map change. The handlers
 * registered in the constructor re-apply the system display settings to the displays already on
 * the map.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using com.bases;
using com.game.data;
using com.game.manager;
using Com.Game.Module.SystemSetting;
using Com.Game.Module.Story;
using com.game.module.test;
using com.game.module.main;
using com.game.module.map;
using com.game.vo;
using com.game.public_enum;
using Assets.Scripts.com.game.utils.Tile;
using Assets.Scripts.com.u3d.bases.display;
using com.game.Public.Confirm;
using Assets.Scripts.com.game.module.ChallengeTheLords;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.effect;
using System.Linq;
using Assets.Scripts.com.u3d.bases.display.character;
using com.game.module.effect;

namespace com.game
{
    public class AppMap
    {
        /// <summary>
        /// Shared instance that the rest of the game uses, and that CheckNpcDistance itself reads
        /// for the local player.
        /// </summary>
        public static AppMap Instance = new AppMap();

        public com.u3d.bases.display.effect.MapPointDisplay MapPointDisplay;

        /// <summary>
        /// Master list of map displays, searched by string key and by transform. The local player
        /// is kept out of it by AddDisplay, so disposing this list never disposes _me.
        /// </summary>
        private IList<BaseDisplay> objectList;
        /// <summary>
        /// Players and GEMMA displays. After ClearList this list holds only _me, when _me is set,
        /// so it can hold the local player even though objectList does not.
        /// </summary>
        private List<RoleDisplay> _playerList;
        /// <summary>
        /// 跟随列表 宠物，Mofa，npc
        /// </summary>
        private IList<FollowDisplay> _followList;
        /// <summary>
        /// my monster
        /// </summary>
        private List<MonsterDisplay> _monsterList;

        /// <summary>
        /// Monsters whose SysMonsterVo quality is BOSS. Each one is also in _monsterList, so
        /// updates and lookups reach bosses through that list.
        /// </summary>
        public List<MonsterDisplay> _bossList; //my boss
        /// <summary>
        /// my collectionMonster
        /// </summary>
        private List<MonsterDisplay> _collectionMonsterList;
        /// <summary>
        /// _elevatorList
        /// </summary>
        private List<ElevatorDisplay> _elevatorList;
        /// <summary>
        /// mapPoint
        /// </summary>
        private List<MapPointDisplay> _mapPointList;
        /// <summary>
        /// my server npc list
        /// </summary>
        private List<ServerNpcDisplay> _serverNpcList;
        private List<NpcDisplay> _npcList;
        private List<PetDisplay> _petDisplayList;
        public List<MonumentDisplay> _MonumentDisplay;
        public MonumentDisplay _SugarMonumentDisplay;
        public MonumentDisplay _SaltMonumentDisplay;

        public GuildTemperanceDisplay GuildTemperance;

        private List<DropDisplay> _dropDisplayList;
        private List<TrapDisplay> _trapDisplayList;
        private List<SoulDisplay> _soulList;
        private List<GuarderDisplay> _guarderList;

        private MeDisplay _me;

        private List<BalloonDisplay> _balloonDisplayList;
        /// <summary>
        /// Time of the last PopSort in Time.time seconds. It starts at 5, so the first sort runs
        /// once Time.time passes 7.
        /// </summary>
        private float timer = 5;
        /// <summary>
        /// Seconds between PopSort runs. Render compares it with strict greater-than, so a sort
        /// fires once more than 2 seconds have passed.
        /// </summary>
        private const int updateOSD_delta = 2;
        /// <summary>
        /// Set by CheckNpcDistance to the first NPC found within 1.3 units, or cleared to null. On
        /// maps that CheckNpcDistance skips, it keeps whatever value it had before.
        /// </summary>
        public  NpcDisplay NearestNpc;
        public AppMap()
        {
            // The parser gets this instance before any list below exists. Every AppMap constructed
            // registers itself this way and adds its own seven settings handlers.
            MapParser.Instance.SetAppMap(this);
            objectList = new List<BaseDisplay>();
            _playerList = new List<RoleDisplay>();
            _followList = new List<FollowDisplay>();
            _monsterList = new List<MonsterDisplay>();
            _bossList = new List<MonsterDisplay>();
            _serverNpcList = new List<ServerNpcDisplay>();
            _npcList = new List<NpcDisplay>();
            _petDisplayList = new List<PetDisplay>();
            _trapDisplayList = new List<TrapDisplay>();
            _dropDisplayList = new List<DropDisplay>();
            _balloonDisplayList = new List<BalloonDisplay>();
            _collectionMonsterList = new List<MonsterDisplay>();
            _elevatorList = new List<ElevatorDisplay>();
            _mapPointList = new List<MapPointDisplay>();
            _soulList = new List<SoulDisplay>();
            _guarderList = new List<GuarderDisplay>();
            _MonumentDisplay = new List<MonumentDisplay>();

            // Each handler below checks the event code and acts only on its own code, 20 through
            // 26. So all seven receive every settings update but at most one of them does any
            // work.
            Singleton<SystemSettingMode>.Instance.dataUpdated += OnTitleSettingUpate;
            Singleton<SystemSettingMode>.Instance.dataUpdated += OnWingSettingUpdate;
            Singleton<SystemSettingMode>.Instance.dataUpdated += OnMonsterSettingUpdate;
            Singleton<SystemSettingMode>.Instance.dataUpdated += OnPetSettingUpdate;
            Singleton<SystemSettingMode>.Instance.dataUpdated += OnMapEffecSettingUpdate;
            Singleton<SystemSettingMode>.Instance.dataUpdated += OnMountSettingUpdate;
            Singleton<SystemSettingMode>.Instance.dataUpdated += OnRoleFashionSettingUpdate;
        }

        public MeDisplay me
        {
            get
            {
                return _me;
            }

            set
            {
                _me = value;
            }
        }

        public IList<MapPointDisplay> MapPointList
        {
            get
            {
                return _mapPointList;
            }
        }
        public IList<ElevatorDisplay> ElevatorList
        {
            get
            {
                return _elevatorList;
            }
        }
        public IList<RoleDisplay> playerList
        {
            get
            {
                return _playerList;
            }
        }

        public IList<FollowDisplay> followList
        {
            get
            {
                return _followList;
            }
        }
        public List<MonsterDisplay> monsterList
        {
            get
            {
                return _monsterList;
            }
        }
        public IList<ServerNpcDisplay> serverNpcList
        {
            get
            {
                return _serverNpcList;
            }
        }
        public IList<MonumentDisplay> MonumentDisplay
        {
            get
            {
                return _MonumentDisplay;
            }
        }
        public IList<PetDisplay> petList
        {
            get
            {
                return _petDisplayList;
            }
        }
        public List<TrapDisplay> trapList
        {
            get
            {
                return _trapDisplayList;
            }
        }
        public List<DropDisplay> dropList
        {
            get
            {
                return _dropDisplayList;
            }
        }

        public List<BalloonDisplay> balloonList
        {
            get
            {
                return _balloonDisplayList;
            }
        }
        public List<SoulDisplay> soulList
        {
            get
            {
                return _soulList;
            }
        }
        public List<GuarderDisplay> guarderList
        {
            get
            {
                return _guarderList;
            }
        }

        public IList<BaseDisplay> ObjectList
        {
            get
            {
                return objectList;
            }
        }
        /// <summary>
        /// Returns the first entry in _playerList that is not the local player, or null when the
        /// list holds only me or nothing at all.
        /// </summary>
        public RoleDisplay GetSomeOne()
        {
            return _playerList.Find(g => g != me);
        }

        /// <summary>
        /// Returns false without doing anything when no player in _playerList has the id. Otherwise
        /// isDestroy chooses between removing the head tips and creating them with the given name.
        /// </summary>
        public bool SetHeadTipsByRoleId(string name, ulong id, bool isDestroy)
        {
            RoleDisplay display = _playerList.Find(g => g.ID == id);
            if (display == null)
            {
                return false;
            }
            if (isDestroy)
            {
                display.DestroyHeadTips();
            }
            else
            {
                display.InitHeadTips(name);
            }
            return true;
        }

        public bool HaveDropItems()
        {
            return this.dropList.Count > 0;
        }
        public List<NpcDisplay> NpcDisplayList
        {
            get
            {
                return _npcList;
            }
        }

        /// <summary>
        /// Clears IsUsing on every display in objectList. The local player is not in that list, so
        /// it is not touched.
        /// </summary>
        internal void stopRender()
        {
            foreach (BaseDisplay display in objectList)
            {
                display.IsUsing = false;
            }
        }
        /// <summary>
        /// Linear scan that matches on the id in each trap's vo, not on the display ID. It returns
        /// the first match or null.
        /// </summary>
        public TrapDisplay GetTrapDisplay(ulong id)
        {
            foreach (TrapDisplay display in trapList)
            {
                if (id == display.GetVo().Id)
                {
                    return display;
                }
            }
            return null;
        }
        /// <summary>
        /// add a single display for my map
        /// </summary>
        public void AddDisplay(BaseDisplay temp)
        {
            // Every display passed in is marked as a scene object, even the types that the switch
            // below does not store.
            temp.isSence = true;
            switch (temp.Type)
            {
                case (int)EnumDisplayType.ROLE:
                    {
                        RoleDisplay role = temp as RoleDisplay;
                        _playerList.Add(role);
                        // The local player goes into the player list but never into objectList.
                        // GetDisplay by key and the object-list disposal therefore never see it.
                        if (temp != _me) { objectList.Add(temp); }

                        // On boss maps the battle model is told about each arriving player. The
                        // false flag marks an arrival, and remove sends true.
                        if (MapParser.Instance.IsBossMap)
                        {
                            Singleton<DarkBossBattleModel>.Instance.UpdateBattlePlayers(role.ID, false);
                        }
                    }
                    break;
                //npc
                case (int)EnumDisplayType.LOCAL_NPC:
                    // LOCAL_NPC, COPYPOINT and FOLLOW_VIP displays are stored in no list. So
                    // GetDisplay by key cannot find them, and remove returns false for them.
                    break;
                case (int)EnumDisplayType.NPC:
                    {
                        this.objectList.Add(temp);
                        NpcDisplayList.Add(temp as NpcDisplay);
                    }
                    break;
                case (int)EnumDisplayType.SERVER_NPC:
                    {
                        this.objectList.Add(temp);
                        this.serverNpcList.Add(temp as ServerNpcDisplay);
                    }
                    break;
                case (int)EnumDisplayType.MONSTER:
                case (int)EnumDisplayType.BOSS:
                    objectList.Add(temp);
                    // MONSTER and BOSS share one path. AddMonster then sorts the display into the
                    // monster, boss or collection list by its data, not by this type code.
                    AddMonster(temp as MonsterDisplay);
                    break;
                case (int)EnumDisplayType.FOLLOW:
                    this.objectList.Add(temp);
                    this._followList.Add(temp as FollowDisplay);
                    break;
                case (int)EnumDisplayType.PET:
                    this.objectList.Add(temp);
                    _petDisplayList.Add(temp as PetDisplay);
                    break;
                case (int)EnumDisplayType.DROP:
                    this.dropList.Add(temp as DropDisplay);
                    this.objectList.Add(temp);
                    break;
                case (int)EnumDisplayType.BALLOONDISPLAY:
                    this.balloonList.Add(temp as BalloonDisplay);
                    this.objectList.Add(temp);
                    break;
                //mofa
                case (int)EnumDisplayType.GEMMA:
                    {
                        // GEMMA displays are filed like players, in _playerList and on boss maps,
                        // but unlike ROLE they are added to objectList even if the display is me.
                        RoleDisplay role = temp as RoleDisplay;
                        _playerList.Add(role);
                        this.objectList.Add(temp);

                        if (MapParser.Instance.IsBossMap)
                        {
                            Singleton<DarkBossBattleModel>.Instance.UpdateBattlePlayers(role.ID, false);
                        }
                    }
                    break;
                //mapPoint
                case (int)EnumDisplayType.MAP_POINT:
                    this.objectList.Add(temp);
                    this.MapPointList.Add(temp as MapPointDisplay);
                    break;
                case (int)EnumDisplayType.TRAP:
                    //trap
                    this.objectList.Add(temp);
                    _trapDisplayList.Add(temp as TrapDisplay);
                    break;
                case (int)EnumDisplayType.SOUL:
                    //soul
                    this.objectList.Add(temp);
                    soulList.Add(temp as SoulDisplay);
                    break;
                case (int)EnumDisplayType.GUARDER:
                    this.objectList.Add(temp);
                    guarderList.Add(temp as GuarderDisplay);
                    break;
                case (int)EnumDisplayType.MAP_FUNCTION:
                    this.objectList.Add(temp);
                    break;
                case (int)EnumDisplayType.COPYPOINT://COPY
                    break;
                case (int)EnumDisplayType.GUILDTrap:
                    {
                        this.objectList.Add(temp);
                        break;
                    }
                case (int)EnumDisplayType.FOLLOW_VIP:
                    {
                        return;
                    }
                // A CONVOY code from the scene enum falls through to the same branch as the
                // durability and effect codes. These go only into objectList.
                case (int)SceneDisplayTypeEnum.CONVOY:
                
                //耐久相关
                case (int)EnumDisplayType.PAOTAITIMING:
                case (int)EnumDisplayType.PAOTAIFIRING:
                case (int)EnumDisplayType.EFFECT:
                    {
                        this.objectList.Add(temp);
                    }
                    break;
                case (int)EnumDisplayType.Monument:
                    {
                        this.objectList.Add(temp);
                        this._MonumentDisplay.Add(temp as MonumentDisplay);
                    }
                    break;
                case (int)EnumDisplayType.GuildTemperance:
                    this.objectList.Add(temp);
                    // Only one temperance display is kept. A second one replaces the reference
                    // here, while both stay in objectList.
                    this.GuildTemperance = temp as GuildTemperanceDisplay;
                    break;

                case (int)EnumDisplayType.CHARIOT:
                    this.objectList.Add(temp);
                    // CHARIOT displays are cast to ElevatorDisplay and go into the elevator list
                    // that CheckElevator tests for collisions.
                    this.ElevatorList.Add(temp as ElevatorDisplay);
                    break;
                default:
                    this.objectList.Add(temp);
                    break;
            }

        }

        private void AddMonster(MonsterDisplay display)
        {
            // Collection and currency monsters go only to _collectionMonsterList. Every other
            // monster goes to _monsterList, and to _bossList too when its quality is BOSS. remove
            // mirrors this split, so a monster's type and quality must not change while it is on
            // the map.
            if (display.MonsterVo.SysMonsterVO.type == (int)EnumMonsterType.COLLECTIONMONSTER ||
                display.MonsterVo.SysMonsterVO.type == (int)EnumMonsterType.HOU_HUAN_CURRENCY_MONSTER)
            {
                _collectionMonsterList.Add(display);
            }
            else
            {
                _monsterList.Add(display);
                SysMonsterVo vo = display.SysMonsterVo;
                if (vo != null && vo.quality == (int)EnumMonsterQuality.BOSS)
                {
                    _bossList.Add(display);

                }
            }

            // The story module can hide a monster by its monsterId as soon as it is added. The
            // display is still stored and still updated.
            if (Singleton<StoryMode>.Instance.IsStoryHideMonster(display.MonsterVo.monsterId))
            {
                display.SetVisible(false);
            }
            if (MapParser.Instance.isChallengeBoss)
            {
                // On challenge-boss maps every added monster overwrites bossVo, so it ends up
                // holding the data of the last monster added.
                Singleton<ChallengeTheLordsModel>.Instance.bossVo = display.MonsterVo;
            }
        }

        public RoleDisplay GetPlayer(string id)
        {
            // ulong.Parse throws on a null or non-numeric id, so callers must pass a decimal id
            // string. The local player is checked first and then the rest of playerList.
            ulong player = ulong.Parse(id);
            if (me != null && me.ID == player) { return me; }
            foreach (RoleDisplay p in playerList)
            {
                if (p.ID == player)
                {
                    return p;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns true when any other entry in playerList stands on the same tile as role, found
        /// by comparing the x and y from GetTilePos. The role itself is skipped by reference.
        /// </summary>
        public bool CheckRoleInSameTile(RoleDisplay role)
        {
            ushort tilx, tily;
            role.GetTilePos(out tilx, out tily);
            ushort tiltx, tilty;
            RoleDisplay t = null;
            for (int i = 0; i < playerList.Count; i++)
            {
                t = playerList[i];
                if (role == t) continue;
                t.GetTilePos(out tiltx, out tilty);
                if (tilx == tiltx && tily == tilty)
                {
                    return true;
                }
            }
            return false;
        }

        public FollowDisplay GetFollow(string id)
        {
            // Key lookup through GetDisplay. The key is built as the FOLLOW type code, then an
            // underscore, then the id.
            return GetDisplay(id, (int)EnumDisplayType.FOLLOW) as FollowDisplay;
        }
        public NpcDisplay GetNpc(string id)
        {
            return GetDisplay(id, (int)EnumDisplayType.NPC) as NpcDisplay;
        }
        public NpcDisplay GetNpcDisplay(uint npcId)
        {
            // Searches from the end of the list and compares the vo id with npcId. The most
            // recently added match wins.
            for (int i = NpcDisplayList.Count - 1; i >= 0; i--)
            {
                if (NpcDisplayList[i].GetVo().Id == npcId)
                {
                    return NpcDisplayList[i];
                }
            }
            return null;
        }

        public CopyPointDisplay GetCopyPoint(string id)
        {
            // Only finds displays already in objectList. AddDisplay does not store COPYPOINT
            // displays there, so this depends on some other code adding them.
            return GetDisplay(id, (int)EnumDisplayType.COPYPOINT) as CopyPointDisplay;
        }

        public MapTransferVo GetMapPointByMapid(uint mapId)
        {
            // Uses the transfer table of the map currently loaded in MapParser and returns the
            // first entry whose target map is mapId, or null.
            MapTransferVo[] transfers = MapParser.Instance.mapDataVo.transfers;
            if (transfers != null && transfers.Length > 0)
            {
                foreach (MapTransferVo vp in transfers)
                {
                    if (vp.tar_Map == mapId)
                    {
                        return vp;
                    }
                }
            }
            return null;
        }
        public void Render(float deltatime)
        {
            // Nothing is ticked while the map reports its first entry into the scene.
            if (Singleton<MapMode>.Instance.IsFirstInToScene) { return; }
            // These foreach loops require that an Update call does not add to or remove from
            // playerList or monsterList during the pass, or the enumerator throws. The indexed
            // loops below re-read Count on every step.
            foreach (var display in playerList)
            {
                if (display.CanUpdate)
                {
                    display.Update(deltatime);
                }
            }
            foreach (var display in monsterList)
            {
                if (display.CanUpdate)
                {
                    display.Update(deltatime);
                }
            }
            for (int i = 0; i < trapList.Count; i++)
            {
                if (trapList[i].CanUpdate)
                {
                    trapList[i].Update(deltatime);
                }
            }
            for (int i = 0; i < petList.Count; i++)
            {
                if (petList[i].CanUpdate)
                {
                    petList[i].Update(deltatime);
                }
            }
            for (int i = 0; i < soulList.Count; i++)
            {
                if (soulList[i].CanUpdate)
                {
                    soulList[i].Update(deltatime);
                }
            }
            for (int i = 0; i < guarderList.Count; i++)
            {
                if (guarderList[i].CanUpdate)
                {
                    guarderList[i].Update(deltatime);
                }
            }
            for (int i = 0; i < balloonList.Count; i++)
            {
                if (balloonList[i].CanUpdate)
                {
                    balloonList[i].Update(deltatime);
                }
            }
            // Follow, drop, server NPC, collection monster and elevator displays are not ticked
            // here.
            for (int i = 0; i < _npcList.Count; i++)
            {
                if (_npcList[i].CanUpdate)
                {
                    _npcList[i].Update(deltatime);
                }
            }

            // Example: timer 5 and Time.time 7.2 gives 2.2 > 2, so PopSort runs and timer becomes
            // 7.2. The next sort waits until Time.time passes 9.2.
            if (UnityEngine.Time.time - timer > updateOSD_delta)
            {
                PopSort();
                timer = UnityEngine.Time.time;
            }
        }
        public void PopSort()
        {
            // The list is sorted by RoleDisplay's own comparison only when the player count
            // exceeds the configured maximum. Otherwise the order is left as it is.
            if (_playerList.Count > Singleton<SystemSettingMode>.Instance.sysMaxPlayerNumInScene)
            {
                _playerList.Sort();
            }
            // The first sysMaxPlayerNumInScene entries get false and the rest get true, except the
            // local player, which always gets false. Example: a maximum of 10 and 12 players means
            // indices 10 and 11 get true unless one of them is me.
            for (int i = 0; i < playerList.Count; i++)
            {
                if (i < Singleton<SystemSettingMode>.Instance.sysMaxPlayerNumInScene)
                {
                    playerList[i].UpdateGameObjsScreenState(false);
                }
                else
                {
                    playerList[i].UpdateGameObjsScreenState(playerList[i] == me ? false : true);
                }
            }
        }

        public float CheckNpcDistance()
        {
            float min = float.MaxValue;
            // Only the single-team, top-user-boss and single-boss maps and mining-war maps are
            // checked. Every other map returns the 2-second value straight away and leaves the
            // attack button and NearestNpc untouched.
            if (MapParser.Instance.MapId != (int)EnumMapId.SINGLE_TEAM
                && MapParser.Instance.MapId != (int)EnumMapId.TOP_USER_BOSS
                && MapParser.Instance.MapId != (int)EnumMapId.SINGLE_BOSS
                && !MapParser.Instance.IsMiningWarMap)
            {
                return 2f;
            }


            NearestNpc = null;
            int length = NpcDisplayList.Count;
            // With no NPCs of either kind, the attack button is set to the true state and the
            // longest interval, 2, comes back.
            if (NpcDisplayList.Count == 0 && _serverNpcList.Count == 0)
            {
                Singleton<MainView>.Instance.ChangeAttackBtnState(true);
                return 2f;
            }
            // Reads the local player's position through the singleton, so me must be set on these
            // maps.
            Vector3 mePos = AppMap.Instance.me.Position;
            for (int i = 0; i < NpcDisplayList.Count; i++)
            {
                NpcDisplay npc = NpcDisplayList[i];
                // The Vector3 positions become Vector2 here, so only x and y count. The first NPC
                // within 1.3 units in list order wins, not the closest one. It switches the attack
                // button to false and asks for a recheck in 0.5.
                float dis = Vector2.Distance(npc.Position, mePos);
                if (dis < 1.3f)
                {
                    //保存最近的NPC
                    NearestNpc = npc;
                    Singleton<MainView>.Instance.ChangeAttackBtnState(false);
                    return 0.5f;
                }
                if (dis < min)
                {
                    min = dis;
                }
            }

            for (int i = 0; i < _serverNpcList.Count; i++)
            {
                // ServerNpcDisplay entries are checked as NpcDisplay only after every plain NPC,
                // with the same 1.3 threshold.
                NpcDisplay npc = _serverNpcList[i];
                float dis = Vector2.Distance(npc.Position, mePos);
                if (dis < 1.3f)
                {
					//保存最近的NPC
					NearestNpc = npc;
                    Singleton<MainView>.Instance.ChangeAttackBtnState(false);
                    return 0.5f;
                }
                if (dis < min)
                {
                    min = dis;
                }
            }

            Singleton<MainView>.Instance.ChangeAttackBtnState(true);
            // The interval grows with the distance to the nearest NPC and is capped at 2. Example:
            // min 6.3 gives 0.5 + 5.0 * 0.1 = 1.0, and any min of 16.3 or more gives 2.
            return Math.Min(0.5f + (min - 1.3f) * 0.1f, 2f);
        }
        public MapPointDisplay GetMapPoint(string id)
        {
            return GetDisplay(id, (int)EnumDisplayType.MAP_POINT) as MapPointDisplay;
        }
        /// <summary>
        /// my 怪物
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public MonsterDisplay GetMonster(string id)
        {
            // Parses like GetPlayer and throws on a non-numeric id. Regular monsters are searched
            // before collection monsters. Bosses need no separate pass because they are also in
            // monsterList.
            ulong i = ulong.Parse(id);
            foreach (MonsterDisplay m in monsterList)
            {
                if (m.ID == i)
                {
                    return m;
                }
            }
            foreach (MonsterDisplay m in _collectionMonsterList)
            {
                if (m.ID == i)
                {
                    return m;
                }
            }
            return null;
        }

        public ServerNpcDisplay GetServerNpc(string id)
        {
            return GetDisplay(id, (int)EnumDisplayType.SERVER_NPC) as ServerNpcDisplay;
        }
        public PetDisplay GetPet(string id)
        {
            return GetDisplay(id, (int)EnumDisplayType.PET) as PetDisplay;
        }
        public PetDisplay GetPetByPlayID(ulong id)
        {
            // Round-trips the id through a string so that GetPlayer also matches the local player.
            // It returns the player's first pet, or null when the player has no pet list or an
            // empty one.
            RoleDisplay role = GetPlayer(id.ToString());
            if (role != null && role.PetList != null && role.PetList.Count > 0)
            {
                return role.PetList[0];
            }
            return null;
        }
        /// <summary>
        /// LIST怪物
        /// </summary>
        /// <returns></returns>
        public List<MonsterDisplay> GetMonster()
        {
            // Returns the live list, not a copy, so changes made by a caller affect the map's own
            // bookkeeping.
            return _monsterList;
        }
        public bool IsMonsterClear()
        {
            // Collection monsters are not counted, so a map holding only collection monsters
            // reports itself as clear.
            return _monsterList == null || _monsterList.Count == 0;
        }
        /// <summary>
        /// boss
        /// </summary>
        /// <returns></returns>
        public MonsterDisplay GetBoss()
        {
            // Returns the first boss added that is still present, or null when there is none.
            return _bossList != null && _bossList.Count > 0 ? _bossList[0] : null;
        }

        public int MonsterNumber
        {
            get
            {
                return _monsterList.Count;
            }
        }

        public BaseDisplay GetDisplayByTransform(Transform transform)
        {
            BaseDisplay display = null;
            // Compares Transform references from the end of objectList. The local player cannot be
            // found this way because it is not in that list.
            for (int i = objectList.Count - 1; i >= 0; i--)
            {
                display = objectList[i];
                if (display.transform == transform)
                {
                    return display;
                }
            }
            return null;
        }

        public BaseDisplay GetDisplay(string id, int type)
        {
            // Null or empty ids return null before any parsing.
            if (com.bases.utils.StringUtils.isEmpty(id))
            {
                return null;
            }
            switch (type)
            {
                // Player and monster ids are looked up in their typed lists, which also reach the
                // local player and collection monsters. All other types go through the string key.
                case (int)EnumDisplayType.ROLE:
                    return GetPlayer(id);
                case (int)EnumDisplayType.MONSTER:
                    return GetMonster(id);
            }
            // Example: type value 5 with id "12" builds the key "5_12", which has to match the Key
            // of a display in objectList.
            return GetDisplay(type + "_" + id);
        }

        public RoleDisplay GetRoleDisplay(ulong id)
        {
            return _playerList.Find(g => g.ID == id);
        }
        internal BaseDisplay GetDisplay(string key)
        {
            if (com.bases.utils.StringUtils.isEmpty(key))
            {
                return null;
            }
            // Scans from the end, so if two displays share a key, the one added later is returned.
            for (int i = objectList.Count - 1; i >= 0; i--)
            {
                if (objectList[i].Key.Equals(key))
                {
                    return objectList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns true only when the display was also in objectList. The local player is taken out
        /// of the player list but reports false.
        /// </summary>
        public bool remove(BaseDisplay display)
        {
            if (display == null)
            {
                return false;
            }
            // The typed lists are checked as a chain of type tests, so a display leaves at most
            // one of these lists. The else branch below can remove a display from several lists,
            // for example a ServerNpcDisplay from both NPC lists.
            if (display is RoleDisplay)
            {
                RoleDisplay role = (RoleDisplay)display;
                _playerList.Remove(role);
                // On boss maps the battle model is told the player left, with true, matching the
                // false sent from AddDisplay.
                if (MapParser.Instance.IsBossMap)
                {
                    Singleton<DarkBossBattleModel>.Instance.UpdateBattlePlayers(role.ID, true);
                }
            }
            else if (display is MonsterDisplay)
            {
                MonsterDisplay monster = (MonsterDisplay)display;
                // Uses the same type split as AddMonster, so the display is removed from the list
                // that holds it.
                if (monster.SysMonsterVo.type == (int)EnumMonsterType.COLLECTIONMONSTER || monster.SysMonsterVo.type == (int)EnumMonsterType.HOU_HUAN_CURRENCY_MONSTER)
                {
                    _collectionMonsterList.Remove(monster);
                }
                else
                {
                    _monsterList.Remove(monster);
                    // Removal from _bossList is keyed on the monster quality BOSS, as in AddMonster.
                    if (monster.SysMonsterVo.quality == (int)EnumMonsterQuality.BOSS)
                    {
                        _bossList.Remove(monster);
                    }
                }
            }
            else if (display is ElevatorDisplay)
            {
                ElevatorList.Remove(display as ElevatorDisplay);
            }
            else if (display is MapPointDisplay)
            {
                this.MapPointList.Remove(display as MapPointDisplay);
            }
            else if (display is DropDisplay)
            {
                dropList.Remove(display as DropDisplay);
            }
            else if (display is BalloonDisplay)
            {
                balloonList.Remove(display as BalloonDisplay);
            }
            else if (display is SoulDisplay)
            {
                soulList.Remove(display as SoulDisplay);
            }
            else if (display is GuarderDisplay)
            {
                guarderList.Remove(display as GuarderDisplay);
            }
            else
            {
                if (display is TrapDisplay)
                {
                    this._trapDisplayList.Remove((TrapDisplay)display);
                }
                if (display is FollowDisplay)
                {
                    _followList.Remove((FollowDisplay)display);
                }
                if (display is PetDisplay)
                {
                    _petDisplayList.Remove((PetDisplay)display);
                }

                if (display is ServerNpcDisplay)
                {
                    _serverNpcList.Remove((ServerNpcDisplay)display);
                }
                if (display is NpcDisplay)
                {
                    _npcList.Remove((NpcDisplay)display);
                }
            }
            // The IndexOf check keeps the return value accurate for displays that AddDisplay never
            // put into objectList.
            if (objectList.IndexOf(display) != -1)
            {
                objectList.Remove(display);
                return true;
            }
            return false;
        }

        public void DiposeAllExcludeDrop()
        {
            // Drops survive: they are pulled out of objectList, everything else there is disposed,
            // and then the drops are put back. dropList is not cleared, so the drops stay tracked.
            this.ClearList();
            // The cast works because the constructor creates objectList as a List<BaseDisplay>.
            List<BaseDisplay> list = this.objectList as List<BaseDisplay>;
            List<BaseDisplay> displayList = list.FindAll(o => o is DropDisplay);
            list.RemoveAll(o => o is DropDisplay);
            this.DisposeObjectList();
            list.AddRange(displayList);
        }

        private void ClearList()
        {
            // Clears only the references and typed lists. Nothing here is disposed, and objectList
            // and dropList are left alone.
            this.MapPointDisplay = null;
            this.GuildTemperance = null;
            this._playerList.Clear();
            _followList.Clear();
            this._monsterList.Clear();
            this._bossList.Clear();
            this.MapPointList.Clear();
            this.soulList.Clear();
            this.guarderList.Clear();
            this.trapList.Clear();
            this._collectionMonsterList.Clear();
            this._npcList.Clear();
            this._petDisplayList.Clear();
            this._serverNpcList.Clear();
            this.ElevatorList.Clear();
            this.balloonList.Clear();
            this._MonumentDisplay.Clear();
            // The local player is put back so that the player list, and the settings and PopSort
            // passes over it, still include me after a clear.
            if (this._me != null)
            {
                this._playerList.Add(this._me);
            }
        }

        public virtual void dispose()
        {
            // Unlike DiposeAllExcludeDrop, this clears the drop list as well and disposes every
            // display in objectList, drops included.
            this.ClearList();
            this.dropList.Clear();
            this.DisposeObjectList();
        }

        private void DisposeObjectList()
        {
            BaseDisplay display = null;
            // The loop always reads index 0, so it ends only when each Dispose call takes its
            // display out of objectList, for example by calling remove.
            while (objectList.Count > 0)
            {
                display = objectList[0];
                if (display != null)
                {
                    display.Dispose();
                }
            }
        }
        public void HideOtherPlayer()
        {
            this.ShowOtherPlayer(false);
        }
        public void ShowOtherPlayer(bool isShow = true)
        {
        }

        public MapTransferVo CheckTransformPos(Vector3 pos)
        {
            // Returns the first visible map point within reach of pos, measured with
            // Vector3.Distance, so z counts. The reach is 0.7 units, or 1.26 when the point's
            // transfer data is a cross-server transfer.
            foreach (MapPointDisplay dis in MapPointList)
            {
                if (dis.IsVisible)
                {
                    float distance = 0.7f;
                    SysTransPosVo vo = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)dis.MapTransferVo.id);
                    if (vo != null && vo.type == (int)TransferEnum.CrossServerTransEnum)
                    {
                        distance = 1.26f;
                    }
                    if (Vector3.Distance(pos, dis.Position) <= distance)
                    {
                        return dis.MapTransferVo;
                    }
                }
            }
            return null;
        }

        public MapTransferVo CheckTransformPos(Vector3 pos, uint mapId)
        {
            // Reads the transfer table of the given map as a main-city map rather than the loaded
            // map. The transfer point is built with z 0, so a non-zero pos.z adds to the distance
            // checked against 2.1.
            MapTransferVo[] transferArr = MapParser.GetMapDataVo(mapId, (uint)EnumMapType.MAIN_CITY_MAP).transfers;
            if (transferArr != null && transferArr.Length > 0)
            {
                foreach (MapTransferVo vo in transferArr)
                {
                    SysTransPosVo vo1 = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)vo.id);
                    float distance = 2.1f;
                    if (Vector3.Distance(pos, new Vector3(vo.tx, vo.ty)) <= distance)
                    {
                        return vo;
                    }
                }
            }
            return null;
        }

        public int GetLiveMonsterNum()
        {
            int num = 0;
            foreach (MonsterDisplay monster in monsterList)
            {
            }
            return num;
        }

        public void InitAllRoleName()
        {
            for (int i = 0; i < _playerList.Count; i++)
            {
                PlayerMgr.InitPlayerHud(_playerList[i]);
            }
        }

        /// <summary>
        /// Returns true when at least one map point exists, whatever visible value was applied.
        /// </summary>
        public bool SetAllMapPointVisible(bool visible)
        {
            bool flag = false;
            foreach (MapPointDisplay dis in MapPointList)
            {
                dis.SetVisible(visible);
                flag = true;
            }
            return flag;
        }

        public MapPointDisplay FindMapPoint()
        {
            // Returns the first visible map point in list order, or null.
            foreach (MapPointDisplay dis in MapPointList)
            {
                if (dis.IsVisible)
                {
                    return dis;
                }
            }
            return null;
        }

        public ElevatorDisplay CheckElevator(ActionDisplay display)
        {
            // Returns the first elevator whose collision test accepts the display. Elevators are
            // stored as CHARIOT displays.
            foreach (ElevatorDisplay dis in ElevatorList)
            {
                if (dis.CheckCollison(display))
                {
                    return dis;
                }
            }
            return null;
        }
        public void PickupAllItems()
        {
            // Sends one pick request per drop. The drops stay in dropList until something removes
            // them.
            foreach (DropDisplay display in dropList)
            {
                Singleton<MapControl>.Instance.RequestPickItem((uint)display.GetVo().Id);
            }
        }

        private void OnTitleSettingUpate(object sender, int code)
        {
            // Code 20 applies the title setting to every other player. The local player, matched
            // by MeVo id, always gets false. The other handlers below use the same split for their
            // own setting.
            if (code == 20)
            {
                bool isShow = Singleton<SystemSettingMode>.Instance.sysScreenTitle;
                if (playerList != null)
                {
                    for (int i = playerList.Count - 1; i >= 0; i--)
                    {
                        if (playerList[i].ID != MeVo.instance.Id)
                        {
                            playerList[i].UpdateTitleScreenState(isShow);
                        }
                        else
                        {
                            playerList[i].UpdateTitleScreenState(false);
                        }
                    }
                }
            }
        }

        private void OnWingSettingUpdate(object sender, int code)
        {
            if (code == 21)
            {
                bool isShow = Singleton<SystemSettingMode>.Instance.sysScreenWing;
                if (playerList != null)
                {
                    for (int i = playerList.Count - 1; i >= 0; i--)
                    {
                        if (playerList[i].ID != MeVo.instance.Id)
                        {
                            // Wing state is only pushed to other players that have a
                            // TransWingBack. Players without one are skipped.
                            if (playerList[i].TransWingBack != null)
                            {
                                playerList[i].UpdateWingScreenState(isShow);
                            }
                        }
                        else
                        {
                            playerList[i].UpdateWingScreenState(false);
                        }
                    }
                }
            }
        }

        private void OnMonsterSettingUpdate(object sender, int code)
        {
            if (code == 22)
            {
                if (monsterList != null)
                {
                    for (int i = monsterList.Count - 1; i >= 0; i--)
                    {
                        // Monsters have no owner, so every regular monster gets the monster
                        // setting. Collection monsters are not updated.
                        monsterList[i].UpdateGameObjsScreenState(Singleton<SystemSettingMode>.Instance.sysScreenMonster);
                    }
                }
            }
        }

        private void OnPetSettingUpdate(object sender, int code)
        {
            if (code == 23)
            {
                if (petList != null)
                {
                    for (int i = petList.Count - 1; i >= 0; i--)
                    {
                        // Pets without a master vo, and the local player's own pets, get false.
                        // Only other players' pets follow the pet setting.
                        if (petList[i].petVo.MasterVo != null)
                        {
                            if (petList[i].petVo.MasterVo.Id != MeVo.instance.Id)
                            {
                                petList[i].UpdateGameObjsScreenState(Singleton<SystemSettingMode>.Instance.sysScreenPet);
                            }
                            else
                            {
                                petList[i].UpdateGameObjsScreenState(false);
                            }
                        }
                        else
                        {
                            petList[i].UpdateGameObjsScreenState(false);
                        }

                    }
                }
            }
        }

        private void OnMapEffecSettingUpdate(object sender, int code)
        {
            if (code == 24)
            {
                // Code 24 hands the scene-effect setting to the map parser instead of to any
                // display list.
                MapParser.Instance.UpdateMapEffectScreen(Singleton<SystemSettingMode>.Instance.sysScreenSceneEffect);
            }
        }


        private void OnMountSettingUpdate(object sender, int code)
        {
            if (code == 25)
            {
                if (playerList != null)
                {
                    for (int i = playerList.Count - 1; i >= 0; i--)
                    {
                        // Code 25 applies the ride setting to other players' mounts, and the local
                        // player gets false.
                        if (playerList[i].ID != MeVo.instance.Id)
                        {
                            playerList[i].UpdateMountScreenState(Singleton<SystemSettingMode>.Instance.sysScreenRide);
                        }
                        else
                        {
                            playerList[i].UpdateMountScreenState(false);
                        }
                    }
                }
            }
        }


        private void OnRoleFashionSettingUpdate(object sender, int code)
        {
            if (code == 26)
            {
                if (playerList != null)
                {
                    for (int i = playerList.Count - 1; i >= 0; i--)
                    {
                        // Code 26 applies the dress setting to other players, and the local player
                        // gets false.
                        if (playerList[i].ID != MeVo.instance.Id)
                        {
                            playerList[i].UpdateFashionState(Singleton<SystemSettingMode>.Instance.sysScreenDress);
                        }
                        else
                        {
                            playerList[i].UpdateFashionState(false);
                        }
                    }
                }
            }
        }
    }
}
