/*
 * Binds the Coroutine_Runner class to Lua through xLua. __Register adds one instance method,
 * YieldAndCallback, and installs __CreateInstance as the constructor. Both callbacks look up the
 * ObjectTranslator for the Lua state and read their arguments from the Lua stack. They turn any C#
 * exception into a Lua error with luaL_error.
 */
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;
using LuaCSFunction = XLua.LuaDLL.lua_CSFunction;

using System;
using XLua;


namespace XLua.CSObjectWrap
{
    using Utils = XLua.Utils;
    public class AssetsScriptscomgamemoduleHotfixMyXLuaCoroutine_RunnerWrap
    {
        public static void __Register(RealStatePtr L)
        {
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(Assets.Scripts.com.game.module.Hotfix.MyXLua.Coroutine_Runner);
			// The counts match what is registered below: one instance method and no meta, getter
			// or setter entries.
			Utils.BeginObjectRegister(type, L, translator, 0, 1, 0, 0, -1);
			
			
			Utils.RegisterFunc(L, Utils.METHOD_IDX, "YieldAndCallback", _m_YieldAndCallback);
			
			
			Utils.EndObjectRegister(type, L, translator, null, null,
			    null, null, null);

			Utils.BeginClassRegister(type, L, __CreateInstance, 1, 0, 0);
			
            
			
			
			
			Utils.EndClassRegister(type, L, translator);
        }
        
		
		/// <summary>
		/// Marks the static method as callable from native code, which AOT platforms such as IL2CPP
		/// require for Lua callbacks.
		/// </summary>
		[MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int __CreateInstance(RealStatePtr L)
        {
            
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
                
                // Only a call with exactly one value on the stack builds an object; any other
                // count falls through to the invalid arguments error.
                if(LuaAPI.lua_gettop(L) == 1)
                {
                    
                        Assets.Scripts.com.game.module.Hotfix.MyXLua.Coroutine_Runner __cl_gen_ret = new Assets.Scripts.com.game.module.Hotfix.MyXLua.Coroutine_Runner();
                        // Pushes the new object as the single result, which is why the method
                        // returns 1.
                        translator.Push(L, __cl_gen_ret);
                    
                    return 1;
                }
                
            }
            catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
            return LuaAPI.luaL_error(L, "invalid arguments to Assets.Scripts.com.game.module.Hotfix.MyXLua.Coroutine_Runner constructor!");
        }
        
		
        [MonoPInvokeCallback(typeof(LuaDLL.lua_CSFunction))]
        static int _m_YieldAndCallback(RealStatePtr L)
        {
            try {
                ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			    // Stack slot 1 holds the object the method is called on, slot 2 any value, and
			    // slot 3 a Lua function converted to a System.Action.
			    Assets.Scripts.com.game.module.Hotfix.MyXLua.Coroutine_Runner __cl_gen_to_be_invoked = (Assets.Scripts.com.game.module.Hotfix.MyXLua.Coroutine_Runner)translator.FastGetCSObj(L, 1);
                System.Object _yieldInstruction = translator.GetObject(L, 2, typeof(System.Object));
                System.Action _callback = translator.GetDelegate<System.Action>(L, 3);
                
                    __cl_gen_to_be_invoked.YieldAndCallback( _yieldInstruction, _callback );
                    
                // No values are returned to Lua.
                return 0;
            } catch(System.Exception __gen_e) {
                return LuaAPI.luaL_error(L, "c# exception:" + __gen_e);
            }
        }
        
		
		
	}
}
