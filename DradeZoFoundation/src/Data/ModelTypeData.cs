/*
 * Resolves, once for each model type, the reflection handles for the key, the superordinate Id and
 * the display column. Instance methods then read and write those properties on a given model. The
 * superordinate property is the first property marked with SuperordinateIdAttribute; if none is
 * marked it falls back to a property named SiteId, and it may be null when neither exists.
 */
using System;
using System.Linq;
using System.Reflection;
using DradeZo.Foundation.Annotations;

namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// 模型类型的主键、上级Id（[SuperordinateId] 标记的第一个属性，否则 SiteId）与显示列
    /// </summary>
    public class ModelTypeData<TModel>
    {
        /// <summary>
        /// 主键属性
        /// </summary>
        public static readonly PropertyInfo IdProperty = EntityMetadata.GetKeyProperty(typeof(TModel));

        /// <summary>
        /// 上级Id属性
        /// </summary>
        public static readonly PropertyInfo SuperordinateProperty =
            typeof(TModel).GetProperties().FirstOrDefault(p => p.IsDefined(typeof(SuperordinateIdAttribute), true))
            ?? typeof(TModel).GetProperty("SiteId");

        /// <summary>
        /// 显示列（名称属性）
        /// </summary>
        public static readonly PropertyInfo DisplayProperty = EntityMetadata.GetNameProperty(typeof(TModel));

        public string GetIdName()
        {
            // Gives null when no key property was found for the type.
            return IdProperty?.Name;
        }

        public int GetIdValue(TModel model)
        {
            // Requires a key property. The boxed key goes through Convert.ToInt32, so a long key
            // beyond the int range throws OverflowException.
            return Convert.ToInt32(IdProperty.GetValue(model));
        }

        public string GetSuperordinateIdName()
        {
            return SuperordinateProperty?.Name;
        }

        /// <summary>
        /// 上级Id，没有上级属性或值为空时为 0
        /// </summary>
        public int GetSuperordinateIdValue(TModel model)
        {
            // Both a missing property and a null value, such as an unset int?, read as 0.
            return SuperordinateProperty == null ? 0 : Convert.ToInt32(SuperordinateProperty.GetValue(model) ?? 0);
        }

        public void SetSuperordinateIdValue(TModel model, int superordinateId)
        {
            if (SuperordinateProperty != null)
            {
                // Convert.ChangeType cannot target Nullable<T>, so the underlying type is used.
                // For an int? SiteId and 5, it converts to int 5, which the setter accepts.
                var type = Nullable.GetUnderlyingType(SuperordinateProperty.PropertyType) ?? SuperordinateProperty.PropertyType;
                SuperordinateProperty.SetValue(model, Convert.ChangeType(superordinateId, type));
            }
        }

        /// <summary>
        /// 显示列的值
        /// </summary>
        public string GetDisplayColumnValue(TModel model)
        {
            // Convert.ToString turns a null value, or a missing display property, into an empty
            // string.
            return Convert.ToString(DisplayProperty?.GetValue(model));
        }
    }
}
