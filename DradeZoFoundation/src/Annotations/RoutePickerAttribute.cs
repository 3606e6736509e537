/*
 * Marks a field edited by picking a route rule; the constructor stores the JSON of rules and their
 * descriptions in Items without checking it.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 路由规则选择
    /// </summary>
    public class RoutePickerAttribute : BaseAttribute
    {
        public RoutePickerAttribute(string displayName, string items) : base(displayName)
        {
            Items = items;
        }

        /// <summary>
        /// 可选的规则（JSON：规则与说明）
        /// </summary>
        public string Items { get; set; }
    }
}
