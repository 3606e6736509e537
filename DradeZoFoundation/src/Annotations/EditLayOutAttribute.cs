using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 编辑页布局
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class EditLayOutAttribute : Attribute
    {
        /// <summary>
        /// 标签所占列数
        /// </summary>
        public int LabelColumns { get; set; } = 2;
    }
}
