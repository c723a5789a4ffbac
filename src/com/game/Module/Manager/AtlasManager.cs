using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using UnityEngine;

namespace Com.Game.Module.Manager
{
    /// <summary>
    /// The sprite atlases by name ("common", "CommonIcon"). LoadAtlas loads one from its url;
    /// GetAtlas gives the loaded one, or a blank atlas of that name when it was never loaded
    /// (there is no atlas art here).
    /// </summary>
    public class AtlasManager : Singleton<AtlasManager>
    {
        private Dictionary<string, UIAtlas> atlases = new Dictionary<string, UIAtlas>();

        public delegate void LoadAtlasCallback(UIAtlas atlas);

        public UIAtlas GetAtlas(string name)
        {
            UIAtlas atlas;
            if (atlases.TryGetValue(name, out atlas) && atlas != null)
            {
                return atlas;
            }
            atlas = GameObject.CreatePlaceholder(name).GetComponent<UIAtlas>();
            atlases[name] = atlas;
            return atlas;
        }

        /// <summary>
        /// The atlas of a style sprite: the loaded atlas that holds iconId, else "common".
        /// </summary>
        public UIAtlas GetCommonAtlas(string iconId)
        {
            foreach (UIAtlas atlas in atlases.Values)
            {
                if (atlas != null && atlas.GetSprite(iconId) != null)
                {
                    return atlas;
                }
            }
            return GetAtlas("common");
        }

        /// <summary>
        /// Loads the atlas prefab at url and keeps it under name; callback gets it (on a later
        /// frame, or at once when it is already loaded).
        /// </summary>
        public void LoadAtlas(string url, string name, LoadAtlasCallback callback, bool isCache = false, Priority priority = Priority.defalt)
        {
            UIAtlas atlas;
            if (atlases.TryGetValue(name, out atlas) && atlas != null)
            {
                if (callback != null)
                {
                    callback(atlas);
                }
                return;
            }
            AssetManager.Instance.LoadAsset<GameObject>(url, (GameObject go) =>
            {
                UIAtlas loaded = go != null ? go.GetComponent<UIAtlas>() : null;
                if (loaded != null)
                {
                    atlases[name] = loaded;
                }
                if (callback != null)
                {
                    callback(loaded);
                }
            }, null, true, true, priority);
        }
    }
}
