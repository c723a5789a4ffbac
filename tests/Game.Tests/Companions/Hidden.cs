using System;
using System.Reflection;
using com.game.module.test;

namespace Game.Tests.Companions
{
    /// <summary>
    /// The wing and pet modules' Control and Mode are internal to the game: these reach them by
    /// name (a new instance, the Singleton instance, a method call, a field or property).
    /// </summary>
    internal static class Hidden
    {
        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public static Type Type(string name)
        {
            return typeof(BaseControl<>).Assembly.GetType(name, true);
        }

        public static object New(string name)
        {
            return Activator.CreateInstance(Type(name), true);
        }

        public static object Instance(string name)
        {
            return typeof(Singleton<>).MakeGenericType(Type(name)).GetProperty("Instance").GetValue(null);
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, All).Invoke(target, args);
        }

        public static object Get(object target, string member)
        {
            FieldInfo field = target.GetType().GetField(member, All);
            return field != null ? field.GetValue(target) : target.GetType().GetProperty(member, All).GetValue(target);
        }
    }
}
