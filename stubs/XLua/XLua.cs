// Stand-in for xLua (Tencent's Lua bridge): the hotfix and export attributes, and the registration
// and Lua-stack calls that the generated wrap in src/XLua makes, and tables for the game's own Lua
// driver (MyXLua). This build has no Lua state and loads no script, so nothing here ever runs Lua.
using System;
using System.Collections.Generic;

namespace XLua
{
    public enum HotfixFlag
    {
        Stateless
    }

    /// <summary>
    /// Marks a class whose methods Lua may replace at run time. Without Lua it is metadata only.
    /// </summary>
    public class HotfixAttribute : Attribute
    {
        public HotfixFlag flag;

        public HotfixAttribute()
        {
        }

        public HotfixAttribute(HotfixFlag flag)
        {
            this.flag = flag;
        }

        public HotfixFlag Flag
        {
            get { return flag; }
            set { flag = value; }
        }
    }

    /// <summary>
    /// Marks a type that Lua code may use.
    /// </summary>
    public class LuaCallCSharpAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a static method handed to native Lua as a callback.
    /// </summary>
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }

    /// <summary>
    /// A Lua table: keys and values. No Lua runs, so only C# code (the game's MyXLua and DataUtil)
    /// fills one.
    /// </summary>
    public class LuaTable
    {
        private readonly Dictionary<object, object> values = new Dictionary<object, object>();

        public void Set(object key, object value)
        {
            values[key] = value;
        }

        /// <summary>
        /// The value under key, or the type's default when the key is not in the table.
        /// </summary>
        public T Get<T>(object key)
        {
            object value;
            if (values.TryGetValue(key, out value)) return (T)value;
            return default(T);
        }
    }

    public class LuaEnv
    {
        private readonly LuaTable global = new LuaTable();

        /// <summary>
        /// The Lua globals. No script is loaded, so the table holds only what C# sets.
        /// </summary>
        public LuaTable Global
        {
            get { return global; }
        }

        public LuaTable NewTable()
        {
            return new LuaTable();
        }
    }

    /// <summary>
    /// Moves objects between C# and one Lua state's stack.
    /// </summary>
    public class ObjectTranslator
    {
        public void Push(IntPtr L, object o)
        {
            throw LuaDLL.Lua.NoState();
        }

        public object FastGetCSObj(IntPtr L, int index)
        {
            throw LuaDLL.Lua.NoState();
        }

        public object GetObject(IntPtr L, int index, Type type)
        {
            throw LuaDLL.Lua.NoState();
        }

        public T GetDelegate<T>(IntPtr L, int index) where T : class
        {
            throw LuaDLL.Lua.NoState();
        }
    }

    /// <summary>
    /// The translator of each Lua state, by state pointer.
    /// </summary>
    public class ObjectTranslatorPool
    {
        public static readonly ObjectTranslatorPool Instance = new ObjectTranslatorPool();

        private readonly Dictionary<IntPtr, ObjectTranslator> translators = new Dictionary<IntPtr, ObjectTranslator>();

        public ObjectTranslator Find(IntPtr L)
        {
            ObjectTranslator translator;
            translators.TryGetValue(L, out translator);
            return translator;
        }
    }

    /// <summary>
    /// Registration of a C# type's functions in a Lua state.
    /// </summary>
    public static class Utils
    {
        public const int METHOD_IDX = 1;

        public static void BeginObjectRegister(Type type, IntPtr L, ObjectTranslator translator, int meta_count, int method_count, int getter_count, int setter_count, int type_id)
        {
            throw LuaDLL.Lua.NoState();
        }

        public static void RegisterFunc(IntPtr L, int idx, string name, LuaDLL.lua_CSFunction func)
        {
            throw LuaDLL.Lua.NoState();
        }

        public static void EndObjectRegister(Type type, IntPtr L, ObjectTranslator translator, LuaDLL.lua_CSFunction csIndexer, LuaDLL.lua_CSFunction csNewIndexer, Type base_type, LuaDLL.lua_CSFunction arrayIndexer, LuaDLL.lua_CSFunction arrayNewIndexer)
        {
            throw LuaDLL.Lua.NoState();
        }

        public static void BeginClassRegister(Type type, IntPtr L, LuaDLL.lua_CSFunction creator, int class_field_count, int static_getter_count, int static_setter_count)
        {
            throw LuaDLL.Lua.NoState();
        }

        public static void EndClassRegister(Type type, IntPtr L, ObjectTranslator translator)
        {
            throw LuaDLL.Lua.NoState();
        }
    }
}

namespace XLua.LuaDLL
{
    public delegate int lua_CSFunction(IntPtr L);

    /// <summary>
    /// The Lua C API.
    /// </summary>
    public static class Lua
    {
        internal static Exception NoState()
        {
            return new NotSupportedException("no Lua state: this build runs no Lua");
        }

        public static int lua_gettop(IntPtr L)
        {
            throw NoState();
        }

        /// <summary>
        /// Raises a Lua error with the message; it never returns.
        /// </summary>
        public static int luaL_error(IntPtr L, string message)
        {
            throw new InvalidOperationException(message);
        }
    }
}
