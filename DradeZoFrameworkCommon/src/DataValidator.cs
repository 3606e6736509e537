/*
 * Checks input text against fixed regular expressions; null and empty text always fail.
 */
using System.Text.RegularExpressions;

namespace DradeZo.Framework.Common
{
    /// <summary>
    /// 输入格式校验。
    /// </summary>
    public static class DataValidator
    {
        /// <summary>
        /// 是否为整数，如 "12"、"-3"。
        /// </summary>
        public static bool IsNumber(string input)
        {
            // Accepts signed integers only: "+5" and "-3" pass, while "1.0" and " 5" fail.
            return !string.IsNullOrEmpty(input) && Regex.IsMatch(input, @"^[+-]?\d+$");
        }

        /// <summary>
        /// 是否为带小数点的数，如 "12.50"。
        /// </summary>
        public static bool IsDecimal(string input)
        {
            // Both sides of the point need digits: "12.50" passes, while "12", "12." and ".5"
            // fail.
            return !string.IsNullOrEmpty(input) && Regex.IsMatch(input, @"^[+-]?\d+\.\d+$");
        }

        /// <summary>
        /// 是否为电子邮件地址。
        /// </summary>
        public static bool IsEmail(string input)
        {
            return !string.IsNullOrEmpty(input) && Regex.IsMatch(input, @"^[\w.+-]+@[\w-]+(\.[\w-]+)+$");
        }

        /// <summary>
        /// 是否为逗号分隔的 ID 列表，如 "3,5" 或 "3,,5"（空项由调用方跳过）。
        /// </summary>
        public static bool IsValidId(string input)
        {
            // Needs at least one digit and nothing but digits and commas: "3,,5" and ",3" pass,
            // while "," fails.
            return !string.IsNullOrEmpty(input) && Regex.IsMatch(input, @"^[\d,]*\d[\d,]*$");
        }
    }
}
