using UnityEngine;

namespace com.game.manager
{
    /// <summary>
    /// One loaded asset bundle: the file at url and the asset named assetName in it (a scene
    /// bundle's assetName is the scene's name). There is no bundle pipeline: the url without its
    /// extension is read from the Resources folder, and a missing file is a blank placeholder.
    /// UnloadAssetBundle releases the bundle; with true the asset loaded from it goes too.
    /// </summary>
    public class AssetBundleLoader
    {
        public string url;
        public string assetName;
        private Object asset;

        public AssetBundleLoader(string url, string assetName)
        {
            this.url = url;
            this.assetName = assetName;
        }

        /// <summary>
        /// The bundle's asset, loaded on first use.
        /// </summary>
        public Object Asset
        {
            get
            {
                if (asset == null && !string.IsNullOrEmpty(url))
                {
                    string path = url;
                    int dot = path.LastIndexOf('.');
                    if (dot > path.LastIndexOf('/'))
                    {
                        path = path.Substring(0, dot);
                    }
                    asset = Resources.Load(path);
                }
                return asset;
            }
        }

        public void UnloadAssetBundle(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects && asset != null)
            {
                Object.Destroy(asset);
            }
            asset = null;
            AssetManager.Instance.RemoveGCache(url);
        }
    }
}
