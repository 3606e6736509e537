/*
 * Marks an action method with an operation description for logging; the attribute is inherited by
 * overriding methods, and the description can still be changed after construction.
 */
using System;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 记录操作日志
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class ActionLogAttribute : Attribute
    {
        public ActionLogAttribute(string description)
        {
            Description = description;
        }

        /// <summary>
        /// 操作说明
        /// </summary>
        public string Description { get; set; }
    }
}
