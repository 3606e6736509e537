/*
 * Admin MVC controller that manages multi-level audit processes for the current site. Each process
 * has ordered steps whose AuditProcessStepStatus holds the zero-based position, and each step is
 * linked to node permission sets through NodePermissionSetAuditProcessStep rows. Create and Modify
 * validate the posted level and step data against the site's permission sets before writing
 * anything. They then save the process and write steps and join rows from the raw form fields
 * "AuditProcessStepData[i]". The delete actions refuse while any node references a process, and
 * the GET actions fill ViewBag with permission sets that carry the "Audit" permission.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 审核流程控制器
    /// </summary>
    [Area("ContentManage")]
    [LicensedModule("ContentManage")]
    public class AuditProcessController : AdminSubordinateController<AuditProcess, AuditProcessLogic>
    {
        /// <summary>
        /// Injected logic services; the inherited Logic handles saves and deletes of the process
        /// itself, while auditProcessLogic is used for site-scoped queries.
        /// </summary>
        private readonly AuditProcessLogic auditProcessLogic;
        private readonly AuditProcessStepLogic auditProcessStepLogic;
        private readonly NodeLogic nodeLogic;
        private readonly NodePermissionSetAuditProcessStepLogic nodePermissionSetAuditProcessStepLogic;
        private readonly NodePermissionSetLogic nodePermissionSetLogic;
        private readonly NodePermissionLogic nodePermissionLogic;

        /// <summary>
        /// 审核流程控制器构造函数
        /// </summary>
        public AuditProcessController(AuditProcessLogic logic, AuditProcessLogic auditProcessLogic, AuditProcessStepLogic auditProcessStepLogic, NodeLogic nodeLogic, NodePermissionSetAuditProcessStepLogic nodePermissionSetAuditProcessStepLogic, NodePermissionSetLogic nodePermissionSetLogic, ILogger<AuditProcessController> logger, NodePermissionLogic nodePermissionLogic)
            : base(logic, logger)
        {
            this.auditProcessLogic = auditProcessLogic;
            this.auditProcessStepLogic = auditProcessStepLogic;
            this.nodeLogic = nodeLogic;
            this.nodePermissionSetAuditProcessStepLogic = nodePermissionSetAuditProcessStepLogic;
            this.nodePermissionSetLogic = nodePermissionSetLogic;
            this.nodePermissionLogic = nodePermissionLogic;
        }

        /// <summary>
        /// Runs every validation before the first write, so a rejected request leaves no process,
        /// step or join row behind.
        /// </summary>
        [HttpPost]
        [DataChanged]
        [ValidateAntiForgeryToken]
        public override ActionResult Create(AuditProcess model)
        {
            //验证审核流程参数的合法性
            if (model.AuditProcessLevel <= 1)
            {
                return ErrorMessage("审核流程层级必须大于1。");
            }
            // Only the entry count is compared with the level, not the key names; for example,
            // level 3 with keys "0","1","5" passes here, and the loops below then skip index 2
            // because ContainsKey fails.
            if ((model.AuditProcessStepData == null) || (model.AuditProcessStepData.Count != model.AuditProcessLevel))
            {
                return ErrorMessage("审核流程中审核角色不能为空。");
            }
            //保存审核流程模型
            var _auditProcessStepLogic = auditProcessStepLogic;
            var _nodePermissionSetLogic = nodePermissionSetLogic;
            var _nodePermissionSetAuditProcessStepLogic = nodePermissionSetAuditProcessStepLogic;
            // level decides how many zero-based step indexes the loops below visit; level 3 means
            // indexes 0, 1 and 2.
            var level = model.AuditProcessLevel;
            if (model.AuditProcessStepData == null)
            {
                level = 0;
                model.AuditProcessLevel = level;
            }
            if (level > 0 && level > (model.AuditProcessStepData?.Count ?? 0))
            {
                model.AuditProcessLevel = model.AuditProcessStepData.Count;
            }

            //当前站点可用的权限集Id
            var permissionSetIds = _nodePermissionSetLogic.GetMany(c => c.SiteId == SiteContext.Current.SiteId)
                .Select(c => c.NodePermissionSetId);
            //节点序列号=数组序列号+1       (审核节点角色Id)
            for (var i = 0; i < level; i++)
            {
                // Indexes with no posted entry are skipped here and in the write loop, so such a
                // step is neither checked nor created.
                if (!model.AuditProcessStepData.ContainsKey(i.ToString()))
                {
                    continue;
                }
                //检查从表单传递上来的审核角色是否合法
                foreach (var item in model.AuditProcessStepData[i.ToString()])
                {
                    // Convert.ToInt32 throws on a non-numeric value, so only numeric IDs reach the
                    // membership check against the site's permission sets.
                    var itemInt = Convert.ToInt32(item);
                    if (!permissionSetIds.Contains(itemInt))
                    {
                        // The message uses the one-based step number, so a bad ID at index 1 is
                        // reported for step 2.
                        return ErrorMessage((i + 1) + "审节点角色ID配置不正确！");
                    }
                }
            }

            // The process is added before its steps because each new step takes
            // model.AuditProcessId.
            BeforeModelSave(model);
            Logic.Add(model);
            //节点序列号=数组序列号+1       (审核节点角色Id)
            for (var i = 0; i < level; i++)
            {
                if (!model.AuditProcessStepData.ContainsKey(i.ToString()))
                {
                    continue;
                }
                // Uses the posted name at position i when the name list is long enough, otherwise
                // builds one from ConvertToChinese(i + 1) plus a suffix; with one posted name,
                // index 1 falls back to the character at position 2.
                var auditProcessStepName = model.AuditProcessStepName.Count > i ? model.AuditProcessStepName[i] : (ConvertToChinese(i + 1) + "审角色");
                // AuditProcessStepStatus stores the zero-based position, which Modify later uses
                // to find a step's ID by position.
                var auditProcessStep = new AuditProcessStep()
                {
                    AuditProcessId = model.AuditProcessId,
                    AuditProcessStepName = auditProcessStepName,
                    AuditProcessStepStatus = i
                };
                // The join rows below take auditProcessStep.AuditProcessStepId, so the step must
                // be added first.
                _auditProcessStepLogic.Add(auditProcessStep);

                string[] dataAuditProcessStepData;
                // Join rows are built from the raw comma-separated form value rather than from the
                // validated dictionary; a value of "3,7" yields two rows, for permission sets 3
                // and 7.
                dataAuditProcessStepData = Request.Form.Get("AuditProcessStepData[" + i + "]").Split(',');
                foreach (var steps in dataAuditProcessStepData)
                {
                    _nodePermissionSetAuditProcessStepLogic.Add(new NodePermissionSetAuditProcessStep()
                    {
                        AuditProcessStepId = auditProcessStep.AuditProcessStepId,
                        NodePermissionSetId = Convert.ToInt32(steps)
                    });
                }
            }
            // RefreshNavigation=true in the Manage URL is picked up by OnManageExecuting and
            // placed in ViewBag.
            var navReloadActionUrl = Url.AdminAction("Manage", new { RefreshNavigation = true });
            return CreateSuccessMessage(GetModelDisplayName(), navReloadActionUrl);
        }

        [HttpGet]
        public override ActionResult Create()
        {
            // Offers only the current site's permission sets that have an "Audit" permission row,
            // as an ID-to-name dictionary for the create form.
            var navigationList = nodePermissionSetLogic;
            Dictionary<int, string> _nodePermissionSetDictionary = new Dictionary<int, string>();

            List<int> permissionSetId = nodePermissionLogic.GetMany(c => c.Permission == "Audit").Select(x => x.PermissionSetId).ToList();
            var navResult = navigationList.GetMany(c => c.SiteId == SiteContext.Current.SiteId && permissionSetId.Contains(c.NodePermissionSetId)).ToList();

            foreach (var item in navResult)
            {
                _nodePermissionSetDictionary.Add(item.NodePermissionSetId, item.NodePermissionSetName);
            }

            ViewBag.nodePermissionSetDictionary = _nodePermissionSetDictionary;

            return base.Create();
        }

        /// <summary>
        /// Returns JSON with status false and a message while any node still uses the process, and
        /// status true after the delete.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult Delete(int id)
        {
            //1.如果要删除审核流程存在节点关系，则不能删除贵审核流。
            //该流程没有关联节点，才可以删除。
            var isRelevanceNode = nodeLogic.Exists(x => x.AuditProcessId == id);
            //不可以删除
            if (isRelevanceNode)
            {
                return JsonNet(new
                {
                    status = false,
                    message = "审核流程正在被节点使用，请移除节点和审核流程的关系后再删除审核流程！"
                });
            }
            //可以删除
            Logic.Delete(id);
            return JsonNet(new
            {
                status = true
            });
        }

        /// <summary>
        /// A single existence check covers all ids, so one referenced process rejects the whole
        /// batch and nothing is deleted.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult BatchDelete(ICollection<int> ids)
        {
            //检查要删除的审核流程是否被节点使用
            var isRelevanceNode = nodeLogic.Exists(x => x.AuditProcessId != null && ids.Contains(x.AuditProcessId.Value));
            if (isRelevanceNode)
            {
                return WarningMessage("所选的审核流程正在被节点使用，请移除节点和审核流程的关系后再删除审核流程！");
            }

            return base.BatchDelete(ids);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult DeleteAndBackToManage(int id)
        {
            // Performs the same node-reference check as Delete; on success it runs AfterDelete and
            // redirects to Manage with a navigation refresh.
            var isRelevanceNode = nodeLogic.GetMany(x => x.AuditProcessId == id).Any();
            if (isRelevanceNode)
            {
                return WarningMessage("审核流程正在被节点使用，请移除节点和审核流程的关系后再删除审核流程！");
            }
            Logic.Delete(id);
            AfterDelete(id);

            var navReloadActionUrl = Url.AdminAction("Manage", "AuditProcess", "ContentManage", new { RefreshNavigation = true });

            return DeleteSuccessMessage(GetModelDisplayName(), navReloadActionUrl);

        }

        /// <summary>
        /// 获取审核流程
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        [NotSiteConstraintDataPurview]
        public JsonResult GetAuditProcessStep(List<int> stepIds)
        {
            // Steps are limited to processes of the current site, so step IDs from another site
            // return no data.
            var siteAuditProcessIds = auditProcessLogic.GetMany(r => r.SiteId == SiteContext.Current.SiteId)
                .Select(r => r.AuditProcessId).ToList();
            var auditProcessSteps = auditProcessStepLogic.GetMany(c => stepIds.Contains(c.AuditProcessStepId) && siteAuditProcessIds.Contains(c.AuditProcessId)).ToList();
            // Flattens to one entry per step and permission-set pair; a step with no join rows
            // adds nothing.
            var data = new List<object>();
            foreach (var step in auditProcessSteps)
            {
                foreach (var perimissionSet in step.NodePermissionSetAuditProcessStep)
                {
                    data.Add(new { AuditProcessStepId = step.AuditProcessStepId, PerimissionSetId = perimissionSet.NodePermissionSetId, stepName = step.AuditProcessStepName });
                }
            }
            return Json(data);
        }

        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult Modify(AuditProcess model)
        {
            // Applies the same checks as Create, after model-state validation.
            if (!ModelState.IsValid)
            {
                return ValidationErrorResult();
            }

            //验证审核流程参数的合法性
            if (model.AuditProcessLevel <= 1)
            {
                return ErrorMessage("审核流程层级必须大于1。");
            }
            if ((model.AuditProcessStepData == null) || (model.AuditProcessStepData.Count != model.AuditProcessLevel))
            {
                return ErrorMessage("审核流程中审核角色不能为空。");
            }



            var _auditProcessStepLogic = auditProcessStepLogic;
            var _nodePermissionSetLogic = nodePermissionSetLogic;
            var _nodePermissionSetAuditProcessStepLogic = nodePermissionSetAuditProcessStepLogic;
            var level = model.AuditProcessLevel;
            if (model.AuditProcessStepData == null)
            {
                level = 0;
                model.AuditProcessLevel = level;
            }

            //当前站点可用的权限集Id
            var permissionSetIds = _nodePermissionSetLogic.GetMany(c => c.SiteId == SiteContext.Current.SiteId)
                .Select(c => c.NodePermissionSetId);
            //节点序列号=数组序列号+1       (审核节点角色Id)
            for (var i = 0; i < level; i++)
            {
                if (!model.AuditProcessStepData.ContainsKey(i.ToString()))
                {
                    continue;
                }
                //检查从表单传递上来的审核角色是否合法
                foreach (var item in model.AuditProcessStepData[i.ToString()])
                {
                    var itemInt = Convert.ToInt32(item);
                    if (!permissionSetIds.Contains(itemInt))
                    {
                        return ErrorMessage((i + 1) + "审节点角色ID配置不正确！");
                    }
                }
            }

            BeforeModelSave(model);
            // The process row is updated first; steps and join rows are then rebuilt from the
            // form.
            Logic.Modify(model);

            //审核流程节点
            var auditProcessSteps = auditProcessStepLogic.Repository.DbSet.AsNoTracking().Where(c => c.AuditProcessId == model.AuditProcessId).ToList();
            //修改节点数量之前的Id
            var stepsIdsBeforeModify = auditProcessSteps.Select(c => c.AuditProcessStepId).ToList();
            //如果审核级数发生变化 
            if (stepsIdsBeforeModify.Count != level)
            {
                //删除之前的节点
                _auditProcessStepLogic.BatchDelete(stepsIdsBeforeModify);
            }

            //删除之前的审核流程节点权限集(如果增加节点属于新增操作，这里会对Null值进行操作)
            foreach (var auditProcessStepId in stepsIdsBeforeModify)
            {
                // Runs in both branches, so every old join row is removed and each branch re-adds
                // all join rows from the form.
                var stepPermissionSets = _nodePermissionSetAuditProcessStepLogic.GetMany(c => c.AuditProcessStepId == auditProcessStepId).Select(c => c.NodePermissionSetAuditProcessStepId).ToList();
                _nodePermissionSetAuditProcessStepLogic.BatchDelete(stepPermissionSets);
            }

            //如果审核级数发生变化 (添加/删除节点)
            if (stepsIdsBeforeModify.Count != level)
            {
                //节点序列号=数组序列号+1     
                for (var i = 0; i < level; i++)
                {
                    if (!model.AuditProcessStepData.ContainsKey(i.ToString()))
                    {
                        continue;
                    }

                    #region 新增节点
                    // Names the step the same way as Create: the posted name if present, otherwise
                    // the generated default.
                    var auditProcessStepName = model.AuditProcessStepName.Count > i ? model.AuditProcessStepName[i] : (ConvertToChinese(i + 1) + "审角色");
                    var auditProcessStep = new AuditProcessStep()
                    {
                        AuditProcessId = model.AuditProcessId,
                        AuditProcessStepName = auditProcessStepName,
                        AuditProcessStepStatus = i
                    };
                    _auditProcessStepLogic.Add(auditProcessStep);
                    #endregion

                    #region 为审核流程节点添加审核角色
                    string[] dataAuditProcessStepData;
                    dataAuditProcessStepData = Request.Form.Get("AuditProcessStepData[" + i + "]").Split(',');
                    foreach (var steps in dataAuditProcessStepData)
                    {
                        _nodePermissionSetAuditProcessStepLogic.Add(new NodePermissionSetAuditProcessStep()
                        {
                            AuditProcessStepId = auditProcessStep.AuditProcessStepId,
                            NodePermissionSetId = Convert.ToInt32(steps)
                        });
                    }
                    #endregion
                }
            }
            else
            {
                // With an unchanged level, steps are updated in place, keeping their IDs and
                // existing node references.
                var processId = model.AuditProcessId;
                //节点序列号=数组序列号+1      
                for (var i = 0; i < level; i++)
                {
                    if (!model.AuditProcessStepData.ContainsKey(i.ToString()))
                    {
                        continue;
                    }

                    #region 直接修改节点
                    auditProcessSteps[i].AuditProcessStepName = model.AuditProcessStepName.Count > i ? model.AuditProcessStepName[i] : (ConvertToChinese(i + 1) + "审角色");
                    // A tracked instance with the same key would clash with the untracked copy
                    // passed to Modify, so any such instance in the local cache is detached first.
                    var auditProcessStepState = _auditProcessStepLogic.Repository.DbContext.AuditProcessSteps.Local.FirstOrDefault(x => x.AuditProcessStepId == auditProcessSteps[i].AuditProcessStepId);
                    if (auditProcessStepState != null)
                    {
                        _auditProcessStepLogic.Repository.DbContext.Entry(auditProcessStepState).State = Microsoft.EntityFrameworkCore.EntityState.Detached;
                    }
                    _auditProcessStepLogic.Modify(auditProcessSteps[i]);
                    string[] dataAuditProcessStepData;
                    dataAuditProcessStepData = Request.Form.Get("AuditProcessStepData[" + i + "]").Split(',');
                    foreach (var steps in dataAuditProcessStepData)
                    {
                        //查找Id
                        var auditProcessStepId = _auditProcessStepLogic.GetAll().Where(c => c.AuditProcessStepStatus == i && c.AuditProcessId == processId).Select(c => c.AuditProcessStepId).FirstOrDefault();

                        _nodePermissionSetAuditProcessStepLogic.Add(new NodePermissionSetAuditProcessStep()
                        {
                            AuditProcessStepId = auditProcessStepId,
                            NodePermissionSetId = Convert.ToInt32(steps)
                        });
                    }
                    #endregion
                }
            }


            var navReloadActionUrl = Url.AdminAction("Manage", new { RefreshNavigation = true });
            return ModifySuccessMessage(GetModelDisplayName(), navReloadActionUrl);
        }

        /// <summary>
        /// 获取审核流程步骤
        /// </summary>
        [HttpGet]
        public JsonResult GetAuditProcessSteps(string steps)
        {
            // Parses a comma-separated ID list; entries that fail to parse or are not positive
            // stay 0, so "5,x,-2" becomes [5,0,0].
            string[] stepsStr = steps.Split(',');
            int[] stepArray = new int[stepsStr.Length];
            for (int i = 0; i < stepsStr.Length; i++)
            {
                int.TryParse(stepsStr[i], out int step);
                if (step > 0)
                {
                    stepArray[i] = step;
                }
            }
            return Json(auditProcessStepLogic.GetMany(c => stepArray.Contains(c.AuditProcessStepId)));
        }

        /// <summary>
        /// 导航
        /// </summary>
        [HttpGet]
        public ActionResult Navigation()
        {
            // Supplies the current site's audit processes as select-list items for the navigation
            // view.
            ViewBag.AuditProcessList = auditProcessLogic.GetSelectListItems(r => r.SiteId == SiteContext.Current.SiteId);
            return View();
        }

        [HttpGet]
        public override ActionResult Details(int id = 0)
        {
            // ViewBag values are set before the existence check; an unknown id, including the
            // default 0, returns 404.
            ViewBag.ModelId = id;

            var model = Logic.GetEntity(x => x.AuditProcessId == id);
            ViewBag.SuperordinateId = ModelTypeData.GetSuperordinateIdValue(model);

            if (model == null)
            {
                return NotFound();
            }

            if (ViewBag.PageTitle == null)
            {
                ViewBag.PageTitle = GetDetailsPageTitle();
            }


            OnDetailsExecuting(model);
            return View(model);
        }


        #region 自定义函数

        /// <summary>
        /// Copies the RefreshNavigation query value set by the Create, Modify and delete redirects
        /// into ViewBag.
        /// </summary>
        protected override void OnManageExecuting(int superordinateId)
        {
            ViewBag.RefreshNavigation = Request.Get("RefreshNavigation");
        }

        /// <summary>
        /// Builds a map from step name to that step's permission-set names joined with a full-width
        /// comma; two steps sharing a name would make Dictionary.Add throw.
        /// </summary>
        protected override void OnDetailsExecuting(AuditProcess model)
        {
            var nodePermissionSetDictionary = new Dictionary<string, string>();
            var _nodePermissionSetLogic = nodePermissionSetLogic;
            var auditProcessStepsResult = auditProcessStepLogic.GetMany(x => x.AuditProcessId == model.AuditProcessId).ToList();
            foreach (var modelAuditProcessStep in auditProcessStepsResult)
            {
                //注意：这里不要使用水平越权过滤器。
                var nodePermissionSetAuditProcessSteps = nodePermissionSetAuditProcessStepLogic.GetMany(x => x.AuditProcessStepId == modelAuditProcessStep.AuditProcessStepId).ToList();
                // Attaches the loaded join rows to the step's navigation property.
                modelAuditProcessStep.NodePermissionSetAuditProcessStep = nodePermissionSetAuditProcessSteps;
                var nodePermissionSetIds = nodePermissionSetAuditProcessSteps.Select(c => c.NodePermissionSetId);
                var nodePermissionSets = _nodePermissionSetLogic.GetMany(c => nodePermissionSetIds.Contains(c.NodePermissionSetId))
                    .Select(c => c.NodePermissionSetName);
                var nodePermissionSetNames = string.Join("，", nodePermissionSets);
                nodePermissionSetDictionary.Add(modelAuditProcessStep.AuditProcessStepName, nodePermissionSetNames);
            }
            ViewBag.AuditProcessNodePermissionSetRelations = nodePermissionSetDictionary;
        }

        protected override void BeforeModelSave(AuditProcess model)
        {
            // Every save from Create and Modify forces IsDirectNotApprove to false before the base
            // hook runs.
            model.IsDirectNotApprove = false;
            base.BeforeModelSave(model);
        }

        /// <summary>
        /// Runs after actions marked DataChanged, such as Create; it clears the caches of join
        /// rows, steps and processes so later reads see the new rows.
        /// </summary>
        protected override void OnDataChangedActionExecuted(ActionExecutedContext filterContext)
        {
            nodePermissionSetAuditProcessStepLogic.ClearCache();
            auditProcessStepLogic.ClearCache();
            Logic.ClearCache();
        }

        protected override void OnModifyExecuting(AuditProcess model)
        {
            // Exposes the existing step IDs as a comma-separated string, the format
            // GetAuditProcessSteps parses.
            var processStepIds = model.AuditProcessSteps.Select(c => c.AuditProcessStepId).ToArray();
            ViewBag.AuditProcessStepIds = string.Join(",", processStepIds);


            var _nodePermissionSetLogic = nodePermissionSetLogic;
            var nodePermissionSetDictionary = new Dictionary<int, string>();
            var nodePermissionSetForeach = _nodePermissionSetLogic.GetMany(c => c.SiteId == SiteContext.Current.SiteId).ToList();
            foreach (var item in nodePermissionSetForeach)
            {
                // Loads each site permission set's permission rows so the in-memory filter below
                // can test for "Audit".
                item.NodePermissions = nodePermissionLogic.GetMany(x => x.PermissionSetId == item.NodePermissionSetId).ToList();
            }

            // Keeps the same set of options as GET Create, the site's sets with an "Audit"
            // permission, but filters them in memory.
            var nodePermissionSets = nodePermissionSetForeach.Where(c => c.NodePermissions.Any(x => x.Permission == "Audit")).ToList();
            foreach (var item in nodePermissionSets)
            {
                nodePermissionSetDictionary.Add(item.NodePermissionSetId, item.NodePermissionSetName);
            }
            ViewBag.nodePermissionSetDictionary = nodePermissionSetDictionary;
        }

        /// <summary>
        /// Returns the character at index number of the string; Create and Modify pass i + 1, so
        /// step index 0 reads position 1, and an index past the end of the string throws
        /// IndexOutOfRangeException.
        /// </summary>
        private char ConvertToChinese(int number)
        {
            string splitStr = "零一二三四五六七八九 ";
            return splitStr[number];
        }

        #endregion
    }
}
