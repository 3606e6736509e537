using System;
using System.Collections.Generic;

namespace DradeZo.SiteFactory.Bll.UserManage
{
    /// <summary>
    /// 列表的分页
    /// </summary>
    internal static class ListPage
    {
        /// <summary>
        /// 列表中从第 startRowIndexId 行（从 0 起）开始的至多 maxNumberRows 行；maxNumberRows 为 0 时取到最后
        /// </summary>
        public static IList<T> GetPage<T>(IList<T> list, int startRowIndexId, int maxNumberRows)
        {
            List<T> page = new List<T>();
            for (int i = Math.Max(startRowIndexId, 0); i < list.Count && (maxNumberRows == 0 || page.Count < maxNumberRows); i++)
            {
                page.Add(list[i]);
            }
            return page;
        }
    }
}
