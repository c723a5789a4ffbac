using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.com.game.utils.Tile;
using Com.Game.Module.GuardShengZong;
using com.game.module.loading;
using com.game.module.main;
using com.game.module.Task;
using com.game.module.test;
using com.game.Public.Message;
using com.game.vo;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.effect;
using com.u3d.bases.display.vo;

namespace com.game.module.map
{
    /// <summary>
    /// MapControl's scene part: loading the map the server put the player on through MapParser,
    /// the player's display and its place, the camera, and the displays made for a map (transfer
    /// points, guard teammates, monster waves).
    /// </summary>
    public partial class MapControl
    {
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

        partial void LoadScene(uint mapId, uint x, uint y)
        {
            entryX = x;
            entryY = y;
            MeVo.instance.mapId = mapId;
            // The scene's nodes (map, players, NPCs, monsters, pets) the map loads into.
            GameScene.Instance.Init();
            MapParser.Instance.LoadMap(mapId, 1, SceneLoaded);
        }

        partial void ShowRefused(ushort code)
        {
            ErrorCodeManager.ShowError(code);
        }

        /// <summary>
        /// MapParser has loaded the map: the player stands on its tile, the camera follows it, on
        /// the first entry of the session the modules send their first requests
        /// (AppFacde.InitAfterIntoScene), and the main view opens; the change ends with it.
        /// </summary>
        private void SceneLoaded(uint mapId)
        {
            TestLog("7");
            InitMePos();
            InitMyCamera();
            if (Singleton<MapMode>.Instance.IsFirstInToScene)
            {
                AppFacde.instance.InitAfterIntoScene();
                Debug.Log("the modules' first requests sent");
            }
            loadMapOk = true;
            Singleton<MainView>.Instance.OpenView();
            TryCallLoadMapOk();
        }

        /// <summary>
        /// Ends the scene change once (the main view calls it when it is open): the loading view
        /// closes and MapMode raises the change's end.
        /// </summary>
        public void TryCallLoadMapOk()
        {
            if (!loadMapOk)
            {
                return;
            }
            loadMapOk = false;
            if (StartLoadingView.Instance.IsOpened)
            {
                StartLoadingView.Instance.CloseView();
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
            MapDataVo data = MapParser.Instance.mapDataVo;
            if (waves.Count == 0 || data == null || data.elements == null)
            {
                return;
            }
            uint wave = waves[0];
            waves.RemoveAt(0);
            foreach (MapElementVo element in data.elements)
            {
                if (element.monsterGroup == wave)
                {
                    MonsterVo vo = new MonsterVo();
                    vo.monsterId = (uint)element.id;
                    vo.Id = (ulong)element.id * 64 + (ulong)element.tx;
                    vo.X = element.x;
                    vo.Y = element.z;
                    Singleton<MapMode>.Instance.GetMonsterBaseAttr(vo);
                    DisplayCreater.CreateMonster(vo, true, null);
                }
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
