/*
 * Registers AutoMapper maps from ContentMold, AuditProcess and Node onto their own types, so one
 * instance can be copied onto another. For Node, properties with an overridable virtual getter are
 * left out of the mapping unless they are primitive, nullable or marked NotMapped.
 */
using AutoMapper;
using DradeZo.Modules.ContentManage.Models;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Business
{
    public class ContentManageMapperProfile : Profile
    {
        public ContentManageMapperProfile()
        {
            CreateMap<ContentMold, ContentMold>();
            CreateMap<AuditProcess, AuditProcess>();
            IgnoreAllVirtual(CreateMap<Node, Node>());


        }

        /// <summary>
        /// Walks the destination type's public properties and ignores those that qualify. A virtual
        /// string or a virtual collection is ignored, while a virtual int (primitive) or int?
        /// (nullable) keeps being mapped.
        /// </summary>
        public IMappingExpression<TSource, TDestination> IgnoreAllVirtual<TSource, TDestination>(IMappingExpression<TSource, TDestination> expression)
        {
            var type = typeof(TDestination);
            foreach (var pro in type.GetProperties())
            {
                // NotMapped properties are never ignored here, whatever their getter looks like.
                if (pro.CustomAttributes.Any(o => o.AttributeType.Equals(typeof(System.ComponentModel.DataAnnotations.Schema.NotMappedAttribute))))
                    continue;

                //忽略所有虚拟属性
                    if (pro.GetMethod.IsVirtual && !pro.GetMethod.IsFinal && !pro.PropertyType.IsPrimitive && !IsNullableType(pro.PropertyType))
                    expression.ForMember(pro.Name, opt => opt.Ignore());
            }

            return expression;
        }

        /// <summary>
        /// True only for Nullable&lt;T&gt; such as int?; reference types and plain value types give
        /// false.
        /// </summary>
        static bool IsNullableType(System.Type type) { return System.Nullable.GetUnderlyingType(type) != null; }

    }


}
