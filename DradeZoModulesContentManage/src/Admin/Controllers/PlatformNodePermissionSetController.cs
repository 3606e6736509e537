using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
#if Modules_ContentManage_Node
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class PlatformNodePermissionSetController : AdminController<NodePermissionSet, NodePermissionSetLogic>
    {
        private readonly NodePermissionLogic nodePermissionLogic;

        private readonly NodePermissionSetPermissionLogic nodePermissionSetPermissionLogic;

        public PlatformNodePermissionSetController(NodePermissionSetLogic logic,
            NodePermissionLogic nodePermissionLogic,
            NodePermissionSetPermissionLogic nodePermissionSetPermissionLogic,
            ILogger<PlatformNodePermissionSetController> logger)
            : base(logic, logger)
        {
            this.nodePermissionLogic = nodePermissionLogic;
            this.nodePermissionSetPermissionLogic = nodePermissionSetPermissionLogic;
        }

        /// <inheritdoc />
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult GetList(PageSearchParameters searchParameters)
        {
            var gridResult = new GridResult();
            var results = Logic.GetPagedList(searchParameters, m => m.SiteId == null);
            gridResult.SetDataSource(results);
            gridResult.PageCount = results.PageCount;
            gridResult.PageIndex = results.PageIndex;
            gridResult.TotalItemCount = results.TotalItemCount;
            return gridResult;
        }

        /// <inheritdoc />
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult Create(NodePermissionSet model)
        {
            model.SiteId = null;
            return base.Create(model);
        }

        /// <inheritdoc />
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult Modify(NodePermissionSet model)
        {
            model.SiteId = null;
            return base.Modify(model);
        }

        /// <inheritdoc />
        protected override void OnEditExecuting(NodePermissionSet model)
        {
            var drpNodePermissionItems = nodePermissionSetPermissionLogic.GetSelectListItems(drp => drp.PermissionSetId == model.NodePermissionSetId);
            InjectDataSource(drp => drp.NodePermissions, drpNodePermissionItems);
            InjectPropertyDynamicMetadata(pi => pi.SiteId, new DynamicPropertySetting { ShowForEdit = false });
        }

        /// <inheritdoc />
        protected override void OnDetailsExecuting(NodePermissionSet model)
        {
            InjectPropertyDynamicMetadata(pi => pi.SiteId, new DynamicPropertySetting { ShowForDisplay = false });

            if (model.NodePermissions == null)
            {
                model.NodePermissions = nodePermissionLogic.GetMany(s => s.PermissionSetId == model.NodePermissionSetId).ToList();
            }

            foreach (var item in model.NodePermissions)
            {
                item.DisplayPermission = nodePermissionSetPermissionLogic.GetRolePermission(item.Permission).DisplayPermission;
            }
        }

        /// <inheritdoc />		
        protected override void OnDataChangedActionExecuted(ActionExecutedContext filterContext)
        {
            base.OnDataChangedActionExecuted(filterContext);
            Logic.ClearCache();
            nodePermissionLogic.ClearCache();
        }
    }
#endif
}
