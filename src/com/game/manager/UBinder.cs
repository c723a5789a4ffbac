/*
 * Resolves serialized type names only against the assembly containing this binder, ignoring the
 * assembly name supplied. Assembly.GetType returns null for names it cannot find.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using UnityEngine;

namespace com.game.manager
{
    public class UBinder : SerializationBinder
    {
        public UBinder()
        {
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            Assembly ass = Assembly.GetExecutingAssembly();
            return ass.GetType(typeName);
        }
    }
}
