/*
 * Defines the fields one full-text index item carries. IndexManage searches Title, SearchKeyword
 * and Content, and filters on SiteId and NodeId.
 */
using System;

namespace DradeZo.Infrastructure.FulltextSearch.IndexManage
{
    /// <summary>
    /// 全文索引中的一条内容
    /// </summary>
    public interface IIndexContentModel
    {
        /// <summary>
        /// 索引键：提供者名称加内容Id
        /// </summary>
        string Key { get; set; }

        string Title { get; set; }

        string TitleIntact { get; set; }

        string Content { get; set; }

        string LinkUrl { get; set; }

        DateTime? Datetime { get; set; }

        int SiteId { get; set; }

        int NodeId { get; set; }

        string NodeName { get; set; }

        string SearchKeyword { get; set; }

        string ContentModelName { get; set; }
    }
}
