using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 链接地址
    /// </summary>
    public class LinkUrlAttribute : BaseAttribute
    {
        public LinkUrlAttribute(string displayName) : base(displayName)
        {
        }
    }
}
