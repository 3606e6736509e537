using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 位标志枚举
    /// </summary>
    public class EnumFlagsAttribute : BaseAttribute
    {
        public EnumFlagsAttribute(string displayName) : base(displayName)
        {
        }
    }
}
