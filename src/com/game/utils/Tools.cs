using UnityEngine;

namespace com.game.utils
{
    /// <summary>
    /// Small GameObject helpers: find a child by path, count active children, place a transform.
    /// </summary>
    public class Tools
    {
        /// <summary>
        /// The child of go at the '/'-separated path, or null.
        /// </summary>
        public static GameObject find(GameObject go, string path)
        {
            if (go == null) return null;
            Transform t = go.transform.Find(path);
            return t != null ? t.gameObject : null;
        }

        public static int getActiveChildCount(GameObject go)
        {
            int count = 0;
            if (go == null) return count;
            for (int i = 0; i < go.transform.childCount; i++)
            {
                if (go.transform.GetChild(i).gameObject.activeSelf) count++;
            }
            return count;
        }

        /// <summary>
        /// Sets the local x and y, keeping z.
        /// </summary>
        public static void SetLocalPos(Transform t, float x, float y)
        {
            t.localPosition = new Vector3(x, y, t.localPosition.z);
        }
    }
}
