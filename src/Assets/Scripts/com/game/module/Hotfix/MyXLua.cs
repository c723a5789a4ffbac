using System;
using System.Collections;
using UnityEngine;
using XLua;

namespace Assets.Scripts.com.game.module.Hotfix
{
    /// <summary>
    /// The game's Lua driver: one Lua state (luaenv) whose global functions take the protocol
    /// messages described for Lua (BaseLuaControl) and drive the views that Lua opens
    /// (BaseLuaView). Each call looks its function up by name in luaenv.Global. This build loads
    /// no Lua script, so the globals hold only what C# code sets there; a call whose function is
    /// not set does nothing.
    /// </summary>
    public class MyXLua
    {
        public static LuaEnv luaenv = new LuaEnv();

        /// <summary>
        /// The form of the Lua function that gives a Lua view's settings.
        /// </summary>
        public delegate void ViewVariablesGetter(string viewName, out string url, out int layerType, out int viewType, out bool isDestroy, out bool isShowMoney, out int panelId, out int showTweenType);

        public static void HandleProptoMsg(string name, LuaTable msg)
        {
            Action<string, LuaTable> func = luaenv.Global.Get<Action<string, LuaTable>>("HandleProptoMsg");
            if (func != null)
            {
                func(name, msg);
            }
        }

        public static void BaseLuaViewInit(string viewName, GameObject gameObject)
        {
            Action<string, GameObject> func = luaenv.Global.Get<Action<string, GameObject>>("BaseLuaViewInit");
            if (func != null)
            {
                func(viewName, gameObject);
            }
        }

        /// <summary>
        /// A Lua view is opened only from Lua, so its settings function must be there.
        /// </summary>
        public static void BaseLuaViewGetVariables(string viewName, out string url, out int layerType, out int viewType, out bool isDestroy, out bool isShowMoney, out int panelId, out int showTweenType)
        {
            ViewVariablesGetter func = luaenv.Global.Get<ViewVariablesGetter>("BaseLuaViewGetVariables");
            if (func == null)
            {
                throw new InvalidOperationException("no Lua function BaseLuaViewGetVariables for " + viewName);
            }
            func(viewName, out url, out layerType, out viewType, out isDestroy, out isShowMoney, out panelId, out showTweenType);
        }

        public static void BaseLuaViewHandleAfterOpenView(string viewName)
        {
            CallView("BaseLuaViewHandleAfterOpenView", viewName);
        }

        public static void BaseLuaViewHandleBeforeCloseView(string viewName)
        {
            CallView("BaseLuaViewHandleBeforeCloseView", viewName);
        }

        public static void BaseLuaViewRegisterUpdateHandler(string viewName)
        {
            CallView("BaseLuaViewRegisterUpdateHandler", viewName);
        }

        public static void BaseLuaViewCancelUpdateHandler(string viewName)
        {
            CallView("BaseLuaViewCancelUpdateHandler", viewName);
        }

        public static void BaseLuaViewDestroy(string viewName)
        {
            CallView("BaseLuaViewDestroy", viewName);
        }

        private static void CallView(string funcName, string viewName)
        {
            Action<string> func = luaenv.Global.Get<Action<string>>(funcName);
            if (func != null)
            {
                func(viewName);
            }
        }

        /// <summary>
        /// Lets Lua wait on a yield instruction (a number of seconds, WaitForSeconds, a nested
        /// IEnumerator, ...) and then run its callback.
        /// </summary>
        public class Coroutine_Runner : MonoBehaviour
        {
            public void YieldAndCallback(object to_yield, Action callback)
            {
                StartCoroutine(CoBody(to_yield, callback));
            }

            private IEnumerator CoBody(object to_yield, Action callback)
            {
                yield return to_yield;
                callback();
            }
        }
    }
}
