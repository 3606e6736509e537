/*
 * Extension checks on strings that work on null references, plus a conversion that yields T's
 * default value on blank or unconvertible input.
 */
using System;
using System.ComponentModel;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 字符串是否为空
    /// </summary>
    public static class StringEmptyExtensions
    {
        public static bool IsEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }

        public static bool IsNullOrWhiteSpace(this string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        public static bool IsNotNullOrEmpty(this string value)
        {
            return !string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// 不为 null 也不为空
        /// </summary>
        public static bool HasValue(this string value)
        {
            return !string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// 转为 T；为空或不能转换时为 T 的默认值
        /// </summary>
        public static T EmptyToDefault<T>(this string value)
        {
            // Whitespace-only input also returns the default, for example 0 for int or null for
            // int?.
            if (string.IsNullOrWhiteSpace(value))
            {
                return default;
            }
            // Converts with the invariant culture, so "1.5" parses the same way under any server
            // culture.
            var converter = TypeDescriptor.GetConverter(typeof(T));
            try
            {
                return (T)converter.ConvertFromInvariantString(value.Trim());
            }
            catch (Exception ex) when (ex is FormatException || ex is NotSupportedException || ex.InnerException is FormatException || ex.InnerException is OverflowException)
            {
                // Only format, unsupported-conversion and overflow failures are caught. For
                // example, "abc" to int gives 0, and "99999999999" to int gives 0.
                return default;
            }
        }
    }
}
