using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.com.game.utils.Tile;
using com.game.module.map;
using com.game.module.test;
using com.u3d.bases.consts;
using com.u3d.bases.display;
using com.u3d.bases.display.character;
using com.u3d.bases.display.controler;
using PCustomDataType;

namespace com.game.autoroad
{
    /// <summary>
    /// Walking by itself: the path-finding over the loaded map's tiles (Astar), moving a display
    /// along the path found, and the player's road to a place (RunPathVo) on this or another map,
    /// changing scene first when it is on another map.
    /// </summary>
    public class AutoRoad
    {
        public static readonly AutoRoad intance = new AutoRoad();

        /// <summary>
        /// True while the player walks an auto-road (the main view then hides its hints).
        /// </summary>
        public bool isRoading;

        private Astar astar = new Astar();
        private MapDataVo astarMap;

        /// <summary>
        /// A road whose target NPC is not on the map yet: it goes on when the NPC is created.
        /// </summary>
        private RunPathVo waitNpcVo;
        private OnFinish waitNpcCall;

        /// <summary>
        /// The path-finder over the loaded map's tiles (made again when the map changes).
        /// </summary>
        public Astar GetAstar()
        {
            MapDataVo map = MapParser.Instance.mapDataVo;
            if (map != null && map != astarMap)
            {
                astar.Init(map);
                astarMap = map;
            }
            return astar;
        }

        /// <summary>
        /// The path from scene point from to scene point to, as moves in map pixels; cut: the
        /// last tiles left out. Null when there is no way.
        /// </summary>
        public List<PPath> FindPath(Vector3 from, Vector3 to, int cut)
        {
            Vector2 start = new Vector2(TileConstant.ToTile(from.x), TileConstant.ToTile(from.y));
            Vector2 end = new Vector2(TileConstant.ToTile(to.x), TileConstant.ToTile(to.y));
            List<Vector3> points = GetAstar().FindPath(start, end, cut, true);
            if (points == null)
            {
                return null;
            }
            List<PPath> paths = new List<PPath>();
            foreach (Vector3 point in points)
            {
                PPath path = new PPath();
                path.x = (int)TileConstant.ToCommonPiexls(point.x);
                path.y = (int)TileConstant.ToCommonPiexls(point.y);
                path.state = (byte)point.z;
                paths.Add(path);
            }
            return paths;
        }

        /// <summary>
        /// Walks display to scene point pos (cut tiles short); call runs on arrival. force: walks
        /// even when the display may not move now. False when there is no way.
        /// </summary>
        public bool MoveDislayToTarget(ActionDisplay display, Vector3 pos, int cut = 0, OnFinish call = null, bool force = false)
        {
            if (display == null || (!force && !display.IsCanMove))
            {
                return false;
            }
            List<PPath> paths = FindPath(display.Position, pos, cut);
            if (paths == null || paths.Count == 0)
            {
                return false;
            }
            display.MoveByPath(paths, call);
            return true;
        }

        /// <summary>
        /// The player walks to vo: on another map the scene changes first and the walk goes on
        /// there; to its target display when it is on the map, else to its tile. isAutoRoad: the
        /// walk counts as an auto-road (isRoading).
        /// </summary>
        public void moveTo(RunPathVo vo, OnFinish callback = null, bool isAutoRoad = true)
        {
            if (vo == null || AppMap.Instance.me == null)
            {
                return;
            }
            if (vo.MapId != 0 && vo.MapId != Singleton<MapMode>.Instance.CurMapId)
            {
                bool isBornPlace = vo.X == 0 && vo.Y == 0;
                Singleton<MapMode>.Instance.changeScene(vo.MapId, isBornPlace, vo.X, vo.Y, 0, delegate
                {
                    moveTo(vo, callback, isAutoRoad);
                });
                return;
            }
            BaseDisplay target = vo.GetDisplay();
            if (target != null)
            {
                moveTo(target, callback);
                return;
            }
            if (vo.ResourceType == RunPathVo.RESOURCE_TYPE_NPC && vo.X == 0 && vo.Y == 0)
            {
                waitNpcVo = vo;
                waitNpcCall = callback;
                return;
            }
            isRoading = isAutoRoad;
            Vector3 pos = new Vector3(TileConstant.ToPiexls(vo.X), TileConstant.ToPiexls(vo.Y), 0f);
            MoveDislayToTarget(AppMap.Instance.me, pos, vo.Cut, callback);
        }

        /// <summary>
        /// The player walks to display; callback runs on arrival. The display is kept as the
        /// clicker, so once in reach the player's CheckHit handles it as a press on it (an npc
        /// opens its dialog).
        /// </summary>
        public void moveTo(BaseDisplay display, OnFinish callback = null)
        {
            if (display == null || AppMap.Instance.me == null)
            {
                return;
            }
            isRoading = true;
            ClickEventHandler.SaveClicker(display);
            MoveDislayToTarget(AppMap.Instance.me, display.Position, 1, callback);
        }

        /// <summary>
        /// The player walks to NPC npcId of the map it is on; isAutoRoad as in moveTo.
        /// </summary>
        public void MoveToNpc(uint npcId, bool isAutoRoad)
        {
            moveTo(new RunPathVo(Singleton<MapMode>.Instance.CurMapId, 0, 0, npcId.ToString(), RunPathVo.RESOURCE_TYPE_NPC, 1, false), null, isAutoRoad);
        }

        /// <summary>
        /// A server NPC was created: the road waiting for it goes on.
        /// </summary>
        public void CheckMoveToServerNPC(BaseDisplay npc)
        {
            if (npc == null || waitNpcVo == null || npc.GetVo().Id.ToString() != waitNpcVo.ResourceId)
            {
                return;
            }
            OnFinish call = waitNpcCall;
            waitNpcVo = null;
            waitNpcCall = null;
            moveTo(npc, call);
        }

        /// <summary>
        /// Ends the player's road (the player took the controls).
        /// </summary>
        public void ClearRoadPath()
        {
            isRoading = false;
            waitNpcVo = null;
            waitNpcCall = null;
        }
    }
}
