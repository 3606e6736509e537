/*
 * Admin endpoints for content nodes: a duplicate node-code check, association settings and
 * replenish triggers that only a super admin may use, a department tree feed, and the import page.
 * The association actions check super-admin status first and then hand the work to
 * nodeCollectRelationLogic. The replenish actions call that logic only when matching relation rows
 * exist. The department endpoint loads departments, narrows them to the admin's own, and derives
 * parent links from the Left/Right/Depth columns before returning a flat list for a tree view.
 */
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using System.Linq;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using System.Runtime.CompilerServices;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 节点
    /// </summary>
    public partial class NodeController
    {
        /// <summary>
        /// 检查节点编号是否重复
        /// </summary>
        [NotSiteConstraintDataPurview]
        [HttpPost, ValidateAntiForgeryToken]
        [ExcludeActionLog]
        // 此方法是JSON请求
        public JsonNetResult CheckNodeCode(string nodeCode, int currentnodeId = 0)
        {
            var nodes = GetRepeatNode(nodeCode, currentnodeId);
            var jsonList = new System.Collections.Generic.List<object>();
            // The response always carries a list property, which stays empty when GetRepeatNode
            // finds nothing and otherwise holds at most the first five matches.
            if (nodes.Count > 0)
            {
                foreach (Node item in nodes.Take(5))
                {
                    jsonList.Add(new { id = item.NodeId, name = item.NodeName, code = item.NodeCode });
                }

            }
            return JsonNet(new { list = jsonList });
        }
        #region 节点关联关系设置

        [HttpGet]
        public ActionResult SetNodeAssociation(int id)
        {
            if (!SiteContext.Current.Admin.IsSuperAdmin)
                return Error("仅超级管理员可以进行节点关联关系设置");

            var node = Logic.GetEntity(id);
            if (node == null)
                return Error("节点不存在");

            // Other node types are refused here before any association data is loaded.
            if (node.NodeType != NodeType.Content)
                return Error("仅内容节点支持节点关联关系设置");

            var model = nodeCollectRelationLogic.GetNodeAssociationRelation(node);

            ViewBag.PageTitle = "节点关联关系设置 - " + node.NodeName;
            ViewBag.MoldId = node.MoldId;
            var mold = contentMoldLogic.GetEntity(node.MoldId.Value);
            ViewBag.MoldType = mold.MoldType.ToString();
            // This overwrites the MoldId set a few lines above, so the view receives the mold's id
            // as a string.
            ViewBag.MoldId = mold.MoldId.ToString();
            ViewBag.IsAutoPushNodeIdsStr = model.IsAutoPushNodeIdsStr;
            ViewBag.IsAutoApproveNodeIdsStr = model.IsAutoApproveNodeIdsStr;

            return View(model);
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult SaveNodeAssociation(NodeAssociationViewModel model)
        {
            if (!SiteContext.Current.Admin.IsSuperAdmin)
                return ErrorMessage("仅超级管理员可进行此操作");

            nodeCollectRelationLogic.SaveNodeAssociation(model);
            return SuccessMessage("保存节点的关联配置成功");
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult ReplenishCollectNodeContents(int nodeId)
        {
            if (!SiteContext.Current.Admin.IsSuperAdmin)
                return ErrorMessage("仅超级管理员可进行此操作");

            var logic = nodeCollectRelationLogic;

            // Only relations of this node whose DataExchangeInterfaceId is 0 count; with none, the
            // action still reports success and starts nothing.
            if (logic.Count(r => r.NodeId == nodeId && r.DataExchangeInterfaceId == 0) > 0)
            {
                logic.ReplenishCollectNodeContents(nodeId, SiteContext.Current.Admin.AdministratorInfo.AdministratorId,
                    SiteContext.Current.Admin.AdministratorInfo.AdministratorName, SiteContext.Current.SiteId);
                return SuccessMessage("系统已开始补充采集历史数据");
            }
            else
                return SuccessMessage("没有需要补充采集的节点");
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult ReplenishSubmitNodeContents(int nodeId)
        {
            if (!SiteContext.Current.Admin.IsSuperAdmin)
                return ErrorMessage("仅超级管理员可进行此操作");

            var logic = nodeCollectRelationLogic;

            // Here the node is matched on the CollectNodeId side of the relation rather than on
            // NodeId.
            if (logic.Count(r => r.CollectNodeId == nodeId) > 0)
            {
                logic.ReplenishSubmitNodeContents(nodeId, SiteContext.Current.Admin.AdministratorInfo.AdministratorId,
                    SiteContext.Current.Admin.AdministratorInfo.AdministratorName, SiteContext.Current.SiteId);
                return SuccessMessage("系统已开始补充报送历史数据");
            }
            else
                return SuccessMessage("没有需要补充报送的数据");
        }
        #endregion

        #region 获取站点部门
        [NotSiteConstraintDataPurview]
        [AllowAnyRole]
        [DisableValidateAntiForgeryToken]
        public JsonResult GetSiteDepartments(int isAllDepartments = 0)
        {
            var administratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
            var departmentTreeParentNodeList = new System.Collections.Generic.List<TreeParentNode>();

            var logic = globalDepartmentLogic;

            // With isAllDepartments at 0 only the current site's departments load; otherwise every
            // department loads, but only on site 1. On site 3 with isAllDepartments set to 1 the
            // result is null, and an empty list is returned.
            var defaultDepartments = isAllDepartments == 0 ? logic.GetMany(d => d.SiteId == SiteContext.Current.SiteId) :
                                         SiteContext.Current.SiteId == 1 ? logic.GetAll() : null;

            if (defaultDepartments != null && defaultDepartments.Any())
            {
                #region 如果是管理员，只管理拥有权限的部门
                if (!SiteContext.Current.Admin.IsSuperAdmin)
                {
                    // A non-super admin keeps only departments linked to them by relation rows,
                    // plus department 1, which is always kept.
                    var administratorDepartmnets = globalDepartmentRelationLogic.GetMany(o => o.AdministratorId == administratorId)?.Select(o => o.DepartmentId);
                    defaultDepartments = defaultDepartments.Where(d => administratorDepartmnets.Contains(d.DepartmentId) || d.DepartmentId == 1);
                }
                #endregion

                // The filtered set is materialized once, so the parent search below runs over this
                // list and not over the source query.
                var defaultDepartmentsList = defaultDepartments.ToList();
                defaultDepartmentsList.ForEach(d =>
                {
                    var department = defaultDepartmentsList.Where(n => n.DepartmentId == d.DepartmentId).FirstOrDefault();
                    // The parent is the entry exactly one level shallower whose Left/Right range
                    // encloses this one. For example, Depth 2 with Left 2 and Right 3 lies under
                    // Depth 1 with Left 1 and Right 10.
                    var parentDepartment = defaultDepartmentsList.Where(o => o.Depth == department.Depth - 1 && o.Left < department.Left && o.Right > department.Right).FirstOrDefault();
                    var parentDepartmentId = parentDepartment?.DepartmentId;
                    // A parent that was filtered out yields ParentId 0, so that department shows
                    // as a root. Department 1 is sent with Enable false.
                    departmentTreeParentNodeList.Add(new TreeParentNode { Name = d.DepartmentName, TreeParentNodeId = d.DepartmentId, ParentId = (parentDepartmentId == null || parentDepartmentId <= 0) ? 0 : parentDepartmentId, Enable = (d.DepartmentId == 1) ? false : true });
                });
            }
            return Json(departmentTreeParentNodeList);
        }

        #endregion

        #region 修改标题 ImportNode
        /// <summary>
        /// 导入页面
        /// </summary>
        [HttpGet]
        public virtual ActionResult ImportNode()
        {
            // A title already placed in ViewBag is kept; only a missing one is filled from
            // GetImportPageTitle.
            if ((ViewBag.PageTitle == null))
            {
                ViewBag.PageTitle = GetImportPageTitle();
            }
            return View();
        }
        #endregion
    }
}
