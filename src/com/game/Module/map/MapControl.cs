using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Assets.Scripts.com.game.utils.Tile;
using com.game.data;
using com.game.manager;
using com.game.module.BabelTower;
using com.game.module.battle;
using Com.Game.Module.GuardShengZong;
using com.game.module.loading;
using com.game.module.main;
using com.game.module.Task;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.net.interfaces;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.effect;
using com.u3d.bases.display.vo;
using Proto;

namespace com.game.module.map
{
    /// <summary>
    /// The world's protocol (module 4): the server's scene changes, the requests of the scene
    /// (pick up, morale boost, where is the enemy, hits to synchronise). A scene change answered
    /// by the server goes to MapMode (which map, data codes), then the scene is loaded through
    /// MapParser (LoadScene, with the player's display and the camera). The scene part also makes
    /// the displays for a map (transfer points, guard teammates, monster waves).
    /// </summary>
    public class MapControl : BaseControl<MapControl>
    {
        /// <summary>
        /// True while the player is on a city map (type 1).
        /// </summary>
        public static bool isCityMap;

        /// <summary>
        /// The map whose scene is loaded (MapParser sets it once the scene's layers are bound).
        /// </summary>
        public uint curMapId;

        /// <summary>
        /// Tile the player stands on once the scene is loaded; (0, 0) is the map's born point.
        /// </summary>
        private uint entryX;
        private uint entryY;

        /// <summary>
        /// The scene is loaded and waits for the main view (TryCallLoadMapOk) to end the change.
        /// </summary>
        private bool loadMapOk;

        public MyCamera MyCamera
        {
            get { return MyCamera.Instance; }
        }

        protected override void NetListener()
        {
            AppNet.main.addCMD(1025u, Fun_4_1);
            AppNet.main.addCMD(1035u, Fun_4_11);
        }

        /// <summary>
        /// The server puts the player on a map (answer to a scene change, or the role's map after
        /// choosing it): MapMode takes the map and line, then the scene is loaded.
        /// </summary>
        private void Fun_4_1(INetData data)
        {
            MapChangeSceneMsg_4_1 msg = new MapChangeSceneMsg_4_1();
            msg.read(data.GetMemoryStream());
            MapMode mode = Singleton<MapMode>.Instance;
            mode.ChangeSceneAnswered(msg.code, msg.mapId, msg.line);
            if (msg.code != 0)
            {
                ShowRefused(msg.code);
                return;
            }
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(msg.mapId);
            isCityMap = mapVo != null && mapVo.type == 1;
            Debug.Log("enter scene: map " + msg.mapId + " line " + msg.line);
            LoadScene(msg.mapId, msg.x, msg.y);
        }

        /// <summary>
        /// Loads map mapId with the player on tile (x, y), or its born point for (0, 0), and ends
        /// the change through SceneLoaded.
        /// </summary>
        private void LoadScene(uint mapId, uint x, uint y)
        {
            entryX = x;
            entryY = y;
            MeVo.instance.mapId = mapId;
            // The old scene's views close (a lobby reopens itself through changeMapFunc); the main
            // view opens again on the new map (SceneLoaded), its parts and the battle view by map
            // kind (TryCallLoadMapOk).
            ViewManager.CloseAllView();
            Singleton<MainView>.Instance.CloseView();
            Singleton<BattleView>.Instance.CloseView();
            // The scene's nodes (map, players, NPCs, monsters, pets) the map loads into.
            GameScene.Instance.Init();
            MapParser.Instance.LoadMap(mapId, 1, SceneLoaded);
        }

        /// <summary>
        /// Shows the server's reason for a refused scene change.
        /// </summary>
        private void ShowRefused(ushort code)
        {
            ErrorCodeManager.ShowError(code);
        }

        /// <summary>
        /// Where the enemy is: the answer goes to MapMode.m_EnemyLocal with UPDATE_ENEMY_LOCAL.
        /// </summary>
        public void WhereEnemy()
        {
            AppNet.gameNet.send(Module_4.write_4_11());
        }

        private void Fun_4_11(INetData data)
        {
            MapEnemyLocalMsg_4_11 msg = new MapEnemyLocalMsg_4_11();
            msg.read(data.GetMemoryStream());
            EnemyLocal local = new EnemyLocal();
            local.exist = msg.exist;
            local.x = msg.x;
            local.y = msg.y;
            Singleton<MapMode>.Instance.m_EnemyLocal = local;
            Singleton<MapMode>.Instance.DataUpdate(MapMode.UPDATE_ENEMY_LOCAL);
        }

        /// <summary>
        /// True when mapId is one of a pair of mirror copies (the change between them keeps the
        /// loading view closed).
        /// </summary>
        public static bool IsMirrorCopy(uint mapId)
        {
            SysMapVo mapVo = BaseDataMgr.instance.GetMapVo(mapId);
            return mapVo != null && mapVo.mirror_mapid != 0;
        }

        /// <summary>
        /// A step of the scene loading, in the log.
        /// </summary>
        public void TestLog(string step)
        {
            Debug.Log("map load step " + step);
        }

        public void RequestPickItem(uint dropId)
        {
            AppNet.gameNet.send(Module_4.write_4_8(dropId));
        }

        /// <summary>
        /// The morale boost of map mapId: its state (RequestGuWuInfo) and buying one (RequestGuWu).
        /// </summary>
        public void RequestGuWuInfo(int mapId)
        {
            AppNet.gameNet.send(Module_4.write_4_9((uint)mapId));
        }

        public void RequestGuWu(int mapId)
        {
            AppNet.gameNet.send(Module_4.write_4_10((uint)mapId));
        }

        /// <summary>
        /// The player walked into the buff element buffId of the map.
        /// </summary>
        public void PickElemBuff(ulong buffId)
        {
            AppNet.gameNet.send(Module_4.write_4_15((uint)buffId));
        }

        /// <summary>
        /// A jump: speed (vx, vy) and start (x, y), all in hundredths; type 2 is the player's.
        /// </summary>
        public void SendJumpPath(int vx, int vy, int x, int y, int type)
        {
            AppNet.gameNet.send(Module_4.write_4_13(vx, vy, x, y));
        }

        /// <summary>
        /// On synchronised maps, a display (id, type) facing dir was hit into state (10 plain hit,
        /// 19 thrown up, a monster's status id) and its peers are told.
        /// </summary>
        public void SendSynBeAttack(ulong id, int type, int dir, int state)
        {
            AppNet.gameNet.send(Module_4.write_4_12(id, (uint)type, (byte)dir, (uint)state));
        }

        /// <summary>
        /// A knock-back from start to end over time seconds; sent as its hit state.
        /// </summary>
        public void SendSynHitBack(ulong id, int type, int dir, int state, float time, Vector3 start, Vector3 end)
        {
            SendSynBeAttack(id, type, dir, state);
        }

        /// <summary>
        /// A throw into the air from pos at speed (speedX, speedY); sent as its hit state.
        /// </summary>
        public void SendSynHitFloat(ulong id, int type, int dir, int state, Vector3 pos, float speedX, float speedY, float bodyY)
        {
            SendSynBeAttack(id, type, dir, state);
        }

        /// <summary>
        /// MapParser has loaded the map: the player stands on its tile, the camera follows it, and
        /// the main view opens; the change ends when it is open (at once if it already was). The
        /// scene entered starts a round of the auto pop-up panels, in which the main view queues
        /// its own as it opens.
        /// </summary>
        private void SceneLoaded(uint mapId)
        {
            TestLog("7");
            InitMePos();
            InitMyCamera();
            // Off synced maps the client makes the layout's monsters itself.
            if (!MapParser.Instance.NeedSyn)
            {
                CreateMonsters(0, true);
            }
            // A Babel tower floor's doors are its transfer points, there from the floor's start.
            if (MapParser.Instance.IsBabelTower)
            {
                CreateMapPoint(mapId);
            }
            loadMapOk = true;
            Singleton<AutoPopPanelControl>.Instance.Begin();
            Singleton<MainView>.Instance.OpenView(false);
        }

        /// <summary>
        /// Ends the scene change once (the main view calls it when it is open): on the first entry
        /// of the session the modules send their first requests (AppFacde.InitAfterIntoScene), whose
        /// replies may need the main view's widgets; the loading view closes, off the city the
        /// battle view opens (with the screen of the map's kind, BattleViewNode) and MapMode raises
        /// the change's end.
        /// </summary>
        public void TryCallLoadMapOk()
        {
            if (!loadMapOk)
            {
                return;
            }
            loadMapOk = false;
            if (Singleton<MapMode>.Instance.IsFirstInToScene)
            {
                AppFacde.instance.InitAfterIntoScene();
                Debug.Log("the modules' first requests sent");
            }
            if (StartLoadingView.Instance.IsOpened)
            {
                StartLoadingView.Instance.CloseView();
            }
            if (!isCityMap)
            {
                Singleton<BattleView>.Instance.OpenView();
            }
            Debug.Log("scene entered: map " + MapParser.Instance.MapId);
            Singleton<MapMode>.Instance.ChangeSceneOver();
        }

        /// <summary>
        /// Makes the player's display once (callback at once when it exists).
        /// </summary>
        public void CreateMe(Action callback)
        {
            if (AppMap.Instance.me == null)
            {
                DisplayCreater.CreateMe(MeVo.instance, null, true);
            }
            callback();
        }

        /// <summary>
        /// Puts the player on the entry tile, or on the map's born point (start point when it has
        /// none).
        /// </summary>
        public void InitMePos()
        {
            MeDisplay me = AppMap.Instance.me;
            if (me == null)
            {
                return;
            }
            if (entryX != 0 || entryY != 0)
            {
                me.SetTilePos((int)entryX, (int)entryY);
                return;
            }
            MapElementVo born = MapParser.Instance.bronPointVo != null ? MapParser.Instance.bronPointVo : MapParser.Instance.startPointVo;
            if (born != null)
            {
                me.SetTilePos(born.tx, born.ty);
            }
        }

        /// <summary>
        /// The camera follows the player.
        /// </summary>
        public void InitMyCamera()
        {
            if (AppMap.Instance.me != null)
            {
                MyCamera.MeTransform = AppMap.Instance.me.transform;
            }
        }

        /// <summary>
        /// The UI camera on or off (off while a fight's countdown holds the screen).
        /// </summary>
        public void doUICamera(bool isEnable)
        {
            MyCamera.UiCamera.enabled = isEnable;
        }

        /// <summary>
        /// Makes the transfer points of the loaded map mapId.
        /// </summary>
        public void CreateMapPoint(uint mapId)
        {
            MapDataVo data = MapParser.Instance.mapDataVo;
            if (data == null || data.transfers == null || MapParser.Instance.MapId != mapId)
            {
                return;
            }
            foreach (MapTransferVo transfer in data.transfers)
            {
                DisplayVo vo = new DisplayVo();
                vo.Id = (ulong)transfer.id;
                vo.X = transfer.x;
                vo.Y = transfer.y;
                DisplayCreater.CreateMapPoint(vo, transfer);
            }
        }

        /// <summary>
        /// Through a transfer point to its target map and tile.
        /// </summary>
        public void changeSceneByTransPoint(MapTransferVo transferVo)
        {
            if (transferVo == null)
            {
                return;
            }
            // A Babel tower door is chosen, not passed: the server answers where it leads (128_2
            // with the door's number, its SysTransPosVo sub_type).
            if (MapParser.Instance.IsBabelTower)
            {
                SysTransPosVo door = BaseDataMgr.instance.GetDataById<SysTransPosVo>((uint)transferVo.id);
                Singleton<BabelTowerControl>.Instance.Request_128_2((byte)door.sub_type);
                return;
            }
            bool isBornPlace = transferVo.tar_tx == 0 && transferVo.tar_ty == 0;
            Singleton<MapMode>.Instance.changeScene((uint)transferVo.tar_Map, isBornPlace, transferVo.tar_tx, transferVo.tar_ty);
        }

        /// <summary>
        /// Flies the player to tile (x, y) of mapId, (0, 0) being its born point: on the same map
        /// the player is put there, otherwise the scene changes. taskVo is the task it goes for.
        /// </summary>
        public void FlyToMap(uint mapId, ushort x = 0, ushort y = 0, bool isTask = false, TaskVo taskVo = null)
        {
            if (mapId == MapParser.Instance.MapId && AppMap.Instance.me != null)
            {
                if (x != 0 || y != 0)
                {
                    AppMap.Instance.me.SetTilePos(x, y);
                }
                return;
            }
            Singleton<MapMode>.Instance.changeScene(mapId, x == 0 && y == 0, x, y);
        }

        /// <summary>
        /// FlyToMap; waiting: the fly waits until the player stands still.
        /// </summary>
        public void FlyToMap2(uint mapId, ushort x, ushort y, bool isTask, bool waiting, TaskVo taskVo = null)
        {
            if (waiting && AppMap.Instance.me != null)
            {
                AppMap.Instance.me.StopMove();
            }
            FlyToMap(mapId, x, y, isTask, taskVo);
        }

        /// <summary>
        /// The nearest walkable tile of mapId to pos (tiles), searched outwards; pos itself when
        /// none is near.
        /// </summary>
        public Vector3 getWabaoNewPoint(uint mapId, Vector3 pos)
        {
            int x = (int)pos.x;
            int y = (int)pos.y;
            for (int r = 0; r <= 10; r++)
            {
                for (int dx = -r; dx <= r; dx++)
                {
                    for (int dy = -r; dy <= r; dy++)
                    {
                        if (Math.Max(Math.Abs(dx), Math.Abs(dy)) == r && MapParser.Instance.isCanMoveByTile(mapId, x + dx, y + dy))
                        {
                            return new Vector3(x + dx, y + dy, pos.z);
                        }
                    }
                }
            }
            return pos;
        }

        /// <summary>
        /// On the guard map the chosen teammates fight beside the player, at its side.
        /// </summary>
        public void CreateGuardTeammates()
        {
            List<PlayerVo> teammates = Singleton<GuardMode>.Instance.teammateAttrs;
            if (teammates == null || AppMap.Instance.me == null)
            {
                return;
            }
            foreach (PlayerVo vo in teammates)
            {
                vo.X = AppMap.Instance.me.Position.x;
                vo.Y = AppMap.Instance.me.Position.y;
                DisplayCreater.CreatePlayer(vo, true, null);
            }
        }

        /// <summary>
        /// The next monster wave of the map (first of MapMode.waitMonList): its monsters are the
        /// map's elements of that group.
        /// </summary>
        public void RefreshMonster()
        {
            List<uint> waves = Singleton<MapMode>.Instance.waitMonList;
            if (waves.Count == 0)
            {
                return;
            }
            uint wave = waves[0];
            waves.RemoveAt(0);
            CreateMonsters(wave, false);
        }

        /// <summary>
        /// Makes the monster elements (itemType 5) of the loaded layout: those of group wave, or
        /// all of them. A monster goes by its row's id * 64 + its place among the layout's
        /// monsters (as the client's other monsters do), starts with its row's full hp and its AI
        /// on (it fights the player when its row gives it sight and skills), and its death is
        /// reported to the server (MapMode.MonsterDeath).
        /// </summary>
        public void CreateMonsters(uint wave, bool all)
        {
            MapDataVo data = MapParser.Instance.mapDataVo;
            if (data == null || data.elements == null)
            {
                return;
            }
            uint no = 0;
            foreach (MapElementVo element in data.elements)
            {
                if (element.itemType != ItemTypeConstant.MONSTER)
                {
                    continue;
                }
                if (all || element.monsterGroup == wave)
                {
                    MonsterVo vo = new MonsterVo();
                    vo.monsterId = (uint)element.id;
                    vo.Id = (ulong)vo.monsterId * 64 + no;
                    vo.X = element.x;
                    vo.Y = element.z;
                    if (Singleton<MapMode>.Instance.GetMonsterBaseAttr(vo))
                    {
                        vo.CurHp = vo.Hp;
                    }
                    DisplayCreater.CreateMonster(vo, true, null).ReadyToUseAi(0f);
                }
                no++;
            }
        }

        /// <summary>
        /// The story of a monster's death, then callback. No death story is configured for any
        /// monster, so callback runs at once.
        /// </summary>
        public void PlayMonsterDeadStory(int monsterId, Action callback)
        {
            if (callback != null)
            {
                callback();
            }
        }
    }
}
