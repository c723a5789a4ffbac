using System.Collections.Generic;
using com.game.manager;
using com.game.module.test;
using com.game.utils;
using UnityEngine;

namespace com.game.module.effect
{
    /// <summary>
    /// Creates the effects: UI effects under the UI root, scene (main, story, skill) effects in
    /// the scene, follow effects on their target. An id such as "30021" becomes its url
    /// (Effect/UI/30021.assetbundle and so on); a full url is used as it is. Each effect is a copy
    /// of the loaded (placeholder) prefab named by its url, carrying an EffectControler; it
    /// arrives through the created callback on a later frame. The bool and float flags of the
    /// Create methods are drawing options (caching, sorting, turning with the target) with no
    /// effect here.
    /// </summary>
    public class EffectMgr : Singleton<EffectMgr>
    {
        /// <summary>
        /// The live effects by url.
        /// </summary>
        private Dictionary<string, List<GameObject>> effects = new Dictionary<string, List<GameObject>>();
        private List<GameObject> uiEffects = new List<GameObject>();
        private Dictionary<GameObject, GameObject> followTargets = new Dictionary<GameObject, GameObject>();
        private HashSet<string> playingMovies = new HashSet<string>();

        public void CreateUIEffect(string id, Vector3 pos, Effect.EffectPlayedCallback playedCallback = null, bool needCache = true, Effect.EffectCreateCallback callback = null, bool b1 = false, bool b2 = false, bool b3 = false, Priority priority = Priority.UIObj)
        {
            Effect effect = NewEffect(ToUrl(id, UrlUtils.GetUIEffectUrl), pos, Vector3.zero, null, playedCallback, callback);
            Create(effect, ViewTree.go.transform, true, priority);
        }

        public void CreateMainEffect(string id, Vector3 pos, bool needCache = true, Effect.EffectPlayedCallback playedCallback = null, bool b1 = true, float f1 = 0f, float f2 = 0f, Effect.EffectCreateCallback createdCallback = null, bool b2 = false, bool b3 = true, Priority priority = Priority.sceneEff)
        {
            Effect effect = NewEffect(ToUrl(id, UrlUtils.GetMainEffectUrl), pos, Vector3.zero, null, playedCallback, createdCallback);
            Create(effect, null, false, priority);
        }

        /// <summary>
        /// An effect put on target at offset; it goes with the target.
        /// </summary>
        public void CreateMainFollowEffect(string id, GameObject target, Vector3 offset, bool needCache, Effect.EffectPlayedCallback playedCallback, Effect.EffectCreateCallback createdCallback = null, bool b1 = true, bool b2 = false, bool b3 = false, bool b4 = false, Priority priority = Priority.sceneEff)
        {
            Effect effect = NewEffect(ToUrl(id, UrlUtils.GetMainEffectUrl), Vector3.zero, offset, target, playedCallback, createdCallback);
            Create(effect, target != null ? target.transform : null, false, priority);
        }

        public void CreateSkillEffect(Effect effect, bool b1, bool b2)
        {
            Create(effect, effect.Target != null ? effect.Target.transform : null, false, Priority.sceneEff);
        }

        public void CreateStorySceneEffect(string id, Vector3 pos, Effect.EffectPlayedCallback playedCallback, Effect.EffectCreateCallback createdCallback)
        {
            Effect effect = NewEffect(ToUrl(id, UrlUtils.GetStorySceneEffectUrl), pos, Vector3.zero, null, playedCallback, createdCallback);
            Create(effect, null, false, Priority.sceneEff);
        }

        /// <summary>
        /// A story movie effect, known by key until it has played.
        /// </summary>
        public void CreateStoryMovieEffect(string key, Vector3 pos, Effect.EffectPlayedCallback playedCallback)
        {
            playingMovies.Add(key);
            Effect effect = NewEffect(ToUrl(key, UrlUtils.GetStorySceneEffectUrl), pos, Vector3.zero, null, () =>
            {
                playingMovies.Remove(key);
                if (playedCallback != null)
                {
                    playedCallback();
                }
            }, null);
            Create(effect, null, false, Priority.sceneEff);
        }

        public bool IsStoryMovieEffectStopped(string key)
        {
            return !playingMovies.Contains(key);
        }

        /// <summary>
        /// Removes the effects of an id, url or effect name; destroyed, or only hidden.
        /// </summary>
        public void RemoveEffect(string key, bool destroy)
        {
            List<GameObject> list;
            if (!effects.TryGetValue(key, out list) && !effects.TryGetValue(UrlUtils.GetUIEffectUrl(key), out list))
            {
                return;
            }
            foreach (GameObject go in new List<GameObject>(list))
            {
                if (go != null)
                {
                    go.GetComponent<EffectControler>().Clear(destroy);
                }
            }
        }

        public void RemoveAllUIEffect()
        {
            foreach (GameObject go in new List<GameObject>(uiEffects))
            {
                if (go != null)
                {
                    go.GetComponent<EffectControler>().Clear(true);
                }
            }
            uiEffects.Clear();
        }

        /// <summary>
        /// Removes the follow effects put on target.
        /// </summary>
        public void ClearFoTarget(GameObject target)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (KeyValuePair<GameObject, GameObject> pair in followTargets)
            {
                if (pair.Value == target)
                {
                    list.Add(pair.Key);
                }
            }
            foreach (GameObject go in list)
            {
                if (go != null)
                {
                    go.GetComponent<EffectControler>().Clear(true);
                }
                followTargets.Remove(go);
            }
        }

        /// <summary>
        /// Puts an effect object under parent at localPos. The layer name only picks the camera
        /// that draws it, and nothing is drawn here.
        /// </summary>
        public void SetEffect(GameObject effectObj, string layerName, Vector3 localPos, GameObject parent)
        {
            if (effectObj == null)
            {
                return;
            }
            if (parent != null)
            {
                effectObj.transform.SetParent(parent.transform, false);
            }
            effectObj.transform.localPosition = localPos;
        }

        /// <summary>
        /// The render queue of the effect's materials: nothing is rendered here, so nothing to set.
        /// </summary>
        public void SetRenderQ(GameObject effectObj, int renderQueue)
        {
        }

        internal void Forget(GameObject go)
        {
            foreach (List<GameObject> list in effects.Values)
            {
                list.Remove(go);
            }
            uiEffects.Remove(go);
            followTargets.Remove(go);
        }

        private static string ToUrl(string id, System.Func<string, string> urlOf)
        {
            return id.Contains("/") ? id : urlOf(id);
        }

        private static Effect NewEffect(string url, Vector3 pos, Vector3 offset, GameObject target, Effect.EffectPlayedCallback played, Effect.EffectCreateCallback created)
        {
            Effect effect = new Effect();
            effect.URL = url;
            effect.BasePosition = pos;
            effect.Offset = offset;
            effect.Target = target;
            effect.PlayedCallback = played;
            effect.CreatedCallback = created;
            return effect;
        }

        private void Create(Effect effect, Transform parent, bool isUI, Priority priority)
        {
            // A follow effect whose target is gone by the time the asset arrives is not made.
            bool follow = (object)effect.Target != null;
            AssetManager.Instance.LoadAsset<GameObject>(effect.URL, (GameObject prefab) =>
            {
                if (prefab == null || (follow && effect.Target == null))
                {
                    return;
                }
                GameObject go = Object.Instantiate(prefab);
                go.name = effect.URL;
                if (parent != null)
                {
                    go.transform.SetParent(parent, false);
                    go.transform.localPosition = effect.Target != null ? effect.Offset : effect.BasePosition + effect.Offset;
                }
                else
                {
                    go.transform.position = effect.BasePosition + effect.Offset;
                }
                go.transform.eulerAngles = effect.EulerAngles;
                go.AddComponent<EffectControler>().Effect = effect;
                List<GameObject> list;
                if (!effects.TryGetValue(effect.URL, out list))
                {
                    list = new List<GameObject>();
                    effects[effect.URL] = list;
                }
                list.Add(go);
                if (isUI)
                {
                    uiEffects.Add(go);
                }
                if (effect.Target != null)
                {
                    followTargets[go] = effect.Target;
                }
                if (effect.CreatedCallback != null)
                {
                    effect.CreatedCallback(go);
                }
            }, null, effect.NeedCache, true, priority);
        }
    }
}
