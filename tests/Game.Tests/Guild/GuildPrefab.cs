using System;
using com.game.manager;
using UnityEngine;

namespace Game.Tests.Guild
{
    /// <summary>
    /// Gives a view's placeholder prefab the template children its Init takes by index (a list's
    /// first row), as the real prefab holds them. The prefab stays cached, so the view's own load
    /// gets the shaped one.
    /// </summary>
    internal static class GuildPrefab
    {
        public static void Shape(string url, params string[] paths)
        {
            GameObject prefab = null;
            AssetManager.Instance.LoadAsset<GameObject>(url, p => prefab = p);
            for (int i = 0; i < 5 && prefab == null; i++)
            {
                PlayerLoop.Step();
            }
            foreach (string path in paths)
            {
                prefab.transform.Find(path);
            }
        }
    }
}
