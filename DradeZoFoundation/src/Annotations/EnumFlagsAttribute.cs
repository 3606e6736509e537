/*
 * Describes a flags enum whose values are picked together with a multiple-select control. UIType
 * keeps its zero value unless the two-argument constructor sets it.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 位标志枚举
    /// </summary>
    public class EnumFlagsAttribute : BaseAttribute
    {
        public EnumFlagsAttribute(string displayName) : base(displayName)
        {
        }

        public EnumFlagsAttribute(string displayName, MultipleSelectUIType uiType) : base(displayName)
        {
            UIType = uiType;
        }

        /// <summary>
        /// 界面类型
        /// </summary>
        public MultipleSelectUIType UIType { get; set; }
    }
}
