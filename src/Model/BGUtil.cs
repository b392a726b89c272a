/*
 * Reflection and dictionary helpers: types are looked up across every loaded assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace BansheeGz.BGDatabase
{
    public static class BGUtil
    {
        /// <summary>The classes that derive from the type and can be created, in any loaded assembly.</summary>
        public static List<Type> GetAllSubTypes(Type type)
        {
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types)
                .Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && type.IsAssignableFrom(t) && t != type).ToList();
        }

        private static Type[] Types(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null).ToArray();
            }
        }

        public static TValue Get<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key) where TValue : class
        {
            return dictionary.TryGetValue(key, out var value) ? value : null;
        }

        /// <summary>The type of that full name in any loaded assembly; nested types are named with '+'.</summary>
        public static Type GetType(string fullName)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Select(assembly => assembly.GetType(fullName)).FirstOrDefault(t => t != null);
        }
    }
}
