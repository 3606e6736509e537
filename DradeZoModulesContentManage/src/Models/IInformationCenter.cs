using System;
using DradeZo.Foundation.Html;
using DradeZo.Modules.DataCenter.Models;

namespace DradeZo.Modules.ContentManage.Models
{
    /// <summary>
    /// 信息列表
    /// </summary>
    public interface IInformationCenter
    {
        /// <summary>
        /// Row shape for information lists. ContentData carries the full item, and the other
        /// members carry the values shown in the list. PushSource has a setter here, while IContent
        /// only exposes a getter for it.
        /// </summary>
        int ContentId { get; set; }

        /// <summary>
        /// 所属站点
        /// </summary>
        int? BelongSiteId { get; set; }

        /// <summary>
        /// There is no LastStatus here. The status held before recycling can only be reached
        /// through ContentData.
        /// </summary>
        Status Status { get; set; }

        /// <summary>
        /// 节点
        /// </summary>
        Node Node { get; set; }

        /// <summary>
        /// 发布部门
        /// </summary>
        string DispatchDepartment { get; set; }

        /// <summary>
        /// 来源
        /// </summary>
        int SourceId { get; set; }

        /// <summary>
        /// Plain int, so a row with no priority set reads as 0.
        /// </summary>
        int Priority { get; set; }

        /// <summary>
        /// 发布时间
        /// </summary>
        DateTime PublishTime { get; set; }



        /// <summary>
        /// 信息数据
        /// </summary>
        IContent ContentData { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// 标题颜色
        /// </summary>
        string TitleColor { get; set; }


        /// <summary>
        /// 样式信息
        /// </summary>
        FontStyle TitleFontStyle { get; set; }

        /// <summary>
        /// 发布人
        /// </summary>
        string Inputter { get; set; }


        /// <summary>
        /// 用户ID
        /// </summary>
        int UserId { get; set; }

        /// <summary>
        /// There is no archive time here. ArchivedTime exists only on IContent, reachable through
        /// ContentData. UserNickName and UserId describe the member, while Inputter names the
        /// person who entered the item.
        /// </summary>
        bool Archived { get; set; }

        /// <summary>
        /// 链接
        /// </summary>
        string LinkUrl { get; set; }

        /// <summary>
        /// 内容与实际内容之间的关联
        /// </summary>
        int? ActualContentId { get; set; }

        /// <summary>
        /// 图片数量
        /// </summary>
        int PhotoQuantity { get; set; }

        /// <summary>
        /// 音频数量
        /// </summary>
        int AudioQuantity { get; set; }

        /// <summary>
        /// 多媒体数量
        /// </summary>
        int MultimediaQuantity { get; set; }

        /// <summary>
        /// 文本数量
        /// </summary>
        int? WordQuantity { get; set; }

        /// <summary>
        /// 缩略图
        /// </summary>
        string FeaturedImage { get; set; }

        /// <summary>
        /// 定时发布时间
        /// </summary>
        DateTime? TimedPublishTime { get; set; }

        /// <summary>
        /// 定时提交时间
        /// </summary>
        DateTime? TimedApproveWaitTime { get; set; }

        /// <summary>
        /// 点击量
        /// </summary>
        int Hits { get; set; }

 
        /// <summary>
        /// 审核状态
        /// </summary>
        int AuditProcessStepStatus { get; set; }

        /// <summary>
        /// 上报内容
        /// </summary>
        string PushSource { get; set; }

        /// <summary>
        /// 报送状态
        /// </summary>
        bool PushToWeibo { get; set; }

        /// <summary>
        /// 相关文章数量
        /// </summary>
        int RelationCount { get; set; }

        //用户昵称
        string UserNickName { get; set; }
    }
}
