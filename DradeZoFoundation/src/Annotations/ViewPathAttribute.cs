/*
 * Marks a template path field; ViewPathType gives the kind of path and defaults to Default.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 模板路径
    /// </summary>
    public class ViewPathAttribute : BaseAttribute
    {
        public ViewPathAttribute(string displayName) : base(displayName)
        {
        }

        /// <summary>
        /// 模板类型
        /// </summary>
        public ViewPathType ViewPathType { get; set; }
    }
}
