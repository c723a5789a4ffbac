/*
 * Spreads startup across frames with a coroutine: a frame after Start it initialises
 * ModelEffectManager, the next frame HOTween, and the frame after that it adds FPS and QualityMgr
 * components to this GameObject.
 */
using UnityEngine;
using XLua;
using System.Collections;
using com.game.module.test;
namespace com.game.Public.InitManager
{
    public class InitManager : MonoBehaviour
    {
        /// <summary>
        /// 初始化
        /// </summary>
        public InitManager()
        {

        }

        // Use this for initialization
        void Start()
        {

            StartCoroutine(Init());
           
        }

        // Update is called once per frame
        void Update()
        {
        }

        IEnumerator Init()
        {
            // Each yield return 0 waits one frame before the next step.
            yield return 0;

            com.game.manager.ModelEffectManager.Init();

            yield return 0;
            Holoville.HOTween.HOTween.Init(true, true, true);

            yield return 0;

            var fps = gameObject.AddComponent<com.game.utils.FPS>();
            var qm = gameObject.AddComponent<Assets.Scripts.com.game.manager.QualityMgr>();
        }
    }
}
