/*
 * Marks a property for choosing a content identifier rule; it adds no settings to BaseAttribute.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 内容标识规则选择
    /// </summary>
    public class ContentManageIdentifierRulePickerAttribute : BaseAttribute
    {
        public ContentManageIdentifierRulePickerAttribute(string displayName) : base(displayName)
        {
        }
    }
}
