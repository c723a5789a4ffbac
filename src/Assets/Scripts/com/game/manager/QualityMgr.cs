/*
 * Steps a shared static quality level up or down from the measured frame rate, and hides or shows
 * particle-style child objects. FixedUpdate first waits until an FPS instance exists and enables
 * it, then on later ticks changes the level by one step per tick. It does nothing while IsManual
 * is set. SetQuality walks a GameObject hierarchy and toggles only objects whose names start with
 * "par_".
 */
using UnityEngine;
using com.game.utils;
using System;


/// <summary>
/// 自动画质调节器
/// </summary>
namespace Assets.Scripts.com.game.manager
{
    public class QualityMgr : MonoBehaviour
    {
        private bool fpsIsEnabled = false;
        public static bool IsManual = false;

        private static Quality _q;
        public static Quality Q { get { return _q; } }
        public static bool Equals(Quality q) { return q == Q; }

        public static void ChangeQuality(Quality q) {
            _q = q;
        }

        public static void SetQuality(GameObject go, bool show, int depth = 0) {
            // The root enters at depth 0, so the root plus five levels of descendants are visited,
            // and anything deeper is left untouched.
            if(depth > 5) return;
    
            depth++;
            // A matching object is toggled as a whole and its children are not searched further.
            if(go.name.StartsWith("par_"))
            {
                go.SetActive_EX(show);
                return;

            }

            Transform tf = go.transform;
            for (int i = 0, max = tf.childCount; i < max; i++)
            {
                SetQuality(tf.GetChild(i).gameObject, show, depth);
            }
        }
        
      
        /// <summary>
        /// 为了实时监控最新的FPS 值
        /// </summary>
        public void FixedUpdate() {
			// Adjustment begins only on the tick after FPS.instance is found. Until then every
			// tick just looks for it again.
			if (!fpsIsEnabled)
            {
                FPS fps =FPS.instance;
                if (fps != null)
                {
                    fps.enabled = true;
                    fpsIsEnabled = true;
                }
				return;
            }

            if(IsManual) {
                return;
            }
 
            //通用fps处理法   
            if (FPS.instance.fpsnum < 25) {
                int q = (int)Q;
                // The level stays within 0 to 8. For example, 7 becomes 8 on a low reading, and 8
                // stays at 8.
                if (q < 8)
                {
                    q++;
                    ChangeQuality((Quality)q);   
                }
            } else if ( FPS.instance.fpsnum >= 29) {
                int q = (int)Q;
                if (q > 0)
                {
                    q--;
                    ChangeQuality((Quality)q);
                }
            }
		}
    }
}
