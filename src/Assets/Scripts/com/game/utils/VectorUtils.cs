/*
 * Static helpers for a 2D tile-map game. They build Unity vectors from loose coordinates and turn
 * offsets into one of eight direction codes. They also walk the MapParser tile grid to find
 * straight or side-stepping routes. The list form of FindForwardTile calls the single-tile
 * FindForwardTile once per step, then thins the route with OptimizePath, which asks the AutoRoad
 * A* object whether two tiles connect directly. The other helpers stand alone: collision
 * rectangles, line sampling, nearest-display search and attack range checks. All methods share
 * four static scratch vectors, so every call overwrites what the previous call left in them.
 */
using UnityEngine;
using System.Collections;
using com.u3d.bases.consts;
using PCustomDataType;
using System.Collections.Generic;
using com.u3d.bases.display;
using com.game;
using com.game.autoroad;
using Assets.Scripts.com.game.utils.Tile;
using Assets.Scripts.com.u3d.bases.display;

namespace Assets.Scripts.com.game.utils
{
    public class VectorUtils
    {
        /// <summary>
        /// Scratch vectors shared by every method. They are filled field by field so no new vector
        /// is built per call. Their contents are only meaningful until the next helper call, so a
        /// caller must never keep them.
        /// </summary>
        private static Vector3 v3;
        private static Vector3 v3_1;
        private static Vector2 v2;
        private static Vector2 v2_1;

        /// <summary>
        /// Every other member is static; an instance carries no state.
        /// </summary>
        public VectorUtils()
        {
           
        }

        /// <summary>
        /// Coordinates left out default to zero, so SetPosition(t, 5) puts the transform at (5, 0,
        /// 0) rather than keeping its current y and z.
        /// </summary>
        public static void SetPosition(Transform transform, float x = 0f, float y = 0f, float z = 0f)
        {
            v3.x = x;
            v3.y = y;
            v3.z = z;
            transform.position = v3;
        }

        public static void SetLocalPosition(Transform transform, float x = 0f, float y = 0f, float z = 0f)
        {
            v3.x = x;
            v3.y = y;
            v3.z = z;
            transform.localPosition = v3;
        }

        /// <summary>
        /// The threshold is inclusive: with the default 0.5, y values 1.0 and 1.5 count as the same
        /// line, while 1.0 and 1.51 do not.
        /// </summary>
        public static bool IsInLine(float y1, float y2, float vertical = 0.5f)
        {
            return Mathf.Abs(y1 - y2) <= vertical;
        }

        /// <summary>
        /// The Distance overloads all measure in the XY plane only; any z of the inputs is dropped.
        /// </summary>
        public static float Distance(float x1, float y1, float x2, float y2)
        {
            v2.x = x1;
            v2.y = y1;
            v2_1.x = x2;
            v2_1.y = y2;

            return Vector2.Distance(v2, v2_1);
        }
        public static float Distance(Vector2 v1, float x, float y)
        {
            v2.x = x;
            v2.y = y;
            return Vector2.Distance(v1, v2);
        }
        /// <summary>
        /// This reads the world position and ignores its z.
        /// </summary>
        public static float Distance(Transform transform, float x, float y)
        {
            Vector3 v = transform.position;
            return Distance(v.x, v.y, x, y);
        }

        /// <summary>
        /// The parameter v3 hides the static scratch field of the same name inside this method. The
        /// step is taken in XY and is at most s long.
        /// </summary>
        public static void MoveTowards(Vector3 v3, MoveVo vo, float s, out float tarX, out float tarY)
        {
            v2.x = v3.x;
            v2.y = v3.y;
            v2_1.x = vo.x;
            v2_1.y = vo.y;
            Vector2 v = Vector2.MoveTowards(v2, v2_1, s);
            tarX = v.x;
            tarY = v.y;
            // IsReached is tested on the position before the step. When it holds, the result snaps
            // exactly to the target, so a small leftover gap never keeps the mover from arriving.
            if (vo.IsReached(v3))
            {
                tarX = vo.x;
                tarY = vo.y;
            }
        }

        public static int GetDirectByPos(Transform transform, float x, float y)
        {
            Vector3 v = transform.position;
            v2.x = v.x;
            v2.y = v.y;
            v2_1.x = x;
            v2_1.y = y;

            // The difference is taken before GetDirectByVector2 runs, because that call reuses v2
            // as its up vector.
            return VectorUtils.GetDirectByVector2(v2_1 - v2);

        }

        public static Vector3 GetForWardByDirect(int direct)
        {
            // GetFaceDirect first maps the code to a facing code. Of those, only LEFT, UP and DOWN
            // pick their own axis, and every other value falls back to Vector3.right.
            direct = Directions.GetFaceDirect(direct);

            Vector3 v3 = Vector3.right;
            if (direct == Directions.LEFT)
            {
                v3 = Vector3.left;
            }
            else if (direct == Directions.UP)
            {
                v3 = Vector3.up;
            }
            else if (direct == Directions.DOWN)
            {
                v3 = Vector3.down;
            }

            return v3;
        }

        /////查找移动的路线(直线型)
        public static List<PCustomDataType.PPath> FindForwardTile(Vector3 pos, int direct, int n, bool isFightState)
        {
            // The route is built in tile units and converted to common pixel units only at the
            // end.
            List<PCustomDataType.PPath> paths = new List<PCustomDataType.PPath>();


            int i = 0;
            bool find = false;
            int tx = 0;
            int ty = 0;

            float px = pos.x;
            float py = pos.y;


            // The starting tile is kept so that it can head the route once at least one step
            // succeeds.
            int pathX = Tile.TileConstant.ToTile(px);
            int pathY = Tile.TileConstant.ToTile(py);




            ///n步之内 死掉就算了
            for (; i < n; i++)
            {
                // The single-tile search may side-step onto a neighbouring row or column. The next
                // step then starts from that tile, so the route can drift around obstacles.
                VectorUtils.FindForwardTile(pos, out find, out tx, out ty, direct);

                if (find)
                {
                    // In fight state a stair tile ends the route before it is added, so the route
                    // stops just short of the stairs.
                    if (isFightState && MapParser.Instance.IsStairsTile(tx, ty))
                    {
                        break;
                    }
                    PPath ppath = new PPath();
                    ppath.x = (ushort)tx;
                    ppath.y = (ushort)ty;
                    paths.Add(ppath);


                    // The tile is turned back into a pixel position only when another step
                    // follows, because the single-tile search expects a pixel position.
                    if (i + 1 < n)
                    {
                        pos.x = tx;
                        pos.y = ty;
                        pos = Tile.TileConstant.ToPiexls(pos);

                    }
                }
                else
                {
                    break;
                }
            }

            // If no step succeeded the list stays empty, with no start tile. For example, with n =
            // 3 and three free tiles to the right, the list becomes start, t1, t2, t3 before
            // thinning.
            if (paths.Count > 0)
            {
                ///加上当前的位置、

                PPath ppath = new PPath();
                ppath.x = (ushort)pathX;
                ppath.y = (ushort)pathY;
                paths.Insert(0, ppath);
            }



            paths = OptimizePath(paths);


            foreach (PPath p in paths)
            {
                p.x = (ushort)Tile.TileConstant.ToCommonPiexls(p.x);
                p.y = (ushort)Tile.TileConstant.ToCommonPiexls(p.y);
            }

            return paths;
        }



        /// <summary>
        /// Thins a tile route while keeping its first and last entries. It removes the first entry
        /// from the list passed in, so the caller's list is changed. Routes of two entries or fewer
        /// come back untouched.
        /// </summary>
        static List<PCustomDataType.PPath> OptimizePath(List<PCustomDataType.PPath> paths)
        {
            if (paths.Count <= 2)
            {
                return paths;
            }

            Astar astar = AutoRoad.intance.GetAstar();

            List<PCustomDataType.PPath> repaths = new List<PCustomDataType.PPath>();


            // The first entry becomes the anchor from which direct reachability is tested.
            PCustomDataType.PPath ppath = paths[0];
            repaths.Add(ppath);
            paths.RemoveAt(0);
            int currX = ppath.x;
            int currY = ppath.y;


            int minIdex = 0;

            int count = paths.Count;

            bool addPPath = false;

            // This scans from the far end back toward the anchor and keeps the farthest entry that
            // pathCheck says is directly reachable. If none is, the entry right after minIdex is
            // taken anyway, so progress is guaranteed. Setting i to count restarts the scan from
            // the end with the new anchor. Example: anchor S, rest [a, b, c, d]. If S reaches d,
            // the result is [S, d]. If S reaches neither d nor c, b is forced and the scan
            // restarts from b.
            for (int i = count - 1; i > minIdex; i--)
            {
                if (astar.pathCheck(currX, currY, paths[i].x, paths[i].y) || i == minIdex + 1)
                {
                    repaths.Add(paths[i]);
                    if (i == count - 1)
                    {
                        addPPath = true;
                        break;
                    }
                    currX = paths[i].x;
                    currY = paths[i].y;
                    minIdex = i;
                    i = count;
                }
            }
            // The last entry is appended here unless the scan already ended on it, so the
            // destination is always kept.
            if (!addPPath)
            {
                repaths.Add(paths[count - 1]);
            }

            return repaths;
        }

        /// <summary>
        /// Finds the next tile one step in direct from a pixel position. find is false when no tile
        /// qualifies. For the four straight directions it first probes a point 0.2 units ahead. If
        /// that point is blocked, it tries to slip one tile sideways.
        /// </summary>
        public static void FindForwardTile(Vector3 pos, out bool find, out int tx, out int ty, int direct)
        {
            find = false;
            v3.Set(0, 0, 0);
            switch (direct)
            {
                case Directions.RIGHT:
                    v3.Set(1, 0, 0);
                    break;
                case Directions.LEFT:
                    v3.Set(-1, 0, 0);
                    break;
                case Directions.UP:
                    v3.Set(0, 1, 0);
                    break;
                case Directions.DOWN:
                    v3.Set(0, -1, 0);
                    break;
                // Diagonal codes are resolved on tile indices and never reach the probe below. A
                // code that is neither straight nor diagonal leaves find false, with tx and ty at
                // the current tile.
                default:
                    tx = TileConstant.ToTile(pos.x);
                    ty = TileConstant.ToTile(pos.y);

                    if (direct == Directions.RIGHT_UP)
                    {
                        // A diagonal step needs the diagonal tile to be walkable and at least one
                        // of the two straight neighbours beside it to be walkable, so a move never
                        // passes between two blocked corners. Otherwise the vertical part of the
                        // move is tried first, then the horizontal part.
                        if(MapParser.Instance.IsWalkable(tx+1, ty+1))
                        {
                            if (MapParser.Instance.IsWalkable(tx + 1, ty) || MapParser.Instance.IsWalkable(tx, ty + 1))
                            {
                                find = true;
                                tx = tx + 1;
                                ty = ty + 1;
                                return;
                            }
                        }
                        FindForwardTile(pos, out find, out tx, out ty, Directions.UP);
                        if (!find)
                        {
                            FindForwardTile(pos, out find, out tx, out ty, Directions.RIGHT);
                        }
                    }
                    else if (direct == Directions.LEFT_UP)
                    {
                        if (MapParser.Instance.IsWalkable(tx - 1, ty + 1))
                        {
                            if (MapParser.Instance.IsWalkable(tx - 1, ty) || MapParser.Instance.IsWalkable(tx, ty + 1))
                            {
                                find = true;
                                tx = tx - 1;
                                ty = ty + 1;
                                return;
                            }
                        }
                        FindForwardTile(pos, out find, out tx, out ty, Directions.UP);
                        if (!find)
                        {
                            FindForwardTile(pos, out find, out tx, out ty, Directions.LEFT);
                        }
                    }
                    else if (direct == Directions.RIGHT_DOWN)
                    {
                        if (MapParser.Instance.IsWalkable(tx + 1, ty - 1))
                        {
                            if (MapParser.Instance.IsWalkable(tx, ty - 1) || MapParser.Instance.IsWalkable(tx + 1, ty))
                            {
                                find = true;
                                tx = tx + 1;
                                ty = ty - 1;
                                return;
                            }
                        }
                        FindForwardTile(pos, out find, out tx, out ty, Directions.DOWN);
                        if (!find)
                        {
                            FindForwardTile(pos, out find, out tx, out ty, Directions.RIGHT);
                        }
                    }
                    else if (direct == Directions.LEFT_DOWN)
                    {
                        if (MapParser.Instance.IsWalkable(tx - 1, ty - 1))
                        {
                            if (MapParser.Instance.IsWalkable(tx - 1, ty) || MapParser.Instance.IsWalkable(tx, ty - 1))
                            {
                                find = true;
                                tx = tx - 1;
                                ty = ty - 1;
                                return;
                            }
                        }
                        FindForwardTile(pos, out find, out tx, out ty, Directions.DOWN);
                        if (!find)
                        {
                            FindForwardTile(pos, out find, out tx, out ty, Directions.LEFT);
                        }
                    }

                    return;
            }

            
            Vector3 ver = pos + v3 * 0.2f;
            // tx and ty are filled by CanMove whether or not it succeeds. The side-step checks
            // below are relative to those indices.
            if (MapParser.Instance.CanMove(ver.x, ver.y, out tx, out ty))
            {
                find = true;
                return;
            }

            bool b = direct == Directions.RIGHT || direct == Directions.LEFT;

            if (b)
            {
                // When a horizontal move is blocked, this tries the row above, then the row below.
                // Each one also needs the tile on the far side from the move direction in that row
                // to be walkable. That is tx + 1 when moving LEFT and tx - 1 when moving RIGHT.
                if (MapParser.Instance.IsWalkable(tx, ty + 1)
                    )
                {
                    if (MapParser.Instance.IsWalkable(direct == Directions.LEFT ? tx + 1 : tx - 1, ty + 1))
                    {
                        find = true;
                        ty += 1;
                        return;
                    }
                }
                if (MapParser.Instance.IsWalkable(tx, ty - 1)
                    )
                {
                    if (MapParser.Instance.IsWalkable(direct == Directions.LEFT ? tx + 1 : tx - 1, ty - 1))
                    {
                        find = true;
                        ty -= 1;
                        return;
                    }
                }
            }
            else
            {
                // When a vertical move is blocked, this tries the column to the right, then the
                // column to the left. Each one also needs the tile behind the move in that column
                // to be walkable. That is ty - 1 when moving UP and ty + 1 when moving DOWN.
                if (MapParser.Instance.IsWalkable(tx + 1, ty)
                    )
                {
                    if (MapParser.Instance.IsWalkable(tx + 1, direct == Directions.UP ? ty - 1 : ty + 1))
                    {
                        find = true;
                        tx += 1;
                        return;
                    }
                }
                if (MapParser.Instance.IsWalkable(tx - 1, ty)
                    )
                {
                    if (MapParser.Instance.IsWalkable(tx - 1, direct == Directions.UP ? ty - 1 : ty + 1))
                    {
                        find = true;
                        tx -= 1;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Looks n tiles along a row. Any direction other than LEFT moves right. The z of the
        /// result is a flag: 1 means the returned tile is reachable and -1 means it is not.
        /// </summary>
        public static Vector3 FindTile(ushort tx, ushort ty, int direct, int n, bool block = false)
        {
            int x = tx;

            int add = (direct == Directions.LEFT ? -1 : 1);

            if (block)
            {
                // In block mode the tiles are walked one at a time. The first blocked tile stops
                // the walk and the last free tile comes back with z = -1. Example: tx = 10, LEFT,
                // n = 3, tile 8 blocked, so the result is (9, ty, -1). With n of zero or less,
                // only tx itself is checked.
                while (n > 0)
                {
                    n--;
                    x += add;
                    if (!MapParser.Instance.isCanMoveByTile(x, ty))
                    {
                        x -= add;
                        return new Vector3(x, ty, -1);
                    }
                }
            }
            else
            {
                // Without block mode only the destination tile is tested; tiles in between are
                // ignored.
                x += add * n;
            }

            if (MapParser.Instance.isCanMoveByTile(x, ty))
            {
                return new Vector3(x, ty, 1);
            }

            // On failure the start tile is returned with z = -1.
            return new Vector3(tx, ty, -1);
        }

        /// <summary>
        /// Splits the plane into eight 45-degree sectors around the signed angle from straight up.
        /// Positive angles lean right: 0 is UP, 90 is RIGHT, and ±180 is DOWN. Example: (1, 1)
        /// gives 45, which falls in [22.5, 67.5), so RIGHT_UP.
        /// </summary>
        public static int GetDirectByVector2(Vector2 pos)
        {
            v2.x = 0f;
            v2.y = 1f;

            float num = VectorUtils.Angle_180(pos, v2);
            if (num >= -22.5f && num < 22.5f)
            {
                return Directions.UP;
            }
            if (num >= 22.5f && num < 67.5f)
            {
                return Directions.RIGHT_UP;
            }
            if (num >= 67.5f && num < 112.5f)
            {
                return Directions.RIGHT;
            }
            if (num >= 112.5f && num < 157.5f)
            {
                return Directions.RIGHT_DOWN;
            }
            if (num >= 157.5f || num < -157.5f)
            {
                return Directions.DOWN;
            }
            if (num < -112.5f && num >= -157.5f)
            {
                return Directions.LEFT_DOWN;
            }
            if (num < -67.5f && num >= -112.5)
            {
                return Directions.LEFT;
            }
            if (num < -22.5 && num >= -67.5f)
            {
                return Directions.LEFT_UP;
            }
            // Reached only when no sector matched.
            return Directions.RIGHT;
        }

        public static float GetAngleByVector2(Vector2 pos)
        {
            float rotationAngle = Angle_180(pos, Vector2.up);
            return rotationAngle;
        }

        /// <summary>
        /// Signed angle in degrees between -180 and 180. The sign comes from the z of the cross
        /// product of the two vectors, which is positive when from lies clockwise of to. Example:
        /// from (1, 0), to (0, 1) gives a cross z of 1, so +90. Exactly opposite vectors have a
        /// cross z of 0 and give -180.
        /// </summary>
        public static float Angle_180(Vector2 from, Vector2 to)
        {
            v3.x = from.x;
            v3.y = from.y;
            v3.z = 0;
            v3_1.x = to.x;
            v3_1.y = to.y;
            v3_1.z = 0;

            if (Vector3.Cross(v3, v3_1).z > 0)
            {
                return Vector2.Angle(from, to);
            }
            return -Vector2.Angle(from, to);
        }

        public static void SetScale(Transform transform, float scaleX, float scaleY, float scaleZ)
        {
            v3.x = scaleX;
            v3.y = scaleY;
            v3.z = scaleZ;
            transform.localScale = v3;
        }

        /// <summary>
        /// Tile test that takes a world position, used by CheckTile to sample a segment.
        /// </summary>
        public delegate bool CheckTileFun(float x, float y);

        public static bool CheckGround(float x1, float y1, float x2, float y2, out int tx, out int ty)
        {
            CheckTileFun fun = MapParser.Instance.IsGround;
            return CheckTile(x1, y1, x2, y2, fun, out tx, out ty);
        }

        public static bool CheckStopArea(float x1, float y1, float x2, float y2, out int tx, out int ty)
        {
            CheckTileFun fun = MapParser.Instance.IsStopArea;
            return CheckTile(x1, y1, x2, y2, fun, out tx, out ty);
        }
        public static bool CheckStairs(float x1, float y1, float x2, float y2, out int tx, out int ty)
        {
            CheckTileFun fun = MapParser.Instance.IsStairs;
            return CheckTile(x1, y1, x2, y2, fun, out tx, out ty);
        }

        /// <summary>
        /// Samples the segment every 0.2 units, starting at the start point, and stops at the first
        /// sample the test accepts. There are ceil(d / 0.2) samples, so the end point may be
        /// skipped. For d = 0.5 the offsets are 0, 0.2 and 0.4. A zero-length segment takes no
        /// samples and returns false with tx and ty at -1.
        /// </summary>
        private static bool CheckTile(float x1, float y1, float x2, float y2, CheckTileFun fun, out int tx, out int ty)
        {
            v2.x = x1;
            v2.y = y1;
            v2_1.x = x2;
            v2_1.y = y2;

            tx = ty = -1;

            float d = Vector2.Distance(v2, v2_1);

            int c = Mathf.CeilToInt(d / 0.2f);

            Vector2 v = (v2_1 - v2).normalized;

            float stepX = v.x;
            float stepY = v.y;

            for (int i = 0; i < c; i++)
            {
                x2 = x1 + stepX * 0.2f * i;
                y2 = y1 + stepY * 0.2f * i;
                
                if (fun(x2, y2))
                {
                    // This multiplies by 5 and truncates, giving the index of the 0.2-unit cell
                    // where the hit lies.
                    tx = (int)(x2 * 5);
                    ty = (int)(y2 * 5);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks cut points 0.2 apart from the start toward the end and reports true at the first
        /// point that is not movable. The default of 2 checks only the start and the point 0.2
        /// ahead.
        /// </summary>
        public static bool CheckIsCross(float x1, float y1, float x2, float y2, int cut = 2)
        {
            v2.x = x1;
            v2.y = y1;
            v2_1.x = x2;
            v2_1.y = y2;

            Vector2 v = v2_1 - v2;
            v = v.normalized;

            for (int i = 0; i < cut; i++)
            {
                // The local v2 hides the static field, so VectorUtils.v2 names the start point
                // explicitly.
                Vector2 v2 = VectorUtils.v2 + v * i * 0.2f;

                if (!MapParser.Instance.isCanMove(v2.x, v2.y))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Trims a route so that it starts at the waypoint the mover is already heading for. The
        /// first i wins where the direction from the current position to path[i] is within 5
        /// degrees of the segment path[i-1] to path[i], or the position equals path[i]. Every entry
        /// before i is removed. Example: [(0,0), (10,0), (10,10)] with the mover at (4,0) becomes
        /// [(10,0), (10,10)].
        /// </summary>
        public static bool RedirectPath(List<PCustomDataType.PPath> path, float curX, float curY)
        {
            if (path == null || path.Count <= 1)
            {
                return false;
            }

            for (int i = 1; i < path.Count; i++)
            {
                PPath p1 = path[i - 1];
                PPath p2 = path[i];

                v2.x = p1.x;
                v2.y = p1.y;

                v2_1.x = p2.x;
                v2_1.y = p2.y;

                Vector2 v1 = v2_1 - v2;

                v2.x = curX;
                v2.y = curY;


                Vector2 v = v2_1 - v2;

                if (v == Vector2.zero || Vector2.Angle(v1, v) < 5)
                {
                    path.RemoveRange(0, i);
                    return true;
                }
            }

            return false;
        }

        public static Rectangle GetBulletHeadCollisionRect(Transform transform, float width, float height, float offset)
        {
            Vector3 v = transform.up;
            // offset is given in thousandths of a unit along the transform's up axis.
            Vector3 vec = transform.position + v.normalized * offset * 0.001f;
            return new Rectangle(vec, width, height);
        }

        /// <summary>
        /// Builds a rectangle whose width lies along transform.forward and whose height lies along
        /// transform.up. type picks which point of the rectangle sits at the origin.
        /// </summary>
        public static Rectangle GetCollisionRect(Transform transform, float width, float height, OriginalPositionType type, uint[] offset = null)
        {
            Vector3 lt, lb, rt, rb;
            Vector3 vec = transform.position;

            if(offset != null && offset.Length >= 2)
            {
                // The offsets are in thousandths of a unit. The x offset flips sign with the sign
                // of forward.x, so it follows the facing side.
                vec.x += offset[0] * 0.001f * (transform.forward.x > 0 ? 1 : -1);
                vec.y += offset[1] * 0.001f;
            }

            switch(type)
            {
                case OriginalPositionType.Left_Bottom:
                    Vector3 v1 = transform.up * height;
                    Vector3 v2 = transform.forward * width;

                    lt = vec + v1;
                    lb = vec;

                    rt = lt + v2;
                    rb = lb + v2;

                    return new Rectangle(lt, lb, rt, rb);

                case OriginalPositionType.Center:

                    Vector3 v3 = transform.up * height / 2;
                    Vector3 v4 = transform.forward * width / 2;

                    // In the centred layouts the lt and lb corners sit on the forward side, and
                    // the rt and rb corners are reached by going back one full width.
                    lt = vec + v4 + v3;
                    lb = vec + v4 - v3;


                    rt = lt - v4 * 2;
                    rb = lb - v4 * 2;

                    return new Rectangle(lt, lb, rt, rb);

                case OriginalPositionType.Center_Bottom:

                    Vector3 v5 = transform.up * height;
                    Vector3 v6 = transform.forward * width / 2;

                    lt = vec + v6 + v5;
                    lb = vec + v6;


                    rt = lt - v6 * 2;
                    rb = lb - v6 * 2;

                    return new Rectangle(lt, lb, rt, rb);

                case OriginalPositionType.Left_Center:
                    Vector3 v7 = transform.up * height / 2;
                    Vector3 v8 = transform.forward * width;

                    lt = vec + v7;
                    lb = vec - v7;

                    rt = lt + v8;
                    rb = lb + v8;

                    return new Rectangle(lt, lb, rt, rb);
            }

            // Any other layout type yields Rectangle.zero.
            return Rectangle.zero;
        }

        /// <summary>
        /// Linear scan by XY distance; z is ignored. A null list or an empty one returns null. On
        /// equal distances the earlier display is kept, because the test is strict.
        /// </summary>
        public static ActionDisplay FindNearestDisplay(Vector3 pos, IList<ActionDisplay> list)
        {
            float minDist = float.MaxValue;

            if (list == null)
            {
                return null;
            }

            ActionDisplay find = null;

            foreach (ActionDisplay d in list)
            {
                float dist = VectorUtils.Distance(d.transform, pos.x, pos.y);

                if(dist < minDist)
                {
                    find = d;
                    minDist = dist;
                }
            }

            return find;
        }

        /// <summary>
        /// A display on stairs can never attack. Otherwise the target must lie within 0.5
        /// vertically, and its planar distance must be strictly less than the minimum attack space.
        /// </summary>
        public static bool IsInAttackRange(ActionDisplay display, Vector3 targetPos)
        {
            if (display.IsStairs)
            {
                return false;
            }
            
            Vector3 pos = display.Position;

            if (IsInLine(pos.y, targetPos.y, 0.5f) && VectorUtils.Distance(pos.x, pos.y, targetPos.x, targetPos.y) < display.GetMinAttackSpace())
            {
                return true;
            }

            return false;
        }


        #region 根据bgLayer层的位置计算

        /// <summary>
        /// Shifts the position back along the main camera's forward axis by layer units; a layer of
        /// 0 leaves it unchanged.
        /// </summary>
        public static Vector3 TranslatePos(Vector3 pos, int layer)
        {
            return pos - MyCamera.MainCameraForward * layer;
        }


        
      
        #endregion


    }
}
