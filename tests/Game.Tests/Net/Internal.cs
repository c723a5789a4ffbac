using System;
using System.Reflection;
using com.game;

namespace Game.Tests.Net
{
    /// <summary>
    /// Reaches the game's classes declared without an access modifier (internal to the game's
    /// assembly, as the team, pet and wing modules' are): their singleton, methods, fields and
    /// properties. (Game.csproj's InternalsVisibleTo takes no effect while Directory.Build.props
    /// turns GenerateAssemblyInfo off.)
    /// </summary>
    internal static class Internal
    {
        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static Type Type(string name)
        {
            return typeof(AppFacde).Assembly.GetType(name, true);
        }

        /// <summary>Singleton&lt;name&gt;.Instance.</summary>
        public static object Instance(string name)
        {
            Type singleton = typeof(com.game.module.test.Singleton<>).MakeGenericType(Type(name));
            return singleton.GetProperty("Instance").GetValue(null);
        }

        /// <summary>A new Singleton&lt;name&gt;.Instance (see ServerSession.Fresh).</summary>
        public static object Fresh(string name)
        {
            ServerSession.Fresh(Type(name));
            return Instance(name);
        }

        /// <summary>A new object of the type (a control made this way registers its handlers on AppNet.main).</summary>
        public static object New(string name)
        {
            return Activator.CreateInstance(Type(name), true);
        }

        public static object Call(object target, string method, params object[] args)
        {
            Type[] types = Array.ConvertAll(args, a => a.GetType());
            return target.GetType().GetMethod(method, All, null, types, null).Invoke(target, args);
        }

        public static object Get(object target, string member)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                PropertyInfo p = t.GetProperty(member, All | BindingFlags.DeclaredOnly);
                if (p != null)
                {
                    return p.GetValue(target);
                }
                FieldInfo f = t.GetField(member, All | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    return f.GetValue(target);
                }
            }
            throw new MissingMemberException(target.GetType().Name, member);
        }

        public static void Set(object target, string member, object value)
        {
            target.GetType().GetField(member, All).SetValue(target, value);
        }
    }
}
