using System.Collections.Generic;
using System.ComponentModel;
using DradeZo.Foundation.Annotations;
using DradeZo.Infrastructure.Tag;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 文章标记
    /// </summary>
    [DisplayName("文章标记")]
    public class ArticleTag : TagBase
    {
        /// <summary>
        /// 关联站点
        /// </summary>
        [SimpleText("关联站点")]
        public virtual Site Site { get; set; }

        #region 导航属性
        /// <summary>
        /// 文章列表
        /// </summary>
        [IgnoreValidation]
        public virtual ICollection<ArticleTagRelation> Articles { get; set; }
        #endregion 导航属性
    }
}
