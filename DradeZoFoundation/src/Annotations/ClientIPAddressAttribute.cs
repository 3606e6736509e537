/*
 * Marks a client IP field; it adds no settings beyond BaseAttribute.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 客户端IP（保存时自动取值）
    /// </summary>
    public class ClientIPAddressAttribute : BaseAttribute
    {
        public ClientIPAddressAttribute(string displayName) : base(displayName)
        {
        }
    }
}
