/*
 * Serves the admin pages for node update-warning rules on top of a generic subordinate-entity
 * controller, which supplies listing and editing. It adds two detail actions and clears the rule
 * logic's cache after data-changing actions. Single and batch deletion first ask the node logic
 * whether any node still references a rule through NodeUpdateCycleId, so a referenced rule is
 * never passed on for deletion.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 更新预警规则设置
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    [AdminAuthorize("PlatPerformanceConfig", null, null)]
    public class NodeUpdateCycleController : AdminSubordinateController<NodeUpdateCycle, NodeUpdateCycleLogic>
    {
        /// <summary>
        /// Consulted only to check whether nodes still reference a rule before deletion.
        /// </summary>
        private readonly NodeLogic nodeLogic;
        //构造函数
        public NodeUpdateCycleController(NodeUpdateCycleLogic logic, NodeLogic nodeLogic,
            ILogger<NodeUpdateCycleController> logger) : base(logic, logger)
        {
            this.nodeLogic = nodeLogic;
        }

        #region 节点更新情况统计-更新预警规则设置-详细


        /// <summary>
        /// 更新预警规则编辑
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [AdminAuthorize("Performance", "NodeUpdateCycleStatistics", "Manage")]
        [HttpGet]
        public ActionResult NodeUpdateCycleDetails(int id = 0)
        {
            ViewBag.ModelId = id;
            NodeUpdateCycle nodeUpdateCycle = Logic.GetEntity(id);
            ViewBag.SuperordinateId = ModelTypeData.GetSuperordinateIdValue(nodeUpdateCycle);
            if (nodeUpdateCycle == null)
            {
                return NotFound();
            }
            // A title already set earlier in the request is kept; only a missing one falls back to
            // the default details title.
            if (ViewBag.PageTitle == null)
                ViewBag.PageTitle = GetDetailsPageTitle();
            OnDetailsExecuting(nodeUpdateCycle);
            return View(nodeUpdateCycle);
        }

        #endregion

        #region 覆盖父类数据传输方法

        /// <summary>
        /// 添加/编辑 完成后
        /// </summary>
        /// <param name="filterContext"></param>
        protected override void OnDataChangedActionExecuted(ActionExecutedContext filterContext)
        {
            // Drops cached rules once an add or edit completes, so later reads load the changed
            // data.
            Logic.ClearCache();
        }
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="searchParameters"></param>
        /// <param name="gridActionPurviews"></param>
        [NotSiteConstraintDataPurview]
        [ValidateAntiForgeryToken]
        [HttpPost]
        [AdminAuthorize("PlatPerformanceConfig", null, null)]
        public override ActionResult GetList(PageSearchParameters searchParameters, ICollection<string> gridActionPurviews)
        {
            // Overridden to attach this action's own authorization, anti-forgery and data-purview
            // attributes; the listing itself comes from the base implementation.
            return base.GetList(searchParameters, gridActionPurviews);
        }
        #endregion

        #region DataPurview数据传输方法
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        [DataChanged]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult Delete(int id)
        {
            // A rule bound to any node is refused with a warning instead of being deleted.
            if (nodeLogic.Exists(x => x.NodeUpdateCycleId == id))
            {
                return WarningMessage("更新预警规则仍与节点存在绑定关系，请解除关系后再删除！");
            }
            return base.Delete(id);
        }
        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="ids"></param>
        [DataChanged]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult BatchDelete(ICollection<int> ids)
        {
            // Ids are split into deletable and still-bound groups with one node lookup per id.
            // Only the deletable group is then removed, in a single batch call.
            List<int> canDeleteIds = new List<int>();
            List<int> cannotDeleteIds = new List<int>();
            foreach (var id in ids)
            {
                if (nodeLogic.Exists(x => x.NodeUpdateCycleId == id))
                {
                    cannotDeleteIds.Add(id);
                    continue;
                }
                canDeleteIds.Add(id);


            }
            if (canDeleteIds.Count > 0)
            {
                Logic.BatchDelete(canDeleteIds);
                // Example: ids 1, 2 and 3, with only 2 bound, deletes 1 and 3 and returns the
                // partial-success warning. With no id bound, it returns plain success.
                if (cannotDeleteIds.Count == 0)
                {
                    return SuccessMessage("批量删除内容管理更新预警规则成功！");
                }
                if (cannotDeleteIds.Count > 0)
                {
                    return WarningMessage("批量删除内容管理更新预警规则成功！部分更新预警规则仍与节点存在绑定关系，请解除关系后再删除！");
                }
            }
            // Reached when nothing could be deleted, which covers both an empty id collection and
            // every id being bound.
            return WarningMessage("更新预警规则仍与节点存在绑定关系，请解除关系后再删除！");
        }

        #endregion

        #region 有页面的Action，成功后转向编辑页

        #region Details 展示 id实体的详细信息
        /// <summary>
        /// 展示 id实体的详细信息
        /// </summary>
        /// <param name="id">ModelId主键</param>
        [HttpGet]
        public override ActionResult Details(int id = 0)
        {
            ViewBag.ModelId = id;
            // Finds the rule by a predicate on NodeUpdateCycleId rather than by key. It then
            // follows the same not-found, title and pre-render steps as NodeUpdateCycleDetails.
            NodeUpdateCycle data = Logic.GetEntity(x => x.NodeUpdateCycleId == id);
            ViewBag.SuperordinateId = ModelTypeData.GetSuperordinateIdValue(data);
            if (data == null)
            {
                return NotFound();
            }
            if (ViewBag.PageTitle == null)
                ViewBag.PageTitle = GetDetailsPageTitle();
            OnDetailsExecuting(data);
            return View(data);
        }
        #endregion
        #endregion
    }
}
