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
    }
}
