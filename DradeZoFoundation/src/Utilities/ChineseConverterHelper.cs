/*
 * Builds the pinyin initials of a text: ASCII letters and digits are kept in upper case, other
 * characters are encoded as GB2312 and placed by their two-byte code among the ascending start
 * codes in Starts.
 */
using System.Linq;
using System.Text;

namespace DradeZo.Foundation.Utilities
{
    /// <summary>
    /// 汉字的拼音首字母：GB2312 一级汉字按拼音排序，由其编码所在区间得到首字母；字母与数字保留，其他字符略去
    /// </summary>
    public static class ChineseConverterHelper
    {
        private static readonly int[] Starts = { 0xB0A1, 0xB0C5, 0xB2C1, 0xB4EE, 0xB6EA, 0xB7A2, 0xB8C1, 0xB9FE, 0xBBF7, 0xBFA6, 0xC0AC, 0xC2E8, 0xC4C3, 0xC5B6, 0xC5BE, 0xC6DA, 0xC8BB, 0xC8F6, 0xCBFA, 0xCDDA, 0xCEF4, 0xD1B9, 0xD4D1, 0xD7FA };
        private const string Letters = "ABCDEFGHJKLMNOPQRSTWXYZ";

        static ChineseConverterHelper()
        {
            // Needed on .NET Core, where GB2312 is not available until this provider is
            // registered.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        public static string GetInitial(string text)
        {
            var gb2312 = Encoding.GetEncoding("GB2312");
            var result = new StringBuilder();
            foreach (var c in text ?? string.Empty)
            {
                if (c < 128)
                {
                    if (char.IsLetterOrDigit(c)) result.Append(char.ToUpperInvariant(c));
                    continue;
                }
                var bytes = gb2312.GetBytes(c.ToString());
                // Characters GB2312 cannot encode become a single byte and are skipped.
                if (bytes.Length < 2) continue;
                var code = bytes[0] * 256 + bytes[1];
                // Index of the last start not above code; -1 below the first start, and the last
                // start only closes the final range, since Letters is one entry shorter.
                var index = Starts.Count(s => s <= code) - 1;
                if (index >= 0 && index < Letters.Length) result.Append(Letters[index]);
            }
            return result.ToString();
        }
    }
}
