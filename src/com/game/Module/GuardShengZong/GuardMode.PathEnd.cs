namespace Com.Game.Module.GuardShengZong
{
    using UnityEngine;

    /// <summary>
    /// Where a guard-map monster's path ends.
    /// </summary>
    public partial class GuardMode
    {
        /// <summary>
        /// Cells (of 0.2 world units) a path's end may lie from the guarded centre.
        /// </summary>
        private const int DEST_RANGE = 2;

        private readonly System.Random destRandom = new System.Random();

        /// <summary>
        /// The last cell of a monster's path: a random cell up to DEST_RANGE cells from the guarded
        /// centre (DEST_CENTER_X, DEST_CENTER_Y) on the side the monster comes from (its last path
        /// point lastX, lastZ), so monsters arriving together spread around the centre. destPoint
        /// is that cell's middle in world units.
        /// </summary>
        private Vector2 GetRandomDest(float lastX, float lastZ, out Vector3 destPoint)
        {
            int signX = lastX / 0.2f < DEST_CENTER_X ? -1 : 1;
            int signY = lastZ / 0.2f < DEST_CENTER_Y ? -1 : 1;
            int cellX = DEST_CENTER_X + signX * destRandom.Next(DEST_RANGE + 1);
            int cellY = DEST_CENTER_Y + signY * destRandom.Next(DEST_RANGE + 1);
            destPoint = new Vector3((cellX + 0.5f) * 0.2f, 0f, (cellY + 0.5f) * 0.2f);
            return new Vector2(cellX, cellY);
        }
    }
}
