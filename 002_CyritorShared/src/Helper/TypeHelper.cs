/*
 * Reflection helpers that find concrete types assignable to a base type across a few loaded
 * assemblies and read a type's first custom attribute. They also map an object or type to its
 * DataScope through DataScopeAttribute, defaulting to DataScope.None.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyritor.Shared.Attributes;
using Cyritor.Shared.Enums;

namespace Cyritor.Shared.Helper
{
    public static class TypeHelper
    {
        /// <summary>
        /// Get the classes inheriting or implementing from the given base
        /// </summary>
        public static Type[] GetSubClasses(this Type baseType)
        {
            var subClasses = new List<Type>();

            // Scans the base type's assembly, the assembly holding this helper and the entry
            // assembly, with duplicate assemblies removed so no type is listed twice.
            foreach (var type in new[]
                     {
                         baseType.Assembly,
                         Assembly.GetExecutingAssembly(),
                         Assembly.GetEntryAssembly()
                     }.Distinct()
                         .SelectMany(a => a.GetTypes())
                         .Where(t => t != null && !t.IsInterface && !t.IsAbstract)
                         .ToArray())
            {
                if (type == null || type.IsInterface || type.IsAbstract || (type == typeof(object)))
                {
                    continue;
                }
                
                // IsAssignableFrom covers interfaces and is also true for baseType itself, so a
                // concrete baseType appears in its own result.
                if (type.IsSubclassOf(baseType) || baseType.IsAssignableFrom(type))
                {
                    subClasses.Add(type);
                }
            }

            return subClasses.ToArray();
        }

        /// <summary>
        /// Get the assemblies we know from our own project
        /// </summary>
        public static Assembly[] GetOwnAssemblies()
        {
            return new[]
            {
                Assembly.GetExecutingAssembly()
            };
        }

        public static T GetAttribute<T>(this Type type) where T : Attribute
        {
            // inherit is true, so attributes declared on base classes count too. With several
            // matches the first one returned is used, and null is returned when there is none.
            return type.GetCustomAttributes(typeof(T), true).FirstOrDefault() as T;
        }

        public static T GetAttribute<T>(this object obj) where T : Attribute
        {
            return obj.GetType().GetCustomAttributes(typeof(T), true).FirstOrDefault() as T;
        }

        public static DataScope GetScope(this object obj)
        {
            return GetScopeByType(obj.GetType());
        }
        
        public static DataScope GetScope<T>()
        {
            return GetScopeByType(typeof(T));
        }

        public static DataScope GetScopeByType(Type type)
        {
            // A type without DataScopeAttribute maps to DataScope.None.
            return type.GetAttribute<DataScopeAttribute>()?.Scope ?? DataScope.None;
        }

    }
}
