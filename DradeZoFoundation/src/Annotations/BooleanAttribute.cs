/*
 * Describes a boolean field. Constructors of growing length set the display name, then TrueText,
 * FalseText and UIType, and anything not passed keeps its default: the texts "是" and "否", UIType
 * Default (its zero value) and DefaultValue false.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 布尔
    /// </summary>
    public class BooleanAttribute : BaseAttribute
    {
        /// <summary>
        /// Leaves DisplayName null, unlike the other constructors.
        /// </summary>
        public BooleanAttribute()
        {
        }

        public BooleanAttribute(string displayName) : base(displayName)
        {
        }

        /// <summary>
        /// trueText 为勾选框旁的说明文字
        /// </summary>
        public BooleanAttribute(string displayName, string trueText) : base(displayName)
        {
            // FalseText keeps its default here, so the single label is paired with "否".
            TrueText = trueText;
        }

        public BooleanAttribute(string displayName, string trueText, string falseText) : base(displayName)
        {
            TrueText = trueText;
            FalseText = falseText;
        }

        public BooleanAttribute(string displayName, string trueText, string falseText, BooleanUIType uiType) : base(displayName)
        {
            TrueText = trueText;
            FalseText = falseText;
            UIType = uiType;
        }

        /// <summary>
        /// 真值文字
        /// </summary>
        public string TrueText { get; set; } = "是";
        /// <summary>
        /// 假值文字
        /// </summary>
        public string FalseText { get; set; } = "否";
        /// <summary>
        /// 界面类型
        /// </summary>
        public BooleanUIType UIType { get; set; }
        /// <summary>
        /// 默认值
        /// </summary>
        public bool DefaultValue { get; set; }
    }
}
