using DradeZo.Modules.ContentManage.Models;
using System;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// One pushed content item. CreateTime is when it was pushed and StatusUpdateTime is when
    /// PushStatus last changed, so the two differ once the status moves on. SiteInterfaceId is
    /// nullable, so a row may have no interface.
    /// </summary>
    public class PushedContentsViewModel
    {
        /// <summary>
        /// 内容Id
        /// </summary>
        public int ContentId { get; set; }
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 最后一次报送栏目名称目录
        /// </summary>        
        public string SentToTargetNodeDirectory { get; set; }
        /// <summary>
        /// 被报送时所属的栏目
        /// </summary>
        public int SourceNodeId { get; set; }
        /// <summary>
        /// 模型类型
        /// </summary>
        public MoldType MoldType { get; set; }
        /// <summary>
        /// 内容类型
        /// </summary>
        public SourceType SourceType { get; set; }
        /// <summary>
        /// 内容推送状态
        /// </summary>
        public PushStatus PushStatus { get; set; }
        /// <summary>
        /// 报送时间
        /// </summary>
        public DateTime CreateTime { get; set; }
        /// <summary>
        /// 状态更新时间
        /// </summary>
        public DateTime StatusUpdateTime { get; set; }
        /// <summary>
        /// 对接数据接口Id
        /// </summary>
        public int? SiteInterfaceId { get; set; }
        /// <summary>
        /// 是否账户自动发布
        /// </summary>
        public bool IsApproveAllowCancel { get; set; }
    }
}
