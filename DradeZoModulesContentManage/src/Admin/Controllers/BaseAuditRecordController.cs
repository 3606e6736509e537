/*
 * Serves the admin pages that list content items together with who approved them at each audit
 * step, for one content type per derived controller. The content type comes from the generic
 * record type's name or the controller's route name with the AuditRecord suffix removed, so a
 * derived class must be named after a MoldType member. Grid requests go GetListJson → GetPagedList
 * → GetFinalList, and exports go ExportAuditRecord → GetExportAuditRecordList → GetAllList →
 * GetFinalList. GetFinalList flattens each row into an ExpandoObject with fixed fields plus one
 * name/reviewer pair per step. The export code reads those pairs back by counting dictionary keys,
 * so the two must change together.
 */
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System.Dynamic;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 所有审核记录管理控制器的基类
    /// TModel是继承IAuditRecord接口的实体类
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public abstract class BaseAuditRecordController<TModel, TLogic> : AdminSubordinateController<TModel, TLogic>
        where TModel : class, IAuditRecord, new()
        where TLogic : BaseAuditRecordLogic<TModel>
    {
        /// <summary>
        /// Logic services and providers used to resolve nodes, content types, audit processes,
        /// reviewer names and site permissions; all are supplied by the constructor.
        /// </summary>
        private readonly AuditProcessLogic auditProcessLogic;
        private readonly AuditProcessStepLogic auditProcessStepLogic;
        private readonly NodeLogic contentNodeLogic;
        private readonly ContentMoldLogic contentMoldLogic;
        private readonly NodePermissionSetRelationLogic nodePermissionSetRelationLogic;
        private readonly IManagerProvider managerProvider;
        private readonly IUserProvider userProvider;
        private readonly PurviewHelper purviewHelper;

        /// <summary>
        /// Key prefixes for the per-step columns: GetFinalList writes keys such as
        /// AuditProcessStepsName0 and AdministratorNickName0, and ExportAuditRecord rebuilds the
        /// same keys to read them back.
        /// </summary>
        private readonly string administratorNickName = "AdministratorNickName";
        private readonly string auditProcessStepsName = "AuditProcessStepsName";

        /// <summary>
        /// Passes the record logic and logger to the base controller and keeps the other
        /// dependencies for the actions below.
        /// </summary>
        protected BaseAuditRecordController(TLogic logic,
            AuditProcessLogic auditProcessLogic,
            AuditProcessStepLogic auditProcessStepLogic,
            NodeLogic contentNodeLogic,
            ContentMoldLogic contentMoldLogic,
            NodePermissionSetRelationLogic nodePermissionSetRelationLogic,
            IManagerProvider managerProvider,
            IUserProvider userProvider,
            PurviewHelper purviewHelper,
            ILogger<BaseAuditRecordController<TModel, TLogic>> logger)
            : base(logic, logger)
        {
            this.auditProcessLogic = auditProcessLogic;
            this.auditProcessStepLogic = auditProcessStepLogic;
            this.contentNodeLogic = contentNodeLogic;
            this.contentMoldLogic = contentMoldLogic;
            this.nodePermissionSetRelationLogic = nodePermissionSetRelationLogic;
            this.managerProvider = managerProvider;
            this.userProvider = userProvider;
            this.purviewHelper = purviewHelper;
        }

        /// <summary>
        /// Renders the statistics view with a blank record, which the new() constraint on TModel
        /// makes possible.
        /// </summary>
        [HttpGet]
        public ActionResult PushStatistics()
        {
            return View(new TModel());
        }

        /// <summary>
        /// Fills the ViewBag for the listing page, then defers to the base Manage action for the
        /// actual view.
        /// </summary>
        [HttpGet]
        public override ActionResult Manage()
        {
            var superordinateId = SuperordinateId;
            // Derives the content type from the route's controller name, e.g. controller
            // "ArticleAuditRecord" becomes "article" and MoldUrl becomes
            // "articleAuditRecord/Manage".
            ViewBag.MoldType = ControllerContext.RouteData.Values["controller"].ToString().ToLower().Replace("auditrecord", string.Empty);

            ViewBag.MoldUrl = ViewBag.MoldType + "AuditRecord" + "/Manage";
            int[] permissionNodeIds = contentNodeLogic.GetNodeIds();

            var currentNode = contentNodeLogic.GetEntity(superordinateId);
            var data = contentNodeLogic.GetAll();
            if (currentNode != null)
            {
                // Keeps the nodes whose Left/Right range encloses the current node's range, which
                // in nested-set order means the current node and its ancestors. It also drops
                // nodes the user lacks permission for, and sorting by Left orders the path from
                // the top down.
                ViewBag.NodeList = data.Where(x => x.Left <= currentNode.Left && x.Right >= currentNode.Right && permissionNodeIds.Contains(x.NodeId)).OrderBy(o => o.Left).ToList();
                ViewBag.NodeName = currentNode.NodeName;
            }


            // With a node selected, only content types of its child nodes that have a type are
            // offered. At the root (id 0), every typed node of the current site is used instead.
            if (superordinateId != 0)
            {
                var childNodesWithMold = contentNodeLogic.GetChildNodeList(superordinateId).Where(n => n.MoldId.HasValue);
                var moldIds = childNodesWithMold.Select(x => x.MoldId);
                var molds = contentMoldLogic.GetMany(x => moldIds.Contains(x.MoldId)).ToList();
                ViewBag.MoldList = molds.Select(c => c.MoldType).Distinct();
            }
            else
            {
                var moldIds = contentNodeLogic.GetMany(n => n.MoldId != null && n.SiteId == SiteContext.Current.SiteId).Select(x => x.MoldId).ToList();
                var molds = contentMoldLogic.GetMany(x => moldIds.Contains(x.MoldId)).ToList();
                ViewBag.MoldList = molds.Select(c => c.MoldType).Distinct();
            }

            // The deepest audit process level under this node decides how many step columns the
            // page shows and which step names fill their headers.
            ViewBag.maxSteps = contentNodeLogic.GetAllNodesMaxSteps(superordinateId);
            ViewBag.allStepsName = Logic.GetAllStepsNameByLevel(ViewBag.maxSteps);
            return base.Manage();
        }

        /// <summary>
        /// Redirects to Manage on the controller matching TModel, carrying the node, status and the
        /// raw filter and page-source query values along.
        /// </summary>
        [Business.ExistsNode]
        [HttpGet]
        public ActionResult ManageContent(int superordinateId, int? status)
        {
            // Turns the record type name into a content type, e.g. ArticleAuditRecord becomes
            // MoldType.Article; Enum.Parse throws if no member matches.
            var moldType = (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name.Replace("AuditRecord", string.Empty));

            var pageSourceType = Request.Get("pagesourcetype");
            var filterParams = Request.Get("filterparams");

            var routeValues = new { superordinateId, status, filterparams = filterParams, pagesourcetype = pageSourceType};
            return RedirectToAdminAction("Manage", moldType + "AuditRecord", routeValues);
        }


        /// <summary>
        /// 根据需要的审核步骤数量生成审核操作记录对象
        /// </summary>
        [HttpGet]
        public List<Object> GetFinalList(int maxSteps, IPagedList<Object> list)
        {
            // Builds one flat row per item and returns rows in input order. Each row carries eight
            // fixed fields, then AuditProcessStepsName{i} and AdministratorNickName{i} for each
            // step column.
            List<Object> finalList = new List<Object>();
            var auditProcessLogic = this.auditProcessLogic;
            var auditProcessStepLogic = this.auditProcessStepLogic;
            foreach (dynamic material in list)
            {
                int nodeId = material.NodeId;
                int contentId = material.ContentId;

                dynamic modelObject = new ExpandoObject();
                modelObject.ContentId = material.ContentId;
                modelObject.NodeName = contentNodeLogic.GetEntity(nodeId).NodeName;
                modelObject.Title = material.Title;
                // The inputter is shown by administrator nickname. When that is empty and the item
                // has a nonzero UserId, the front-end user's nickname is used, which may itself be
                // null.
                dynamic adminName = managerProvider.GetAdministratorNickNameByAdminName(material.Inputter, true);
                if (string.IsNullOrEmpty(adminName) && material.UserId != 0)
                {
                    var userByUserId = userProvider.GetUserByUserId(material.UserId);
                    adminName = userByUserId?.NickName;
                }
                modelObject.Inputter = adminName;
                modelObject.CreateTime = material.CreateTime.ToString("yyyy-MM-dd");
                modelObject.PublicationForm = material.PublicationForm;
                modelObject.SecretMatters = material.SecretMatters;
                modelObject.Department = material.Department;

                List<AuditRecordViewModel> html = new List<AuditRecordViewModel>();
                // With no audit levels there is a single final-review column, filled from the
                // record whose step is null.
                if (maxSteps == 0)
                {
                    AuditRecordViewModel item = new AuditRecordViewModel();
                    TModel model = Logic.GetEntity(x => x.NodeId == nodeId && x.ContentId == contentId && x.AuditProcessSteps == null);
                    item.AuditProcessStepsName = "终审";
                    if (model != null)
                    {
                        item.AdministratorNickName = model.Administrator.NickName;
                    }
                    else
                    {
                        item.AdministratorNickName = string.Empty;
                    }
                    html.Add(item);
                }
                else
                {
                    // Looks up the current site's audit process whose level equals maxSteps; its
                    // steps supply the column labels by matching step status to the index.
                    var auditprocess = auditProcessLogic.GetEntity(x => x.SiteId == SiteContext.Current.SiteId && x.AuditProcessLevel == maxSteps);
                    for (int i = 0; i < maxSteps; i++)
                    {
                        AuditRecordViewModel item = new AuditRecordViewModel();
                        // The record for step i gives that column's reviewer. The null-step record
                        // is fetched as well, because it serves as the final reviewer when the
                        // last step has no record of its own.
                        TModel model = Logic.GetEntity(x => x.NodeId == nodeId && x.ContentId == contentId && x.AuditProcessSteps == i);
                        TModel entity = Logic.GetEntity(x => x.NodeId == nodeId && x.ContentId == contentId && x.AuditProcessSteps == null);
                        string auditProcessStepName = auditProcessStepLogic.GetEntity(x => x.AuditProcessStepStatus == i && x.AuditProcessId == auditprocess.AuditProcessId).AuditProcessStepName;
                        // The last column is always labelled as final review instead of its
                        // configured step name; with maxSteps 3, columns 0 and 1 take step names
                        // and column 2 is final review.
                        if (i + 1 == maxSteps)
                        {
                            item.AuditProcessStepsName = "终审";
                        }
                        else
                        {
                            item.AuditProcessStepsName = auditProcessStepName;
                        }
                        // Reviewer choice: the step's own record first, then the null-step record
                        // only on the last column, otherwise an empty string so every column key
                        // exists in every row.
                        if (model != null)
                        {
                            item.AdministratorNickName = model.Administrator.NickName;
                        }
                        else if (i + 1 == maxSteps && entity != null)
                        {
                            item.AdministratorNickName = entity.Administrator.NickName;
                        }
                        else
                        {
                            item.AdministratorNickName = string.Empty;
                        }
                        html.Add(item);
                    }
                }
                // Writes the pairs through the expando's dictionary view, because the key names
                // are built at run time.
                for (int i = 0; i < html.Count; i++)
                {
                    IDictionary<string, object> dictionary = (IDictionary<string, object>)modelObject;
                    dictionary[auditProcessStepsName + i.ToString()] = html[i].AuditProcessStepsName;
                    dictionary[administratorNickName + i.ToString()] = html[i].AdministratorNickName;
                }
                finalList.Add(modelObject);
            }
            return finalList;
        }

        /// <summary>
        /// Same flattening as the paged overload, used for the unpaged export list; both bodies
        /// must stay in step.
        /// </summary>
        [HttpGet]
        public List<Object> GetFinalList(int maxSteps, IEnumerable<Object> list)
        {
            List<Object> finalList = new List<Object>();
            var auditProcessLogic = this.auditProcessLogic;
            var auditProcessStepLogic = this.auditProcessStepLogic;
            foreach (dynamic material in list)
            {
                int nodeId = material.NodeId;
                int contentId = material.ContentId;

                dynamic modelObject = new ExpandoObject();
                modelObject.ContentId = material.ContentId;
                modelObject.NodeName = contentNodeLogic.GetEntity(material.NodeId).NodeName;
                modelObject.Title = material.Title;
                dynamic adminName = managerProvider.GetAdministratorNickNameByAdminName(material.Inputter, true);
                if (string.IsNullOrEmpty(adminName) && material.UserId != 0)
                {
                    var userByUserId = userProvider.GetUserByUserId(material.UserId);
                    adminName = userByUserId?.NickName;
                }
                modelObject.Inputter = adminName;
                modelObject.CreateTime = material.CreateTime.ToString("yyyy-MM-dd");
                modelObject.PublicationForm = material.PublicationForm;
                modelObject.SecretMatters = material.SecretMatters;
                modelObject.Department = material.Department;

                List<AuditRecordViewModel> html = new List<AuditRecordViewModel>();
                if (maxSteps == 0)
                {
                    AuditRecordViewModel item = new AuditRecordViewModel();
                    TModel model = Logic.GetEntity(x => x.NodeId == nodeId && x.ContentId == contentId && x.AuditProcessSteps == null);
                    item.AuditProcessStepsName = "终审";
                    if (model != null)
                    {
                        item.AdministratorNickName = model.Administrator.NickName;
                    }
                    else
                    {
                        item.AdministratorNickName = string.Empty;
                    }
                    html.Add(item);
                }
                else
                {
                    var auditprocess = auditProcessLogic.GetEntity(x => x.SiteId == SiteContext.Current.SiteId && x.AuditProcessLevel == maxSteps);
                    for (int i = 0; i < maxSteps; i++)
                    {
                        AuditRecordViewModel item = new AuditRecordViewModel();
                        TModel model = Logic.GetEntity(x => x.NodeId == nodeId && x.ContentId == contentId && x.AuditProcessSteps == i);
                        TModel entity = Logic.GetEntity(x => x.NodeId == nodeId && x.ContentId == contentId && x.AuditProcessSteps == null);
                        string auditProcessStepName = auditProcessStepLogic.GetEntity(x => x.AuditProcessStepStatus == i && x.AuditProcessId == auditprocess.AuditProcessId).AuditProcessStepName;
                        if (i + 1 == maxSteps)
                        {
                            item.AuditProcessStepsName = "终审";
                        }
                        else
                        {
                            item.AuditProcessStepsName = auditProcessStepName;
                        }
                        if (model != null)
                        {
                            item.AdministratorNickName = model.Administrator.NickName;
                        }
                        else if (i + 1 == maxSteps && entity != null)
                        {
                            item.AdministratorNickName = entity.Administrator.NickName;
                        }
                        else
                        {
                            item.AdministratorNickName = string.Empty;
                        }
                        html.Add(item);
                    }
                }
                for (int i = 0; i < html.Count; i++)
                {
                    IDictionary<string, object> dictionary = (IDictionary<string, object>)modelObject;
                    dictionary[auditProcessStepsName + i.ToString()] = html[i].AuditProcessStepsName;
                    dictionary[administratorNickName + i.ToString()] = html[i].AdministratorNickName;
                }
                finalList.Add(modelObject);
            }
            return finalList;
        }

        /// <summary>
        /// Returns one page of items for the node and its descendants of the resolved content type.
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public IPagedList<Object> GetPagedList(PageSearchParameters searchParameters, int nodeId)
        {
            ContentMold contentMold = new ContentMold();
            // The incoming sort column is always replaced, so results are ordered by content id.
            searchParameters.SortColumn = "ContentId";
            // The type defaults to the one named by TModel but switches to the node's own content
            // type when the node has one.
            MoldType moldType = (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name.Replace("AuditRecord", string.Empty));

            if (nodeId > 0)
            {
                var node = contentNodeLogic.GetEntity(x => x.NodeId == nodeId);
                if (node != null && node.MoldId.HasValue)
                {
                    contentMold = contentMoldLogic.GetEntity(x => x.MoldId == node.MoldId.Value);
                    moldType = contentMold?.MoldType ?? moldType;
                }
            }
            int maxSteps = 0;
            maxSteps = contentNodeLogic.GetAllNodesMaxSteps(nodeId);
            IPagedList<Object> list = null;
            // Collects the ids of the node and its descendants that match the type; the paged
            // query is limited to them.
            var childrenNodeIds = contentNodeLogic.GetNodeIds(nodeId, 0, moldType);
            if (nodeId > 0)
            {
                list = Logic.GetArticlePageList(childrenNodeIds, searchParameters, moldType);
            }
            else
            {
                list = Logic.GetArticlePageList(childrenNodeIds, searchParameters, moldType);
            }
            return list;
        }
        /// <summary>
        /// Unpaged counterpart of GetPagedList for export, also sorted by content id. It always
        /// uses the type named by TModel and does not look at the node's content type.
        /// </summary>
        [HttpGet]
        public IEnumerable<Object> GetAllList(PageSearchParameters searchParameters, int nodeId)
        {
            ContentMold contentMold = new ContentMold();
            searchParameters.SortColumn = "ContentId";
            MoldType moldType = (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name.Replace("AuditRecord", string.Empty));

            int maxSteps = 0;
            maxSteps = contentNodeLogic.GetAllNodesMaxSteps(nodeId);
            IEnumerable<Object> list = null;
            var childrenNodeIds = contentNodeLogic.GetNodeIds(nodeId, 0, moldType);
            if (nodeId > 0)
            {
                list = Logic.GetArticleAllPageList(childrenNodeIds, searchParameters, moldType);
            }
            else
            {
                list = Logic.GetArticleAllPageList(childrenNodeIds, searchParameters, moldType);
            }
            return list;
        }

        /// <summary>
        /// Renders the content tree navigation for audit pages, passing the node, archive flag and
        /// two site permission checks to the view.
        /// </summary>
        [HttpGet]
        public ActionResult Navigation(int? nodeId, string viewName, bool includeArchivedNode = true)
        {
            if (nodeId.HasValue)
            {
                ViewBag.nodeId = nodeId;
            }
            // The view reads these flags to decide whether data-center collection and
            // special-topic links are offered.
            var isDataCenterAuthorized = purviewHelper.SiteAuthorize(nameof(DataCenter), "SiteSharedData", "Collection");
            var isSpecialAuthorized = purviewHelper.SiteAuthorize(nameof(ContentManage), "Special", "Manage");

            ViewBag.IsDataCenterAuthorized = isDataCenterAuthorized;
            ViewBag.IsSpecialAuthorized = isSpecialAuthorized;
            ViewBag.IncludeArchivedNode = includeArchivedNode;

            if (!string.IsNullOrEmpty(viewName))
            {
                // The name is joined into a fixed folder path, so names with separators, a colon,
                // a tilde or ".." are refused with 400; "NavigationX" passes, "../Shared/X" does
                // not.
                if (!IsPlainViewName(viewName))
                {
                    return BadRequest();
                }
                return View("~/Admin/Views/ContentManage/ContentHome/" + viewName + ".cshtml");
            }
            return View("~/Admin/Views/ContentManage/ContentHome/NavigationAuditRecord.cshtml");
        }

        /// <summary>
        /// True only when the name contains none of / \ : ~ and no "..".
        /// </summary>
        private static bool IsPlainViewName(string viewName)
        {
            return viewName.IndexOfAny(new[] { '/', '\\', ':', '~' }) < 0 && !viewName.Contains("..");
        }

        /// <summary>
        /// Grid endpoint: gets the page, then swaps the grid's data source for flattened rows while
        /// keeping the paging info from the original list. An empty grid is returned when no list
        /// comes back.
        /// </summary>
        [NotSiteConstraintDataPurview]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult GetListJson(PageSearchParameters searchParameters, int nodeId)
        {
            int maxSteps = 0;
            GridResult grid = new GridResult();

            IPagedList<Object> list = null;

            list = GetPagedList(searchParameters, nodeId);

            if (list != null)
            {
                grid = GridResult.Create(list);
                maxSteps = contentNodeLogic.GetAllNodesMaxSteps(nodeId);
                grid.DataSource = GetFinalList(maxSteps, list);
            }

            return grid;
        }


        /// <summary>
        /// Flattened rows for every matching item, unpaged, with step columns sized by the node's
        /// deepest audit level.
        /// </summary>
        [HttpGet]
        [NotSiteConstraintDataPurview]
        public List<Object> GetExportAuditRecordList(PageSearchParameters searchParameters, int nodeId)
        {
            int maxSteps = 0;
            var finalListData = new List<object>();
            IEnumerable<Object> list = null;
            list = GetAllList(searchParameters, nodeId);
            maxSteps = contentNodeLogic.GetAllNodesMaxSteps(nodeId);
            finalListData = GetFinalList(maxSteps, list);
            return finalListData;
        }

    

        /// <summary>
        /// Exports the flattened rows as a spreadsheet: five fixed columns followed by one reviewer
        /// column per audit step.
        /// </summary>
        [HttpGet]
        [AllActionLog]
        public ActionResult ExportAuditRecord(PageSearchParameters gridParameters, int nodeId)
        {
            var rows = GetExportAuditRecordList(gridParameters, nodeId);

            List<Dictionary<string,object>> itemMaps = new List<Dictionary<string,object>>();
            // Fixed columns map row keys to the display headers used in the sheet.
            var colName = new List<Dictionary<string,string>>()
            {
                new Dictionary<string,string> { { "Name", "ContentId" },{ "DisplayName","内容Id" }},
                new Dictionary<string,string> { { "Name", "NodeName" },{ "DisplayName","所属节点" }},
                new Dictionary<string,string> { { "Name", "Title" },{ "DisplayName","标题" }},
                new Dictionary<string,string> { { "Name", "Inputter" },{ "DisplayName","录入者" }},
                new Dictionary<string,string> { { "Name", "CreateTime" },{ "DisplayName","审核时间" }}
            };
            // Step headers come from the first row's step labels; with no rows the sheet has only
            // the fixed columns.
            if(rows.Any())
            {
                IDictionary<string, object> dictionary = (IDictionary<string, object>)rows.ToList()[0];
                // A row holds eight fixed keys, the five here plus three others, and two keys per
                // step, so with 3 steps it has 14 keys and (14 − 3 − 5) / 2 = 3 step columns. With
                // maxSteps 0 there is one column.
                int count = (dictionary.Count - 3 - colName.Count) / 2;
                for (int i = 0; i < count; i++)
                {
                    // Each step column reads the reviewer key, while its header is that step's
                    // label, e.g. the final-review label for the last one.
                    colName.Add(new Dictionary<string, string> { { "Name", administratorNickName + i.ToString() }, { "DisplayName", dictionary[auditProcessStepsName + i.ToString()].ToString() } });
                }
            }
            foreach (var model in rows)
            {
                var itemMap = new Dictionary<string, object>();
                IDictionary<string, object> dic = (IDictionary<string, object>)model;
                itemMap.Add("ContentId", dic["ContentId"]);
                itemMap.Add("NodeName", dic["NodeName"]);
                itemMap.Add("Title", dic["Title"]);
                itemMap.Add("Inputter", dic["Inputter"]);
                itemMap.Add("CreateTime", dic["CreateTime"]);
                // Same step count as above, (keys − 8) / 2, so each row's reviewer values line up
                // with the headers.
                int count = (dic.Count - 8) / 2;
                for (int i = 0; i < count; i++)
                {
                    itemMap.Add(administratorNickName + i.ToString(), dic[administratorNickName + i.ToString()]);
                }
                itemMaps.Add(itemMap);
            }
            // Hands the rows and column definitions to the export helper with the sheet title.
            return ExportHelper.ToExcel(Logger, MetadataProvider,itemMaps, colName, "审核人员列表");
        }
    }
}
