/*
 * Serves the admin pages where one site browses the content that other sites and external sites
 * share through the data center, and copies ("adopts") chosen items into one of its own nodes. The
 * GET Collection action builds the adoption form, with a site dropdown and a category. The POST
 * Collection action turns shared-data ids into content ids and adds an adjusted copy of each
 * source item that passes the duplicate checks. Details, GetCollectionList and GetLatestCollection
 * read the shared-data rows and their content for display. The two Draw actions count adopted
 * content per site and return bar-chart options as a string.
 */
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using DradeZo.Foundation.EChart;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebChart;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Principal;
using IModel = DradeZo.Modules.ContentManage.Models.IContent;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 站内采用数据控制器
    /// </summary>
    /// <typeparam name="TModel">内容模型实体类型</typeparam>
    /// <typeparam name="TViewModel">内容模型视图模型类型</typeparam>
    /// <typeparam name="TLogic">业务逻辑类型</typeparam>
    [LicensedModule("ContentManage")]
    [AdminAuthorize("DataCenter", "SiteSharedData", "Manage")]
    [Area("ContentManage")]
    public class BaseSiteDataCenterController<TModel, TViewModel, TLogic> : BaseDataCenterController<TModel, TViewModel, TLogic> 
        where TModel : class, IModel,new() where TViewModel : class, IViewContent,new() where TLogic : BaseContentLogic<TModel>
    {
        private readonly CategorySiteLogic categorySiteLogic;
        private readonly SharedDataLogic sharedDataLogic;
        private readonly ContentMoldLogic contentMoldLogic;
        private readonly SiteLogic siteLogic;
        private readonly NodeLogic nodeLogic;
        private readonly ContentExtendFieldLogic contentExtendFieldLogic;
        private readonly BaseContentLogicHelper baseContentLogicHelper;
        private readonly IManagerProvider managerProvider;
        /// <summary>
        /// Created once in the constructor with the database-backed implementation. It queues index
        /// updates for adopted items that are approved.
        /// </summary>
        private readonly DradeZo.Infrastructure.FulltextSearch.IndexManage.IIndexInstructionProvider indexInstructionProvider;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="logic">业务逻辑</param>
        /// <param name="categoryLogic">分类数据业务逻辑</param>
        /// <param name="externalSiteLogic">外站数据业务逻辑</param>
        /// <param name="categorySiteLogic">分类站点关联数据业务逻辑</param>
        /// <param name="sharedDataLogic">共享数据业务逻辑</param>
        /// <param name="contentMoldLogic">内容模型业务逻辑</param>
        /// <param name="siteLogic">站点业务逻辑</param>
        /// <param name="nodeLogic">节点业务逻辑</param>
        /// <param name="contentExtendFieldLogic">内容扩展字段业务逻辑</param>
        /// <param name="baseContentLogicHelper">内容业务逻辑辅助类</param>
        /// <param name="managerProvider">管理员提供者</param>
        /// <param name="indexInstructionProviderFactory">索引指令提供者工厂</param>
        /// <param name="logger">日志</param>
        protected BaseSiteDataCenterController(TLogic logic, 
            CategoryLogic categoryLogic, 
            ExternalSiteLogic externalSiteLogic,
            CategorySiteLogic categorySiteLogic, 
            SharedDataLogic sharedDataLogic, 
            ContentMoldLogic contentMoldLogic,
            SiteLogic siteLogic, 
            NodeLogic nodeLogic, 
            ContentExtendFieldLogic contentExtendFieldLogic,
            BaseContentLogicHelper baseContentLogicHelper, 
            IManagerProvider managerProvider,
            IIndexInstructionProviderFactory indexInstructionProviderFactory,
            ILogger<BaseSiteDataCenterController<TModel, TViewModel, TLogic>> logger)
            : base(logic,categoryLogic, externalSiteLogic, logger)
        {
            this.categorySiteLogic = categorySiteLogic;
            this.sharedDataLogic = sharedDataLogic;
            this.contentMoldLogic = contentMoldLogic;
            this.siteLogic = siteLogic;
            this.nodeLogic = nodeLogic;
            this.contentExtendFieldLogic = contentExtendFieldLogic;
            this.baseContentLogicHelper = baseContentLogicHelper;
            this.managerProvider = managerProvider;
            // The factory is asked for the Database implementation, so index work from this
            // controller is recorded through that provider and not done at once.
            indexInstructionProvider = indexInstructionProviderFactory.CreateProvider(IndexInstructionProviderImplementationType.Database);
        }

        #region 采用分类表单

        /// <summary>
        /// 采用分类表单
        /// </summary>
        /// <param name="categoryId">分类Id</param>
        [HttpGet]
        public ActionResult Collection(int categoryId)
        {
            // The title is filled only when nothing earlier set it. The empty catch means a
            // failing display-name lookup leaves both ModelDisplayName and PageTitle unset.
            if (ViewBag.PageTitle == null)
            {
                try
                {
                    ViewBag.ModelDisplayName = GetModelDisplayName(typeof(TViewModel));
                    ViewBag.PageTitle = ViewBag.ModelDisplayName + "管理";
                }
                catch (Exception)
                {
                }
            }

            var externalSiteInfo = ExternalSiteLogic.GetAll();
            // The view gets a JSON object that maps each external site id to its name plus the
            // "（外站）" (external site) suffix, so the client can label rows that come from external
            // sites.
            ViewBag.ExternalSiteInfo = Newtonsoft.Json.JsonConvert.SerializeObject(externalSiteInfo.ToDictionary(x => x.ExternalSiteId, x => x.ExternalSiteName + "（外站）"));

            var dataSource = siteLogic.GetSelectListItems().ToList();
            foreach (var m in externalSiteInfo)
            {
                var siteSelectListItem = new SelectListItem();
                siteSelectListItem.Text = m.ExternalSiteName;
                // External sites share the dropdown with local sites, so their values carry the
                // "ExternalSiteId_" prefix to tell them apart from plain local site ids. For
                // example, external site 7 becomes "ExternalSiteId_7".
                siteSelectListItem.Value = "ExternalSiteId_" + m.ExternalSiteId;
                dataSource.Add(siteSelectListItem);
            }
            InjectDataSource("SiteId", dataSource);

            // The category gives the page header and the content mold id. The view uses that mold
            // id to limit adoption to nodes of the same mold.
            var category = CategoryLogic.GetEntity(c => c.CategoryId == categoryId);
            ViewBag.ContentHeader = category.CategoryName;
            ViewBag.MoldId = category.ModuleMoldId;

            // The view path is built from the entity type name. A TModel named Article resolves to
            // ~/Admin/Views/ContentManage/DataCenter/Article/Collection.cshtml.
            return View("~/Admin/Views/ContentManage/DataCenter/" + typeof (TModel).Name + "/Collection.cshtml", new TViewModel());
        }

        /// <summary>
        /// 采用分类表单提交结果
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Collection(ICollection<int> ids, int nodeId, int moldId, string approve, string autoSync, int categoryId, bool isBackToManage = false)
        {
            // The target node must have a mold, and that mold must equal the category's moldId
            // posted by the form. Otherwise the adopted copies would not fit the node's content
            // model.
            var moldIdOfNode = nodeLogic.GetEntity(c => c.NodeId == nodeId).MoldId;
            if (moldIdOfNode == null)
            {
                return WarningMessage("请选择拥有模型的节点！");
            }
            if (moldIdOfNode != moldId)
            {
                return WarningMessage("请选择相同模型的节点！");
            }
            //禁止采用
            var categorySite = categorySiteLogic.GetEntity(c => c.CategoryId == categoryId && c.SiteId == SiteContext.Current.SiteId && c.IsExternalSite == false);
            if (!categorySite.AllowedAdopt)
            {
                return WarningMessage("此站点下，该分类不允许被采用！");
            }

            //采用数据
            var sharedDataLogic = this.sharedDataLogic;
            bool isExternalArticleRepeat = false;
            // The posted ids are shared-data row ids, not content ids. Each shared row's DataId
            // points at the source content, so this step turns the selection into content ids.
            List<int> sourceDataIds =
              sharedDataLogic.GetMany(x => ids.Contains(x.Id)).Select(x => x.DataId).ToList();
            List<TModel> model =
                Logic.AsNoTracking().Where(x => sourceDataIds.Contains(x.ContentId)).ToList();
            // An item is skipped in three cases, and each skip only raises
            // isExternalArticleRepeat. The cases are an external item already copied into this
            // node as local content, an item that comes from the current site itself, and an item
            // from another site that is already copied into this node.
            foreach (var item in model)
            {
                // The duplicate test looks for a local row (ExternalSiteId null) in the target
                // node whose SourceId is this content id. That is the shape the else branch gives
                // to every copy it adds.
                if (item.ExternalSiteId != null && Logic.Exists(x => x.SourceId == item.ContentId && x.NodeId == nodeId && x.ExternalSiteId == null))
                {
                    isExternalArticleRepeat = true;
                    continue;
                }
                else if (item.SourceSiteId == SiteContext.Current.SiteId && item.ExternalSiteId == null)
                {
                    isExternalArticleRepeat = true;
                    continue;
                }
                else if (item.SourceSiteId != SiteContext.Current.SiteId && item.ExternalSiteId == null && Logic.Exists(x => x.SourceId == item.ContentId && x.NodeId == nodeId && x.ExternalSiteId == null))
                {
                    isExternalArticleRepeat = true;
                    continue;
                }
                else
                {
                    item.NodeId = nodeId;
                    // SourceId is taken from ContentId before Add, so the copy keeps a link to the
                    // content it came from. Both the duplicate checks above and the
                    // AlreadyCollection flags elsewhere rely on this link.
                    item.SourceId = item.ContentId;
                    item.BelongSiteId = SiteContext.Current.SiteId;
                    // Any non-empty approve value gives Approve, and null or empty gives
                    // PendingAudit. autoSync below is read the same way.
                    item.Status = string.IsNullOrEmpty(approve) ? Status.PendingAudit : Status.Approve;
                    item.CreateTime = DateTime.Now;
                    item.AutoSync = string.IsNullOrEmpty(autoSync) ? false : true;
                    //模型页清空
                    item.ContentViewPath = null;

                    //外站id清空
                    item.ExternalSiteId = null;

                    Logic.Add(item);

                    // The route URL is updated after Add, and the content cache is cleared, for
                    // the copy that was just added.
                    Logic.UpdateContentRouteUrl(item);
                    //删除内容缓存
                    baseContentLogicHelper.DeleteContentCache(item);

                    //增加更新索引任务
                    if (item.IsApprove())
                    {
                        indexInstructionProvider.AddUpdateInstruction(Logic.GetIndexContentProviderName(), item.ContentId);
                    }
                }
            }
            // The partial-success message wins over isBackToManage. When one item of three was
            // skipped, the other two are still added and the reply is "除重复数据和本站数据外，其他数据采用成功！" (all
            // except duplicate and own-site data adopted).
            if (isExternalArticleRepeat)
            {
                return SuccessMessage("除重复数据和本站数据外，其他数据采用成功！");
            }
            else if (isBackToManage)
            {
                return SuccessMessage("采用成功！", Url.AdminAction("Collection", new { categoryId }));
            }
            // The default reply is a script that shows the success message, hides the #myModal
            // dialog and reloads the #datagrid grid.
            return JavaScript("new pe.ui.message(\"采用成功！\",\"success\");$('#myModal').modal('hide');" + "$('#datagrid').jqGrid().trigger('reloadGrid');");
        }
        #endregion

        #region 查看详情
        /// <summary>
        /// 查看详情
        /// </summary>
        /// <param name="id">数据Id</param>
        [HttpGet]
        public ActionResult Details(int id = 0)
        {
            // The id is a shared-data id, and its DataId is the content id that is loaded and
            // shown.
            var sharedData = sharedDataLogic.GetEntity(id);
            var dataId = sharedData.DataId;
            ViewBag.SharedDataId = id;
            var model = Logic.GetEntity(dataId);

            // The mapping configuration is built on every call. It maps TModel onto TViewModel by
            // AutoMapper's convention of matching member names.
            var mapper = new MapperConfiguration(cfg => cfg.CreateMap<TModel, TViewModel>()).CreateMapper();
            var modelModel = mapper.Map<TModel, TViewModel>(model);
            modelModel.SyncTime = sharedData.SyncTime;
            //已经采用
            modelModel.AlreadyCollection = Logic.Exists(x => x.SourceId == dataId && x.BelongSiteId == SiteContext.Current.SiteId && x.NodeId != null);
            if (model.IsApprove())
            {
                modelModel.AuditStatus = AuditStatus.Audited;
            }
            else
            {
                modelModel.AuditStatus = AuditStatus.Unaudited;
            }

            ViewBag.CategoryId = sharedData.CategoryId;

            // Local shared data shows the source site and the submitter. External shared data
            // shows the external site's name instead.
            if (!sharedData.IsExternalSite)
            {
                modelModel.Site = siteLogic.GetEntity(c => c.SiteId == sharedData.SiteId);
                ViewBag.SiteName = modelModel.Site.SiteName;

                // When the admin lookup finds nobody, the stored submitter name is shown as is.
                // When SyncTime is null, ?. yields null and only a trailing space follows the
                // name.
                var administrator = managerProvider.GetAdministratorByAdminName(sharedData.SubmittingPerson);
                if (administrator != null)
                {
                    // The nickname is shown instead of the login name when the administrator
                    // exists, followed by the sync time when one is set.
                    modelModel.SubmittingPerson = administrator.NickName + " " + sharedData.SyncTime?.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    modelModel.SubmittingPerson = sharedData.SubmittingPerson + " " + sharedData.SyncTime?.ToString("yyyy-MM-dd HH:mm:ss");
                }
            }
            else
            {
                // The external site is found through the content's ExternalSiteId. When no site
                // matches, the label falls back to "外站Id：" followed by the raw id.
                var externalSite = ExternalSiteLogic.GetEntity(x => x.ExternalSiteId == model.ExternalSiteId);
                string externalSiteName = string.Empty;
                if (externalSite == null)
                {
                    externalSiteName = "外站Id：" + model.ExternalSiteId;
                }
                else
                {
                    externalSiteName = externalSite.ExternalSiteName + "(外站)";
                }
                // The external label is left empty when the content itself has no ExternalSiteId.
                ViewBag.ExternalSiteName = null == model.ExternalSiteId ? string.Empty : externalSiteName;

                // The submitter line joins the external label, the submitter name and the sync
                // time, separated by spaces.
                modelModel.SubmittingPerson = ViewBag.ExternalSiteName + " " + sharedData.SubmittingPerson + " " + sharedData.SyncTime?.ToString("yyyy-MM-dd HH:mm:ss");
            }

            var contentExtendFieldLogic = this.contentExtendFieldLogic;
            // Extended fields come from the shared row's category mold, not from the content. They
            // are loaded, prepared for the request, filled from the stored ExtendContent and
            // handed to the view.
            var moldId = sharedData.Category.ModuleMoldId;
            ViewBag.MoldId = moldId;
            var fields = contentExtendFieldLogic.GetMany(x => x.MoldId == moldId);
            contentExtendFieldLogic.InjectExtendFieldList(fields, HttpContext);
            modelModel.ExtendContentObject.InitExtendContent(fields.ToList<BaseExtendField>(), model.ExtendContent);
            InjectDataSource("ExtendFieldList", fields);

            if (ViewBag.PageTitle == null)
            {
                try
                {
                    ViewBag.PageTitle = "查看" + GetModelDisplayName(typeof(TModel));
                }
                catch (Exception)
                {
                }
            }

            // The inputter's nickname is looked up separately from the submitter shown above.
            ViewBag.AdminNickName = managerProvider.GetAdministratorNickNameByAdminName(model.Inputter);
            // Content with a LinkUrl points elsewhere, so the body and the related photos are
            // hidden from the display view.
            if(!string.IsNullOrEmpty(modelModel.LinkUrl))
            {
                InjectPropertyDynamicMetadata("Content",new DynamicPropertySetting{ShowForDisplay =false });
                InjectPropertyDynamicMetadata("ArticleRelatedPhotos", new DynamicPropertySetting { ShowForDisplay = false });
            }

            return View("~/Admin/Views/ContentManage/DataCenter/" + typeof(TModel).Name + "/SiteDetails.cshtml", modelModel);
        }
        #endregion

        #region 查询采用分类Json数据集
        /// <summary>
        /// 查询采用分类Json数据集
        /// </summary>
        /// <param name="searchParameters">查询参数</param>
        /// <returns>采用分类Json数据集</returns> 
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult GetCollectionList(PageSearchParameters searchParameters)
        {
            // Uses the base list query, restricted to shared-data rows whose AuditStatus is
            // Audited.
            return GetDataCenterDataList(searchParameters, x => x.AuditStatus == AuditStatus.Audited);
        }
        #endregion

        #region 最新采用

        /// <summary>
        /// 从数据中心中获取最新采用数据
        /// </summary>
        /// <param name="moldType">内容模型类型</param>
        [HttpGet]
        public ActionResult GetLatestCollection(string moldType)
        {
            // The result of TryParse is ignored. An unknown moldType leaves type at
            // default(MoldType), and the molds of that default type are used.
            MoldType type;
            Enum.TryParse(moldType, out type);
            var moldIds = contentMoldLogic.GetMany(c => c.MoldType == type).Select(c => c.MoldId);

            // 查询当前站点下所选内容模型下，允许被采用，并且被允许的分类
            int currentSiteId = SiteContext.Current.SiteId;
            // The categories kept are ContentManage categories whose mold is one of the chosen
            // type and which the current site may adopt.
            var categoryIds = categorySiteLogic.GetMany(c => c.Category.ModuleName == "ContentManage" && moldIds.Contains(c.Category.ModuleMoldId) && c.AllowedAdopt && c.SiteId == currentSiteId).Select(c => c.CategoryId);
            var categorys = CategoryLogic.GetMany(c => categoryIds.Contains(c.CategoryId)).ToList();

            //采用中心数据
            var query = from c in Logic.Repository.DbContext.SharedDataSet
                        where categoryIds.Contains(c.CategoryId) && c.AuditStatus == AuditStatus.Audited
                        select c;
            //站内共享数据
            var sharedData = query.OrderByDescending(c => c.SyncTime).Take(20).Where(c => c.IsExternalSite == false).ToList();
            var sharedDataIds = sharedData.Select(c => c.DataId);
            var contents = Logic.Repository.DbSet.Where(c => sharedDataIds.Contains(c.ContentId)).ToList();
            var sites = Logic.Repository.DbContext.Sites.ToList();
            // The URL base points at this controller's Details action. Each entry appends "/" plus
            // the shared-data Id, the same id that Details expects.
            string url = Url.AdminAction("Details", "sitedatacenter" + typeof(TModel).Name, "ContentManage", true);
            // The inner joins drop shared rows whose content, site or category is missing. The
            // filter keeps a row when SyncTime is null, EffectiveDays is 0, or the sync is newer
            // than today's midnight minus EffectiveDays. With EffectiveDays 7, an item synced
            // eight days ago is dropped.
            var datas = sharedData.Join(contents, d => d.DataId, c => c.ContentId, (d, c) => new { d, c })
                .Join(sites, a => a.d.SiteId, s => s.SiteId, (a, s) => new { a, s })
                .Join(categorys, a => a.a.d.CategoryId, g => g.CategoryId, (a, g) => new { a, g })
                .Where(a => a.a.a.d.SyncTime == null || a.g.EffectiveDays == 0 || a.a.a.d.SyncTime > DateTime.Now.Date.AddDays(-a.g.EffectiveDays))
                .Select(a => new ViewModels.DataCenterContentDataSimpleViewModel
                {
                    ContentId = a.a.a.d.Id,
                    DataId = a.a.a.d.DataId,
                    Title = a.a.a.c.Title,
                    SiteName = a.a.s.SiteName,
                    SyncTime = a.a.a.d.SyncTime.GetValueOrDefault(),
                    DetailsUrl = url + "/" + a.a.a.d.Id,
                    AlreadyCollection = false
                });
            //外站数据
            var externalSites = ExternalSiteLogic.GetAll().ToList();
            // External rows join on ExternalSiteId in place of the local site table, and they are
            // not filtered by the category's effective days.
            var externalSharedData = query.OrderByDescending(c => c.SyncTime).Take(20).Where(c => c.IsExternalSite == true).ToList();
            var externalSharedDataIds = externalSharedData.Select(c => c.DataId);
            var externalContents = Logic.Repository.DbSet.Where(c => externalSharedDataIds.Contains(c.ContentId)).ToList();

            var externalDatas = externalSharedData.Join(externalContents, d => d.DataId, c => c.ContentId, (d, c) => new { d, c })
                .Join(externalSites, a => a.d.SiteId, s => s.ExternalSiteId, (a, s) => new { a, s })
                .Select(a => new ViewModels.DataCenterContentDataSimpleViewModel
                {
                    ContentId = a.a.d.Id,
                    DataId = a.a.d.DataId,
                    Title = a.a.c.Title,
                    SiteName = a.s.ExternalSiteName + "（外站）",
                    SyncTime = a.a.d.SyncTime.GetValueOrDefault(),
                    DetailsUrl = url + "/" + a.a.d.Id,
                    AlreadyCollection = false
                });

            // The merged list is sorted newest first. AlreadyCollection is then set per item with
            // one Exists query each, using the same rule as in Details.
            var allDatas = datas.Concat(externalDatas).OrderByDescending(d => d.SyncTime).ToList();
            foreach (var item in allDatas)
            {
                item.AlreadyCollection = Logic.Exists(x => x.SourceId == item.DataId && x.BelongSiteId == currentSiteId && x.NodeId != null);
            }

            // The list is serialized to a string first, so Json returns a JSON-encoded string that
            // the client has to parse a second time.
            var viewDatas = JsonConvert.SerializeObject(allDatas);

            return Json(viewDatas);
        }

        #endregion


        /// <summary>
        /// 异步请求绘制内容柱状图
        /// </summary>
        /// <returns>content返回echart图表对象内容</returns>
        [HttpGet]
        public string DrawHiringBar()
        {
            int currentSiteId = SiteContext.Current.SiteId;
            List<ChartData> charts = new List<ChartData>();
            // This is the Sites set, despite the variable name contents. Its list of site ids and
            // names forms the chart categories.
            var contents = Logic.Repository.DbContext.Sites;

            // These are rows the current site adopted from another local site: placed in a node of
            // NodeType 0, belonging here, with a different non-null source site, and not external.
            var dataSource =
                 Logic.Repository.DbSet.Where(
                     c =>
                         c.SourceSiteId != null && c.NodeId != null && c.Node.NodeType == 0 &&
                         c.BelongSiteId == currentSiteId && c.SourceSiteId != currentSiteId && c.ExternalSiteId == null);
            var siteList =
               (from a in contents select new { a.SiteId, a.SiteName }).ToList();
            // This is a left join from every site, so a site with no adopted rows still appears.
            // DefaultIfEmpty adds one null for it, and Count(d != null) turns that into 0. The
            // current site always gets 0, because the source filter excludes it.
            var contentCountBySites = siteList.GroupJoin(dataSource, a => a.SiteId, c => c.SourceSiteId, (a, j1) => new { a, j1 })
                 .SelectMany(a => a.j1.DefaultIfEmpty(), (a, j2) => new { s = a.a, j2 })
                 .GroupBy(c => c.s, c => c.j2)
                 .OrderBy(c => c.Count(d => (d != null)))
                 .Select(g => new ChartData
                 {
                     Category = g.Key.SiteName,
                     Series =
                         new List<int> { g.Count(d => (d != null)) }
                 });
            // All external content is loaded, whatever site it belongs to, and left-joined to the
            // external-site names. Rows whose site cannot be found get a null name.
            var externalContents = Logic.GetMany(x => x.ExternalSiteId != null).ToList();
            var externalSites = ExternalSiteLogic.GetAll().ToList();
            var records = externalContents.GroupJoin(
                     externalSites,
                     a => a.ExternalSiteId.Value,
                     b => b.ExternalSiteId,
                     (a, bb) => new { a, bb }).SelectMany(a => a.bb.DefaultIfEmpty(), (a, b) => new
                     {
                         ContentId = a.a.ContentId,
                         NodeId = a.a.NodeId,
                         SourceId = a.a.SourceId,
                         SourceSiteId = a.a.SourceSiteId,
                         BelongSiteId = a.a.BelongSiteId,
                         ExternalSiteName = b == null ? null : b.ExternalSiteName
                     }).ToList();
            // These are content ids of external items whose external site is known. Only local
            // copies in the current site whose SourceId is one of them are counted.
            var contentCountByExternalSites = records.Where(c => c.ExternalSiteName != null).Select(c => c.ContentId);
            var dataSourceExternal =
                Logic.GetMany(
                    c =>
                        c.NodeId != null && c.BelongSiteId != null && c.BelongSiteId == SiteContext.Current.SiteId &&
                        c.ExternalSiteId == null && contentCountByExternalSites.Contains(c.SourceId)).ToList();
            // The copies are grouped by the external site name of their source, and the count per
            // name becomes one bar with the "（外站）" suffix.
            var contentCountExternalSites = dataSourceExternal
                .GroupJoin(records, p => p.SourceId, q => q.ContentId, (p, qq) => new { p, qq })
                .SelectMany(a => a.qq.DefaultIfEmpty(), (a, q) => new { q.ExternalSiteName, a.p.ContentId })
                .GroupBy(p => p.ExternalSiteName)
                .Select(g => new ChartData
                {
                    Category = g.Select(o => o.ExternalSiteName).FirstOrDefault() + "（外站）",
                    Series = new List<int> { g.Count() }
                }).ToList();

            // The final ascending sort by count covers both lists, so local and external bars are
            // mixed by size.
            var all = contentCountBySites.Concat(contentCountExternalSites).OrderBy(c => c.Series[0]);

            charts.AddRange(all);

            // The tooltip and the toolbox are hidden, and animation is turned on.
            var option = new Option
            {
                Tooltip = new Tooltip
                {
                    Show = false,
                    BorderRadius = 5,
                    Trigger = "axis"
                },
                Animation = true,
                Toolbox = new Toolbox { Show = false }
            };
            // One series rule is given, so the single count in each ChartData.Series shows under
            // the name "录用数" (hire count).
            var seriesConstraint = new SeriesConstraint
            {
                Rules = new List<SeriesRule>
                    {
                        new SeriesRule
                        {
                            DisplayName = "录用数",
                        },
                    },
            };

            // The chart helper turns the options, the bar type, the data and the series rule into
            // the string that this action returns.
            return ChartDataInitialization.ChartOptionDataInitialization(option, ChartType.Bar, charts, seriesConstraint);
        }
        /// <summary>
        /// 异步请求绘制采用柱状图
        /// </summary>
        /// <returns>content返回echart图表对象内容</returns>
        [HttpGet]
        public string DrawAdoptedBar()
        {
            int currentSiteId = SiteContext.Current.SiteId;
            List<ChartData> charts = new List<ChartData>();
            var contents = Logic.Repository.DbContext.Sites;
            // This is the reverse of DrawHiringBar: content that came from the current site and
            // now belongs to other sites. It is grouped by the adopting site through BelongSiteId.
            var dataSource =
                Logic.Repository.DbSet.Where(
                    c =>
                        c.SourceSiteId != null && c.NodeId != null && c.Node.NodeType == 0 &&
                        c.BelongSiteId != currentSiteId && c.SourceSiteId == currentSiteId && c.ExternalSiteId==null);


            var siteList =
                (from a in contents select new { a.SiteId, a.SiteName }).ToList();

            // The same left join and null-free count as in DrawHiringBar. Every site shows up, and
            // a site that adopted nothing counts 0.
            var contentCountBySites = siteList.GroupJoin(dataSource, a => a.SiteId, c => c.BelongSiteId, (a, j1) => new { a, j1 })
                .SelectMany(a => a.j1.DefaultIfEmpty(), (a, j2) => new { s = a.a, j2 })
                .GroupBy(c => c.s, c => c.j2)
                .OrderBy(c => c.Count(d => (d != null)))
                .Select(g => new ChartData
                {
                    Category = g.Key.SiteName,
                    Series =
                        new List<int> { g.Count(c => (c != null)) }
                });

            // Only local sites are charted here, and the external-site part of DrawHiringBar has
            // no counterpart.
            charts.AddRange(contentCountBySites);
            var option = new Option
            {
                Tooltip = new Tooltip
                {
                    Show = false,
                    BorderRadius = 5,
                    Trigger = "axis"
                },
                Animation = true,
                Toolbox = new Toolbox { Show = false }
            };
            var seriesConstraint = new SeriesConstraint
            {
                Rules = new List<SeriesRule>
                    {
                        new SeriesRule
                        {
                            // The single series is labelled "被采用数" (times adopted).
                            DisplayName = "被采用数",
                        },
                    },
            };
            return ChartDataInitialization.ChartOptionDataInitialization(option, ChartType.Bar, charts, seriesConstraint);
        }
    }
}
