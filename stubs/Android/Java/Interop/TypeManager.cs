// Stand-in for Java.Interop.TypeManager of Mono.Android: the bindings' type registrations, which map a
// Java class to the managed type that wraps its objects.
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.Runtime;

namespace Java.Interop
{
    public static partial class TypeManager
    {
        static readonly Dictionary<string, Converter<string, Type>> packages = new Dictionary<string, Converter<string, Type>>();

        public static void RegisterPackages(string[] packages, Converter<string, Type>[] lookups)
        {
            lock (TypeManager.packages)
                for (int i = 0; i < packages.Length; i++) TypeManager.packages[packages[i]] = lookups[i];
        }

        /// <summary>The managed name in a "java/Name:Managed.Name" list, or null.</summary>
        public static string LookupTypeMapping(string[] mappings, string javaType)
        {
            string prefix = javaType + ":";
            foreach (var m in mappings) if (m.StartsWith(prefix, StringComparison.Ordinal)) return m.Substring(prefix.Length);
            return null;
        }

        /// <summary>The managed type that wraps a Java object: the mapping of its class or nearest superclass,
        /// else the wanted type; an interface or abstract class is reached through its invoker.</summary>
        internal static Type GetJavaToManagedType(object javaObject, Type wanted)
        {
            Type type = null;
            foreach (var name in JniRuntime.ClassNames(javaObject))
            {
                int slash = name.LastIndexOf('/');
                Converter<string, Type> lookup = null;
                lock (packages) if (slash > 0) packages.TryGetValue(name.Substring(0, slash), out lookup);
                var t = lookup?.Invoke(name);
                if (t != null && wanted.IsAssignableFrom(t)) { type = t; break; }
            }
            type ??= wanted;
            if (type.IsInterface || type.IsAbstract)
            {
                string invoker = type.IsInterface ? type.GetCustomAttribute<RegisterAttribute>()?.Connector : type.FullName + "Invoker";
                type = (invoker == null ? null : type.Assembly.GetType(invoker.Replace('/', '+')))
                    ?? throw new InvalidCastException("no invoker for " + type.FullName);
            }
            return type;
        }
    }
}
