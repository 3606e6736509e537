using DradeZo.Foundation.History;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 档案历史记录
    /// </summary>
    [DisplayName("档案历史记录")]
    public class ArchiveHistory : BaseHistory
    {
        /// <summary>
        /// 档案
        /// </summary>
        [ForeignKey(nameof(SourceId))]
        public virtual Archive Archive { get; set; }
    }
}
