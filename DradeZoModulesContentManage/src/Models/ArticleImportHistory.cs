using System;
using System.ComponentModel;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 文章导入历史记录
    /// </summary>
    [DisplayName("文章导入历史记录")]
    public class ArticleImportHistory
    {
        #region Primitive Properties

        /// <summary>
        /// ID
        /// </summary>
        [Id("ID")]
        public int ImportHistoryId { get; set; }

        /// <summary>
        /// 文章Id
        /// </summary>
        [Integer("文章Id")]
        public int ContentId { get; set; }

        /// <summary>
        /// 站点Id
        /// </summary>
        [GridFilter]
        [DynamicMetadata]
        [GridColumn("所属站点", Width = 100, Fixed = true, CustomFormatter = "ShowSiteName")]
        [Text("所属站点", ShowForDisplay = false)]
        public int SiteId { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        [GridSearch]
        [GridColumn]
        [Text("标题")]
        public string Title { get; set; }

        /// <summary>
        /// 操作结果
        /// </summary>
        [GridFilter]
        [GridColumn]
        [Enum("操作结果")]
        public ImportStatus OperationResult { get; set; }

        /// <summary>
        /// 操作类型
        /// </summary>
        [GridFilter]
        [GridColumn]
        [Enum("操作类型")]
        public OperationType OperationType { get; set; }

        /// <summary>
        /// 失败信息
        /// </summary>
        [Text("失败信息", MaxLength = 2147483647)]
        public string FailMessage { get; set; }

        /// <summary>
        /// 操作时间
        /// </summary>
        [GridFilter]
        [GridColumn]
        [DateTime("操作时间")]
        public DateTime OperationTime { get; set; }
        #endregion Primitive Properties

        #region 导航属性

        /// <summary>
        /// 所属站点
        /// </summary>
        public virtual Site Site { get; set; }

        #endregion 导航属性
    }
}
