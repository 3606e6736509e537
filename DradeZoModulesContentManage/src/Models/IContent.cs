using System.Collections.Generic;
using DradeZo.Foundation.Html;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.DataCenter.Models;
using System;


namespace DradeZo.Modules.ContentManage.Models {

    /// <summary>
    /// 信息概略
    /// </summary>
    public interface IContent : IExternalSyncStatus {

        /// <summary>
        /// 信息ID
        /// </summary>
        int ContentId { get; set; }


        /// <summary>
        /// 来源
        /// </summary>
        int SourceId { get; set; }

        /// <summary>
        /// 所属站点ID
        /// </summary>
        int? BelongSiteId { get; set; }

        /// <summary>
        /// 来源站点ID（表示此信息“本站群”的第一级站点）
        /// </summary>
        int? SourceSiteId { get; set; }


        /// <summary>
        /// 内容关联实际内容
        /// </summary>
        int? ActualContentId { get; set; }


        /// <summary>
        /// 内容实际内容
        /// </summary>
        IContent ActualContent { get; set; }


        /// <summary>
        /// 是否编辑实际内容
        /// </summary>
        bool? IsEditableActualContent { get; set; }


        /// <summary>
        /// 节点ID
        /// </summary>
        int? NodeId { get; set; }

        /// <summary>
        /// 节点对象
        /// </summary>
        Node Node { get; set; }

        /// <summary>
        /// 根节点ID
        /// </summary>
        int? RootNodeID { get; set; }

        /// <summary>
        /// 主节点id
        /// </summary>
        int? MasterNodeID { get; set; }



        /// <summary>
        /// 虚拟节点集合
        /// </summary>
        List<int> VirtualNodeIds { get; set; }


        /// <summary>
        /// 特殊栏目
        /// </summary>
        ICollection<Special> Specials { get; set; }

        /// <summary>
        /// 发布形式
        /// </summary>
        string PublicationForm { get; set; }

        /// <summary>
        /// 涉密事项
        /// </summary>
        string SecretMatters { get; set; }

        /// <summary>
        /// 发布部门
        /// </summary>
        string Department { get; set; }

        /// <summary>
        /// 发布部门ID
        /// </summary>
        int? DepartmentId { get; set; }

        /// <summary>
        /// 发布部门
        /// </summary>
        GlobalDepartment GlobalDepartment { get; set; }


        /// <summary>
        /// 接口Id
        /// </summary>
        int? SiteInterfaceId { get; set; }

        

        /// <summary>
        /// 外站Id
        /// </summary>
        int? ExternalSiteId { get; set; }

        /// <summary>
        /// 外站来源Id
        /// </summary>
        int? ExternalSourceSiteId { get; set; }

        /// <summary>
        /// 来源类型
        /// </summary>
        SourceType SourceType { get; set; }

        /// <summary>
        /// 录入人
        /// </summary>
        string Inputter { get; set; }

        /// <summary>
        /// 信息标题
        /// </summary>
        string Title { get; set; }

        /// <summary>
        /// 副标题
        /// </summary>
        string Subheading { get; set; }

        /// <summary>
        /// 标题（完整版）
        /// </summary>
        string TitleIntact { get; set; }

        
        /// <summary>
        /// 标题颜色
        /// </summary>
        string TitleColor { get; set; }

        /// <summary>
        /// 标题样式
        /// </summary>
        FontStyle TitleFontStyle { get; set; }

        /// <summary>
        /// 超链接
        /// </summary>
        string LinkUrl { get; set; }


        /// <summary>
        /// 标识分类
        /// </summary>
        IdentifierType IdentifierType { get; set; }

        /// <summary>
        /// 标识
        /// </summary>
        string Identifier { get; set; }


        /// <summary>
        /// 信息摘要
        /// </summary>
        string Intro { get; set; }

        /// <summary>
        /// 关键字
        /// </summary>
        string Keyword { get; set; }

        /// <summary>
        /// 缩略图
        /// </summary>
        string FeaturedImage { get; set; }

        /// <summary>
        /// 点击量
        /// </summary>
        int Hits { get; set; }

        /// <summary>
        /// 微信点击量
        /// </summary>
        int WeiXinHits { get; set; }

        /// <summary>
        /// 优先权
        /// </summary>
        int Priority { get; set; }

        /// <summary>
        /// 信息状态
        /// </summary>
        Status Status { get; set; }

        /// <summary>
        /// 最后一次状态（用于回收后无法恢复到原来的状态）
        /// </summary>
        Status? LastStatus { get; set; }

        /// <summary>
        /// 推送状态
        /// </summary>
        PushStatus PushStatus { get; }

        /// <summary>
        /// 报送来源
        /// </summary>
        string PushSource { get; }



        /// <summary>
        /// 是否推送到微博
        /// </summary>
        bool PushToWeibo { get; set; }

        /// <summary>
        /// 是否被报送
        /// </summary>
        bool? IsPushed { get; set; }

        /// <summary>
        /// 是否提交
        /// </summary>
        bool? IsSubmited { get; set; }

        /// <summary>
        /// 相关内容总数
        /// </summary>
        int RelationCount { get; set; }

        /// <summary>
        /// 归档
        /// </summary>
        bool Archived { get; set; }

        /// <summary>
        /// 归档时间
        /// </summary>
        DateTime? ArchivedTime { get; set; }

        /// <summary>
        /// 发布时间
        /// </summary>
        DateTime PublishTime { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        DateTime CreateTime { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        DateTime UpdateTime { get; set; }

        /// <summary>
        /// 状态更新时间
        /// </summary>
        DateTime? StatusUpdateTime { get; set; }

        /// <summary>
        /// 置顶权值设置时间
        /// </summary>
        DateTime? TopPriorityDate { get; set; }


        /// <summary>
        /// 图片数量
        /// </summary>
        int PhotoQuantity { get; set; }

        /// <summary>
        /// 图片播放
        /// </summary>
        string WaitPlayPhoto { get; set; }

        /// <summary>
        /// 音频数量
        /// </summary>
        int AudioQuantity { get; set; }

        /// <summary>
        /// 多媒体数量
        /// </summary>
        int MultimediaQuantity { get; set; }

        /// <summary>
        /// 文本字数
        /// </summary>
        int? WordQuantity { get; set; }

        /// <summary>
        /// 内容页
        /// </summary>
        string ContentViewPath { get; set; }

        /// <summary>
        /// 自动进行跨节点同步
        /// </summary>
        bool AutoSync { get; set; }

        /// <summary>
        /// 扩展字段
        /// </summary>
        string ExtendContent { get; set; }

        /// <summary>
        /// 扩展字段对象（运行时）
        /// </summary>
        ExtendContent ExtendContentObject { get; }

        /// <summary>
        /// 审核状态显示
        /// </summary>
        int AuditProcessStepStatus { get; set; }

        /// <summary>
        /// 审核状态显示
        /// </summary>
        string AuditProcessStepStatusDisplayText { get; set; }

        /// <summary>
        /// 是否是打回未提交
        /// </summary>
        bool IsNotApprove { get; set; }

        /// <summary>
        /// 内容路由地址
        /// </summary>
        string ContentRouteUrl { get; set; }




        /// <summary>
        /// 打回重传的意见
        /// </summary>
        string NotApproveOpinion { get; set; }

        /// <summary>
        /// 提交人
        /// </summary>
        string SubmittingPerson { get; set; }

        /// <summary>
        /// 报送状态
        /// </summary>
        PushState? PushState { get; set; }



        /// <summary>
        /// 内容采集轨迹
        /// </summary>
        List<ContentCollectionTrackViewModel> ContentCollectionTrackList { get; set; }


        /// <summary>
        /// 打回修改审核流程历史意见
        /// </summary>
        List<ContentAuditProcessNotApproveOpinionViewModel> ContentAuditProcessNotApproveOpinionList { get; set; }

        /// <summary>
        /// 不审核时重审历史意见
        /// </summary>
        List<ContentNotApproveOpinionViewModel> ContentNotApproveOpinionList { get; set; }


        /// <summary>
        /// 会员ID
        /// </summary>
        int UserId { get; set; }

        /// <summary>
        /// 会员昵称
        /// </summary>
        string UserNickName { get; set; }

        /// <summary>
        /// 提交时间
        /// </summary>
        DateTime? SubmissionTime { get; set; }

        /// <summary>
        /// 定时发布时间
        /// </summary>
        DateTime? TimedPublishTime { get; set; }

        /// <summary>
        /// 定时提交时间
        /// </summary>
        DateTime? TimedApproveWaitTime { get; set; }

        /// <summary>
        /// 报送节点目录
        /// </summary>
        string SentToTargetNodeDirectory { get; set; }

        /// <summary>
        /// 来源节点目录
        /// </summary>
        string SourceNodeDirectory { get; set; }

        /// <summary>
        /// 稿费金额
        /// </summary>
        decimal Remuneration { get; set; }

        /// <summary>
        /// 稿费状态
        /// </summary>
        RemunerationStatus RemunerationStatus { get; set; }

        /// <summary>
        /// 本站群来源接口目标站点Id
        /// </summary>
        int? SiteInterfaceTargetSiteId { get; set; }

        /// <summary>
        /// 本站群来源接口目标站点名字
        /// </summary>
        string SiteInterfaceTargetSiteName { get; set; }

        /// <summary>
        /// 本站群来源接口目标节点Id
        /// </summary>
        int? SiteInterfaceTargetNodeId { get; set; }

        /// <summary>
        /// 本站群来源接口目标节点名字
        /// </summary>
        string SiteInterfaceTargetNodeName { get; set; }


        /// <summary>
        /// 本站群来源接口目标站点信息Id
        /// </summary>
        int? SiteInterfaceTargetContentId { get; set; }


        /// <summary>
        /// 本站群来源所属外站节点Id
        /// </summary>
        int? ExternalSourceNodeId { get; set; }


        /// <summary>
        /// 本站群来源所属外站信息Id
        /// </summary>
        int? ExternalSourceContentId { get; set; }


        /// <summary>
        /// 点赞总数
        /// </summary>
        int Likes { get; set; }


        /// <summary>
        /// 收藏总数
        /// </summary>
        int Favorites { get; set; }

        /// <summary>
        /// 评论总数
        /// </summary>
        int CommentCount { get; set; }


        /// <summary>
        /// ip限制访问
        /// </summary>
        string IPLimit { get; set; }


        /// <summary>
        /// 是否关闭审查过滤
        /// </summary>
        bool IsCloseSensitiveInformationFiltering { get; set; }


        /// <summary>
        /// 本站群站内来源模型类型
        /// </summary>
        MoldType? SourceMoldType { get; set; }


        /// <summary>
        /// 本站群站内目标模型类型
        /// </summary>
        MoldType? TargetMoldType { get; set; }




        /// <summary>
        /// 前台展示方法
        /// </summary>
        /// <returns></returns>
        bool ShowOnFront();



        /// <summary>
        /// 是否已采用
        /// </summary>
        /// <returns></returns>
        bool IsApprove();





        /// <summary>
        /// 是否是其他站点报送的
        /// </summary>
        /// <param name="currentSiteId"></param>
        /// <returns></returns>
        bool IsPushFromOtherSite(int currentSiteId);



    }
}
