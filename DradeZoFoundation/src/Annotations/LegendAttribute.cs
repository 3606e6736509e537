/*
 * Groups fields under a titled section. IsOpen defaults to true, so only the two-argument
 * constructor or a named argument can start the section collapsed. DependOnModule can be set only
 * by name.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 字段分组
    /// </summary>
    public class LegendAttribute : BaseAttribute
    {
        public LegendAttribute(string displayName) : base(displayName)
        {
        }

        public LegendAttribute(string displayName, bool isOpen) : base(displayName)
        {
            IsOpen = isOpen;
        }

        /// <summary>
        /// 是否展开
        /// </summary>
        public bool IsOpen { get; set; } = true;
        /// <summary>
        /// 依赖的模块
        /// </summary>
        public string DependOnModule { get; set; }
    }
}
