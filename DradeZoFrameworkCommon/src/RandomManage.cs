/*
 * Fills a code pattern with random characters, drawing each placeholder separately through
 * DataSecurity.MakeRandomString and its shared generator.
 */
using System.Text;

namespace DradeZo.Framework.Common
{
    /// <summary>
    /// 按格式生成随机号码（如优惠券号）。
    /// </summary>
    public static class RandomManage
    {
        private const string Digits = "0123456789";
        private const string Letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        /// <summary>
        /// 按 pattern 生成随机字符串：# 换成随机数字，? 换成随机大写字母，* 换成随机数字或大写字母，
        /// 其余字符原样保留。如 "PE-####" 得到 "PE-0371"。
        /// </summary>
        public static string GetRandStringByPattern(string pattern)
        {
            if (string.IsNullOrEmpty(pattern))
            {
                // A null or empty pattern gives an empty string.
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder(pattern.Length);
            foreach (char c in pattern)
            {
                // Only #, ? and * are placeholders, with no escape, so a literal # cannot be
                // produced; "?#*-X" might give "K70-X".
                switch (c)
                {
                    case '#':
                        sb.Append(DataSecurity.MakeRandomString(Digits, 1));
                        break;
                    case '?':
                        sb.Append(DataSecurity.MakeRandomString(Letters, 1));
                        break;
                    case '*':
                        // The * pool joins the 10 digits and 26 letters into 36 characters.
                        sb.Append(DataSecurity.MakeRandomString(Digits + Letters, 1));
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }
    }
}
