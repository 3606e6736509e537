/*
 * Reads the label library from disk. Each label is an XML *.config file inside a category
 * subfolder of the label directory, and the folder names are the categories. GetLabelTypeList and
 * GetLabelList walk that directory tree, while GetLabelByName goes straight to one file. All label
 * reads go through the internal ReadLabel, which PagerManage also reuses for pager files.
 * GetAttributeList parses a label file on its own to collect its root/attributes/attribute
 * entries, and nothing is cached, so every call reads the folders and files again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml;
using DradeZo.Framework.Common;
using DradeZo.TemplateEngine;
using DradeZo.TemplateEngine.Model;

namespace DradeZo.SiteFactory.Bll.Templates
{
    /// <summary>
    /// 标签库：模板目录下 SiteOption.LabelDirConfig 文件夹中的标签文件（*.config），按分类（LabelType）放在子文件夹中。
    /// </summary>
    public static class LabelManage
    {
        /// <summary>
        /// 标签的参数；labelFilePath 为标签文件的路径，为空或文件不存在时没有参数
        /// </summary>
        public static List<LabelAttributeInfo> GetAttributeList(string labelFilePath)
        {
            var list = new List<LabelAttributeInfo>();
            if (string.IsNullOrEmpty(labelFilePath) || !File.Exists(labelFilePath))
            {
                return list;
            }
            var doc = new XmlDocument { XmlResolver = null };
            // No XmlException is caught here, unlike in ReadLabel, so a file that is not
            // well-formed XML throws to the caller instead of yielding an empty list.
            doc.LoadXml(FileSystemObject.ReadFile(labelFilePath));
            // The list keeps the document order of the attribute nodes.
            foreach (XmlNode node in doc.SelectNodes("root/attributes/attribute"))
            {
                list.Add(new LabelAttributeInfo
                {
                    AttributeName = XmlManage.GetAttributesValue(node, "name"),
                    DefaultValue = XmlManage.GetAttributesValue(node, "default"),
                    Intro = XmlManage.GetAttributesValue(node, "intro")
                });
            }
            return list;
        }

        /// <summary>
        /// 标签的分类（标签库下的文件夹），列 Name 为分类名
        /// </summary>
        public static DataTable GetLabelTypeList()
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            foreach (DirectoryInfo dir in LabelDirectory.GetDirectories())
            {
                table.Rows.Add(dir.Name);
            }
            return table;
        }

        /// <summary>
        /// 分类 typename 中的标签，typename 为空时为全部标签
        /// </summary>
        public static IList<LabelManageInfo> GetLabelList(string typename)
        {
            // Search type 0 and limit 0 turn off the keyword and count checks, so every label in
            // the category is returned, or every label in all categories when typename is empty.
            return GetLabelList(0, 0, null, typename);
        }

        /// <summary>
        /// 查找标签
        /// </summary>
        /// <param name="searchType">1 为按名称中的关键字查找，其它值不按关键字</param>
        /// <param name="maxNumber">最多返回的个数，0 为不限</param>
        /// <param name="keyword">关键字</param>
        /// <param name="typename">分类，为空时在全部分类中查找</param>
        public static IList<LabelManageInfo> GetLabelList(int searchType, int maxNumber, string keyword, string typename)
        {
            var list = new List<LabelManageInfo>();
            foreach (DirectoryInfo dir in LabelDirectory.GetDirectories())
            {
                // The category match ignores case, so "Common" and "common" select the same
                // folder.
                if (!string.IsNullOrEmpty(typename) && !string.Equals(dir.Name, typename, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                foreach (FileInfo file in dir.GetFiles("*.config"))
                {
                    string name = Path.GetFileNameWithoutExtension(file.Name);
                    // With searchType 1, a null keyword becomes the empty string, and IndexOf of
                    // the empty string is 0, so every name matches. Once the list holds maxNumber
                    // items, later files are still enumerated but skipped. For example, maxNumber
                    // 2 with three matches keeps the first two in folder enumeration order.
                    if ((searchType != 1 || name.IndexOf(keyword ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0)
                        && (maxNumber <= 0 || list.Count < maxNumber))
                    {
                        // A file that fails to parse still adds an entry whose IsNull is true, so
                        // callers must check IsNull on each item.
                        list.Add(ReadLabel(file.FullName, name));
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 标签；不存在或无法解析时 IsNull 为 true
        /// </summary>
        public static LabelManageInfo GetLabelByName(string labelName)
        {
            string file = EngineUtility.GetLabelPath(labelName);
            // No category folder is searched; the path comes straight from
            // EngineUtility.GetLabelPath for the name.
            return File.Exists(file) ? ReadLabel(file, labelName) : new LabelManageInfo(true);
        }

        private static DirectoryInfo LabelDirectory
        {
            // CreateDirectory makes the folder when it is missing and otherwise just returns it,
            // so an absent library yields no categories instead of throwing. It runs on every
            // access.
            get { return Directory.CreateDirectory(EngineUtility.GetLabelPath()); }
        }

        /// <summary>
        /// 读标签文件（也用于分页标签库中的文件）到 info；文件无法解析时返回 false
        /// </summary>
        internal static bool ReadLabel(string file, string name, EngineLabelManageInfo info)
        {
            // With XmlResolver set to null, external DTDs and entities referenced by the file are
            // not fetched.
            var doc = new XmlDocument { XmlResolver = null };
            try
            {
                doc.LoadXml(FileSystemObject.ReadFile(file));
            }
            catch (XmlException)
            {
                // Only XML parse errors become false; errors from reading the file itself
                // propagate.
                return false;
            }
            // info is filled only after a successful parse, so on false it stays as the caller
            // passed it.
            info.Name = name;
            info.UpdateTime = File.GetLastWriteTime(file);
            info.Define = new StringBuilder(doc.InnerXml);
            // Text returns an empty string for any missing node, so a file lacking LabelType,
            // LabelIntro or LabelTemplate still loads with empty values.
            info.Type = Text(doc, "root/LabelType");
            info.Intro = Text(doc, "root/LabelIntro");
            info.Template = new StringBuilder(Text(doc, "root/LabelTemplate"));
            // EnableAjax is read from the element named EnabelAjax, so label files must keep that
            // spelling.
            info.EnableAjax = DataConverter.CBoolean(Text(doc, "root/EnabelAjax"));
            return true;
        }

        private static LabelManageInfo ReadLabel(string file, string name)
        {
            var info = new LabelManageInfo();
            // When parsing fails, the partly used instance is replaced with a fresh
            // LabelManageInfo(true).
            return ReadLabel(file, name, info) ? info : new LabelManageInfo(true);
        }

        private static string Text(XmlDocument doc, string xpath)
        {
            XmlNode node = doc.SelectSingleNode(xpath);
            return node == null ? string.Empty : node.InnerText;
        }
    }
}
