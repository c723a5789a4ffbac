using System.Collections.Generic;
using UnityEngine;

namespace com.game.manager
{
    /// <summary>
    /// The small models every scene figure shares: the foot shadow, a monster's sight cone and
    /// its chase mark. Each is loaded once through AssetManager (the first request starts the
    /// load) and kept as a template that displays copy; until it has loaded the getters answer
    /// null and the display goes without it.
    /// </summary>
    public class CommonModelAssetManager
    {
        public const string FOOT_SHADOW_URL = "Model/Common/FootShadow.assetbundle";
        public const string SIGHT_URL = "Model/Common/Sight.assetbundle";
        public const string ZHUIJI_URL = "Model/Common/ZhuiJi.assetbundle";

        private static CommonModelAssetManager _instance;
        private readonly Dictionary<string, GameObject> templates = new Dictionary<string, GameObject>();
        private readonly List<string> loading = new List<string>();

        public static CommonModelAssetManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CommonModelAssetManager();
                }
                return _instance;
            }
        }

        public GameObject GetFootShadowGameObject()
        {
            return Get(FOOT_SHADOW_URL);
        }

        public GameObject GetSightGameObject()
        {
            return Get(SIGHT_URL);
        }

        public GameObject GetZhuiJiGameObject()
        {
            return Get(ZHUIJI_URL);
        }

        private GameObject Get(string url)
        {
            GameObject go;
            if (templates.TryGetValue(url, out go) && go != null)
            {
                return go;
            }
            if (!loading.Contains(url))
            {
                loading.Add(url);
                AssetManager.Instance.LoadAsset<GameObject>(url, asset =>
                {
                    loading.Remove(url);
                    if (asset != null)
                    {
                        templates[url] = asset;
                    }
                });
            }
            return null;
        }
    }
}
