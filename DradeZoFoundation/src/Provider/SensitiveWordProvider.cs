/*
 * Finds which configured sensitive words occur in a piece of text and returns each distinct match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Config;

namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 查找文字中出现的敏感词（<see cref="SensitiveWordConfig.SensitiveWords"/>）
    /// </summary>
    public class SensitiveWordProvider
    {
        public IList<string> GetSensitiveWords(string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                return new List<string>();
            }
            // Words come from one config string split on ASCII or full-width commas and line
            // breaks, then trimmed; e.g. a setting of "a, b" plus a line break and "a", checked
            // against "xab", yields [a, b].
            return (SensitiveWordConfig.Instance.SensitiveWords ?? string.Empty)
                .Split(new[] { ',', '，', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(w => w.Trim()).Where(w => w.Length > 0 && content.Contains(w)).Distinct().ToList();
        }
    }
}
