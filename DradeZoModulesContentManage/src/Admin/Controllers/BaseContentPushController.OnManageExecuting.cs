/*
 * Prepares the view data for the content-push management page of one section. After the base setup
 * it loads the section and reads its audit step statuses. It then resolves the content type from
 * the query or, failing that, from the section. Finally it looks up the section's site and the
 * trail of permitted enclosing sections for navigation, and hands every result to the view through
 * ViewBag.
 */
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Foundation.Web;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic> : AdminSubordinateController<TModel, TLogic>,
            ICustomSiteConstraint<TModel>,ICustomSourceSiteIdConstraint<TModel>            
            where TModel : class, IContent, new()
            where TLogic : BaseContentPushLogic<TModel>
            where TBaseContentLogic : BaseContentLogic<TModel>
    {

        protected override void OnManageExecuting(int nodeId)
        {
            base.OnManageExecuting(nodeId);

            // The navigation trail below keeps only these ids, and only sections whose Left/Right
            // range encloses the current one. For example, a parent at 2–9 encloses a section at
            // 5–6. Ordering by Left lists the trail from the outermost section inward.
            int[] permissionNodeIds = contentNodeLogic.GetNodeIds();
            DradeZo.Modules.ContentManage.Models.Node currentNode = contentNodeLogic.GetEntity(x => x.NodeId == nodeId);
            ViewBag.MoldType = ControllerContext.RouteData.Values["controller"];
            ViewBag.NodeId = nodeId;

            // A null result gives 0, so the view gets a number for the highest audit step status
            // in both branches.
            var auditProcessStepStatus = auditProcessStepLogic.GetAuditProcessStepStatus(nodeId);
            if (auditProcessStepStatus != null)
            {
                ViewBag.MaxAuditProcessStepStatus =  auditProcessStepStatus.Max();
            }
            else
            {
                ViewBag.MaxAuditProcessStepStatus = 0;
            }

            var moldId = Request.Query["moldid"].ToString();
            var mid = 0;
            if (!string.IsNullOrEmpty(moldId))
            {
                ViewBag.MoldId = moldId;
                // A query value that is not a number leaves mid at 0, the same as no value.
                int.TryParse(moldId, out mid);
            }
            else
            {
                // Without a query value, the section's own content type is used when it has one.
                if (currentNode.MoldId != null)
                {
                    ViewBag.moldId = currentNode.MoldId.Value;
                    mid = currentNode.MoldId.Value;
                }
            }

            // mid is 0 when neither the query nor the section supplies a content type; then no
            // mold is found and the current mold type is null.
            ContentMold contentMold = Logic.ContentMoldLogic.GetEntity(x => x.MoldId == mid);
            ViewBag.CurrentMoldType = contentMold?.MoldType;
            ViewBag.NodeName = currentNode.NodeName;

            var currentSite = siteLogic.GetEntity(s => s.SiteId == currentNode.SiteId);
            ViewBag.SiteName = currentSite.SiteName;
            ViewBag.SiteId = currentSite.SiteId;

            // 导航
            ViewBag.NodeList = contentNodeLogic.GetAll()
                .Where(x => x.Left <= currentNode.Left && x.Right >= currentNode.Right && permissionNodeIds.Contains(x.NodeId))
                .OrderBy(o => o.Left)
                .ToList();  //获取当前站点下所有父级栏目
        }

    }
}
