using DradeZo.Foundation.Annotations;
using DradeZo.Modules.Common.Models;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 内容退稿意见
    /// </summary>
    [DisplayName("内容退稿意见")]
    public class ContentNotApproveOpinion : IContentNotApproveOpinion
    {
        #region Primitive Properties

        /// <summary>
        /// 退稿意见Id
        /// </summary>
        [Id]
        public int OpinionId { get; set; }

        /// <summary>
        /// 关联的内容Id
        /// </summary>
        [SuperordinateId]
        public int ContentId { get; set; }

        /// <summary>
        /// 退稿意见
        /// </summary>
        [Text("退稿意见", true, MaxLength = 1000)]
        public string NotApproveOpinion { get; set; }

        /// <summary>
        /// 管理员Id
        /// </summary>
        [SuperordinateId(ShowForEdit = true, Modifiable = true)]
        public int AdministratorId { get; set; }

        /// <summary>
        /// 管理员名
        /// </summary>
        [Text("退稿人名称")]
        public string AdministratorName
        {
            // A stored name wins. When it is null or empty the getter falls back to the loaded
            // Administrator's name, and to an empty string when that navigation is not loaded, so
            // reading never returns null.
            get => string.IsNullOrEmpty(administratorName) ? Administrator?.AdministratorName ?? string.Empty : administratorName;
            // Setting null or an empty string does not blank the name; the getter then shows the
            // administrator's name instead.
            set => administratorName = value;
        }

        /// <summary>
        /// Starts empty, so a new opinion shows the administrator's name until a name is assigned.
        /// </summary>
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
        public virtual Content Content { get; set; }

        #endregion 导航属性

        /// <summary>
        /// 退稿时间
        /// </summary>
        public DateTime NotApproveTime { get; set; }
    }
}
