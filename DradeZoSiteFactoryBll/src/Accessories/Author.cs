/*
 * Reads the most used author names from the data layer and joins them into one pipe-separated
 * string.
 */
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Accessories;

namespace DradeZo.SiteFactory.Bll.Accessories
{
    /// <summary>
    /// 作者
    /// </summary>
    public sealed class Author
    {
        private Author() { }

        private static readonly IAuthor dal = DataAccess.CreateAuthor();

        /// <summary>
        /// 最常用的 topNum 个作者，以 | 分隔
        /// </summary>
        public static string GetStrArrayAuthor(int topNum)
        {
            // An empty result gives an empty string.
            return string.Join("|", new List<string>(dal.GetTopAuthors(topNum)).ToArray());
        }
    }
}
