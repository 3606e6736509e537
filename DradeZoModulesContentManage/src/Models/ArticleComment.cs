using DradeZo.Foundation.Annotations;
using DradeZo.Infrastructure.Comment;
using DradeZo.Modules.Common.Models;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Toolbelt.ComponentModel.DataAnnotations.Schema.V5;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 文章评论
    /// </summary>
    [DisplayName("文章评论")]
    public class ArticleComment : BaseComment
    {

        #region 导航属性

        /// <summary>
        /// 评论所关联的文章
        /// </summary>
        [ForeignKey("SourceId")]
        [GridColumn("文章标题", ComplexModelInclude = "Title,SourceId", Order = 4, Align = Align.Default, Hidden = true)]
        public virtual Article Article { get; set; }

        /// <summary>
        /// 评论/回复内容
        /// </summary>
        [Required]
        [GridSearch]
        [GridColumn(Link = "Details", CustomFormatter = "ContentCustomFormatter")]
        [MultilineText("评论/回复内容", ReadOnly = true, Order = 5)]
        public override string Content { get; set; }

        /// <summary>
        /// 评论人
        /// </summary>
        [ForeignKey("UserId")]
        [GridColumn("评论人", ComplexModelInclude = "NickName,Avatar,UserId", Fixed = true, Width = 3, Hidden = true)]
        public virtual User User { get; set; }

        /// <summary>
        /// 审核管理员Id
        /// </summary>
        [IndexColumn]
        [Integer("审核人Id，管理员Id。", Hidden = true, ShowForDisplay = false, ShowForEdit = false)]
        [GridColumn(Hidden = true)]
        public int? AdministratorId { get; set; }

        /// <summary>
        /// 审核管理员
        /// </summary>
        [GridColumn("审核人Id", ComplexModelInclude = "NickName,AdministratorId", Hidden = true)]
        public virtual Administrator Administrator { get; set; }

        /// <summary>
        /// 审核管理员昵称
        /// </summary>
        [Text("审核人昵称，管理员昵称", ShowForEdit = false, ShowForDisplay = false)]
        public string AdministratorNickName { get; set; }

        /// <summary>
        /// 审核时间。
        /// </summary>
        [GridColumn("审核时间", Hidden = true)]
        [DateTime("审核时间", ShowForEdit = false)]
        public DateTime? AuditTime { get; set; }

        /// <summary>
        /// 审核人Ip。
        /// </summary>
        [GridColumn("审核人IP", Hidden = true)]
        [ClientIPAddress("审核人IP", ShowForEdit = false)]
        public string AuditIP { get; set; }

        #endregion 导航属性
    }
}
