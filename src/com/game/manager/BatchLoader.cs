/*
 * Loads Unity assets through AssetManager and assembles character models from them. Load waits on
 * a group of GameObject loads and fires one callback once the count of completions reaches the
 * list size. LoadUnit loads a model and, unless ModelContainMap matches the texture to the model,
 * a separate texture alongside it; whichever of the two callbacks finishes second combines them.
 * Combining instantiates the model, reloads its shaders and sets the texture on the first material
 * of a SkinnedMeshRenderer. When the model is flagged as a replacement, or a needed part loaded
 * nothing, LoadRepModel may load a substitute from AssetManager's replace url and report it
 * through the same callback.
 */
using System;
using com.game.vo;
using com.game.manager;
using Assets.Scripts.com.game.utils;
using UnityEngine;
using System.Collections.Generic;
using com.u3d.bases.consts;

namespace com.game.manager
{

    public class BatchLoader
    {
        public BatchLoader()
        {
        }

        /// <summary>
        /// All the lambdas share one counter, and callback runs when the count reaches urls.Count.
        /// The loaded objects themselves are not passed on. With an empty list no load starts, so
        /// callback is never called.
        /// </summary>
        public static void Load(List<string> urls, BatchLoadCallback callback, Priority priority)
        {
            int loadedCount = 0;
            for (int i = 0; i < urls.Count; i++)
            {
                AssetManager.Instance.LoadAsset<GameObject>(urls[i], (obj) =>
                {
                    loadedCount++;
                    if (loadedCount == urls.Count)
                    {
                        callback();
                    }
                }, null, true, true, priority);
            }
        }

        /// <summary>
        /// 当贴图的名字为“关键字+00”，模型的名字为“关键字”的时候，则认为模型包含贴图。
        /// </summary>
        /// <returns><c>true</c>, if contain map was modeled, <c>false</c> otherwise.</returns>
        /// <param name="modelUrl">Model name.</param>
        /// <param name="textureUrl">Texture name.</param>
        public static bool ModelContainMap(string modelUrl, string textureUrl)
        {
            // The literal "0", whether it is the whole url or the file name, means there is no
            // separate texture, so the model is taken to contain it.
            if (textureUrl == "0")
            {
                return true;
            }

            string textureName = GameUtils.GetFileName(textureUrl);
            if (textureName == "0")
            {
                return true;
            }

            string modelName = GameUtils.GetFileName(modelUrl);
            // If either file name is null the pair cannot be matched, so false is returned and
            // LoadUnit loads the texture separately.
            if (modelName == null)
            {
                return false;
            }

            if (textureName == null)
            {
                return false;
            }

            //相等的时候说明模型包含了贴图。
            if (modelName == textureName)
            {
                return true;
            }

            // For example, if GetFileName gives "hero" for the model, a texture named "hero00"
            // matches here, while "hero01" falls through to false.
            if (modelName + "00" == textureName)
            {
                return true;
            }

            return false;

        }

        /// <summary>
        /// 异步批量加载模型资源。
        /// </summary>
        /// <param name="modelUrl">Model url.</param>
        /// <param name="mapUrl">Map url.</param>
        /// <param name="callback">Callback.</param>
        public static void LoadUnit(string modelUrl, string mapUrl, CallModelObject callback, Priority priority = Priority.UIObj)
        {
            // When the texture is part of the model, clearing mapUrl skips the texture branch
            // below and makes the texture count as already loaded.
            if (ModelContainMap(modelUrl, mapUrl))
            {
                //设置为空就告诉下边的代码说模型包含贴图，就不用单独加载贴图了。
                mapUrl = null;
            }

            // A null url counts as already loaded, so the other load's callback does the combining
            // on its own. If both urls are null, nothing loads and callback is never called.
            bool modelUrlLoaded = modelUrl == null; //模型初始没有加载。
            bool mapUrlLoaded = mapUrl == null; //贴图初始没有加载。
            GameObject model = null; //缓存模型
            Texture map = null; //缓存贴图
            bool useTexture = false; //是否使用贴图。
            GameObject go = null; //整合后的模型对象
            //异步加载模型资源
            if (modelUrl != null)
            {
                // The model and texture callbacks can finish in either order. Only the one that
                // finds the other's flag already set builds the result, using the captured locals
                // model and map.
                AssetManager.Instance.LoadAsset<GameObject>(modelUrl, (obj) =>
                {
                    modelUrlLoaded = true;
                    model = obj;
                    if (mapUrlLoaded)
                    {
                        bool replaceModel = AssetManager.IsReplaceObj(model);
                        // This branch runs only after the texture side has finished. A requested
                        // texture that is still null therefore means its load produced no Texture.
                        bool needLoadTexture = mapUrl != null && map == null;
                        if (replaceModel || needLoadTexture)
                        {
                            // A replacement-flagged model skips the substitute lookup and is used
                            // without a texture. Otherwise LoadRepModel is tried; if it starts a
                            // load, its own callback reports the result and nothing is reported
                            // here. If no replace url exists, the bare model is reported, and the
                            // last argument tells the caller that a texture is still needed.
                            bool otherLoading = replaceModel ? false : LoadRepModel(modelUrl, callback, needLoadTexture, priority);
                            if(!otherLoading)
                            {
                                go = ConnectModelAndMap(model, null, out useTexture);
                                AssetManager.TagReplaceObj(go);
                                callback(go, useTexture ? map : null, needLoadTexture);
                            }
                        }
                        else
                        {
                            go = ConnectModelAndMap(model, map, out useTexture);
                            callback(go, useTexture ? map : null, false);
                        }
                    }
                }, null, true, true, priority);
            }

            //单独加载贴图资源
            if (mapUrl != null)
            {
                AssetManager.Instance.LoadAsset<UnityEngine.Object>(mapUrl, (obj) =>
                {
                    mapUrlLoaded = true;
                    map = obj as Texture;
                    if (modelUrlLoaded)
                    {
                        bool replaceModel = AssetManager.IsReplaceObj(model);
                        // On the texture side, a null loaded object is what sends the model down
                        // the substitute path. The same flag is passed on as LoadRepModel's last
                        // argument.
                        bool needLoadModel = obj == null;
                        if (replaceModel || needLoadModel)
                        {
                            bool otherLoading = replaceModel ? false : LoadRepModel(modelUrl, callback, needLoadModel, priority);
                            if (!otherLoading)
                            {
                                go = ConnectModelAndMap(model, null, out useTexture);
                                AssetManager.TagReplaceObj(go);
                                callback(go, useTexture ? map : null, needLoadModel);
                            }
                        }
                        else
                        {
                            map = obj as Texture;
                            go = ConnectModelAndMap(model, map, out useTexture);
                            callback(go, useTexture ? map : null, false);
                        }
                    }
                }, null, true, true, priority);
            }
        }

        /// <summary>
        /// Starts a load only when AssetManager has a replace url for the model. On arrival the
        /// substitute is instantiated without a texture and marked through AssetManager and with
        /// the Unity tag "Replace". Callback then receives it with no texture and repTexture as its
        /// last argument. The return value tells callers whether a load was started, so they do not
        /// also report.
        /// </summary>
        public static bool LoadRepModel(string modelUrl, CallModelObject callback, bool repTexture, Priority priority)
        {
            string replaceUrl = AssetManager.Instance.GetReplaceUrl(modelUrl);
            if(!string.IsNullOrEmpty(replaceUrl))
            {
                AssetManager.Instance.LoadAsset<GameObject>(replaceUrl, (repObj) => 
                {
                    bool useTexture = false;
                    GameObject go = ConnectModelAndMap(repObj, null, out useTexture);
                    AssetManager.TagReplaceObj(go);
                    if (go != null) go.tag = "Replace";
                    callback(go, null, repTexture);
                }, null, true, true, priority);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 将模型和贴图进行整合。
        /// </summary>
        /// <param name="model">Model.</param>
        /// <param name="map">Map.</param>
        private static GameObject ConnectModelAndMap(GameObject model, Texture map, out bool useTexture)
        {
            // A null model gives a null result with useTexture false, so callbacks can receive a
            // null GameObject.
            useTexture = false;
            if (model == null)
            {
                return null;
            }
            // The loaded asset itself is left untouched; every call works on a fresh instance.
            GameObject modelInstance = MonoBehaviour.Instantiate(model);
            
            //初始化shader。
            ModelEffectManager.ReloadShader(modelInstance);

            //设置模型贴图。
            useTexture = setModelTexture(modelInstance, map);
            
            return modelInstance;
        }

        private static bool setModelTexture(GameObject modelInstance, Texture map)
        {
            // Only models with at least two children get a texture. The SkinnedMeshRenderer is
            // looked for on child 1 first, then on child 0.
            if (map != null && modelInstance.transform.childCount >= 2)
            {
                GameObject body = modelInstance.transform.GetChild(1).gameObject;
                SkinnedMeshRenderer smr = body.GetComponent<SkinnedMeshRenderer>();
                if (smr == null)
                {
                    smr = modelInstance.transform.GetChild(0).gameObject.GetComponent<SkinnedMeshRenderer>();
                }
                if (smr != null)
                {
                    // Reading materials on a renderer gives that renderer its own material
                    // instances, so only this instance's first material changes.
                    smr.materials[0].SetTexture("_MainTex", map);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Applies a texture to a model that already exists. If the model was destroyed before the
        /// load finished, Unity's null check returns early and callback is not called. Callback
        /// gets the texture only when it was actually applied, and null otherwise.
        /// </summary>
        public static void loadModelTexture(GameObject model, string texUrl, LoadAssetFinish<UnityEngine.Object> callback, Priority priority)
        {
            AssetManager.Instance.LoadAsset<UnityEngine.Object>(texUrl, (obj) =>
            {
                if (!model)
                {
                    return;
                }
                Texture map = obj as Texture;
                bool succ = setModelTexture(model, map);
                if(callback != null)callback(succ ? map : null);
            }, null, true, true, priority);
        }
    }

}
