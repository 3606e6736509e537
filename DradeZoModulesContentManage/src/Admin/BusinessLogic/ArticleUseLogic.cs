/*
 * Specializes BaseContentPushLogic for Article. The constructor hands all of its injected
 * collaborators to the base class unchanged, and only two steps are overridden. GetModifyUseModel
 * copies the editable text of one article onto another and resets counters and sharing flags. Add
 * assigns the new ContentId under a lock before calling the base insert.
 */
using NSoup;
using DradeZo.Modules.ContentManage;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Utilities;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Modules.Weibo.Models;
using DradeZo.Foundation.Power;
using DradeZo.Modules.Administration;
using DradeZo.Modules.DataCenter;
using Microsoft.EntityFrameworkCore;
using DradeZo.Modules.DepartmentManage;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Text.Json;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 文章引用
    /// </summary>
    public class ArticleUseLogic : BaseContentPushLogic<Article>
    {
        /// <summary>
        /// 构造文章引用
        /// </summary>
        /// <param name="repository">仓储</param>
        /// <param name="dataExchangeInterfaceLogic"></param>
        /// <param name="articleNotApproveOpinionLogic"></param>
        /// <param name="contentNotApproveOpinionLogic"></param>
        /// <param name="photoNotApproveOpinionLogic"></param>
        /// <param name="videoNotApproveOpinionLogic"></param>
        /// <param name="dispatchDepartmentLogic"></param>
        /// <param name="publicInformationNotApproveOpinionLogic"></param>
        /// <param name="archiveNotApproveOpinionLogic"></param>
        /// <param name="contentNodeLogic"></param>
        /// <param name="contentMoldLogic"></param>
        /// <param name="siteLogic"></param>
        /// <param name="articleLogic"></param>
        /// <param name="articleHistoryLogic"></param>
        /// <param name="nodePermissionSetLogic"></param>
        /// <param name="videoLogic"></param>
        /// <param name="publicInformationLogic"></param>
        /// <param name="archiveLogic"></param>
        /// <param name="photoLogic"></param>
        /// <param name="contentExtendFieldLogic"></param>
        /// <param name="contentLogic"></param>
        /// <param name="nodeReferenceRelationLogic"></param>
        /// <param name="baseContentLogicArticle"></param>
        /// <param name="rabbitMQHelper"></param>
        /// <param name="contentRouteUrlHelperExtend"></param>
        /// <param name="noticeRemindHelper"></param>
        /// <param name="deletedInfoRecorder"></param>
        /// <param name="managerProvider"></param>
        /// <param name="notificationManager"></param>
        /// <param name="urlCacheKeyProvider"></param>
        /// <param name="messageManagerProvider"></param>
        /// <param name="indexInstructionProviderFactory"></param>
        /// <param name="powerCache"></param>
        /// <param name="logger"></param>
        /// <param name="dataBaseOutputCacheProvider"></param>
        /// <param name="administratorLogic"></param>
        /// <param name="siteProvider"></param>
        /// <param name="webApiHelper"></param>
        /// <param name="serviceScopeFactory"></param>
        /// <param name="nodeInformationPermissionHelper"></param>
        /// <param name="departmentCategoryLogic"></param>
        public ArticleUseLogic(
            GenericRepository<Article, ContentManageDbContext> repository, DataExchangeInterfaceLogic dataExchangeInterfaceLogic,
            ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic,
            ContentNotApproveOpinionLogic contentNotApproveOpinionLogic,
            PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic,
            VideoNotApproveOpinionLogic videoNotApproveOpinionLogic, DispatchDepartmentLogic dispatchDepartmentLogic,
            PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic,
            ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic, NodeLogic contentNodeLogic,
            ContentMoldLogic contentMoldLogic, SiteLogic siteLogic, ArticleLogic articleLogic,
            ArticleHistoryLogic articleHistoryLogic, NodePermissionSetLogic nodePermissionSetLogic,
            VideoLogic videoLogic, PublicInformationLogic publicInformationLogic, ArchiveLogic archiveLogic,
            PhotoLogic photoLogic, ContentExtendFieldLogic contentExtendFieldLogic,
            ContentLogic contentLogic, NodeReferenceRelationLogic nodeReferenceRelationLogic,
            BaseContentLogic<Article> baseContentLogicArticle, RabbitMQHelper rabbitMQHelper,
            ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, NoticeRemindHelper noticeRemindHelper,
            DeletedInfoRecorder deletedInfoRecorder, IManagerProvider managerProvider,
            NotificationManager notificationManager, IUrlCacheKeyProvider urlCacheKeyProvider,
            IMessageManagerProvider messageManagerProvider, IIndexInstructionProviderFactory indexInstructionProviderFactory,
            IPowerCache powerCache, ILogger<ArticlePushLogic> logger,
            IDataBaseOutputCacheProvider dataBaseOutputCacheProvider, IContentManageProvider contentManageProvider,
            AdministratorLogic administratorLogic, ISiteProvider siteProvider, WebApiHelper webApiHelper,
            IServiceScopeFactory serviceScopeFactory, NodeInformationPermissionHelper nodeInformationPermissionHelper, GlobalDepartmentCategoryLogic departmentCategoryLogic)
            : base(repository, dataExchangeInterfaceLogic, articleNotApproveOpinionLogic,
                  contentNotApproveOpinionLogic, photoNotApproveOpinionLogic, videoNotApproveOpinionLogic,
                  dispatchDepartmentLogic, publicInformationNotApproveOpinionLogic,
                  archiveNotApproveOpinionLogic, contentNodeLogic, contentMoldLogic, siteLogic, articleLogic, 
                  nodePermissionSetLogic, videoLogic, publicInformationLogic, archiveLogic, contentExtendFieldLogic,
                photoLogic, contentLogic, nodeReferenceRelationLogic, baseContentLogicArticle,
                 rabbitMQHelper, contentRouteUrlHelperExtend, noticeRemindHelper, deletedInfoRecorder, managerProvider, notificationManager, urlCacheKeyProvider,
                  messageManagerProvider, indexInstructionProviderFactory, powerCache, logger, dataBaseOutputCacheProvider,
                    administratorLogic, siteProvider, webApiHelper, serviceScopeFactory, nodeInformationPermissionHelper, departmentCategoryLogic)
        {
        }

        /// <summary>
        /// 获取修改后稿件实体
        /// </summary>
        /// <param name="articleModel"></param>
        /// <param name="model"></param>
        public override Article GetModifyUseModel(Article articleModel, Article model)
        {
            // Only the title, subheading, intact title and content come from model, and the title
            // first passes through FilterTitleSpecialCharacters. The remaining fields of
            // articleModel stay as they were, apart from the resets below.
            articleModel.Title = FilterTitleSpecialCharacters(model.Title);
            articleModel.Subheading = model.Subheading;
            articleModel.TitleIntact = model.TitleIntact;
            articleModel.Content = model.Content;
            // The result starts unshared and untagged: PushToWeibo is false and Tags is null.
            articleModel.PushToWeibo = false;
            articleModel.Tags = null;
            // Every hit counter (PC, pad, phone, WeiXin) restarts at 0.
            articleModel.PcHits = 0;
            articleModel.PadHits=0;
            // WordQuantity is the character length of the text NSoup extracts from the HTML, so
            // markup is not counted; for example, "<p>Hi <b>there</b></p>" gives "Hi there", which
            // is 8. Null content gives 0.
            articleModel.WordQuantity = model.Content == null ? 0 : NSoupClient.Parse( model.Content).Text().Length;
            articleModel.PhoneHits = 0;
            articleModel.WeiXinHits = 0;

            // The same articleModel instance is returned, changed in place.
            return articleModel;
        }

        public override void Add(Article entity)
        {
            // The lock ensures one add's key lookup and base.Add finish before another add in this
            // process starts its lookup.
            lock (Locker)
            {
                // The key comes from AddHelpers.GetCurrentMaxPrimaryKey over ContentId and
                // overwrites whatever id the entity carried.
                entity.ContentId = AddHelpers.GetCurrentMaxPrimaryKey(Repository, null, a => a.ContentId);
                base.Add(entity);
            }
        }

        /// <summary>
        /// The field is static, so every ArticleUseLogic instance in the process shares one lock;
        /// separate processes are not coordinated by it.
        /// </summary>
        private static readonly object Locker = new object();
    }
}
