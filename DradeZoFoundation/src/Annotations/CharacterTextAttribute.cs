/*
 * String attribute for identifier text. The constructor sets MaxLength, inherited from
 * StringAttribute, and Required; IdentifierSourceName can be set only as a named argument.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 标识符文本（字母、数字、下划线）
    /// </summary>
    public class CharacterTextAttribute : StringAttribute
    {
        public CharacterTextAttribute(string displayName, int maxLength, bool required) : base(displayName)
        {
            MaxLength = maxLength;
            Required = required;
        }
        /// <summary>
        /// 是否必填
        /// </summary>
        public bool Required { get; set; }
        /// <summary>
        /// 生成标识符时取值的属性名
        /// </summary>
        public string IdentifierSourceName { get; set; }
    }
}
