/*
 * Marks a notification handler class with one integer order value, which is set once in the
 * constructor and is read-only afterwards.
 */
using System;

namespace DradeZo.Foundation.MediatR
{
    /// <summary>
    /// 通知处理者的执行顺序：数小的先执行，没有此特性的最后执行
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class EventOrderAttribute : Attribute
    {
        public EventOrderAttribute(int order)
        {
            Order = order;
        }

        public int Order { get; }
    }
}
