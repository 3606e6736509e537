/*
 * Marks a tree-select field, passing only the display name to BaseAttribute.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 树形选择
    /// </summary>
    public class TreeSelectAttribute : BaseAttribute
    {
        public TreeSelectAttribute(string displayName) : base(displayName)
        {
        }
    }
}
