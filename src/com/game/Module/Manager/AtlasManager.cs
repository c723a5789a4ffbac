using System.Collections.Generic;
using com.game.manager;
using UnityEngine;

namespace Com.Game.Module.Manager
{
    /// <summary>
    /// The sprite atlases by name ("common", "CommonIcon"). LoadAtlas loads one from its url;
    /// GetAtlas gives the loaded one, or a blank atlas of that name when it was never loaded
    /// (there is no atlas art here).
    /// </summary>
    public class AtlasManager
    {
        private static AtlasManager instance;

        private Dictionary<string, UIAtlas> atlases = new Dictionary<string, UIAtlas>();

        public static AtlasManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AtlasManager();
                }
                return instance;
            }
        }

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
