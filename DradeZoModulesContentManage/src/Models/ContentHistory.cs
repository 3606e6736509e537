using System.ComponentModel;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.History;
using System.ComponentModel.DataAnnotations.Schema;
using DradeZo.Modules.Common.Models;
namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 内容修改历史记录表
    /// </summary>
    [DisplayName("内容历史记录")]
    public class ContentHistory : BaseHistory
    {
        #region 导航属性
        /// <summary>
        /// 修改的内容
        /// </summary>
        /// <see cref="SourceId"/>
        [ForeignKey("SourceId")]
        public virtual Content Content { get; set; }
        #endregion
    }
}
