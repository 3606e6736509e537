using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using DradeZo.Foundation.History;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 文章历史记录
    /// </summary>
    [DisplayName("文章历史记录")]
    public class ArticleHistory : BaseHistory
    {
        #region 导航属性
        /// <summary>
        /// 关联的文章
        /// </summary>
        [ForeignKey("SourceId")]
        public virtual Article Article { get; set; }
        #endregion 导航属性
    }
}
