using DradeZo.Foundation.Annotations;
using DradeZo.Modules.Common.Models;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 视频退稿意见
    /// </summary>
    [DisplayName("视频退回重审意见")]
    public class VideoAuditProcessNotApproveOpinion : IContentAuditProcessNotApproveOpinion
    {
        /// <summary>
        /// 意见ID
        /// </summary>
        [IdAttribute()]
        public int OpinionId { get; set; }

        /// <summary>
        /// 内容ID
        /// </summary>
        [SuperordinateIdAttribute]
        public int ContentId { get; set; }

        /// <summary>
        /// 退稿意见
        /// </summary>
        [TextAttribute("退审意见", multiLines: true, MaxLength = 1000)]
        public string NotApproveOpinion { get; set; }

        /// <summary>
        /// 管理员ID
        /// </summary>
        [SuperordinateId(ShowForEdit = true, Modifiable = true)]
        public int AdministratorId { get; set; }

        /// <summary>
        /// 管理员
        /// </summary>
        public virtual Administrator Administrator { get; set; }

        /// <summary>
        /// 退稿人名称
        /// </summary>
        private string administratorName = string.Empty;

        /// <summary>
        /// 视频
        /// </summary>
        [ForeignKey("ContentId")]
        public virtual Video Video { get; set; }

        /// <summary>
        /// 退稿时间
        /// </summary>
        public DateTime NotApproveTime { get; set; }

    }
}
