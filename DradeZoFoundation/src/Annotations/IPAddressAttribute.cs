/*
 * Marks an IP address field; it adds no settings beyond BaseAttribute.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// IP地址
    /// </summary>
    public class IPAddressAttribute : BaseAttribute
    {
        public IPAddressAttribute(string displayName) : base(displayName)
        {
        }
    }
}
