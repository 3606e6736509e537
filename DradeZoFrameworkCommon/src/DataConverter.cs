/*
 * Converts loosely typed values into numbers, booleans and dates, returning a default instead of
 * throwing on bad input. Every converter first asks IsEmpty, which treats null and DBNull alike.
 * The decimal, double, boolean and date converters return values already of their own type
 * unchanged and parse the text of anything else.
 */
using System;
using System.Globalization;

namespace DradeZo.Framework.Common
{
    /// <summary>
    /// 数据类型转换。转换失败时返回默认值，不抛出异常。
    /// </summary>
    public static class DataConverter
    {
        /// <summary>
        /// 转换为整数，失败时为 0（也作扩展方法 str.CLng() 调用）。
        /// </summary>
        public static int CLng(this object input)
        {
            return CLng(input, 0);
        }

        /// <summary>
        /// 转换为整数。null、DBNull 和不是整数的文本（如 "abc"、"12.7"）得到 defaultValue；
        /// 数值类型按 Convert 的规则取整。
        /// </summary>
        public static int CLng(object input, int defaultValue)
        {
            if (IsEmpty(input))
            {
                return defaultValue;
            }
            string text = input as string;
            if (text != null)
            {
                int result;
                // Strings are trimmed and parsed as invariant integers, so " 42 " gives 42, while
                // "12.7", "1,000" and "" give defaultValue.
                return int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
            }
            try
            {
                // Values that are not strings go through IConvertible: 12.5 rounds to 12 and 13.5
                // to 14 (to even), true gives 1, and a long above int.MaxValue overflows to
                // defaultValue.
                return Convert.ToInt32(input, CultureInfo.InvariantCulture);
            }
            catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is OverflowException)
            {
                // Any other exception type still propagates.
                return defaultValue;
            }
        }

        /// <summary>
        /// 转换为 decimal，失败时为 0。
        /// </summary>
        public static decimal CDecimal(object input)
        {
            return CDecimal(input, 0m);
        }

        /// <summary>
        /// 转换为 decimal，失败时为 defaultValue。
        /// </summary>
        public static decimal CDecimal(object input, decimal defaultValue)
        {
            if (IsEmpty(input))
            {
                return defaultValue;
            }
            if (input is decimal)
            {
                return (decimal)input;
            }
            decimal result;
            // Other values are formatted and parsed back with the current culture;
            // NumberStyles.Number allows no exponent, so a double that prints as "1E-05" gives
            // defaultValue.
            return decimal.TryParse(input.ToString().Trim(), NumberStyles.Number, CultureInfo.CurrentCulture, out result) ? result : defaultValue;
        }

        /// <summary>
        /// 转换为 double，失败时为 0。
        /// </summary>
        public static double CDouble(object input)
        {
            if (IsEmpty(input))
            {
                return 0;
            }
            if (input is double)
            {
                return (double)input;
            }
            double result;
            // Unlike CDecimal, this accepts exponents, so "1.5e3" gives 1500; thousands separators
            // are accepted too.
            return double.TryParse(input.ToString().Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out result) ? result : 0;
        }

        /// <summary>
        /// 转换为 float，失败时为 0。
        /// </summary>
        public static float CSingle(object input)
        {
            // Doubles beyond the float range become infinity in this cast.
            return (float)CDouble(input);
        }

        /// <summary>
        /// 转换为布尔值：true（不分大小写）和 "1" 为真，其余（含 null）为假。
        /// </summary>
        public static bool CBoolean(object input)
        {
            if (IsEmpty(input))
            {
                return false;
            }
            if (input is bool)
            {
                return (bool)input;
            }
            string text = input.ToString().Trim();
            // Numbers go through ToString, so the int 1 is true and 2 is false; "yes" and "on" are
            // false.
            return string.Equals(text, "true", StringComparison.OrdinalIgnoreCase) || text == "1";
        }

        /// <summary>
        /// 转换为日期，失败时为当前时间。
        /// </summary>
        public static DateTime CDate(object input)
        {
            // .Value cannot fail, because the fallback DateTime.Now is never null.
            return CDate(input, DateTime.Now).Value;
        }

        /// <summary>
        /// 转换为日期，失败时为 defaultValue（可为 null）。
        /// </summary>
        public static DateTime? CDate(object input, DateTime? defaultValue)
        {
            if (IsEmpty(input))
            {
                return defaultValue;
            }
            if (input is DateTime)
            {
                return (DateTime)input;
            }
            DateTime result;
            // Parsing follows the current culture, so the same text can give different dates under
            // different cultures.
            return DateTime.TryParse(input.ToString().Trim(), CultureInfo.CurrentCulture, DateTimeStyles.None, out result) ? result : defaultValue;
        }

        /// <summary>
        /// 转换为 "yyyy-MM-dd HH:mm:ss" 形式的日期文本，失败时为当前时间。
        /// </summary>
        public static string CDateString(string input)
        {
            // A failed parse yields the current time, formatted, never an empty string.
            return CDate(input).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        private static bool IsEmpty(object input)
        {
            return input == null || Convert.IsDBNull(input);
        }
    }
}
