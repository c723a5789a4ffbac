using Assets.Scripts.com.game;
using UnityEngine;

namespace Assets.Scripts.com.game.utils
{
    /// <summary>
    /// The collision rectangle of a transform, as extension calls (trap and bullet hit tests).
    /// </summary>
    public static class CollisionRectExtend
    {
        /// <summary>
        /// The width x height rectangle placed at the transform as type says (see
        /// VectorUtils.GetCollisionRect).
        /// </summary>
        public static Rectangle GetCollisionRect(this Transform transform, float width, float height, OriginalPositionType type, uint[] offset = null)
        {
            return VectorUtils.GetCollisionRect(transform, width, height, type, offset);
        }

        /// <summary>
        /// The rectangle of the transform's box collider (its x-y face, standing on the
        /// transform's position); a zero rectangle at the position when it has none.
        /// </summary>
        public static Rectangle GetCollisionRect(this Transform transform)
        {
            BoxCollider box = transform.GetComponentInChildren<BoxCollider>();
            Vector3 p = transform.position;
            if (box == null)
            {
                return new Rectangle(new Vector2(p.x, p.y), 0f, 0f);
            }
            Vector3 scale = box.transform.lossyScale;
            float width = Mathf.Abs(box.size.x * scale.x);
            float height = Mathf.Abs(box.size.y * scale.y);
            return new Rectangle(new Vector2(p.x, p.y + height / 2f), width, height);
        }
    }
}
