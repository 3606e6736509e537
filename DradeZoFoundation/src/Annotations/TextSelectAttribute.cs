/*
 * Text field chosen from a list; UIType picks the control and stays DropDownList, the enum's 0
 * value, when the one-argument constructor is used.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 文本下拉选择
    /// </summary>
    public class TextSelectAttribute : BaseAttribute
    {
        public TextSelectAttribute(string displayName) : base(displayName)
        {
        }
        public TextSelectAttribute(string displayName, SelectUIType uiType) : base(displayName)
        {
            UIType = uiType;
        }
        /// <summary>
        /// 界面类型
        /// </summary>
        public SelectUIType UIType { get; set; }
    }
}
