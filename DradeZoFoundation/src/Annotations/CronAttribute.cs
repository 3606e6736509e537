/*
 * Marks a Cron expression field; it adds no settings beyond BaseAttribute.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// Cron表达式
    /// </summary>
    public class CronAttribute : BaseAttribute
    {
        public CronAttribute(string displayName) : base(displayName)
        {
        }
    }
}
