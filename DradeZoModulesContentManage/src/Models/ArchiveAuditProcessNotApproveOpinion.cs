/*
 * Records one opinion given when an archive is sent back for re-review during its audit process,
 * implementing IContentAuditProcessNotApproveOpinion. ContentId ties it to an archive and
 * AdministratorId to the administrator who gave it, with an attribute marking that id as
 * modifiable and shown for edit. Virtual Administrator and Archive properties give navigation to
 * those records, the opinion text is capped at 1000 characters, and NotApproveTime holds when it
 * was given.
 */
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using System;
using System.ComponentModel;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 档案退回重审意见
    /// </summary>
    [DisplayName("档案退回重审意见")]
    public class ArchiveAuditProcessNotApproveOpinion : IContentAuditProcessNotApproveOpinion
    {
        /// <summary>
        /// 编号
        /// </summary>
        [Id]
        public int OpinionId { get; set; }

        /// <summary>
        /// 档案编号
        /// </summary>
        [SuperordinateId]
        public int ContentId { get; set; }

        /// <summary>
        /// 未审核通过意见
        /// </summary>
        [Text("退审意见", true, MaxLength = 1000)]
        public string NotApproveOpinion { get; set; }

        /// <summary>
        /// 管理员编号
        /// </summary>
        [SuperordinateId(Modifiable = true,ShowForEdit = true)]
        public int AdministratorId { get; set; }

        private string administratorName = string.Empty;

        /// <summary>
        /// 管理员
        /// </summary>
        public virtual Administrator Administrator { get; set; }

        /// <summary>
        /// 档案
        /// </summary>
        public virtual Archive Archive { get; set; }

        /// <summary>
        /// 退稿时间
        /// </summary>
        public DateTime NotApproveTime { get; set; }
    }
}
