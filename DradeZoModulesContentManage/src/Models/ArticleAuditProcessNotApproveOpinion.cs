/*
 * Entity recording one opinion written when an article is sent back for re-review inside an audit
 * process. It stores the article key, the administrator key, the opinion text (its Text attribute
 * caps it at 1000 characters) and the time it was returned. The Article navigation is bound to
 * ContentId through the ForeignKey attribute. The Administrator navigation carries no attribute
 * and pairs with AdministratorId by naming convention.
 */
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.Common.Models;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 文章退回重审意见
    /// </summary>
    [DisplayName("文章退回重审意见")]
    public class ArticleAuditProcessNotApproveOpinion : IContentAuditProcessNotApproveOpinion
    {
        #region Primitive Properties

        /// <summary>
        /// 审核流程退稿意见Id
        /// </summary>
        [Id]
        public int OpinionId { get; set; }

        /// <summary>
        /// 关联的文章Id
        /// </summary>
        [SuperordinateId]
        public int ContentId { get; set; }

        /// <summary>
        /// 退回重审意见
        /// </summary>
        [Text("退审意见", true, MaxLength = 1000)]
        public string NotApproveOpinion { get; set; }

        /// <summary>
        /// 管理员Id
        /// </summary>
        [SuperordinateId(ShowForEdit = true, Modifiable = true)]
        public int AdministratorId { get; set; }

        private string administratorName = string.Empty;

        #endregion Primitive Properties

        #region 导航属性

        /// <summary>
        /// 管理员
        /// </summary>
        public virtual Administrator Administrator { get; set; }

        /// <summary>
        /// 关联的文章
        /// </summary>
        [ForeignKey("ContentId")]
        public virtual Article Article { get; set; }

        #endregion 导航属性

        /// <summary>
        /// 退回重审时间
        /// </summary>
        public DateTime NotApproveTime { get; set; }
    }
}
