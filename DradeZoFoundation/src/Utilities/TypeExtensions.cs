/*
 * Looks up [Display(Name)] for a member of a type, such as an enum value. It falls back to the
 * member name when the type, the member or the attribute is missing.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace DradeZo.Foundation.Utilities
{
    /// <summary>
    /// 类型成员的显示名称
    /// </summary>
    public static class TypeExtensions
    {
        /// <summary>
        /// 成员（如枚举值）的 [Display(Name)]，没有时为成员名
        /// </summary>
        public static string GetDisplayName(this Type type, string memberName)
        {
            // A null type leaves member null and returns memberName. For overloaded methods
            // GetMember returns several entries, and only the first is checked.
            var member = type?.GetMember(memberName ?? string.Empty);
            if (member == null || member.Length == 0)
            {
                return memberName;
            }
            return member[0].GetCustomAttribute<DisplayAttribute>()?.GetName() ?? memberName;
        }

        /// <summary>
        /// 枚举值的 [Display(Name)]，没有时为值名
        /// </summary>
        public static string GetDisplayName(this Enum value)
        {
            // A flags combination prints as "A, B", which names no single member, so that text is
            // returned as is. A null value returns null.
            return value?.GetType().GetDisplayName(value.ToString());
        }
    }
}
