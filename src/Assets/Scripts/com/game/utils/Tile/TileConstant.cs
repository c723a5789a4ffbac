/*
 * Defines combinable tile flag bits and size constants, and converts between tile indices and
 * positions, mapping an index to its cell centre and a position back to its cell.
 */
using UnityEngine;
namespace Assets.Scripts.com.game.utils.Tile{
    public class TileConstant
    {
        /// <summary>
        /// Distinct powers of two, so a cell can combine flags with bitwise OR.
        /// </summary>
        public const int none = 0;
        public const int walk = 1;
        public const int alpha = 2;
        public const int jump = 4;
        public const int safe = 8;
        public const int stopArea = 16;
        public const int stairs = 32;
        public const int jumpDown = 64;
        public const int fall = 128;
        public const int BLOCK_TYPE = 0;
        public const int ROAD_TYPE = 1;
        public const float SIZE = 20;
        public const float TILE_SIZE = 0.2f;//格子尺寸 
        public const float TILE_SIZE3D = TILE_SIZE *25;
        public const float HALF_TILE_SIZE = 0.1f;//半个格子尺寸 
        public static Vector3 ToTile(Vector3 v)
        {
            v.x = ToTile(v.x);
            v.y = ToTile(v.y);
            return v;
        }
        public static Vector3 ToPiexls(Vector3 v)
        {
            v.x = ToPiexls(v.x);
            v.y = ToPiexls(v.y);
            return v;
        }
        public static float ToPiexls(float val)
        {
            // Tile 3 gives (3 + 0.5) * 0.2 = 0.7, the centre of that cell.
            return (val + 0.5f) * TILE_SIZE;
        }
        public static int ToTile(float val)
        {
            // Multiplying by 5 equals dividing by TILE_SIZE; the cast truncates toward zero, so
            // 0.7 gives 3.
            return (int)(val * 5);
        }
        public static float ToCommonPiexls(float val)
        {
            return (val + 0.5f) * SIZE;
        }
    }
}
