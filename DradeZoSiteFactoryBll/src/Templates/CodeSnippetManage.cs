/*
 * Keeps code snippets in one XML file that is loaded again on every call; there is no cache. Reads
 * load the file and search the CodeSnippet elements. Add, Update and Delete load the file, change
 * it and save the whole document inside one lock, so writes do not interleave. Snippets are
 * matched by the exact FullName attribute, and ToInfo and ToNode turn elements into objects and
 * back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.Bll.Templates
{
    /// <summary>
    /// 自定义代码段，保存在 ~/Config/CodeSnippet.config（CodeSnippets/CodeSnippet[@FullName,@Name,@Category,@UpdateTime]，
    /// 子元素 Description 和 Content），以全名（名称$$$分类）区分。
    /// </summary>
    public static class CodeSnippetManage
    {
        private const string CodeSnippetFile = "~/Config/CodeSnippet.config";
        /// <summary>
        /// Only the write methods lock; reads can see the file before or after a concurrent save.
        /// </summary>
        private static readonly object SyncRoot = new object();

        /// <summary>
        /// 代码段；不存在时各项为空
        /// </summary>
        public static CodeSnippetInfo GetCodeSnippetContent(string fullName)
        {
            // When no snippet matches, a new empty instance is returned: FullName is null and
            // UpdateTime is MinValue.
            XmlNode node = Find(Load(), fullName);
            return node == null ? new CodeSnippetInfo() : ToInfo(node);
        }

        /// <summary>
        /// 代码段的分类
        /// </summary>
        public static IList<string> GetCodeSnippetCategoryList()
        {
            var list = new List<string>();
            // Categories keep the order in which they first appear, and duplicates are compared
            // with case.
            foreach (XmlNode node in Load().SelectNodes("CodeSnippets/CodeSnippet"))
            {
                string category = XmlManage.GetAttributesValue(node, "Category");
                if (!list.Contains(category))
                {
                    list.Add(category);
                }
            }
            return list;
        }

        /// <summary>
        /// 查找代码段
        /// </summary>
        /// <param name="searchType">1 为按名称中的关键字查找，其它值不按关键字</param>
        /// <param name="maxNumber">最多返回的个数，0 为不限</param>
        /// <param name="keyword">关键字</param>
        /// <param name="category">分类，为空时在全部分类中查找</param>
        public static IList<CodeSnippetInfo> GetCodeSnippetList(int searchType, int maxNumber, string keyword, string category)
        {
            var list = new List<CodeSnippetInfo>();
            foreach (XmlNode node in Load().SelectNodes("CodeSnippets/CodeSnippet"))
            {
                CodeSnippetInfo info = ToInfo(node);
                // An empty or null category matches all. A null keyword becomes "", which every
                // name contains. Once maxNumber items are collected, the loop keeps reading nodes
                // but adds no more.
                if ((string.IsNullOrEmpty(category) || info.Category == category)
                    && (searchType != 1 || info.Name.IndexOf(keyword ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0)
                    && (maxNumber <= 0 || list.Count < maxNumber))
                {
                    list.Add(info);
                }
            }
            return list;
        }

        /// <summary>
        /// 是否已有全名为 fullName 的代码段
        /// </summary>
        public static bool CodeSnippetExists(string fullName)
        {
            return Find(Load(), fullName) != null;
        }

        /// <summary>
        /// 添加代码段
        /// </summary>
        public static bool Add(CodeSnippetInfo info)
        {
            lock (SyncRoot)
            {
                XmlDocument doc = Load();
                // Add does not check for a duplicate FullName, so call CodeSnippetExists first.
                // With duplicates, Find returns the first one in document order.
                doc.DocumentElement.AppendChild(ToNode(doc, info));
                return Save(doc);
            }
        }

        /// <summary>
        /// 把全名为 fullName 的代码段换成 info
        /// </summary>
        public static bool Update(string fullName, CodeSnippetInfo info)
        {
            lock (SyncRoot)
            {
                XmlDocument doc = Load();
                XmlNode node = Find(doc, fullName);
                if (node == null)
                {
                    return false;
                }
                // ReplaceChild keeps the snippet in the same position in the file.
                doc.DocumentElement.ReplaceChild(ToNode(doc, info), node);
                return Save(doc);
            }
        }

        /// <summary>
        /// 删除代码段；fullNames 为以逗号分隔的全名
        /// </summary>
        public static bool Delete(string fullNames)
        {
            lock (SyncRoot)
            {
                XmlDocument doc = Load();
                bool found = false;
                // Empty pieces are skipped, and names that match nothing are ignored.
                foreach (string fullName in fullNames.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    XmlNode node = Find(doc, fullName);
                    if (node != null)
                    {
                        doc.DocumentElement.RemoveChild(node);
                        found = true;
                    }
                }
                // The file is saved only if at least one snippet was removed; otherwise the result
                // is false.
                return found && Save(doc);
            }
        }

        private static XmlDocument Load()
        {
            // With XmlResolver set to null, external resources the file refers to are not fetched
            // while loading.
            var doc = new XmlDocument { XmlResolver = null };
            string file = Utility.ServerMapPath(CodeSnippetFile);
            if (File.Exists(file))
            {
                doc.Load(file);
            }
            else
            {
                // A missing file gives an empty root, so Add can still work; the file is first
                // created by Save.
                doc.LoadXml("<CodeSnippets />");
            }
            return doc;
        }

        private static bool Save(XmlDocument doc)
        {
            // Always returns true on completion; any write error comes out as an exception.
            doc.Save(Utility.ServerMapPath(CodeSnippetFile));
            return true;
        }

        private static XmlNode Find(XmlDocument doc, string fullName)
        {
            foreach (XmlNode node in doc.SelectNodes("CodeSnippets/CodeSnippet"))
            {
                // The match is exact and ordinal, so it respects case.
                if (XmlManage.GetAttributesValue(node, "FullName") == fullName)
                {
                    return node;
                }
            }
            return null;
        }

        private static CodeSnippetInfo ToInfo(XmlNode node)
        {
            return new CodeSnippetInfo
            {
                FullName = XmlManage.GetAttributesValue(node, "FullName"),
                Name = XmlManage.GetAttributesValue(node, "Name"),
                Category = XmlManage.GetAttributesValue(node, "Category"),
                UpdateTime = DataConverter.CDate(XmlManage.GetAttributesValue(node, "UpdateTime")),
                Description = node.SelectSingleNode("Description").InnerText,
                Content = node.SelectSingleNode("Content").InnerText
            };
        }

        private static XmlElement ToNode(XmlDocument doc, CodeSnippetInfo info)
        {
            XmlElement node = doc.CreateElement("CodeSnippet");
            node.SetAttribute("FullName", info.FullName);
            node.SetAttribute("Name", info.Name);
            node.SetAttribute("Category", info.Category);
            // Stored to the second, so fractions of a second are lost between a save and the next
            // load.
            node.SetAttribute("UpdateTime", info.UpdateTime.ToString("yyyy-MM-dd HH:mm:ss"));
            // Setting InnerText escapes markup, so code holding "<" or "&" is kept as text and
            // read back unchanged.
            node.AppendChild(doc.CreateElement("Description")).InnerText = info.Description;
            node.AppendChild(doc.CreateElement("Content")).InnerText = info.Content;
            return node;
        }
    }
}
