using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 简单文本
    /// </summary>
    public class SimpleTextAttribute : BaseAttribute
    {
        public SimpleTextAttribute(string displayName) : base(displayName)
        {
        }
    }
}
