/*
 * Gives pooled objects a lazily created root, PoolParent, that survives scene loads, one shared
 * SpawnPoolsDict, and small helpers for setting and reading a GameObject's active state.
 */
using UnityEngine;

namespace com.game.Public.PoolManager
{
    public static class PoolManager
    {
        private static GameObject _poolParent;

        public static Transform PoolParent
        {
            get
            {
                // Unity's null check is also true for a destroyed object, so the root is created
                // again if it has been destroyed.
                if (_poolParent == null)
                {
                    _poolParent = new GameObject("PoolParent");
                    Object.DontDestroyOnLoad(_poolParent);
                }
                return _poolParent.transform;
            }
        }

        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public static class PoolManagerUtils
    {
        internal static void SetActive(GameObject obj, bool state)
        {
            obj.SetActive(state);
        }

        internal static bool activeInHierarchy(GameObject obj)
        {
            return obj.activeInHierarchy;
        }
    }
}
