/*
 * Copies readable public property values from one object onto same-named properties of another.
 * Alternatively, it merges both objects into a dynamic object.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 对象属性的复制
    /// </summary>
    public static class PropertyMapper
    {
        /// <summary>
        /// 把 source 的可读公共属性复制到 target 的同名可写属性上，返回 target；
        /// toDynamic 为 true 时返回一个动态对象，含 target 的属性，并以 source 的同名属性覆盖
        /// </summary>
        public static object Map(object source, object target, bool toDynamic)
        {
            // Indexers are excluded because GetValue without index arguments cannot read them. A
            // null source gives no values, so the target is left unchanged.
            var values = source?.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                .ToDictionary(p => p.Name, p => p.GetValue(source)) ?? new Dictionary<string, object>();
            if (toDynamic)
            {
                // Used as a dictionary so members can be added by name. Source values are written
                // second, so they win on name clashes.
                IDictionary<string, object> result = new ExpandoObject();
                foreach (var p in target.GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
                {
                    result[p.Name] = p.GetValue(target);
                }
                foreach (var pair in values)
                {
                    result[pair.Key] = pair.Value;
                }
                return result;
            }
            // Only writable target properties whose names appear in the source are set.
            foreach (var p in target.GetType().GetProperties().Where(p => p.CanWrite && values.ContainsKey(p.Name)))
            {
                p.SetValue(target, values[p.Name]);
            }
            return target;
        }
    }
}
