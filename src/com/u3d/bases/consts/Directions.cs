namespace com.u3d.bases.consts
{
    /// <summary>
    /// The eight directions: the four sides 1 up, 2 right, 3 down, 4 left, then the corners
    /// 5 right-up, 6 right-down, 7 left-down, 8 left-up. The compass names are the same numbers
    /// (north is up). 0 is no direction.
    /// </summary>
    public class Directions
    {
        public const int UP = 1;
        public const int RIGHT = 2;
        public const int DOWN = 3;
        public const int LEFT = 4;
        public const int RIGHT_UP = 5;
        public const int RIGHT_DOWN = 6;
        public const int LEFT_DOWN = 7;
        public const int LEFT_UP = 8;

        public const int NORTH = UP;
        public const int EAST = RIGHT;
        public const int SOUTH = DOWN;
        public const int WEST = LEFT;
        public const int NORTH_EAST = RIGHT_UP;
        public const int SOUTH_EAST = RIGHT_DOWN;
        public const int SOUTH_WEST = LEFT_DOWN;
        public const int NORTH_WEST = LEFT_UP;

        /// <summary>
        /// The way a side-view figure faces when moving in direct: the corners face right or
        /// left; up, down and the sides stay as they are.
        /// </summary>
        public static int GetFaceDirect(int direct)
        {
            switch (direct)
            {
                case RIGHT_UP:
                case RIGHT_DOWN:
                    return RIGHT;
                case LEFT_UP:
                case LEFT_DOWN:
                    return LEFT;
            }
            return direct;
        }

        /// <summary>
        /// Turn about the vertical axis for a direction, clockwise from up: up 0, right-up 45,
        /// right 90, ... left-up 315.
        /// </summary>
        public static float GetAngleByDirect(int direct)
        {
            switch (direct)
            {
                case UP: return 0f;
                case RIGHT_UP: return 45f;
                case RIGHT: return 90f;
                case RIGHT_DOWN: return 135f;
                case DOWN: return 180f;
                case LEFT_DOWN: return 225f;
                case LEFT: return 270f;
                case LEFT_UP: return 315f;
            }
            return 0f;
        }
    }
}
