/*
 * Marks a property for choosing a public-information index number rule; it adds no settings to
 * BaseAttribute.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 信息公开索引号规则选择
    /// </summary>
    public class ContentManagePublicInformationIdentifierRulePickerAttribute : BaseAttribute
    {
        public ContentManagePublicInformationIdentifierRulePickerAttribute(string displayName) : base(displayName)
        {
        }
    }
}
