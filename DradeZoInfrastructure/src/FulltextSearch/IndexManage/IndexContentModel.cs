/*
 * Holds one indexed item, both as stored in the JSON index file and as returned from searches. It
 * extends the interface fields with extras filled in by the provider.
 */
using System;
using Newtonsoft.Json;

namespace DradeZo.Infrastructure.FulltextSearch.IndexManage
{
    /// <summary>
    /// 全文索引内容，也是搜索结果的一项
    /// </summary>
    public class IndexContentModel : IIndexContentModel
    {
        /// <summary>
        /// IndexManage keys its entries by provider name and id, not by this value.
        /// </summary>
        public string Key { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// 完整标题
        /// </summary>
        public string TitleIntact { get; set; }

        public string Content { get; set; }

        public string LinkUrl { get; set; }

        /// <summary>
        /// In an ascending search a null time sorts before any date; in the default order it sorts
        /// after all others of equal score.
        /// </summary>
        public DateTime? Datetime { get; set; }

        /// <summary>
        /// Compared with the search's siteId unless that value is zero or negative.
        /// </summary>
        public int SiteId { get; set; }

        public int NodeId { get; set; }

        public string NodeName { get; set; }

        /// <summary>
        /// 内容的关键字
        /// </summary>
        public string SearchKeyword { get; set; }

        /// <summary>
        /// 内容模型名称
        /// </summary>
        public string ContentModelName { get; set; }

        /// <summary>
        /// 特殊内容（由提供者填写）
        /// </summary>
        public string SpecialContent1 { get; set; }

        /// <summary>
        /// 扩展显示内容（JSON）
        /// </summary>
        public string ExtendDisplayContent { get; set; }

        /// <summary>
        /// 扩展显示内容的对象形式，不存入索引
        /// </summary>
        [JsonIgnore]
        public object ExtendDisplayObject { get; set; }

        /// <summary>
        /// 是否关闭敏感信息过滤
        /// </summary>
        public bool IsCloseSensitiveInformationFiltering { get; set; }
    }
}
