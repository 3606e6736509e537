/*
 * Defines which rows form one nested-set tree: rows sharing a superordinate Id value, or the whole
 * table when the model has no such property. It reads and writes that Id and builds the matching
 * filter as an expression tree, so EF can translate it.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// 树的范围：同一上级（<see cref="ModelTypeData{TModel}.SuperordinateProperty"/>）下的节点组成一棵树；没有这样的属性时整张表是一棵树
    /// </summary>
    public static class TreeScope<TEntity>
    {
        /// <summary>
        /// 上级Id属性
        /// </summary>
        public static readonly PropertyInfo SuperordinateProperty = ModelTypeData<TEntity>.SuperordinateProperty;

        /// <summary>
        /// 实体的上级Id
        /// </summary>
        public static int GetSuperordinateId(TEntity entity)
        {
            // A missing property or a null value reads as 0.
            return SuperordinateProperty == null ? 0 : Convert.ToInt32(SuperordinateProperty.GetValue(entity) ?? 0);
        }

        /// <summary>
        /// 设置实体的上级Id
        /// </summary>
        public static void SetSuperordinateId(TEntity entity, int superordinateId)
        {
            // Unlike ModelTypeData, a read-only property is skipped silently.
            if (SuperordinateProperty != null && SuperordinateProperty.CanWrite)
            {
                // ChangeType cannot target Nullable<T>, so an int? property is set from the
                // underlying int.
                var type = Nullable.GetUnderlyingType(SuperordinateProperty.PropertyType) ?? SuperordinateProperty.PropertyType;
                SuperordinateProperty.SetValue(entity, Convert.ChangeType(superordinateId, type));
            }
        }

        /// <summary>
        /// 同一上级的条件
        /// </summary>
        public static Expression<Func<TEntity, bool>> SameScope(int superordinateId)
        {
            if (SuperordinateProperty == null)
            {
                // Without a superordinate property, every row is in one scope.
                return x => true;
            }
            var parameter = Expression.Parameter(typeof(TEntity), "x");
            Expression member = Expression.Property(parameter, SuperordinateProperty);
            // Expression.Equal needs matching operand types, so int? SiteId becomes (int)x.SiteId
            // == 3.
            if (member.Type != typeof(int))
            {
                member = Expression.Convert(member, typeof(int));
            }
            return Expression.Lambda<Func<TEntity, bool>>(Expression.Equal(member, Expression.Constant(superordinateId)), parameter);
        }
    }
}
