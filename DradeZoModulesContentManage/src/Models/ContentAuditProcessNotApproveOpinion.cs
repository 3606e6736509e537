/*
 * Holds one opinion recorded when a content item is sent back for re-review. It ties the opinion
 * text to the content item and to the administrator who returned it, through ContentId and
 * AdministratorId and their matching navigation properties. The framework's own annotations mark
 * the key and the parent references, and cap the opinion at 1000 characters. AdministratorId is
 * flagged as shown and modifiable when editing.
 */
using System;
using System.ComponentModel;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 内容退回重审意见。
    /// </summary>
    [DisplayName("内容退回重审意见")]
    public class ContentAuditProcessNotApproveOpinion : IContentAuditProcessNotApproveOpinion
    {
        /// <summary>
        /// 退回重审意见唯一标识。
        /// </summary>
        [Id]
        public int OpinionId { get; set; }

        /// <summary>
        /// 内容唯一标识。
        /// </summary>
        [SuperordinateId]
        public int ContentId { get; set; }

        /// <summary>
        /// 退审意见。
        /// </summary>
        [Text("退审意见", true, MaxLength = 1000)]
        public string NotApproveOpinion { get; set; }

        /// <summary>
        /// 退审管理员唯一标识。
        /// </summary>
        [SuperordinateId(ShowForEdit = true, Modifiable = true)]
        public int AdministratorId { get; set; }

        #region 导航属性

        /// <summary>
        /// 退审管理员。
        /// </summary>
        public virtual Administrator Administrator { get; set; }

        /// <summary>
        /// 被退审的内容。
        /// </summary>
        public virtual Content Content { get; set; }

        #endregion

        /// <summary>
        /// Time the content was returned; unlike the other scalar properties, it carries no
        /// framework annotation.
        /// </summary>
        public DateTime NotApproveTime { get; set; }

        //扩展


        private string administratorName = string.Empty;

    }
}
