/*
 * Holds one rejection opinion on a video, tied to the video by ContentId and to the rejecting
 * administrator by AdministratorId. It also records the opinion text and the time of rejection.
 */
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
    [DisplayName("视频退稿意见")]
    public class VideoNotApproveOpinion : IContentNotApproveOpinion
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
        [TextAttribute("退稿意见", multiLines: true, MaxLength = 1000)]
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
        [TextAttribute("退稿人名称")]
        public string AdministratorName
        {
            // A stored name wins; when it is null or empty, the name comes from the Administrator
            // navigation instead. If that is also unavailable, the result is "", so a new instance
            // with no Administrator loaded reads "".
            get { return string.IsNullOrEmpty(administratorName) ? (Administrator?.AdministratorName ?? string.Empty) : administratorName; }
            // Stored as given, so assigning null or "" brings back the fallback.
            set { administratorName = value; }
        }
        /// <summary>
        /// Starting empty makes new instances use the Administrator fallback until a name is set.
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
