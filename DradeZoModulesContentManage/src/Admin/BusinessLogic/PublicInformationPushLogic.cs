/*
 * Specializes the generic content-push logic for public information records. Adding a record
 * assigns its ContentId under a process-wide lock, inserts it, and then writes a creation history
 * entry. Modifying a record writes a history entry before saving. The three push-model builders
 * copy content, reset counters, history id, tracking list and category dictionaries, then hand the
 * prepared model to the base class. Other overrides turn relative paths into absolute site URLs,
 * decide whether two records count as the same content, and supply the history lookup and
 * deleted-record type that the base deletion flow needs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using static DradeZo.Modules.ContentManage.Admin.ViewModels.PushTargetInfoModel;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Utilities;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 公共信息-信息推送业务逻辑类
    /// </summary>
    public class PublicInformationPushLogic:BaseContentPushLogic<PublicInformation>,
        IAutomaticMatchingFilterConstraint<PublicInformation>
    {
        /// <summary>
        /// History logic used by Add, Modify and GetHistoriesById; it is not passed to the base
        /// constructor, so this field is the only reference the class keeps to it.
        /// </summary>
        private readonly PublicInformationHistoryLogic publicInformationHistoryLogic;
        /// <summary>
        /// Used by ConvertToSimpleModelList; the same instance is also handed to the base
        /// constructor.
        /// </summary>
        private readonly PublicInformationLogic publicInformationLogic;
        /// <summary>
        /// Static, so one lock is shared by every instance in the process; it serializes Add calls
        /// within this process only and gives no protection between separate processes writing to
        /// the same table.
        /// </summary>
        private static readonly object Locker=new object();
        private readonly IContentManageProvider contentManageProvider;



        #region 构造函数

        /// <summary>
        /// 公共信息-信息推送业务逻辑类构造函数
        /// </summary>
        /// <param name="logger">日志服务</param>
        public PublicInformationPushLogic(GenericRepository<PublicInformation, ContentManageDbContext> repository,
            DataExchangeInterfaceLogic dataExchangeInterfaceLogic, ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic,
            ContentNotApproveOpinionLogic contentNotApproveOpinionLogic, PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic,
            VideoNotApproveOpinionLogic videoNotApproveOpinionLogic, DispatchDepartmentLogic dispatchDepartmentLogic,
            PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic,
            ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic, NodeLogic contentNodeLogic,
            ContentMoldLogic contentMoldLogic, SiteLogic siteLogic, ArticleLogic articleLogic,
            PublicInformationHistoryLogic publicInformationHistoryLogic,
            NodePermissionSetLogic nodePermissionSetLogic, VideoLogic videoLogic, PublicInformationLogic publicInformationLogic,
            ArchiveLogic archiveLogic, ContentExtendFieldLogic contentExtendFieldLogic, PhotoLogic photoLogic,
            ContentLogic contentLogic, NodeReferenceRelationLogic nodeReferenceRelationLogic,
            BaseContentLogic<PublicInformation> baseContentLogicPublicInformation,
            DradeZo.Foundation.RabbitMQ.RabbitMQHelper rabbitMQHelper, ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, NoticeRemindHelper noticeRemindHelper, DeletedInfoRecorder deletedInfoRecorder, IManagerProvider managerProvider, NotificationManager notificationManager, IUrlCacheKeyProvider urlCacheKeyProvider, IMessageManagerProvider messageManagerProvider, IIndexInstructionProviderFactory indexInstructionProviderFactory, IPowerCache powerCache, ILogger<PublicInformationPushLogic> logger, IDataBaseOutputCacheProvider dataBaseOutputCacheProvider, IContentManageProvider contentManageProvider, AdministratorLogic administratorLogic, ISiteProvider siteProvider, DradeZo.Foundation.Power.WebApiHelper webApiHelper, IServiceScopeFactory serviceScopeFactory, NodeInformationPermissionHelper nodeInformationPermissionHelper, GlobalDepartmentCategoryLogic departmentCategoryLogic)
            : base(repository, dataExchangeInterfaceLogic, articleNotApproveOpinionLogic, contentNotApproveOpinionLogic,
                photoNotApproveOpinionLogic, videoNotApproveOpinionLogic, dispatchDepartmentLogic,
                publicInformationNotApproveOpinionLogic, archiveNotApproveOpinionLogic, contentNodeLogic, contentMoldLogic,
                siteLogic, articleLogic, nodePermissionSetLogic, videoLogic, publicInformationLogic, archiveLogic,
                contentExtendFieldLogic, photoLogic, contentLogic, nodeReferenceRelationLogic, baseContentLogicPublicInformation,
                rabbitMQHelper, contentRouteUrlHelperExtend, noticeRemindHelper, deletedInfoRecorder, managerProvider, notificationManager, urlCacheKeyProvider, messageManagerProvider, indexInstructionProviderFactory, powerCache, logger, dataBaseOutputCacheProvider, administratorLogic, siteProvider, webApiHelper, serviceScopeFactory, nodeInformationPermissionHelper, departmentCategoryLogic)
        {
            // The history logic and the content manage provider are not among the base constructor
            // arguments, so they are kept here; publicInformationLogic goes to both the base and
            // this field.
            this.publicInformationHistoryLogic = publicInformationHistoryLogic;
            this.publicInformationLogic = publicInformationLogic;
            this.contentManageProvider = contentManageProvider;
        }

        #endregion



        #region 重写添加、修改


        /// <summary>
        /// 添加内容
        /// </summary>
        /// <param name="entity">内容</param>
        public override void Add(PublicInformation entity)
        {
            // The key is computed from the table's current ContentId values, not generated on
            // insert, so computing it and inserting the row must happen together under the lock;
            // otherwise two concurrent adds could read the same current value and get the same
            // ContentId.
            lock(Locker) 
            {
                // The helper is given the repository, null as its second argument, and the
                // ContentId selector; any ContentId the caller set on the entity is overwritten
                // here.
                entity.ContentId = AddHelpers.GetCurrentMaxPrimaryKey<PublicInformation>(Repository,null ,
                    o => o.ContentId);
                //执行添加
                base.Add(entity);
            }

            //同时添加进历史记录表
            var history = new PublicInformationHistory()
            {
                SourceId = entity.ContentId,
                Details = "{\"NewData\":{\"CreateTime\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "\"},\"OldData\":{\"CreateTime\":\"null\"}}",
                UserName = entity.Inputter,
                IpAddress = HttpContextTemp.Current == null ? "127.0.0.1" : IPHelper.GetClientIP(),   // 获取客户端Ip
                SubmitTime = DateTime.Now
            };
            publicInformationHistoryLogic.Add(history);
        }


        /// <summary>
        /// 修改内容
        /// </summary>
        /// <param name="content">内容</param>
        public override void Modify(PublicInformation content)
        {
            //创建历史记录
            publicInformationHistoryLogic.Create(content);
            //执行修改
            base.Modify(content);
        }

        #endregion



        #region 重写将模型转换为简单模型



        /// <summary>
		/// 将模型转换为简单模型
		/// </summary>
		/// <param name="list">模型列表</param>
		/// <returns>简单模型</returns>
        public override IEnumerable<PublicInformation> ConvertToSimpleModelList(IQueryable<PublicInformation> list)
        {
            // Delegates to the public information logic; calling AsQueryable on a value that is
            // already an IQueryable returns it unchanged.
            return publicInformationLogic.ConvertToSimpleModelList(list.AsQueryable());
        }

        #endregion



        #region IAutomaticMatchingFilterConstraint<PublicInformation>成员

        /// <summary>
        /// 自定义查询条件表达式
        /// </summary>
        /// <returns>表达式树 或 null</returns>
        public Expression<Func<PublicInformation, bool>> CustomFilterExpression(ConstraintRule rule)
        {
            // The rule argument is not read, and null is returned for every rule, so this type
            // contributes no filter expression of its own.
            Expression<Func<PublicInformation, bool>> filterExpression = null;
            
            return filterExpression;
        }


        #endregion



        #region 重写获取推送新模型



        /// <summary>
        /// 获取修改推送模型
        /// </summary>
        /// <param name="contentModel">内容模型,需要修改的实体</param>
        /// <param name="contentDbModel">推送数据库模型,推送的原始实体,作用:已效提升性能</param>
        /// <param name="model">传递的实体参数</param>
        /// <returns>新的模型</returns>
        public override PublicInformation GetModifyPushModel(PublicInformation contentModel, PublicInformation contentDbModel, PublicInformation model)
        {
            //需要去除标题了的特殊字符
            model.Title = FilterTitleSpecialCharacters(model.Title);

            // The title is stripped of special characters and written back to both model and
            // contentModel. Subheading and TitleIntact keep contentModel's current value when the
            // incoming one is null. Content is overwritten unconditionally, so a null
            // model.Content clears it.
            contentModel.Title = model.Title;
            contentModel.Subheading = model.Subheading ?? contentModel.Subheading;
            contentModel.TitleIntact = model.TitleIntact ?? contentModel.TitleIntact;
            contentModel.Content = model.Content;
            // Always reset to false on a modify push, whatever the source record holds.
            contentModel.PushToWeibo = false;

            // The four hit counters are zeroed so the pushed copy does not inherit the source's
            // statistics; the tracking list is cleared below for the same reason.
            contentModel.PcHits = 0;
            contentModel.PadHits = 0;
            contentModel.PhoneHits = 0;
            contentModel.WeiXinHits = 0;
            contentModel.PublicInformationCollectionTrackList = null;
            // Returns the same contentModel instance it mutated, not a new object.
            return contentModel;
        }

        

        /// <summary>
        /// 获取本站推送新模型
        /// </summary>
        /// <param name="model">内容模型</param>
        /// <param name="dbModel">从数据里取出的内容模型</param>
        /// <param name="paramModel">参数</param>
        /// <param name="targetInfo">目标节点信息</param>
        /// <param name="targetNode">目标节点</param>
        /// <param name="sourceNode">源节点</param>
        /// <param name="isRePush">是否为重发</param>
        /// <param name="administratorName">管理员名称</param>
        /// <param name="sentToTargetNodeDirectory">发送到目标的节点目录</param>
        /// <param name="sourceNodeDirectory">源节点目录</param>
        /// <returns>新的模型</returns>
        public override PublicInformation GetOnSitePushModel(PublicInformation model, PublicInformation dbModel, PublicInformation paramModel, PushTargetInfoItemModel targetInfo, Node targetNode, Node sourceNode, string administratorName, string sentToTargetNodeDirectory, string sourceNodeDirectory, bool isRePush = false,bool isAutoPush=false)
        {
            // Content always comes from paramModel in all three push builders; a null
            // paramModel.Content yields a null body.
            model.Content = paramModel.Content;
            // The author source differs by push kind: on-site takes paramModel's author, on-site
            // mapped sets an empty string, and out-site takes dbModel's stored author.
            model.Author = paramModel.Author;
            //初始化统计
            model.PcHits = 0;
            model.PadHits = 0;
            model.PhoneHits = 0;
            model.WeiXinHits = 0;
            //进行设置默认值
            model.HistoryId = 0;
            //清空对象
            model.PublicInformationCollectionTrackList = null;

            //清空信息属性字典
            model.CustomerCategory = null;
            // The three category dictionaries are nulled so that no source category values are
            // carried onto the pushed copy.
            model.GroupCategory = null;
            model.ThemeCategory = null;

            // Set to false in every push builder before delegating.
            model.IsExternalSite = false;
            // The base receives a model whose counters, HistoryId, tracking list and categories
            // are already reset; any values the base assigns afterwards take precedence over
            // these.
            return base.GetOnSitePushModel(model, dbModel, paramModel, targetInfo, targetNode, sourceNode, administratorName, sentToTargetNodeDirectory, sourceNodeDirectory, isRePush,isAutoPush);
        }



        /// <summary>
        /// 获取本站映射推送新模型
        /// </summary>
        /// <param name="model">内容模型</param>
        /// <param name="dbModel">内容模型,从数据库取出的，作用已获取更好性能</param>
        /// <param name="paramModel">数据参数，额外需要保存的信息</param>
        /// <param name="targetInfo">目标节点信息</param>
        /// <param name="targetNode">目标节点</param>
        /// <param name="sourceNode">源节点</param>
        /// <param name="administratorName">管理员名称</param>
        /// <param name="sourceNodeDirectory">源节点目录</param>
        /// <param name="sentToTargetNodeDirectory">发送到目标的节点目录</param>
        /// <param name="isRePush">是否重发，默认false</param>
        /// <param name="isAutoPush">是否自动推送 默认false</param>
        /// <returns>新的模型</returns>
        public override PublicInformation GetOnSiteMapperPushModel(PublicInformation model, PublicInformation dbModel, PublicInformation paramModel, PushTargetInfoItemModel targetInfo, Node targetNode, Node sourceNode, string administratorName, string sentToTargetNodeDirectory, string sourceNodeDirectory, bool isRePush = false, bool? isAutoPush = null)
        {
            // Same preparation as the on-site push, except for the author handling below;
            // isAutoPush is a nullable bool here, defaulting to null, and is passed through as is.
            model.Content = paramModel.Content;
            // Empty string rather than null, so the mapped copy carries no author text.
            model.Author = string.Empty;
            //初始化统计
            model.PcHits = 0;
            // Counters start from zero on the mapped copy as well.
            model.PadHits = 0;
            model.PhoneHits = 0;
            model.WeiXinHits = 0;
            //进行设置默认值
            model.HistoryId = 0;
            //清空对象
            model.PublicInformationCollectionTrackList = null;

            //清空信息属性字典
            model.CustomerCategory = null;
            // Category dictionaries are cleared here as well, matching the other two builders.
            model.GroupCategory = null;
            model.ThemeCategory = null;

            // Forced to false here too, even though this is a mapped push.
            model.IsExternalSite = false;
            // All arguments, including the nullable isAutoPush, are forwarded unchanged.
            return base.GetOnSiteMapperPushModel(model, dbModel, paramModel, targetInfo, targetNode, sourceNode, administratorName, sentToTargetNodeDirectory, sourceNodeDirectory, isRePush, isAutoPush);
        }

        /// <summary>
        /// 获取异站推送新模型
        /// </summary>
        /// <param name="model">内容模型</param>
        /// <param name="dbModel">内容模型，从数据库里拿出来的</param>
        /// <param name="paramModel">内容数据参数</param>
        /// <param name="targetInfo">目标节点信息</param>
        /// <param name="targetNode">目标节点</param>
        /// <param name="sourceNode">源节点</param>
        /// <param name="administratorName">管理员名称</param>
        /// <param name="sourceNodeDirectory">源节点目录</param>
        /// <param name="sentToTargetNodeDirectory">发送到目标的节点目录</param>
        /// <param name="isRePush">是否为重推</param>
        /// <param name="targetDataExchangeInterfaceId">目标接口标识</param>
        /// <param name="isAutoPush">是否自动推送 默认：null</param>
        /// <returns>新的模型</returns>
        public override PublicInformation GetOutSitePushModel(PublicInformation model, PublicInformation dbModel, PublicInformation paramModel, PushTargetInfoItemModel targetInfo, Node targetNode, Node sourceNode, string administratorName, string sentToTargetNodeDirectory, string sourceNodeDirectory, bool isRePush = false, int targetDataExchangeInterfaceId = 0, bool? isAutoPush = null)
        {
            // Cross-site push: the body still comes from paramModel.
            model.Content = paramModel.Content;
            // Unlike the on-site variants, the author is read from dbModel, the stored record, so
            // an author supplied in paramModel is ignored here.
            model.Author = dbModel.Author;
            //初始化统计
            model.PcHits = 0;
            // Statistics are reset in the same way as for the on-site pushes.
            model.PadHits = 0;
            model.PhoneHits = 0;
            model.WeiXinHits = 0;
            //进行设置默认值
            model.HistoryId = 0;
            //清空对象
            model.PublicInformationCollectionTrackList = null;

            //清空信息属性字典
            model.CustomerCategory = null;
            // Category dictionaries are cleared for the cross-site copy too.
            model.GroupCategory = null;
            model.ThemeCategory = null;

            // Set to false even though the target is on another site.
            model.IsExternalSite = false;
            // targetDataExchangeInterfaceId and isAutoPush are forwarded to the base without
            // change.
            return base.GetOutSitePushModel(model, dbModel, paramModel, targetInfo, targetNode, sourceNode, administratorName, sentToTargetNodeDirectory, sourceNodeDirectory, isRePush, targetDataExchangeInterfaceId, isAutoPush);
        }

        /// <summary>
        /// 替换完整路径
        /// </summary>
        /// <param name="model">内容模型</param>
        public override void ReplaceFullPath(PublicInformation model)
        {
            //获取当前站点域名
            var siteDomainName = SiteHelper.GetDefaultSiteUrl(SiteLogic.GetSiteByDefaultSiteId);

            // Body rewriting is skipped when Content is null or empty, so such a record leaves
            // this method with its body unchanged.
            if (!string.IsNullOrEmpty(model.Content))
            {
                // Upload paths in the body are prefixed with the default site's domain through the
                // path helper.
                model.Content = PathHelper.ReplaceUploadPath(siteDomainName,model.Content);
                // Every occurrence of the text data-powerurl=" gets the domain inserted right
                // after the quote; for example, data-powerurl="/a/b" becomes
                // data-powerurl="{domain}/a/b", where {domain} is siteDomainName.
                model.Content = model.Content.Replace("data-powerurl=\"",$"data-powerurl=\"{siteDomainName}");
            }
            if (!string.IsNullOrEmpty(model.FeaturedImage))
            {
                // The featured image is rebuilt as the domain followed by the value
                // GetContentUrlAsync gives for the stored path; null or empty images are left
                // alone.
                model.FeaturedImage = $"{siteDomainName}{PathHelper.GetContentUrlAsync(model.FeaturedImage)}";
            }
        }

        #endregion



        #region 重写IsSameContent


        /// <summary>
        ///是否相同的内容
        /// </summary>
        /// <param name="newModel">新的内容</param>
        /// <param name="sourceModel">原始内容</param>
        /// <returns>是否相同的内容</returns>
        public override bool IsSameContent(PublicInformation newModel, PublicInformation sourceModel)
        {
            // Null bodies are normalized to empty strings on both models, so the comparisons below
            // never see null; the models passed in are changed as a side effect.
            newModel.Content = newModel.Content ?? string.Empty;
            sourceModel.Content = sourceModel.Content ?? string.Empty;
            // Both branches also require the base comparison to pass. When the source has a
            // positive UserId, the bodies are compared after RemoveHtml is applied to each, so
            // differences that RemoveHtml removes do not count.
            if (sourceModel.UserId > 0)
                return base.IsSameContent(newModel, sourceModel) &&
                       string.Equals(newModel.Content.RemoveHtml(), sourceModel.Content.RemoveHtml());

            // Otherwise the bodies must match exactly with an ordinal comparison; for example, a
            // body of "a" and a body of "a " are different.
            return base.IsSameContent(newModel, sourceModel) &&
                   string.Equals(newModel.Content, sourceModel.Content);
        }

        #endregion


        #region 重写DeleteImpl


        /// <summary>
        /// 获取指定历史记录列表
        /// </summary>
        /// <param name="contentId">内容id</param>
        /// <returns>历史列表</returns>
        protected override IEnumerable<BaseHistory> GetHistoriesById(int contentId)
        {
            // Selects history rows whose SourceId equals the content id, which is the link that
            // Add sets on creation.
            return publicInformationHistoryLogic.GetMany(h => h.SourceId == contentId);
        }

        /// <summary>
        /// 获取被删除的记录类型
        /// </summary>
        /// <returns>被删除的记录类型</returns>
        protected override DeletedRecordType GetDeletedRecordType()
        {
            // Always the PublicInformation record type, so deleted-record entries from this logic
            // are tagged as public information.
            return DeletedRecordType.PublicInformation;
        }

        #endregion
    }
}
