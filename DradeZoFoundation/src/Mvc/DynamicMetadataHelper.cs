/*
 * Builds the per-request key for a field's metadata override from the model type's full name and
 * the property name.
 */
using System;
using System.Linq.Expressions;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 本次请求中覆盖某字段元数据的设置在 HttpContext.Items 中的键
    /// </summary>
    public static class DynamicMetadataHelper
    {
        public static string GetMetadataKey(Type modelType, string propertyName)
        {
            return "DynamicMetadata::" + modelType.FullName + "." + propertyName;
        }

        /// <summary>
        /// 表达式所指字段（如 m => m.Title）的键
        /// </summary>
        public static string GetMetadataKeyForProperty<TModel, TProperty>(Expression<Func<TModel, TProperty>> expression)
        {
            // A conversion node is unwrapped first. For a model type Ns.Article and m => m.Title,
            // the key is "DynamicMetadata::Ns.Article.Title".
            var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
            return GetMetadataKey(typeof(TModel), ((MemberExpression)body).Member.Name);
        }
    }
}
