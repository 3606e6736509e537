/*
 * Copies objects with AutoMapper by building a fresh mapping configuration on every call, from
 * either the static source type or the source's runtime type, and offers a helper that stops a
 * mapping from filling virtual properties.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;

namespace DradeZo.Foundation.Utilities
{
    /// <summary>
    /// 按同名属性复制对象
    /// </summary>
    public static class AutoMapperHelper
    {
        /// <summary>
        /// 复制为 TDestination 的新对象
        /// </summary>
        public static TDestination AutoMapTo<TSource, TDestination>(this TSource source)
        {
            // A new configuration per call keeps no shared state between mappings.
            var mapper = new MapperConfiguration(cfg => cfg.CreateMap<TSource, TDestination>()).CreateMapper();
            return mapper.Map<TSource, TDestination>(source);
        }

        /// <summary>
        /// 复制为同类型的新对象
        /// </summary>
        public static T AutoMapTo<T>(this T source)
        {
            return AutoMapTo<T, T>(source);
        }

        /// <summary>
        /// 复制为 TDestination 的新对象（按源对象的实际类型）
        /// </summary>
        public static TDestination MapTo<TDestination>(this object source)
        {
            // Uses the runtime type, so a derived object is mapped with its own properties.
            var mapper = new MapperConfiguration(cfg => cfg.CreateMap(source.GetType(), typeof(TDestination))).CreateMapper();
            return mapper.Map<TDestination>(source);
        }

        /// <summary>
        /// 逐个复制为 TDestination 的新对象
        /// </summary>
        public static IEnumerable<TDestination> MapToList<TDestination>(this IEnumerable source)
        {
            // ToList makes the mapping run now rather than when the result is enumerated.
            return source.Cast<object>().Select(item => item.MapTo<TDestination>()).ToList();
        }

        /// <summary>
        /// 不复制虚属性（导航属性）
        /// </summary>
        public static IMappingExpression<TSource, TDestination> IgnoreAllVirtual<TSource, TDestination>(this IMappingExpression<TSource, TDestination> expression)
        {
            // IsFinal excludes non-virtual interface implementations, which the runtime marks
            // virtual and final.
            foreach (var property in typeof(TDestination).GetProperties().Where(p => p.GetGetMethod()?.IsVirtual == true && !p.GetGetMethod().IsFinal))
            {
                expression.ForMember(property.Name, options => options.Ignore());
            }
            return expression;
        }
    }
}
