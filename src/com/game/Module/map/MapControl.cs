using System.IO;
using UnityEngine;
using com.game.data;
using com.game.manager;
using com.game.module.test;
using com.net.interfaces;
using Proto;

namespace com.game.module.map
{
    /// <summary>
    /// The world's protocol (module 4): the server's scene changes, the requests of the scene
    /// (pick up, morale boost, where is the enemy, hits to synchronise). A scene change answered
    /// by the server goes to MapMode (which map, data codes), then the scene is loaded through
    /// MapParser (LoadScene, in MapControl.2.cs with the player's display and the camera).
    /// </summary>
    public partial class MapControl : BaseControl<MapControl>
    {
        /// <summary>
        /// True while the player is on a city map (type 1).
        /// </summary>
        public static bool isCityMap;

        /// <summary>
        /// The map whose scene is loaded (MapParser sets it once the scene's layers are bound).
        /// </summary>
        public uint curMapId;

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
        partial void LoadScene(uint mapId, uint x, uint y);

        /// <summary>
        /// Shows the server's reason for a refused scene change.
        /// </summary>
        partial void ShowRefused(ushort code);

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
    }
}
