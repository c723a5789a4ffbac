using PCustomDataType;
using UnityEngine;

namespace com.game.module.StarMaze
{
    /// <summary>
    /// One row of the maze event list: the event (PStarMazeInfo) and its place in the list.
    /// </summary>
    public class StarMazeItem : MonoBehaviour
    {
        public PStarMazeInfo info;
        public int index;

        public void setInfo(PStarMazeInfo info, int index)
        {
            this.info = info;
            this.index = index;
        }
    }
}
