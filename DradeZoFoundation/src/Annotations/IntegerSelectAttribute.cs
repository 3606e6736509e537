/*
 * Describes an integer picked from a list. The three-argument constructor sets the UI type and
 * whether an unspecified item is offered; that item's label comes from UnspecifiedItemText. With
 * the shorter constructors, UIType keeps its default and ShowUnspecifiedItem is false.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 整数下拉选择
    /// </summary>
    public class IntegerSelectAttribute : BaseAttribute
    {
        public IntegerSelectAttribute()
        {
        }

        public IntegerSelectAttribute(string displayName) : base(displayName)
        {
        }

        public IntegerSelectAttribute(string displayName, SelectUIType uiType, bool showUnspecifiedItem) : base(displayName)
        {
            UIType = uiType;
            ShowUnspecifiedItem = showUnspecifiedItem;
        }

        /// <summary>
        /// 界面类型
        /// </summary>
        public SelectUIType UIType { get; set; }
        /// <summary>
        /// 是否显示未指定项
        /// </summary>
        public bool ShowUnspecifiedItem { get; set; }
        /// <summary>
        /// 未指定项文字
        /// </summary>
        public string UnspecifiedItemText { get; set; }
    }
}
