/*
 * Gives access to content sources. It checks whether an approved source with a given name exists,
 * and joins the most used source names into one string separated by |. Both go through one shared
 * data-access object.
 */
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Accessories;

namespace DradeZo.SiteFactory.Bll.Accessories
{
    /// <summary>
    /// 来源
    /// </summary>
    public sealed class Source
    {
        private Source() { }

        private static readonly ISource dal = DataAccess.CreateSource();

        /// <summary>
        /// 是否有此名称且已审核的来源
        /// </summary>
        public static bool ExistsPassedSource(string sourceName)
        {
            // A null or empty name returns false without asking the data layer.
            return !string.IsNullOrEmpty(sourceName) && dal.ExistsPassedSource(sourceName);
        }

        /// <summary>
        /// 最常用的 topNum 个来源，以 | 分隔
        /// </summary>
        public static string GetStrArraySource(int topNum)
        {
            return string.Join("|", new List<string>(dal.GetTopSources(topNum)).ToArray());
        }
    }
}
