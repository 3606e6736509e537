using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 上级（父）记录的Id字段
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class SuperordinateIdAttribute : BaseAttribute
    {
        /// <summary>
        /// 修改时是否可改变上级
        /// </summary>
        public bool Modifiable { get; set; } = true;
    }
}
