/*
 * Generic API controller base that serves site and node lookup data for a content type, with each
 * subclass fixing the content model, its logic class and its history types through the four type
 * parameters. The constructor receives every collaborator from dependency injection and splits
 * them: some go into protected properties that derived controllers use, the rest into private
 * readonly fields used by actions in this class. The actions shown only read data: they list
 * enabled sites, return one site's public access details, and return the node tree of a site
 * narrowed to nodes whose content can still be changed. Results are projected into anonymous
 * objects, so only the listed fields reach the JSON response.
 */
using AutoMapper;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Down;
using DradeZo.Foundation.History;
using DradeZo.Foundation.MediatR;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.DataCenter;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Api
{
    /// <summary>
    /// 泛型内容表API基本Action
    /// </summary>
    [Area("ContentManage")]
    public partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : BaseApiController

        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// Private readonly fields are visible only inside this class, so derived controllers reach
        /// shared services through the protected properties instead.
        /// </summary>
        private readonly SiteAllowDesignatedSiteRelationLogic siteAllowDesignatedSiteRelationLogic;
        private readonly SiteLogic siteLogic;
        private readonly ArticleTagLogic articleTagLogic;
        private readonly PhotoTagLogic photoTagLogic;
        private readonly NodeLogic nodeLogic;
        private readonly NodeService nodeService;
        private readonly ContentMoldService contentMoldService;
        private readonly NodeAllowDesignatedSiteRelationLogic nodeAllowDesignatedSiteRelationLogic;
        private readonly ContentBaseService<TModel> contentBaseService;
        private readonly BaseContentLogicHelper baseContentLogicHelper;
        private readonly IManagerProvider managerProvider;
        private readonly IFulltextSearchProvider fulltextSearchProvider;
        private readonly StringExtensionsHelper stringExtensionsHelper;
        private readonly IDownloadProvider downloadProvider;
        private readonly IUserProvider userProvider;
        private readonly IIndexInstructionProvider indexInstructionProvider;
        private readonly IPowerCache powerCache;
        private readonly ILogger<BaseContentController<TModel, TLogic, THistory, THistoryLogic>> logger;
        private readonly StaticHtmlContentHelper staticHtmlContentHelper;
        private readonly THistoryLogic tHistory;
        private readonly ContentMoldLogic contentMoldLogic;
        private readonly AdministratorLogic administratorLogic;
        private readonly ArticleLogic articleLogic;
        private readonly WebApiHelper webApiHelper;
        private readonly ContentLogic contentLogic;
        private readonly SiteHelperBusiness siteHelperBusiness;

        /// <summary>
        /// Dependency injection supplies every argument, so registering a subclass requires all of
        /// these services to be resolvable or the controller cannot be constructed.
        /// </summary>
        public BaseContentController(
            TLogic logic,
            CategorySiteLogic categorySiteLogic,
            SharedDataLogic sharedDataLogic,
            CategoryRelationLogic categoryRelationLogic,
            DataExchangeInterfaceLogic dataExchangeInterfaceLogic,
            SiteAllowDesignatedSiteRelationLogic siteAllowDesignatedSiteRelationLogic,
            SiteLogic siteLogic,
            ArticleTagLogic articleTagLogic,
            PhotoTagLogic photoTagLogic,
            NodeLogic nodeLogic, NodeService nodeService,
            UserNodeSubscribeService userNodeSubscribeService,
            UserLikesRecordService userLikesRecordService,
            UserBrowseRecordService userBrowseRecordService,
            UserFavoritesRecordService userFavoritesRecordService,
            ContentExtendFieldService contentExtendFieldService,
            NodeTrafficService nodeTrafficService,
            NodeReferenceRelationService nodeReferenceRelationService,
            ContentMoldService contentMoldService,
            NodeAllowDesignatedSiteRelationLogic nodeAllowDesignatedSiteRelationLogic,
            ContentBaseService<TModel> contentBaseService,
            BaseContentLogicHelper baseContentLogicHelper,
            IManagerProvider managerProvider,
            IFulltextSearchProvider fulltextSearchProvider,
            StringExtensionsHelper stringExtensionsHelper,
            IDownloadProvider downloadProvider,
            IUserProvider userProvider,
            IIndexInstructionProviderFactory indexInstructionProviderFactory,
            IPowerCache powerCache,
            ILogger<BaseContentController<TModel, TLogic, THistory, THistoryLogic>> logger,
            StaticHtmlContentHelper staticHtmlContentHelper,
            THistoryLogic tHistory,
            ContentMoldLogic contentMoldLogic,
            AdministratorLogic administratorLogic,
            ContentLogic contentLogic,
            ArticleLogic articleLogic,
            WebApiHelper webApiHelper,
            SiteHelperBusiness siteHelperBusiness
            )
        {
            // Each of these services is stored in a protected property rather than a private
            // field, which is what makes it usable from derived controllers.
            this.Logic = logic;
            this.CategorySiteLogic = categorySiteLogic;
            this.SharedDataLogic = sharedDataLogic;
            this.CategoryRelationLogic = categoryRelationLogic;
            this.DataExchangeInterfaceLogic = dataExchangeInterfaceLogic;
            this.UserNodeSubscribeService = userNodeSubscribeService;
            this.UserLikesRecordService = userLikesRecordService;
            this.UserBrowseRecordService = userBrowseRecordService;
            this.UserFavoritesRecordService = userFavoritesRecordService;
            this.ContentExtendFieldService = contentExtendFieldService;
            this.NodeTrafficService = nodeTrafficService;
            this.NodeReferenceRelationService = nodeReferenceRelationService;
            this.siteAllowDesignatedSiteRelationLogic = siteAllowDesignatedSiteRelationLogic;
            this.siteLogic = siteLogic;
            this.articleTagLogic = articleTagLogic;
            this.photoTagLogic = photoTagLogic;
            this.nodeLogic = nodeLogic;
            this.nodeService = nodeService;
            this.contentMoldService = contentMoldService;
            this.nodeAllowDesignatedSiteRelationLogic = nodeAllowDesignatedSiteRelationLogic;
            this.contentBaseService = contentBaseService;
            this.baseContentLogicHelper = baseContentLogicHelper;
            this.managerProvider = managerProvider;

            this.fulltextSearchProvider = fulltextSearchProvider;
            this.stringExtensionsHelper = stringExtensionsHelper;
            this.downloadProvider = downloadProvider;
            this.userProvider = userProvider;
            // Only the factory is injected; the provider is created once here with the database
            // implementation and stays fixed for the lifetime of this controller instance, and the
            // factory itself is not kept.
            this.indexInstructionProvider = indexInstructionProviderFactory.CreateProvider(IndexInstructionProviderImplementationType.Database);

            this.powerCache = powerCache;
            this.logger = logger;
            this.staticHtmlContentHelper = staticHtmlContentHelper;
            this.tHistory = tHistory;
            this.contentMoldLogic = contentMoldLogic;
            this.administratorLogic = administratorLogic;
            this.articleLogic = articleLogic;
            this.webApiHelper = webApiHelper;
            this.contentLogic = contentLogic;
            this.siteHelperBusiness = siteHelperBusiness;
        }



        public string DownloadFileExceptionMessage { get; set; }


        #region 属性

        /// <summary>
        /// 内容表数据操作类
        /// </summary>
        protected TLogic Logic { get; set; }

        /// <summary>
        /// 栏目与站点关联表数据操作类
        /// </summary>
        protected CategorySiteLogic CategorySiteLogic { get; }
        /// <summary>
        /// 共用数据表数据操作类
        /// </summary>
        protected SharedDataLogic SharedDataLogic { get; }

        /// <summary>
        /// 栏目关联表数据操作类
        /// </summary>
        protected CategoryRelationLogic CategoryRelationLogic { get; }

        /// <summary>
        /// 数据交换接口操作类
        /// </summary>
        protected DataExchangeInterfaceLogic DataExchangeInterfaceLogic { get; }

        /// <summary>
        /// 用户节点订阅表数据操作类
        /// </summary>
        protected UserNodeSubscribeService UserNodeSubscribeService { get; }

        /// <summary>
        /// 用户点赞记录表数据接口
        /// </summary>
        protected UserLikesRecordService UserLikesRecordService { get; }

        /// <summary>
        /// 用户浏览记录表数据操作类
        /// </summary>
        protected UserBrowseRecordService UserBrowseRecordService { get; }

        /// <summary>
        /// 用户收藏记录表数据操作类
        /// </summary>
        protected UserFavoritesRecordService UserFavoritesRecordService { get; }

        /// <summary>
        /// 内容扩展字段表数据操作类
        /// </summary>
        protected ContentExtendFieldService ContentExtendFieldService { get; }

        /// <summary>
        /// 节点流量统计数据操作类
        /// </summary>
        protected NodeTrafficService NodeTrafficService { get; }

        /// <summary>
        /// 内容关联数据操作类
        /// </summary>
        protected NodeReferenceRelationService NodeReferenceRelationService { get; }

        /// <summary>
        /// 内容历史表数据操作类
        /// </summary>
        protected THistoryLogic HistoryLogic { get; set; }

        #endregion

        #region 虚方法

        #region 节点数据

        /// <summary>
        /// 获取站点列表 Api
        /// </summary>
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        public virtual IActionResult GetSiteList()
        {
            // Only enabled sites are listed, sorted ascending by their Order value, so sites with
            // equal Order keep whatever order the logic call returns.
            var items = siteLogic.GetEnableSites().OrderBy(x => x.Order);
            // The projection keeps just the id and name, which keeps other site settings out of
            // the public response.
            var list = items.Select(x => new { x.SiteId, x.SiteName }).ToList();
            // The list is wrapped by the base controller's success helper, unlike GetSiteInfo,
            // which returns a bare JsonResult.
            return JsonSuccessResult(list);
        }

        /// <summary>
        /// 获取站点信息
        /// </summary>
        /// <param name="siteId">站点Id</param>
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public virtual IActionResult GetSiteInfo(int siteId)
        {
            // The Enable condition is part of the lookup itself, so an id that exists but is
            // disabled is treated the same as an unknown id.
            var site = siteLogic.GetEntity(x => x.SiteId == siteId && x.Enable);
            // A missing or disabled site produces an HTTP 404 with no body rather than an error
            // payload.
            if (site == null)
            {
                return new NotFoundResult();
            }

            // Only a null URL triggers the fallback; an empty string counts as a stored value and
            // is returned unchanged.
            if (site.ForegroundAccessUrl == null)
            {
                // The computed URL is written onto the fetched site object so the projection below
                // picks it up in the same way as a stored value.
                site.ForegroundAccessUrl = siteHelperBusiness.GetForegroundAccessUrl(site, true, false);
            }

            // Only four fields leave the action, so the response shape stays fixed even if the
            // site entity gains more columns.
            var result = new
            {
                site.SiteId,
                site.SiteName,
                site.ForegroundAccessUrl,
                site.ForegroundAccessMode
            };
            // The anonymous object is serialized directly, without the success wrapper that
            // GetSiteList uses.
            return new JsonResult(result);
        }

        /// <summary>
        /// 根据SiteId,获取所有外部节点
        /// </summary>
        [DisableValidateAntiForgeryToken]
        [ApiDataCache]
        [WebApiAuthorize]
        public IActionResult GetAllExternalSiteNodeList(int siteId, int moldType)
        {
            // A node qualifies only when every condition holds: it belongs to the requested site,
            // it is neither a Link nor a Single node, its content is not marked unchangeable, it
            // is not archived and its status is Open.
            Expression<Func<Node, bool>> filter = n =>
                n.SiteId == siteId && n.NodeType != NodeType.Link && !n.ContentChangeless && n.NodeType != NodeType.Single
                && n.Archived == false && n.NodeStatus == NodeStatus.Open;
            // This ANDs in the ContentChangeless check again; the first expression already holds
            // it, so the set of matching nodes stays the same.
            filter = filter.And(n => !n.ContentChangeless);
            // The empty list is replaced on the next line before it is read.
            var moldIdList = new List<int>();
            // The raw integer is cast to MoldType without range checking, so a value with no named
            // member still casts and simply matches whichever molds, if any, carry that number;
            // the query yields every mold id of that type.
            moldIdList = this.contentMoldLogic.GetMany(x => x.MoldType == (MoldType)moldType).Select(x => x.MoldId).ToList();
            // The mold id list and the node filter are both handed to the node logic, which builds
            // the tree items; the first argument is passed as null.
            var menus = nodeLogic
                .GetFilterTreeListItems(null, siteId, moldIdList, filter)
                .ToList();

            // The projection keeps tree-display fields such as parent ids, the checked and visible
            // flags, the index URL and icon, and drops everything else from the tree items.
            var list = menus.Select(c => new
            {
                c.TreeParentNodeId,
                c.ParentId,
                c.Name,
                c.Enable,
                c.Visible,
                c.Checked,
                c.IndexUrl,
                c.IconSkin,
                c.MoldName,
                c.ContentChangeless,
                c.Identifier
            });
            // The projection is lazy, so it runs when the success helper's result is serialized,
            // over the list already materialized above.
            return JsonSuccessResult(list);
        }

        #endregion
        #endregion
    }
}
