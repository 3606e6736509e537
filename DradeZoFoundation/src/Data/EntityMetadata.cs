/*
 * Finds an entity type's key property and display-name property by reflecting over its public
 * instance properties. Each method tries attribute marks or naming conventions in a fixed order of
 * priority and returns null when nothing matches.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using DradeZo.Foundation.Annotations;

namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// 从实体类型的特性和命名约定中找出主键和名称属性
    /// </summary>
    public static class EntityMetadata
    {
        /// <summary>
        /// 主键属性：[Key] 或 [Id] 标记的，否则名为 {类型名}Id 或 Id 的
        /// </summary>
        public static PropertyInfo GetKeyProperty(Type type)
        {
            var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance);
            // Attributes are checked with inherit set to true, and the first marked property in
            // reflection order wins; for a type Order, a property OrderId is chosen before one
            // named Id.
            return properties.FirstOrDefault(p => p.IsDefined(typeof(KeyAttribute), true) || p.IsDefined(typeof(IdAttribute), true))
                ?? properties.FirstOrDefault(p => p.Name == type.Name + "Id")
                ?? properties.FirstOrDefault(p => p.Name == "Id");
        }

        /// <summary>
        /// 名称属性：{类型名}Name、Name、Title，否则第一个名称以 Name 结尾的字符串属性
        /// </summary>
        public static PropertyInfo GetNameProperty(Type type)
        {
            // Only string properties are candidates, so a Name property of another type is
            // skipped.
            var properties = type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.PropertyType == typeof(string)).ToList();
            return properties.FirstOrDefault(p => p.Name == type.Name + "Name")
                ?? properties.FirstOrDefault(p => p.Name == "Name")
                ?? properties.FirstOrDefault(p => p.Name == "Title")
                ?? properties.FirstOrDefault(p => p.Name.EndsWith("Name", StringComparison.Ordinal));
        }
    }
}
