/*
 * Records one rejection opinion for an archive, implementing IContentNotApproveOpinion.
 * AdministratorName can be stored directly or, when left empty, falls back to the linked
 * Administrator's name.
 */
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.Common.Models;
using System;
using System.ComponentModel;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 档案退稿意见
    /// </summary>
    [DisplayName("档案退稿意见")]
    public class ArchiveNotApproveOpinion : IContentNotApproveOpinion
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
        /// 退稿意见
        /// </summary>
        [Text("退稿意见", true, MaxLength = 1000)]
        public string NotApproveOpinion { get; set; }

        /// <summary>
        /// 管理员编号
        /// </summary>
        [SuperordinateId(Modifiable = true,ShowForEdit = true)]
        public int AdministratorId { get; set; }

        /// <summary>
        /// Explicitly set name; it starts empty, so the getter uses the administrator's name until
        /// a value is assigned.
        /// </summary>
        private string administratorName = string.Empty;

        /// <summary>
        /// 管理员姓名
        /// </summary>
        [Text("退稿人名称")]
        public string AdministratorName
        {
            // An assigned name wins over the navigation name; if none was set and Administrator is
            // null, this returns an empty string rather than null.
            get => string.IsNullOrEmpty(administratorName) ? Administrator?.AdministratorName ?? string.Empty : administratorName;
            // Assigning null or an empty string turns the fallback back on.
            set => administratorName = value;
        }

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
