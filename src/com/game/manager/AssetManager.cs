using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.game.manager
{
    /// <summary>
    /// Loads the game's assets by url ("UI/Mount/MountView.assetbundle"). There is no asset bundle
    /// pipeline: the url without its extension is read from the Resources folder, where a missing
    /// prefab or texture is a blank placeholder. A load always answers on the next frame (never
    /// during the LoadAsset call), so callers must allow for a view closed in between.
    /// </summary>
    public class AssetManager
    {
        private static AssetManager instance;

        /// <summary>
        /// Objects tagged as stand-ins for a model that could not be loaded.
        /// </summary>
        private static HashSet<GameObject> replaceObjs = new HashSet<GameObject>();

        private Dictionary<string, UnityEngine.Object> cache = new Dictionary<string, UnityEngine.Object>();
        private List<Action> pending = new List<Action>();
        private AssetLoadRunner runner;

        static AssetManager()
        {
            // A blank placeholder model carries the clips of the action data its display gives it
            // (ActionDisplay.InitAnimation adds their events), as the missing model's art would.
            Animation.placeholderClips = delegate (Animation anim)
            {
                foreach (ActionEventController controller in anim.GetComponents<ActionEventController>())
                {
                    if (controller.aRole != null) return controller.aRole.Astates.Keys;
                }
                return null;
            };
        }

        public static AssetManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AssetManager();
                }
                return instance;
            }
        }

        public static string persistentDataPath
        {
            get { return Application.persistentDataPath; }
        }

        /// <summary>
        /// Loads url as a T and calls callback with it on the next frame (null if it cannot be a
        /// T). assetName, cache flag and async flag are accepted for the callers' sake; every load
        /// is cached until ReleaseCachedAssets and answered asynchronously.
        /// </summary>
        public void LoadAsset<T>(string url, LoadAssetFinish<T> callback, string assetName = null, bool isCache = true, bool isAsync = true, Priority priority = Priority.defalt) where T : UnityEngine.Object
        {
            EnsureRunner();
            pending.Add(delegate
            {
                T asset = Load(url, typeof(T)) as T;
                if (callback != null)
                {
                    callback(asset);
                }
            });
        }

        private UnityEngine.Object Load(string url, Type type)
        {
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }
            string key = url + "|" + type.FullName;
            UnityEngine.Object asset;
            if (cache.TryGetValue(key, out asset) && asset != null)
            {
                return asset;
            }
            asset = Resources.Load(GetResourcesPath(url), type);
            if (asset != null)
            {
                cache[key] = asset;
            }
            return asset;
        }

        /// <summary>
        /// "UI/Main/MainView.assetbundle" -> "UI/Main/MainView".
        /// </summary>
        private static string GetResourcesPath(string url)
        {
            int dot = url.LastIndexOf('.');
            if (dot > url.LastIndexOf('/'))
            {
                return url.Substring(0, dot);
            }
            return url;
        }

        /// <summary>
        /// Forgets the cached asset of url, so the next load reads it again.
        /// </summary>
        public void ReleaseCachedAssets(string url)
        {
            RemoveGCache(url);
        }

        public void RemoveGCache(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            List<string> keys = new List<string>(cache.Keys);
            foreach (string key in keys)
            {
                if (key.StartsWith(url + "|", StringComparison.Ordinal))
                {
                    cache.Remove(key);
                }
            }
        }

        /// <summary>
        /// The url of the model that stands in for a model that cannot be loaded. Every model
        /// loads here (a missing one as a placeholder), so there is none.
        /// </summary>
        public string GetReplaceUrl(string url)
        {
            return null;
        }

        /// <summary>
        /// Where a downloaded asset bundle of url is kept.
        /// </summary>
        public string GetAssetBundleLoaderPath(string url)
        {
            return persistentDataPath + "/" + url;
        }

        public static bool IsReplaceObj(GameObject go)
        {
            return go != null && replaceObjs.Contains(go);
        }

        public static void TagReplaceObj(GameObject go)
        {
            if (go != null)
            {
                replaceObjs.Add(go);
            }
        }

        private void EnsureRunner()
        {
            if (runner == null)
            {
                GameObject go = new GameObject("AssetManager");
                go.hideFlags = HideFlags.HideInHierarchy;
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<AssetLoadRunner>();
            }
        }

        /// <summary>
        /// Answers the loads requested before this frame; loads requested by a callback answer on
        /// the frame after. Each load answers on its own, as the engine's loads do: one callback's
        /// error is logged and the others still get their assets.
        /// </summary>
        internal void DeliverPending()
        {
            if (pending.Count == 0)
            {
                return;
            }
            List<Action> loads = pending;
            pending = new List<Action>();
            foreach (Action load in loads)
            {
                try
                {
                    load();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }

    /// <summary>
    /// Delivers AssetManager's loads once a frame.
    /// </summary>
    public class AssetLoadRunner : MonoBehaviour
    {
        void Update()
        {
            AssetManager.Instance.DeliverPending();
        }
    }
}
