using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 金额
    /// </summary>
    public class MoneyAttribute : BaseAttribute
    {
        public MoneyAttribute(string displayName) : base(displayName)
        {
        }

        /// <summary>
        /// 默认值
        /// </summary>
        public string DefaultValue { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        public string Unit { get; set; }
    }
}
