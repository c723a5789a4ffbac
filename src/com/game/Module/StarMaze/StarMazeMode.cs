using System.Collections.Generic;
using com.game.module.test;
using PCustomDataType;
using Proto;

namespace com.game.module.StarMaze
{
    /// <summary>
    /// 星辰迷宫: the maze state the server sends. Pos is the portal that leads on (74_11; 0 lets
    /// every portal lead on), CanEnter whether portals may be entered (74_6), TodayPass whether
    /// today's maze is passed (74_9), exchangeGoodsList the exchange shop (74_4 / 74_5, code 1001)
    /// and the event list comes with code 1002 (74_8).
    /// </summary>
    public class StarMazeMode : BaseMode<StarMazeMode>
    {
        public const int UPDATE_EXCHANGE = 1001;
        public const int UPDATE_MAZE_INFO = 1002;
        public const int UPDATE_ENTER_MAP = 1003;

        public uint Pos;
        public bool CanEnter;
        public bool TodayPass;
        public List<PKeyValue> exchangeGoodsList = new List<PKeyValue>();

        /// <summary>
        /// The maze map the player was last taken into (0: none, so the next StarMaze counts as
        /// a new map).
        /// </summary>
        public uint lastStarMazeMapID;

        public StarMazeActivityInfoMsg_74_8 mazeInfo;

        /// <summary>
        /// The player goes on in the maze: a map not yet seen as the last maze map becomes it,
        /// and the portal choice of the map before no longer holds.
        /// </summary>
        public void StarMaze()
        {
            uint mapId = MapParser.Instance.MapId;
            if (mapId == lastStarMazeMapID)
            {
                return;
            }
            lastStarMazeMapID = mapId;
            Pos = 0;
            DataUpdate(UPDATE_ENTER_MAP);
        }

        public void OnUpdateMazeInfo(StarMazeActivityInfoMsg_74_8 msg)
        {
            mazeInfo = msg;
            DataUpdateWithParam(UPDATE_MAZE_INFO, msg);
        }
    }
}
