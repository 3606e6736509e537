using System;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 操作使用的视图名称
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class ViewNameAttribute : Attribute
    {
        public ViewNameAttribute(string viewName)
        {
            ViewName = viewName;
        }

        public string ViewName { get; set; }
    }
}
