using DradeZo.Foundation.History;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace DradeZo.Modules.ContentManage.Models
{

    /// <summary>
    /// 视频历史记录
    /// </summary>
    [DisplayName("视频历史记录")]
    public class VideoHistory : BaseHistory
    {
        /// <summary>
        /// 视频
        /// </summary>
        [ForeignKey("SourceId")]
        public virtual Video Video { get; set; }

    }

}
