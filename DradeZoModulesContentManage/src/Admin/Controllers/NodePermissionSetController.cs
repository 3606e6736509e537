using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
#if NETCOREAPP3_1_OR_GREATER
using Microsoft.AspNetCore.Mvc.Rendering;
using DradeZo.Foundation.Compatible;
using static DradeZo.Foundation.Compatible.HttpRequestBaseExtension;
#else
using System.Web;
#endif

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class NodePermissionSetController : AdminController<NodePermissionSet, NodePermissionSetLogic>
    {
        private readonly NodePermissionSetPermissionLogic nodePermissionSetPermissionLogic;
        private readonly NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic;
        private readonly AuditProcessLogic auditProcessLogic;
        private readonly AuditProcessStepLogic auditProcessStepLogic;
        private readonly NodePermissionLogic nodePermissionLogic;
        private readonly NodePermissionSetAuditProcessStepLogic nodePermissionSetAuditProcessStepLogic;
        private readonly NodePermissionSetLogic nodePermissionSetLogic;
        private readonly NodePermissionSetRelationLogic nodePermissionSetRelationLogic;

        /// <summary>
        /// 构造函数
        /// </summary>
        public NodePermissionSetController(NodePermissionSetLogic logic, AuditProcessLogic auditProcessLogic,
            AuditProcessStepLogic auditProcessStepLogic, NodePermissionLogic nodePermissionLogic,
            NodePermissionSetAuditProcessStepLogic nodePermissionSetAuditProcessStepLogic,
            NodePermissionSetLogic nodePermissionSetLogic,
            NodePermissionSetPermissionLogic nodePermissionSetPermissionLogic,
            NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic, NodePermissionSetRelationLogic nodePermissionSetRelationLogic, ILogger<NodePermissionSetController> logger)
            : base(logic, logger)
        {
            this.auditProcessLogic = auditProcessLogic;
            this.auditProcessStepLogic = auditProcessStepLogic;
            this.nodePermissionLogic = nodePermissionLogic;
            this.nodePermissionSetLogic = nodePermissionSetLogic;
            this.nodePermissionSetPermissionLogic = nodePermissionSetPermissionLogic;
            this.nodePermissionSetAuditProcessStepLogic = nodePermissionSetAuditProcessStepLogic;
            this.nodePermissionSetRelationLogic = nodePermissionSetRelationLogic;
            this.nodePermissionSetAllRelationLogic = nodePermissionSetAllRelationLogic;
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [DataChanged]
        public ActionResult CopyPlatformNodePermissionSet()
        {
            var query = Logic.Repository.DbSet.Where(m => m.SiteId == null).ToList();

            foreach (var siteRolePermissionSet in query)
            {
                var newSiteRolePermissionSet = new NodePermissionSet
                {
                    SiteId = SiteContext.Current.SiteId,
                    Description = siteRolePermissionSet.Description,
                    NodePermissionSetName = siteRolePermissionSet.NodePermissionSetName,
                    ContentRange = siteRolePermissionSet.ContentRange,
                    NodePermissions = new List<NodePermission>()
                };
                foreach (var permission in siteRolePermissionSet.NodePermissions)
                {
                    newSiteRolePermissionSet.NodePermissions.Add(new NodePermission()
                    {
                        Permission = permission.Permission,
                        DisplayPermission = permission.DisplayPermission
                    });
                }
                Logic.Add(newSiteRolePermissionSet);
            }

            return CopySuccessMessage(GetModelDisplayName(), Url.AdminAction("Navigation", true), false);
        }

        [DataChanged]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult Create(NodePermissionSet model)
        {
            if (!ModelState.IsValid)
                return ValidationErrorResult();

            SetOrder(model);

            BeforeModelSave(model);
            Logic.Add(model);
            if (model.AuditProcessSteps?.Count > 0)
            {
                foreach (var item in model.AuditProcessSteps)
                {
                    nodePermissionSetAuditProcessStepLogic.Add(new NodePermissionSetAuditProcessStep
                    {
                        AuditProcessStepId = item,
                        NodePermissionSetId = model.NodePermissionSetId
                    });
                    nodePermissionSetAuditProcessStepLogic.ClearCache();
                }
            }
            var backUrl = Url.AdminAction("Manage", new { RefreshNavigation = true });
            return CreateSuccessMessage(GetModelDisplayName(), backUrl, false);
        }

        [DataChanged]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult BatchDelete(ICollection<int> ids)
        {
            if (nodePermissionSetAuditProcessStepLogic.Repository.Any(c => ids.Contains(c.NodePermissionSetId)))
            {
                return ErrorMessage("删除失败，审核流程内已配置该节点角色！", "", "", false);
            }
            Logic.BatchDelete(ids);

            //更新缓存
            nodePermissionSetRelationLogic.ClearCache();
            nodePermissionSetAllRelationLogic.ClearCache();

            return BatchDeleteSuccessMessage(GetModelDisplayName(), "", false);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult Modify(NodePermissionSet model)
        {
            if (!ModelState.IsValid)
            {
                return ValidationErrorResult();
            }

            BeforeModelSave(model);
            Logic.Modify(model);

            var nodePermissionSetAuditProcessStepLogic = this.nodePermissionSetAuditProcessStepLogic;

            nodePermissionSetAuditProcessStepLogic.BatchDelete(c => c.NodePermissionSetId == model.NodePermissionSetId);
            if (model.AuditProcessSteps?.Count > 0)
            {
                foreach (var item in model.AuditProcessSteps)
                {
                    nodePermissionSetAuditProcessStepLogic.Add(new NodePermissionSetAuditProcessStep
                    {
                        AuditProcessStepId = item,
                        NodePermissionSetId = model.NodePermissionSetId
                    });
                }
            }
            nodePermissionSetAuditProcessStepLogic.ClearCache();

            var backUrl = Url.AdminAction("Manage", new { RefreshNavigation = true });
            return ModifySuccessMessage(GetModelDisplayName(), backUrl, false);
        }

        [HttpGet]
        public override ActionResult Modify(int id)
        {
            var nodePermissionSetSteps = nodePermissionSetAuditProcessStepLogic.GetMany(c => c.NodePermissionSetId == id).Select(c => c.AuditProcessStepId).ToList();
            var auditProcessIds = auditProcessStepLogic.GetMany(c => nodePermissionSetSteps.Contains(c.AuditProcessStepId)).Select(c => c.AuditProcessId).ToList();
            ViewBag.ChooseProcess = auditProcessLogic.GetMany(c => c.SiteId == SiteContext.Current.SiteId && auditProcessIds.Contains(c.AuditProcessId)).ToList();
            return base.Modify(id);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult Delete(int id)
        {
            if (nodePermissionSetAuditProcessStepLogic.Repository.Any(c => c.NodePermissionSetId == id))
            {
                return JsonNet(new
                {
                    Status = false,
                    Message = "删除失败，审核流程内已配置该节点角色！"
                });
            }
            nodePermissionSetAuditProcessStepLogic.BatchDelete(c => c.NodePermissionSetId == id);

            //更新缓存
            nodePermissionSetRelationLogic.ClearCache();
            nodePermissionSetAllRelationLogic.ClearCache();

            Logic.Delete(id);
            return JsonNet(new
            {
                Status = true
            });
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult DeleteAndBackToManage(int id)
        {
            if (nodePermissionSetAuditProcessStepLogic.Repository.Any(c => c.NodePermissionSetId == id))
            {
                return ErrorMessage("删除失败，审核流程内已配置该节点角色！", "", "", false);
            }

            Logic.Delete(id);
            var backUrl = Url.AdminAction("Manage", new { RefreshNavigation = true });
            return DeleteSuccessMessage(GetModelDisplayName(), backUrl, false, false);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult DeleteAll()
        {
            var nodePermissionSetIds = Logic.GetAll().Select(c => c.NodePermissionSetId).ToList();
            nodePermissionSetAuditProcessStepLogic.BatchDelete(c => nodePermissionSetIds.Contains(c.NodePermissionSetId));

            return base.DeleteAll();
        }

        [HttpGet]
        public JsonResult GetNodePermissionSetAuditProcessSteps(int auditProcessId)
        {
            if (auditProcessId <= 0)
            {
                return null;
            }
            var steps = auditProcessStepLogic.GetMany(c => c.AuditProcessId == auditProcessId).ToList();
            var stepIds = steps.Select(c => c.AuditProcessStepId).ToList();
            var nodePermissionSetAuditProcessSteps = nodePermissionSetAuditProcessStepLogic.GetMany(c => stepIds.Contains(c.AuditProcessStepId)).ToList();
            var nodePermissionSetAuditProcessStepIds = nodePermissionSetAuditProcessSteps.Select(c => c.NodePermissionSetId);
            var nodePermissionSets = Logic.Repository.DbSet.Include(x => x.NodePermissions).Where(c => nodePermissionSetAuditProcessStepIds.Contains(c.NodePermissionSetId) && c.NodePermissions.Any(x => x.Permission == "Audit")).ToList();
            List<object> siteWorkFlowSetByAudtiProcess = new List<object>();
            foreach (AuditProcessStep step in steps)
            {
                var name = step.AuditProcessStepName;
                var nodePermissionSetAuditProcessStep = nodePermissionSetAuditProcessSteps.FirstOrDefault(x => x.AuditProcessStepId == step.AuditProcessStepId);
                var nodePermissionSetName = nodePermissionSetAuditProcessStep == null ? string.Empty : nodePermissionSets.FirstOrDefault(c => c.NodePermissionSetId == nodePermissionSetAuditProcessStep?.NodePermissionSetId)?.NodePermissionSetName;
                var nodePermissionSetId = nodePermissionSetAuditProcessStep?.NodePermissionSetId ?? 0;
                siteWorkFlowSetByAudtiProcess.Add(new
                {
                    Value = step.AuditProcessStepId,
                    SourceValue = nodePermissionSetId,
                    SourceName = nodePermissionSetName,
                    Name = name
                });
            }
            return Json(siteWorkFlowSetByAudtiProcess);
        }

        [HttpGet]
        public ActionResult Navigation()
        {
            ViewBag.NodePermissionSetList = nodePermissionSetLogic.GetSelectListItems(r => r.SiteId == SiteContext.Current.SiteId);
            return View();
        }

        protected override void OnManageExecuting()
        {
            ViewBag.RefreshNavigation = Request.Get("RefreshNavigation");
        }

        protected override void OnEditExecuting(NodePermissionSet model)
        {
            var roles = nodePermissionSetPermissionLogic.GetSelectListItems(drp => drp.PermissionSetId == model.NodePermissionSetId);
            InjectDataSource(drp => drp.NodePermissions, roles);

            InjectPropertyDynamicMetadata(pi => pi.SiteId, new DynamicPropertySetting()
            {
                ShowForEdit = false
            });

            var auditProcess = auditProcessLogic.GetMany(c => c.SiteId == SiteContext.Current.SiteId).ToList();
            ViewBag.AuditProcess = auditProcess;
            if (auditProcess.Count > 0)
            {
                var firstSteps = auditProcessStepLogic.GetMany(c => c.AuditProcessId == auditProcess.FirstOrDefault().AuditProcessId).ToList();
                ViewBag.FirstSteps = firstSteps;
                var nodePermissionSetAuditProcessStep = nodePermissionSetAuditProcessStepLogic.GetAll().ToList();
                ViewBag.NodePermissionSetAuditProcessStep = nodePermissionSetAuditProcessStep;
                var setIds = nodePermissionSetAuditProcessStep.Select(c => c.NodePermissionSetId).ToList();
                ViewBag.NodePermissionSets = Logic.GetMany(c => setIds.Contains(c.NodePermissionSetId)).ToList();
            }
        }

        protected override void OnModifyExecuting(NodePermissionSet model)
        {
            var auditProcess = ViewBag.AuditProcess as List<AuditProcess>;
            var auditProcessIds = auditProcess.Select(c => c.AuditProcessId).ToList();
            var steps = auditProcessStepLogic.GetMany(c => auditProcessIds.Contains(c.AuditProcessId)).ToList();
            ViewBag.Steps = steps;
            if (auditProcess != null && auditProcess.Count > 0)
            {
                var nodePermissionSetAuditProcessStep = nodePermissionSetAuditProcessStepLogic.GetMany(c => c.NodePermissionSetId == model.NodePermissionSetId).ToList();
                var stepIds = nodePermissionSetAuditProcessStep.Select(c => c.AuditProcessStepId).ToList();
                var auditProcessStep = steps?.Where(c => stepIds.Contains(c.AuditProcessStepId));
                var allSetAuditProcessStep = auditProcessStep?.Select(c => c.AuditProcessId);
                var stepList = new List<List<SelectListItem>>();
                var processList = new List<List<SelectListItem>>();
                if (allSetAuditProcessStep != null)
                {
                    foreach (var id in allSetAuditProcessStep)
                    {
                        var setProcessList = new List<SelectListItem>();
                        var setAuditProcessStep = new List<SelectListItem>();
                        foreach (var process in auditProcess)
                        {
                            var selectedListItem = new SelectListItem() { Text = process.AuditProcessName, Value = process.AuditProcessId.ToString(), Selected = id == process.AuditProcessId };
                            setProcessList.Add(selectedListItem);
                            if (id == process.AuditProcessId)
                            {
                                var setStep = steps.Where(c => c.AuditProcessId == process.AuditProcessId).ToList();
                                foreach (var step in setStep)
                                {
                                    setAuditProcessStep.Add(new SelectListItem()
                                    {
                                        Text = step.AuditProcessStepName,
                                        Value = step.AuditProcessStepId.ToString(),
                                        Selected = stepIds.Contains(step.AuditProcessStepId)
                                    });
                                }
                            }
                        }
                        stepList.Add(setAuditProcessStep);
                        processList.Add(setProcessList);
                    }
                }
                ViewBag.StepList = stepList;
                ViewBag.ProcessList = processList;
            }
            base.OnModifyExecuting(model);
        }

        protected override void OnDetailsExecuting(NodePermissionSet model)
        {
            InjectPropertyDynamicMetadata(pi => pi.SiteId, new DynamicPropertySetting() { ShowForDisplay = false });
            if (model.NodePermissions == null)
            {
                model.NodePermissions = nodePermissionLogic.GetMany(s => s.PermissionSetId == model.NodePermissionSetId).ToList();
            }
            foreach (var item in model.NodePermissions)
            {
                item.DisplayPermission = nodePermissionSetPermissionLogic.GetRolePermission(item.Permission).DisplayPermission;
            }
            if (model.NodePermissions.Any(c => c.Permission.Equals("Audit")))
            {
                var nodePermissionSetAuditProcessStep = nodePermissionSetAuditProcessStepLogic.GetMany(c => c.NodePermissionSetId == model.NodePermissionSetId).ToList();
                var setStepIds = nodePermissionSetAuditProcessStep.Select(c => c.AuditProcessStepId).ToList();
                var steps = auditProcessStepLogic.GetMany(c => setStepIds.Contains(c.AuditProcessStepId)).ToList();
                var auditProcessIds = steps.Select(c => c.AuditProcessId);
                var processes = auditProcessLogic.GetMany(c => auditProcessIds.Contains(c.AuditProcessId)).ToList();
                ViewBag.Processes = processes;
                ViewBag.Steps = steps;
            }
        }

        protected override void OnDataChangedActionExecuted(ActionExecutedContext filterContext)
        {
            base.OnDataChangedActionExecuted(filterContext);
            Logic.ClearCache();
            nodePermissionLogic.ClearCache();
        }

        protected override Expression<Func<NodePermissionSet, bool>> SetListRules(PageSearchParameters searchParameters)
        {
            var siteId = SiteContext.Current.SiteId;
            var queryExpression = PredicateBuilder.True<NodePermissionSet>();
            queryExpression = queryExpression.And(pi => pi.SiteId == siteId);
            return queryExpression;
        }

        protected override void OnCreateExecuting(NodePermissionSet model)
        {
            var siteId = SiteContext.Current.SiteId;
            model.SiteId = siteId;
            base.OnCreateExecuting(model);
        }
    }
}
