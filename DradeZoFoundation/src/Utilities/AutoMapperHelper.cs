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
    }
}
