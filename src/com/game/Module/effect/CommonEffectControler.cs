/*
 * Has one static helper that passes a GameObject to ModelEffectManager.ReloadShader; the url
 * argument is not read.
 */
using UnityEngine;
using XLua;

namespace com.game.module.effect
{
    public class CommonEffectControler
    {
        public CommonEffectControler()
        {
        }

        public static void DoGameObject(GameObject temp, string url)
        {
            com.game.manager.ModelEffectManager.ReloadShader(temp);
        }
    }
}
