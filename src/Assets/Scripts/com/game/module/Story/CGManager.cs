/*
 * Loads, preloads or releases the story cutscene assets whose names come from the StoryView
 * singleton's preload list, using AssetManager for each name. LoadCGAssets is a coroutine that
 * loads the names one at a time and waits for each load callback before it starts the next.
 * PreLoadCGAssets requests every name at once at default priority with no callback.
 * ReleaseCGAssets drops the cached copy of each name.
 */
using UnityEngine;
using System.Collections;
using com.game.manager;
using com.game.module.test;
using Com.Game.Module.Story;

namespace Assets.Scripts.com.game.module.Story
{
    public class CGManager
    {
        public static IEnumerator LoadCGAssets()
        {
            string[] assets = Singleton<StoryView>.Instance.GetPreLoadAssets();

            for (int i = 0; i < assets.Length; i++)
            {
                string fileName = assets[i];

                string path = AssetManager.Instance.GetAssetBundleLoaderPath(fileName);

                bool isLoaded = false;

                AssetManager.Instance.LoadAsset(fileName, delegate(Object o)
                {
                    isLoaded = true;
                },
                    null, true, true,Priority.res);

                // Yields once per frame until the load callback sets the flag, so if the callback
                // never runs for a name the coroutine stays on that name.
                while (!isLoaded)
                {
                    yield return 0;
                }
            }
        }

        public static void PreLoadCGAssets()
        {
            string[] assets = Singleton<StoryView>.Instance.GetPreLoadAssets();
            for (int i = 0; i < assets.Length; i++)
            {
                AssetManager.Instance.LoadAsset<Object>(assets[i], null, null, true, true, Priority.defalt);
            }
        }

        public static void ReleaseCGAssets()
        {
            string[] assets = Singleton<StoryView>.Instance.GetPreLoadAssets();
            for (int i = 0; i < assets.Length; i++)
            {
                AssetManager.Instance.ReleaseCachedAssets(assets[i]);
            }
        }
    }
}
