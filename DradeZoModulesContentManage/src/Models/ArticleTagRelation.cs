using System.ComponentModel;
using DradeZo.Foundation.Annotations;
using DradeZo.Infrastructure.Tag;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 文章标记关系
    /// </summary>
    [DisplayName("文章标记关系")]
    public class ArticleTagRelation:ITagRelation<Article,ArticleTag>
    {
        /// <summary>
        /// 标记Id
        /// </summary>
        public int TagId { get; set; }

        /// <summary>
        /// 文章标记
        /// </summary>
        [GridColumn(Label = "文章标记")]
        public virtual ArticleTag Tag { get; set; }

        /// <summary>
        /// 文章Id
        /// </summary>
        public int ContentId { get; set; }

        /// <summary>
        /// 文章
        /// </summary>
        public virtual Article Content { get; set; }
    }
}
