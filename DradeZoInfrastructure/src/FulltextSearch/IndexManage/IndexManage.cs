/*
 * Keeps the full-text index as a dictionary of entries loaded from a JSON file, rewrites the whole
 * file after each change, and searches the entries by keyword. A static map caches one dictionary
 * per file path, so instances that point at the same file share it. One static lock guards every
 * read and write. A search copies the entry list under the lock, then filters, scores and sorts it
 * outside the lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Newtonsoft.Json;
using DradeZo.Foundation.Abstractions;

namespace DradeZo.Infrastructure.FulltextSearch.IndexManage
{
    /// <summary>
    /// 全文索引：保存各内容提供者交来的索引内容（文件 FulltextSearch:IndexPath，默认 App_Data/FulltextIndex/index.json），并按关键词搜索
    /// </summary>
    public class IndexManage : IInjectedService
    {
        /// <summary>
        /// 搜索关键词中要替换为空格的特殊字符
        /// </summary>
        public static readonly Regex SpecialChar = new Regex(@"[\\\+\-\!\(\)\:\^\]\[\{\}\~\*\?\|""&/',.;，。；：！？“”‘’（）【】《》]");

        /// <summary>
        /// Shared by all instances and all files; Entries is only touched while this lock is held.
        /// </summary>
        private static readonly object SyncRoot = new object();
        /// <summary>
        /// Once a file is loaded it is never reread for the life of the process.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, IndexEntry>> Indexes = new Dictionary<string, Dictionary<string, IndexEntry>>();

        private readonly string indexFile;

        public IndexManage(IHostEnvironment environment, IConfiguration configuration)
        {
            var indexPath = configuration?["FulltextSearch:IndexPath"];
            if (string.IsNullOrEmpty(indexPath))
            {
                indexPath = Path.Combine("App_Data", "FulltextIndex");
            }
            // A relative path is resolved against the content root, so the default becomes
            // ContentRoot/App_Data/FulltextIndex/index.json. A rooted path is used as it stands.
            indexFile = Path.Combine(Path.IsPathRooted(indexPath) ? indexPath : Path.Combine(environment.ContentRootPath, indexPath), "index.json");
        }

        /// <summary>
        /// 索引中的一项
        /// </summary>
        private class IndexEntry
        {
            public string ProviderName { get; set; }

            public string MoldName { get; set; }

            public int Id { get; set; }

            public IndexContentModel Content { get; set; }
        }

        private Dictionary<string, IndexEntry> Entries
        {
            get
            {
                if (!Indexes.TryGetValue(indexFile, out var entries))
                {
                    // A missing file, or a file whose JSON is null, gives an empty index.
                    entries = File.Exists(indexFile)
                        ? JsonConvert.DeserializeObject<Dictionary<string, IndexEntry>>(File.ReadAllText(indexFile)) ?? new Dictionary<string, IndexEntry>()
                        : new Dictionary<string, IndexEntry>();
                    Indexes[indexFile] = entries;
                }
                return entries;
            }
        }

        private void Flush()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(indexFile));
            // Serializes the whole dictionary each time, so write cost grows with index size.
            File.WriteAllText(indexFile, JsonConvert.SerializeObject(Entries));
        }

        private static string EntryKey(string providerName, int id)
        {
            // For example, provider "Article" and id 15 give "Article_15".
            return providerName + "_" + id;
        }

        /// <summary>
        /// 写入（或替换）一项索引
        /// </summary>
        public void UpdateIndex(IIndexContentProvider provider, int id, IndexContentModel content)
        {
            lock (SyncRoot)
            {
                // Replaces any entry with the same provider and id. The mold name is captured from
                // the provider at this point, and searches filter on it.
                Entries[EntryKey(provider.IndexContentProviderName, id)] = new IndexEntry
                {
                    ProviderName = provider.IndexContentProviderName,
                    MoldName = provider.IndexContentProviderMoldName,
                    Id = id,
                    Content = content
                };
                Flush();
            }
        }

        /// <summary>
        /// 删除一项索引
        /// </summary>
        public void DeleteIndex(string providerName, int id)
        {
            lock (SyncRoot)
            {
                if (Entries.Remove(EntryKey(providerName, id)))
                {
                    Flush();
                }
            }
        }

        /// <summary>
        /// 是否已有该项索引
        /// </summary>
        public bool ExistsIndex(string providerName, int id)
        {
            lock (SyncRoot)
            {
                return Entries.ContainsKey(EntryKey(providerName, id));
            }
        }

        /// <summary>
        /// 按模型类型名称模糊搜索索引：标题、关键字或正文含任一关键词即命中，标题命中的在前；
        /// order 为 asc 时按时间升序，否则相同命中度的按时间降序
        /// </summary>
        public List<IndexContentModel> FuzzySearchContentIndexByMoldName(string keyword, int siteId, List<int> nodeIds, string moldName, int count, IEnumerable<int> excludeIds, string order)
        {
            if (string.IsNullOrWhiteSpace(keyword))
            {
                return new List<IndexContentModel>();
            }
            // Special characters become spaces before the split, so "news,sports" gives two words.
            // A keyword made only of such characters gives no words, and nothing matches.
            var words = SpecialChar.Replace(keyword, " ").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var excluded = new HashSet<int>(excludeIds ?? Enumerable.Empty<int>());
            List<IndexEntry> entries;
            lock (SyncRoot)
            {
                entries = Entries.Values.ToList();
            }
            // Mold names compare without regard to case. A siteId of zero or less means any site,
            // and a null or empty nodeIds means any node. Excluded ids are compared with the entry
            // id, whatever the provider.
            var matches = entries
                .Where(e => string.Equals(e.MoldName, moldName, StringComparison.OrdinalIgnoreCase))
                .Where(e => e.Content.SiteId == siteId || siteId <= 0)
                .Where(e => nodeIds == null || nodeIds.Count == 0 || nodeIds.Contains(e.Content.NodeId))
                .Where(e => !excluded.Contains(e.Id))
                .Select(e => new { e.Content, Score = Score(e.Content, words) })
                .Where(m => m.Score > 0);
            // Ascending order sorts by time only and ignores score. Any other order puts higher
            // scores first, then newer items.
            var ordered = string.Equals(order, "asc", StringComparison.OrdinalIgnoreCase)
                ? matches.OrderBy(m => m.Content.Datetime)
                : matches.OrderByDescending(m => m.Score).ThenByDescending(m => m.Content.Datetime);
            // A count of zero or less means no limit.
            return ordered.Take(count > 0 ? count : int.MaxValue).Select(m => m.Content).ToList();
        }

        /// <summary>
        /// Each word adds 4 for a title hit, 2 for a keyword hit and 1 for a body hit. For example,
        /// two words both in the title, one of them also in the body, score 4 + 4 + 1 = 9.
        /// </summary>
        private static int Score(IndexContentModel content, IEnumerable<string> words)
        {
            var score = 0;
            foreach (var word in words)
            {
                if (Contains(content.Title, word))
                {
                    score += 4;
                }
                if (Contains(content.SearchKeyword, word))
                {
                    score += 2;
                }
                if (Contains(content.Content, word))
                {
                    score += 1;
                }
            }
            return score;
        }

        private static bool Contains(string text, string word)
        {
            // Case-insensitive ordinal substring test; a null field never matches.
            return text != null && text.IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// 时间类型对应的时间范围（截至现在）
        /// </summary>
        public void DateRanger(TimeType timeType, out DateTime beginTime, out DateTime endTime)
        {
            // Ranges end at the current local time.
            endTime = DateTime.Now;
            switch (timeType)
            {
                case TimeType.一天内:
                    beginTime = endTime.AddDays(-1);
                    break;
                case TimeType.一周内:
                    beginTime = endTime.AddDays(-7);
                    break;
                case TimeType.一月内:
                    beginTime = endTime.AddMonths(-1);
                    break;
                case TimeType.一年内:
                    beginTime = endTime.AddYears(-1);
                    break;
                default:
                    // 全部时间, 指定时间范围 and any unlisted value get the widest possible range.
                    beginTime = DateTime.MinValue;
                    endTime = DateTime.MaxValue;
                    break;
            }
        }
    }
}
