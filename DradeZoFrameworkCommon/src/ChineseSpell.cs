/*
 * Turns Chinese text into uppercase pinyin initials. Each CJK character is encoded to its GB2312
 * bytes, and FirstLetter finds which code interval holds them; ASCII letters and digits pass
 * through unchanged. SpellOptions flags decide whether unmatched characters become '?' and whether
 * non-ASCII letters are kept.
 */
using System.Text;

namespace DradeZo.Framework.Common
{
    /// <summary>
    /// 汉字拼音首字母。一级汉字在 GB2312 中按拼音排序，由其区位码所在的区间得出首字母；
    /// 二级汉字按部首排序，没有拼音。
    /// </summary>
    public static class ChineseSpell
    {
        // The first GB2312 code of each initial among the level-1 characters; the last entry
        // ends the range.
        private static readonly int[] s_Codes =
        {
            0xB0A1, 0xB0C5, 0xB2C1, 0xB4EE, 0xB6EA, 0xB7A2, 0xB8C1, 0xB9FE, 0xBBF7, 0xBFA6, 0xC0AC, 0xC2E8,
            0xC4C3, 0xC5B6, 0xC5BE, 0xC6DA, 0xC8BB, 0xC8F6, 0xCBFA, 0xCDDA, 0xCEF4, 0xD1B9, 0xD4D1, 0xD7FA
        };

        /// <summary>
        /// The 23 letters pair with the first 23 entries of s_Codes; entry i+1 is the exclusive
        /// upper bound for letter i.
        /// </summary>
        private const string Letters = "ABCDEFGHJKLMNOPQRSTWXYZ";

        /// <summary>
        /// 每个汉字写成拼音首字母（大写），英文字母和数字保留，其余字符略去。
        /// 只有首字母可求，所以不论是否有 FirstLetterOnly 都得到首字母。如 "中国2008" 得到 "ZG2008"。
        /// </summary>
        public static string MakeSpellCode(string text, SpellOptions options)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            Encoding gb2312 = Encoding.GetEncoding("gb2312");
            StringBuilder sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                // All other ASCII characters, such as spaces and punctuation, are dropped.
                if (c < 128)
                {
                    if (char.IsLetterOrDigit(c))
                    {
                        sb.Append(c);
                    }
                }
                else if (c >= 0x4E00 && c <= 0x9FA5)
                {
                    // A character GB2312 cannot map comes back as a single replacement byte, so
                    // FirstLetter returns '\0' and the options decide between '?' and nothing.
                    char letter = FirstLetter(gb2312.GetBytes(c.ToString()));
                    if (letter != '\0')
                    {
                        sb.Append(letter);
                    }
                    else if ((options & SpellOptions.TranslateUnknowWordToInterrogation) != 0)
                    {
                        sb.Append('?');
                    }
                }
                else if (char.IsLetter(c) && (options & SpellOptions.EnableUnicodeLetter) != 0)
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        private static char FirstLetter(byte[] bytes)
        {
            if (bytes.Length != 2)
            {
                return '\0';
            }
            // The two bytes combine high byte first: 0xB0 and 0xA1 give 176*256+161 = 0xB0A1,
            // which equals s_Codes[0], so the letter is 'A'. A code at or above the last entry
            // matches no interval.
            int code = bytes[0] * 256 + bytes[1];
            for (int i = 0; i < Letters.Length; i++)
            {
                if (code >= s_Codes[i] && code < s_Codes[i + 1])
                {
                    return Letters[i];
                }
            }
            return '\0';
        }
    }
}
