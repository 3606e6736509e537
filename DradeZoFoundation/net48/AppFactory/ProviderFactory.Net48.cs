/*
 * Resolves a service type to one shared instance, found by reflection over the loaded DradeZo.*
 * assemblies; Set can override the result.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;

namespace DradeZo.Foundation.AppFactory
{
    /// <summary>
    /// 模块提供的实现：在已加载的本产品的程序集（DradeZo.*）中找实现接口（或继承基类）的第一个可实例化的类，建一个实例并缓存。
    /// 框架的 UserManage、UserRequestRecorder 等经它调用会员模块的 UserProvider、UserRequestRecordProvider 等。
    /// </summary>
    public static class ProviderFactory
    {
        private static readonly ConcurrentDictionary<Type, object> Instances = new ConcurrentDictionary<Type, object>();

        /// <summary>
        /// T 的实现；没有时为 null
        /// </summary>
        public static T Get<T>() where T : class
        {
            // The result of the first lookup is cached per type, including null, so an
            // implementation whose assembly loads later is not found unless Set is used.
            // Concurrent first calls may run Find more than once, but only one value is kept.
            return (T)Instances.GetOrAdd(typeof(T), type => Find(type));
        }

        /// <summary>
        /// 指定 T 的实现（替换查找到的）
        /// </summary>
        public static void Set<T>(T instance) where T : class
        {
            Instances[typeof(T)] = instance;
        }

        private static object Find(Type type)
        {
            // Assemblies are checked in AppDomain load order, and the first matching type in the
            // first matching assembly wins.
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && a.GetName().Name.StartsWith("DradeZo.", StringComparison.Ordinal)))
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    // Types that could not be loaded are skipped instead of failing the whole
                    // search.
                    types = e.Types.Where(t => t != null).ToArray();
                }
                Type found = types.FirstOrDefault(t => type.IsAssignableFrom(t) && t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition && t.GetConstructor(Type.EmptyTypes) != null);
                if (found != null)
                {
                    return Activator.CreateInstance(found);
                }
            }
            return null;
        }
    }
}
