using UnityEngine;

namespace Assets.Scripts.com.game
{
    /// <summary>
    /// A rectangle in the x-y plane for hit and touch tests: either axis-aligned, given by its
    /// center, width and height (a display's box), or any four corners (a turned collision box:
    /// left-top, left-bottom, right-top, right-bottom). zero is the empty rectangle.
    /// </summary>
    public struct Rectangle
    {
        public static readonly Rectangle zero = new Rectangle();

        public Vector2 center;
        public float width;
        public float height;

        private bool quad;
        private Vector2 lt, lb, rt, rb;

        public Rectangle(Vector2 center, float width, float height)
        {
            this.center = center;
            this.width = width;
            this.height = height;
            quad = false;
            lt = lb = rt = rb = Vector2.zero;
        }

        public Rectangle(Vector3 lt, Vector3 lb, Vector3 rt, Vector3 rb)
        {
            this.lt = lt;
            this.lb = lb;
            this.rt = rt;
            this.rb = rb;
            quad = true;
            center = new Vector2((lt.x + lb.x + rt.x + rb.x) / 4f, (lt.y + lb.y + rt.y + rb.y) / 4f);
            width = Vector2.Distance(this.lb, this.rb);
            height = Vector2.Distance(this.lt, this.lb);
        }

        /// <summary>
        /// True when the point lies inside or on the edge.
        /// </summary>
        public bool IsIntersect(Vector3 point)
        {
            Vector2[] c = Corners();
            Vector2 p = new Vector2(point.x, point.y);
            bool pos = false, neg = false;
            for (int i = 0; i < 4; i++)
            {
                Vector2 a = c[i], b = c[(i + 1) % 4];
                float cross = (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
                if (cross > 0f) pos = true;
                if (cross < 0f) neg = true;
            }
            return !(pos && neg);
        }

        /// <summary>
        /// True when the two rectangles overlap or touch (no axis of either separates them).
        /// </summary>
        public bool IsIntersect(Rectangle other)
        {
            Vector2[] a = Corners();
            Vector2[] b = other.Corners();
            return !Separated(a, b) && !Separated(b, a);
        }

        /// <summary>
        /// The corners in order around the edge.
        /// </summary>
        private Vector2[] Corners()
        {
            if (quad)
            {
                return new Vector2[] { lt, rt, rb, lb };
            }
            float w = width / 2f, h = height / 2f;
            return new Vector2[]
            {
                new Vector2(center.x - w, center.y + h), new Vector2(center.x + w, center.y + h),
                new Vector2(center.x + w, center.y - h), new Vector2(center.x - w, center.y - h)
            };
        }

        private static bool Separated(Vector2[] a, Vector2[] b)
        {
            for (int i = 0; i < 4; i++)
            {
                Vector2 edge = a[(i + 1) % 4] - a[i];
                Vector2 axis = new Vector2(-edge.y, edge.x);
                if (axis.x == 0f && axis.y == 0f) continue;
                float minA = float.MaxValue, maxA = float.MinValue, minB = float.MaxValue, maxB = float.MinValue;
                for (int j = 0; j < 4; j++)
                {
                    float pa = a[j].x * axis.x + a[j].y * axis.y;
                    float pb = b[j].x * axis.x + b[j].y * axis.y;
                    if (pa < minA) minA = pa;
                    if (pa > maxA) maxA = pa;
                    if (pb < minB) minB = pb;
                    if (pb > maxB) maxB = pb;
                }
                if (maxA < minB || maxB < minA) return true;
            }
            return false;
        }
    }
}
