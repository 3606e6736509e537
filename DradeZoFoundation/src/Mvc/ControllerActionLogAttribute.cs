/*
 * Class-level log rule that pairs an action name with a description. A controller may carry
 * several of these, and subclasses inherit them.
 */
using System;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 控制器的操作日志：指定操作（及请求方法）执行时记录说明
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class ControllerActionLogAttribute : Attribute
    {
        public ControllerActionLogAttribute(string description, string actionName)
        {
            Description = description;
            ActionName = actionName;
        }

        public ControllerActionLogAttribute(string description, string actionName, HttpVerbs httpVerbs)
            : this(description, actionName)
        {
            // HttpVerbs is a flags enum, so methods can be combined; for example, Get | Post is 3.
            HttpVerbs = httpVerbs;
        }

        public string Description { get; set; }

        public string ActionName { get; set; }

        /// <summary>
        /// 只记录此方法的请求；未指定时都记录
        /// </summary>
        public HttpVerbs? HttpVerbs { get; set; }
    }
}
