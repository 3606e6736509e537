/*
 * Turns a property-access lambda into a PropertyInfo looked up by name on a given type.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// 由属性表达式取属性
    /// </summary>
    public static class PropertySelector
    {
        public static PropertyInfo GetProperty<T>(Type type, Expression<Func<T, object>> selector)
        {
            // A value-type property accessed as object is wrapped in a Convert node, which has to
            // be removed to reach the member access.
            var body = selector.Body is UnaryExpression unary ? unary.Operand : selector.Body;
            // The cast fails when the selector is not a plain member access.
            var name = ((MemberExpression)body).Member.Name;
            // The lookup is by name on type, which can differ from T; it gives null when type has
            // no such property.
            return type.GetProperty(name);
        }
    }
}
