/*
 * Marks a field filled with the current admin; it only carries a display name.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 当前管理员（保存时自动取值）
    /// </summary>
    public class CurrentAdminAttribute : BaseAttribute
    {
        public CurrentAdminAttribute(string displayName) : base(displayName)
        {
        }
    }
}
