/*
 * Applies the configured word filter to text. For each pair the data layer returns, every
 * occurrence of the key is replaced with the value, in the order the pairs come back.
 */
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Accessories;

namespace DradeZo.SiteFactory.Bll.Accessories
{
    /// <summary>
    /// 字符过滤
    /// </summary>
    public sealed class WordReplace
    {
        private WordReplace() { }

        private static readonly IWordReplace dal = DataAccess.CreateWordReplace();

        /// <summary>
        /// 把文本中要过滤的字符换成设定的字符
        /// </summary>
        public static string ReplaceText(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }
            foreach (KeyValuePair<string, string> word in dal.GetFilterWords())
            {
                // Each replacement runs on text already changed by the ones before it, so a later
                // key can match text that an earlier value produced. A null value deletes the key.
                text = text.Replace(word.Key, word.Value ?? string.Empty);
            }
            return text;
        }
    }
}
