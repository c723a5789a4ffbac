using System;
using UnityEngine;
using com.game.module.test;

namespace com.game.module
{
    /// <summary>
    /// The UI root: one GameObject with a child node per ViewLayer (lowest first, so later layers
    /// draw in front). Made on first use, and again if a scene reset destroyed it. Its ViewTicker
    /// runs the open views' Update every frame.
    /// </summary>
    public class ViewTree
    {
        private static GameObject root;

        public static GameObject go
        {
            get
            {
                if (root == null)
                {
                    root = new GameObject("UIRoot");
                    UnityEngine.Object.DontDestroyOnLoad(root);
                    foreach (ViewLayer layer in Enum.GetValues(typeof(ViewLayer)))
                    {
                        if (layer == ViewLayer.NoneLayer)
                        {
                            continue;
                        }
                        GameObject node = new GameObject(layer.ToString());
                        node.transform.SetParent(root.transform, false);
                    }
                    root.AddComponent<ViewTicker>();
                }
                return root;
            }
        }
    }

    /// <summary>
    /// Ticks ViewManager's open views once a frame.
    /// </summary>
    public class ViewTicker : MonoBehaviour
    {
        void Update()
        {
            ViewManager.UpdateViews();
        }
    }
}
