/*
 * Describes an enum field chosen through a select control of type UIType. DefaultValue is typed
 * object, so it can hold an enum member. The parameterless constructor leaves DisplayName null.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 枚举
    /// </summary>
    public class EnumAttribute : BaseAttribute
    {
        public EnumAttribute(string displayName) : base(displayName)
        {
        }
        public EnumAttribute()
        {
        }

        public EnumAttribute(string displayName, SelectUIType uiType) : base(displayName)
        {
            UIType = uiType;
        }

        /// <summary>
        /// 界面类型
        /// </summary>
        public SelectUIType UIType { get; set; }
        /// <summary>
        /// 默认值
        /// </summary>
        public object DefaultValue { get; set; }
    }
}
