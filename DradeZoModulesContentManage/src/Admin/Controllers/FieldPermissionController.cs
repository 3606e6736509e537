/*
 * Admin MVC controller for field-level permissions on content molds (content models). It lists
 * molds in a grid, builds a page for editing one mold's permissions, and returns a mold's
 * permission fields as a grid. It saves by deleting the existing rows and recreating them from the
 * posted view model. Field permissions are tied to the node permission sets of the current site,
 * taken from SiteContext.Current.SiteId. Field user permissions are tied only to the mold. After
 * data-changing actions, the logic cache is cleared so later reads see the saved rows.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容模块控制器
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class FieldPermissionController : AdminSubordinateController<FieldPermission, FieldPermissionLogic>
    {
        #region 属性

        /// <summary>
        /// Logic services injected through the constructor; the base class receives the
        /// FieldPermissionLogic, which is reached through Logic.
        /// </summary>
        private readonly FieldUserPermissionLogic fieldUserPermissionLogic;
        private readonly ContentMoldLogic contentMoldLogic;
        private readonly NodePermissionSetLogic nodePermissionSetLogic;
        private readonly ContentExtendFieldLogic contentExtendFieldLogic;

        public FieldPermissionController(FieldPermissionLogic logic
            , FieldUserPermissionLogic fieldUserPermissionLogic, ContentMoldLogic contentMoldLogic
            , NodePermissionSetLogic nodePermissionSetLogic, ContentExtendFieldLogic contentExtendFieldLogic, ILogger<FieldPermissionController> logger)
            : base(logic, logger)
        {
            this.fieldUserPermissionLogic = fieldUserPermissionLogic;
            this.contentMoldLogic = contentMoldLogic;
            this.nodePermissionSetLogic = nodePermissionSetLogic;
            this.contentExtendFieldLogic = contentExtendFieldLogic;
        }

        #endregion 属性

        /// <summary>
        /// 内容模型字段权限管理(内容模型管理)
        /// </summary>
        /// <returns>内容模型字段权限管理</returns>
        [HttpGet]
        public ActionResult FieldPermissionManage()
        {
            return View(new ContentMold());
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult GetContentMoldList(PageSearchParameters searchParameters)
        {
            var gridResult = new GridResult();

            // With NotPage set, the whole filtered list is returned; TotalItemCount is the list
            // length, and PageCount and PageIndex are left unset.
            if (searchParameters.NotPage)
            {
                List<ContentMold> list = contentMoldLogic.GetPagedListByComplexFilter(searchParameters).ToList();

                gridResult.SetDataSource(list);
                gridResult.TotalItemCount = list.Count;

                return gridResult;
            }
            // Paged path: all paging values are copied from the paged list the logic returns.
            var pagedList = contentMoldLogic.GetPagedListByComplexFilter(searchParameters);
            gridResult.SetDataSource(pagedList);
            gridResult.TotalItemCount = pagedList.TotalItemCount;
            gridResult.PageCount = pagedList.PageCount;
            gridResult.PageIndex = pagedList.PageIndex;
            return gridResult;
        }

        [HttpGet]
        public ActionResult SetFieldPermission(int id)
        {
            ViewBag.moldId = id;
            // Only the current site's node permission sets are loaded, so the page shows and
            // checks permissions for this site alone.
            var nodePermission = nodePermissionSetLogic.GetMany(n => n.SiteId == SiteContext.Current.SiteId).ToList();
            // Each record is projected down to its set id, field name and extend field id; the
            // view reads this anonymous list from ViewBag.
            var permissions = Logic.GetFieldPermissions(id, nodePermission.Select(x => x.NodePermissionSetId).ToList()).Select(x => new { x.NodePermissionSetId, x.FieldName, x.ExtendFieldId }).ToList();
            // User-level field permissions are loaded by mold id only, with no site filter.
            var db = fieldUserPermissionLogic.GetFieldUserPermissions(id).ToList();
            ViewBag.nodePermissionSets = nodePermission.ToDictionary(x => x.NodePermissionSetId, x => x.NodePermissionSetName);
            ViewBag.fieldPermissions = permissions;
            ViewBag.fieldUserPermissions = db;
            return View(new FieldPermissionViewModel());
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult SaveFieldPermission(MoldFieldPermissionsViewModel moldFieldPermissionsViewModel)
        {
            List<int> nodePermissionSetIds = this.nodePermissionSetLogic.GetMany(x => x.SiteId == SiteContext.Current.SiteId).Select(x => x.NodePermissionSetId).ToList();
            // Only this mold's rows that belong to the current site's permission sets are deleted,
            // so rows for other sites' sets stay in place.
            List<int> delFieldPermissionIds = this.Logic.GetMany(x => x.MoldId == moldFieldPermissionsViewModel.MoldId && nodePermissionSetIds.Contains(x.NodePermissionSetId)).Select(x => x.Id).ToList();
            BatchDelete(delFieldPermissionIds);
            // Posted rows for sets outside this site are dropped. For example, with site sets {1,
            // 2} and posted rows for sets 1 and 3, only the row for set 1 is created.
            moldFieldPermissionsViewModel.FieldPermissions = moldFieldPermissionsViewModel.FieldPermissions.Where(x => nodePermissionSetIds.Contains(x.NodePermissionSetId)).ToList();
            foreach (var item in moldFieldPermissionsViewModel.FieldPermissions)
            {
                // MoldId is taken from the view model and overwrites any value posted on the
                // individual rows.
                item.MoldId = moldFieldPermissionsViewModel.MoldId;
            }
            this.Logic.BatchCreate(moldFieldPermissionsViewModel.FieldPermissions);


            // User permissions are replaced for the whole mold, with no site filter, unlike the
            // field permissions above.
            this.fieldUserPermissionLogic.BatchDelete(t => t.MoldId == moldFieldPermissionsViewModel.MoldId);
            // Only entries with an ExtendFieldId are kept, and their FieldName is cleared, so each
            // stored user permission refers to an extend field only.
            moldFieldPermissionsViewModel.FieldUserPermissions = moldFieldPermissionsViewModel.FieldUserPermissions.FindAll(t => t.ExtendFieldId != null).ToList();
            foreach (var item in moldFieldPermissionsViewModel.FieldUserPermissions)
            {
                item.MoldId = moldFieldPermissionsViewModel.MoldId;
                item.FieldName = null;
            }
            this.fieldUserPermissionLogic.BatchCreate(moldFieldPermissionsViewModel.FieldUserPermissions);
            // The mold name goes into the success message, whose link leads back to the
            // SetFieldPermission page for the same mold.
            string moldName = contentMoldLogic.GetEntity(moldFieldPermissionsViewModel.MoldId).MoldName;
            return SuccessMessage("设置" + moldName + "模型字段权限成功！", Url.AdminAction("SetFieldPermission", new { id = moldFieldPermissionsViewModel.MoldId }));
        }

        /// <summary>
        /// 获取模型字段权限
        /// </summary>
        /// <param name="moldId">模型编号</param>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult GetMoldFields(int moldId)
        {
            // The mold type and the mold's extend fields are combined by GetPermissionFields; the
            // result is sent whole, without paging.
            var contentType = contentMoldLogic.GetMoldType(moldId);
            var extendFields = this.contentExtendFieldLogic.GetMany(x => x.MoldId == moldId).ToList();

            List<FieldPermissionViewModel> permissionViewModelList = Logic.GetPermissionFields(contentType, extendFields);

            var gridResult = new GridResult();
            gridResult.SetDataSource(permissionViewModelList);
            gridResult.TotalItemCount = permissionViewModelList.Count;
            return gridResult;
        }

        [HttpGet]
        public ActionResult Navigation()
        {
            // Select list items for the mold picker on the navigation view.
            ViewBag.ContentModelList = contentMoldLogic.GetSelectListItems();
            return View();
        }

        #region 重载方法

        /// <summary>
        /// 查看模型字段权限
        /// </summary>
        /// <param name="id">编号</param>
        [HttpGet]
        public override ActionResult Details(int id = default)
        {
            ViewBag.ModelId = id;
            var model = Logic.GetEntity(x => x.Id == id);
            ViewBag.SuperordinateId = ModelTypeData.GetSuperordinateIdValue(model);
            // An id with no matching record returns 404 before any title is set or the base
            // details hook runs.
            if (model == null)
            {
                return NotFound();
            }
            // A title already set in ViewBag is kept; the default details title is used only when
            // none is present.
            if (ViewBag.PageTitle == null)
                ViewBag.PageTitle = GetDetailsPageTitle();
            base.OnDetailsExecuting(model);
            return View(model);
        }

        #endregion

        #region 私有方法

        protected override void OnDataChangedActionExecuted(ActionExecutedContext filterContext)
        {
            // Clears the field permission logic's cache so later reads do not return rows from
            // before the change.
            Logic.ClearCache();
        }
        #endregion
    }
}
