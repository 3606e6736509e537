/*
 * Marks a property for choosing an archive file number rule; it adds no settings to BaseAttribute.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 档案文号规则选择
    /// </summary>
    public class ContentManageArchiveFileNumberRulePickerAttribute : BaseAttribute
    {
        public ContentManageArchiveFileNumberRulePickerAttribute(string displayName) : base(displayName)
        {
        }
    }
}
