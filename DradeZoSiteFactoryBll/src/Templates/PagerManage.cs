/*
 * Lists pager labels stored as flat *.config files in the pager label directory and parses each
 * one through LabelManage.ReadLabel. Unlike the label library, categories are not folders but the
 * LabelType text inside each file. GetPagerTypeList therefore derives them by reading every pager
 * file through GetPagerList.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.Bll.Templates
{
    /// <summary>
    /// 分页标签库：模板目录下 SiteOption.PagerLabelDirConfig 文件夹中的分页标签文件（*.config），分类为文件中的 LabelType。
    /// </summary>
    public static class PagerManage
    {
        /// <summary>
        /// 分页标签的分类，列 Name 为分类名
        /// </summary>
        public static DataTable GetPagerTypeList()
        {
            var table = new DataTable();
            table.Columns.Add("Name");
            // The primary key lets Rows.Contains test for an existing name, since adding a
            // duplicate key would throw. DataTable compares strings case-insensitively by default,
            // so "List" and "list" make one row, spelled as first seen.
            table.PrimaryKey = new[] { table.Columns[0] };
            foreach (PagerManageInfo info in GetPagerList(string.Empty))
            {
                if (!table.Rows.Contains(info.Type))
                {
                    table.Rows.Add(info.Type);
                }
            }
            return table;
        }

        /// <summary>
        /// 分类 typename 中的分页标签，typename 为空时为全部分页标签
        /// </summary>
        public static IList<PagerManageInfo> GetPagerList(string typename)
        {
            var list = new List<PagerManageInfo>();
            // The directory is created if missing, so a fresh site gets an empty list.
            var dir = Directory.CreateDirectory(Utility.ServerMapPath("~/" + SiteConfig.SiteOption.PagerLabelDir));
            foreach (FileInfo file in dir.GetFiles("*.config"))
            {
                var info = new PagerManageInfo();
                // Files that fail to parse are skipped silently, and the type filter ignores case.
                // An empty typename keeps every parsed file.
                if (LabelManage.ReadLabel(file.FullName, Path.GetFileNameWithoutExtension(file.Name), info)
                    && (string.IsNullOrEmpty(typename) || string.Equals(info.Type, typename, StringComparison.OrdinalIgnoreCase)))
                {
                    list.Add(info);
                }
            }
            return list;
        }
    }
}
