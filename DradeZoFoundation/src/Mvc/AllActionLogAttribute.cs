/*
 * Method-level marker with an optional description. Only one is allowed per method, and overriding
 * methods inherit it.
 */
using System;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 记录操作日志（含参数）
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class AllActionLogAttribute : Attribute
    {
        public AllActionLogAttribute()
        {
        }

        public AllActionLogAttribute(string description)
        {
            Description = description;
        }

        /// <summary>
        /// 操作说明
        /// </summary>
        public string Description { get; set; }
    }
}
