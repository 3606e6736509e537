using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Config;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容页控制器
    /// </summary>
    /// <typeparam name="TModel">Model类型</typeparam>
    /// <typeparam name="TLogic">逻辑对象类型</typeparam>
    /// <typeparam name="THistory">历史记录表类型</typeparam>
    /// <typeparam name="THistoryLogic">历史记录类型</typeparam>
    abstract public partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class,IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// 内容归档
        /// </summary>
        /// <param name="model">模块</param>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NodePermissionSetPermission("ContentId",Purview = "Manage")]
        public ActionResult ModifyArchivedTime(TModel model)
        {
            var entity = Logic.GetEntity(model.ContentId);

            //跳转到详细页
            bool redirectToDetails = Convert.ToBoolean(Request.Get("redirectToDetails"));
            //当前页面类型
            string pageSourceType = Request.Query("pageSourceType");
            //推荐位Id
            string superordinateId = Request.Query("superordinateid", "0");

            if (entity == null)
            {
                return WarningMessage("该内容不存在！", "", "");
            }
            if (!Logic.IsPermissionContentRange(entity))
            {
                return ErrorMessage(NodePermissionErrorMessage);
            }
            // The change is saved before the cache is cleared, so a reload after clearing reads
            // the new value.
            entity.ArchivedTime = model.ArchivedTime;
            Logic.Modify(entity);

            // Cache and static pages are refreshed only when IsKeepApprove holds. Otherwise the
            // new value is stored but the cache is left as is.
            if (Logic.IsKeepApprove(entity))
            {
                //删除内容缓存
                baseContentLogicHelper.DeleteContentCache(entity);

                if (Logic.IsContentAddStaticHtml(entity))
                {
                    //删除静态页面，并重新生成。
                    staticHtmlContentHelper.Add(entity, "修改{MoldName}归档时间");
                }
            }
            // entity.NodeId must have a value, or .Value throws.
            var node = contentNodeLogic.GetEntity(entity.NodeId.Value);

            string showPageSide = Request.Query("showPageSide") ?? "false";
            return SuccessMessage("修改成功！",
            redirectToDetails ? Url.AdminAction("Details", new
            {
                id = entity.ContentId,
                pageSourceType,
                showPageSide
            }) :
                (Url.AdminAction("manage", entity.GetType().BaseType.Name.ToLower(), new
                {
                    id = int.Parse(superordinateId),
                    moldId = node.MoldId,
                    pageSourceType
                })), false);
        }

        /// <summary>
        /// 设置优先级
        /// </summary>
        /// <param name="id">主键</param>
        /// <returns>Json对象</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NodePermissionSetPermission("Id",Purview = "Edit")]
        public ActionResult SetPriority(int id, int priority)
        {
            // Priority is limited to 0–99. 0 and 99 get their own messages below.
            if (priority < 0 || priority > 99)
            {
                return WarningMessage("优先级数值设置不正确！", "", "");
            }
            // Allowed for a platform super admin, a site super admin, or an administrator holding
            // Modify on BaseContent in this module.
            if (!SiteContext.Current.Admin.IsSuperAdmin && siteProvider.SiteAuthorize() != SiteUserIdentity.网站管理员
                   && !siteProvider.SiteAuthorize(SiteContext.Current.Admin.AdministratorName, ModuleName, "BaseContent", "Modify"))
            {
                return WarningMessage("没有该操作权限！", "", "");
            }
            string pageSourceType = Request.Query("pageSourceType");
            var model = Logic.GetEntity(id);
            if (model == null)
            {
                return WarningMessage("该内容不存在！", "", "");
            }
            if (!Logic.IsPermissionContentRange(model))
            {
                return ErrorMessage(NodePermissionErrorMessage);
            }
            model.Priority = priority;
            Logic.Modify(model);
            if (Logic.IsKeepApprove(model))
            {
                //删除内容缓存
                baseContentLogicHelper.DeleteContentCache(model);
                if (Logic.IsContentAddStaticHtml(model))
                {
                    //删除静态页面，并重新生成。
                    staticHtmlContentHelper.Add(model, "重置{MoldName}优先级");

                }
            }
            string msg = "已将该条记录优先级设置为" + priority;
            if (priority == 0)
            {
                msg = "已将该条记录优先级归零！";
            }
            else if (priority == 99)
            {
                msg = "已置顶该条记录！";
            }
            string showPageSide = Request.Query("showPageSide") ?? "false";
            return SuccessMessage(msg, Url.AdminAction(
              "Details", new
              {
                  id = model.ContentId,
                  superordinateid = model.NodeId,
                  pageSourceType,
                  showPageSide
              }), false);
        }

        /// <summary>
        /// 设置单个优先级
        /// </summary>
        /// <param name="id">主键</param>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NodePermissionSetPermission("SuperordinateId", Purview = "Edit")]
        public ActionResult SetPortionPriority(int id, int priority, string ids)
        {
            if (priority < 0 || priority > 99)
            {
                return WarningMessage("优先级数值设置不正确！", "", "");
            }
            if (!SiteContext.Current.Admin.IsSuperAdmin && siteProvider.SiteAuthorize() != SiteUserIdentity.网站管理员
                 && !siteProvider.SiteAuthorize(SiteContext.Current.Admin.AdministratorName, ModuleName, "BaseContent", "Modify"))
            {
                return WarningMessage("没有该操作权限！", "", "");
            }
            string pageSourceType = Request.Query("pageSourceType");
            // id selects the record to change, while ids only lists the records shown on the sort
            // page afterwards.
            var model = Logic.GetEntity(id);
            if (model == null)
            {
                return WarningMessage("该内容不存在！", "", "");
            }
            if (!Logic.IsPermissionContentRange(model))
            {
                return ErrorMessage(NodePermissionErrorMessage);
            }
            model.Priority = priority;
            Logic.Modify(model);
            if (Logic.IsKeepApprove(model))
            {
                //删除内容缓存
                baseContentLogicHelper.DeleteContentCache(model);
                if (Logic.IsContentAddStaticHtml(model))
                {
                    //删除静态页面，并重新生成。
                    staticHtmlContentHelper.Add(model, "重置{MoldName}优先级");
                }
            }
            string msg = "已将该条记录优先级设置为" + priority.ToString();
            if (priority == 0)
            {
                msg = "已将该条记录优先级归零！";
            }
            else if (priority == 99)
            {
                msg = "已置顶该条记录！";
            }
            // ids must arrive wrapped in one leading and one trailing character, at least two
            // characters long; both are cut off, so "[3,5,8]" becomes "3,5,8".
            ids = ids.Substring(1);
            ids = ids.Substring(0, ids.Length - 1);
            string[] onlyIds = ids.Split(',');
            // Builds the query for the sort page, one ids entry per id; "3,5,8" gives
            // "&ids=3&ids=5&ids=8".
            string param = "&ids=" + string.Join("&ids=", onlyIds);//生成静态页参数
            string url = Url.AdminAction("ManuallyAdjustPriorities", true) + param;
            // When the generated action URL has no query string yet, the first '&' becomes '?'.
            // For example "/ManuallyAdjustPriorities&ids=3&ids=5" becomes
            // "/ManuallyAdjustPriorities?ids=3&ids=5".
            if (url.IndexOf("?") == -1)
            {
                char[] freeBatch = url.ToCharArray();
                freeBatch[url.IndexOf("&")] = '?';
                url = new string(freeBatch);
            }
            return SuccessMessage(msg, url, false);
        }

        /// <summary>
        /// 批量设置优先级
        /// </summary>
        /// <param name="priorityDic">键值字典</param>
        /// <returns>Json对象</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurviewAttribute]
        public ActionResult BatchlotSetPriority(Dictionary<int, int> priorityDic) {
            string msg = "操作成功";
            // Any failure is logged and reported through msg. The redirect below is still built,
            // and steps that ran before the failure are not undone.
            try
            {
                // The batch requires the Manage right, while the single-item actions require
                // Modify.
                if (!SiteContext.Current.Admin.IsSuperAdmin && siteProvider.SiteAuthorize() != SiteUserIdentity.网站管理员
                    && !siteProvider.SiteAuthorize(SiteContext.Current.Admin.AdministratorName, ModuleName, "BaseContent", "Manage"))
                {
                    return WarningMessage("没有该操作权限！", "", "");
                }
                // Unlike the single-item actions, there is no IsKeepApprove check. The cache is
                // cleared and static pages are queued for every key.
                Logic.BatchlotSetPriority(priorityDic);
                baseContentLogicHelper.DeleteContentCache<TModel>(priorityDic.Keys.ToList());
                staticHtmlContentHelper.BatchAdd<TModel>(SiteContext.Current.SiteId, SiteContext.Current.Admin.AdministratorName, priorityDic.Keys.ToList(), "批量设置{MoldName}优先级");
            }
            catch (Exception ex)
            {
                logger.AddFileLog($"批量设置优先级出错：{ex}", HttpContext);
                msg = "操作失败，请重试。";
            }
            string batch = "&ids= " + string.Join("&ids=", priorityDic.Keys);
            string batchUrl = Url.AdminAction("ManuallyAdjustPriorities", true) + batch;
            // The first '&' becomes '?' when the action URL carries no query string of its own, as
            // in SetPortionPriority.
            if (batchUrl.IndexOf("?") == -1) {
                char[] batchs = batchUrl.ToCharArray();
                batchs[batchUrl.IndexOf("&")] = '?';
                batchUrl = new string(batchs);
            }
            return SuccessMessage(msg, batchUrl, false);
        }

        /// <summary>
        /// 获取审核权限
        /// </summary>
        /// <param name="nodeId">节点主键</param>
        /// <param name="auditStep">审核阶段</param>
        /// <returns>权限</returns>
        [AllowAnyRole]
        [HttpGet]
        [NotSiteConstraintDataPurviewAttribute]
        public bool GetAuditPermission(int nodeId, int? auditStep)
        {
            bool success = false;
            if (nodeId > 0)
            {
                if (siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员)
                {
                    return true;
                }
                success = contentNodeLogic.GetAuditPermission(nodeId);
                var node = contentNodeLogic.GetEntity(c => c.NodeId == nodeId);
                // A null auditStep makes the lifted comparison false, so only the node-level
                // result is returned. node is dereferenced only after success is true.
                if (success && node.AuditProcessId > 0 && auditStep >= 0)
                {
                    var statusList = auditProcessStepLogic.GetAuditProcessStepStatus(nodeId);
                    // With an audit process set, access is granted only if the requested step is
                    // one of this administrator's steps on the node.
                    success = statusList != null && statusList.Contains(auditStep.Value);
                }
            }
            return success;
        }

        /// <summary>
        /// 获取草稿权限
        /// </summary>
        /// <param name="nodeId">节点主键</param>
        /// <returns>权限</returns>
        [AllowAnyRole]
        [HttpGet]
        [NotSiteConstraintDataPurviewAttribute]
        public bool GetSubmitPermission(int nodeId)
        {
            bool success = false;
            if (nodeId > 0)
            {
                if (siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员)
                {
                    return true;
                }
                success = contentNodeLogic.GetAuditPermission(nodeId);
                var node = contentNodeLogic.GetEntity(nodeId);
                if (success && node.AuditProcess != null)
                {
                    var statuList = auditProcessStepLogic.GetAuditProcessStepStatus(nodeId);
                    var auditLevel = node.AuditProcess.AuditProcessLevel;
                    // Submitting is allowed only when the highest step this administrator holds is
                    // one below the process level. With steps {0,1,2} and level 3, 2 + 1 == 3
                    // gives true. A null or empty statuList gives false, because Max
                    // throws on an empty sequence.
                    success = statuList != null && statuList.Any() && (statuList.Max() + 1) == auditLevel;
                }
            }
            return success;
        }

        /// <summary>
        /// 是否是设置多级审核节点
        /// </summary>
        /// <param name="nodeId">节点主键</param>
        /// <returns>是否</returns>
        [AllowAnyRole]
        [HttpGet]
        [NotSiteConstraintDataPurviewAttribute]
        public bool IsAuditProcessNode(int nodeId)
        {
            bool success = false;
            if (nodeId > 0)
            {
                var node = contentNodeLogic.GetEntity(nodeId);
                // A missing node counts as not having an audit process.
                success = node?.AuditProcess != null;
            }
            return success;
        }

        /// <summary>
        /// 获取多级审核当前级别
        /// </summary>
        /// <param name="nodeId">节点主键级别</param>
        /// <returns>级数</returns>
        [AllowAnyRole]
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurviewAttribute]
        public int GetMaxAuditProcessStepStatus(int nodeId)
        {
            int status = 0;
            var statuList = auditProcessStepLogic.GetAuditProcessStepStatus(nodeId);
            if (statuList != null)
            {
                // A null list yields 0; an empty, non-null list throws in Max.
                status = statuList.Max();
            }
            return status;
        }

        /// <summary>
        /// 管理员在前台手动排序用
        /// </summary>
        /// <param name="ids">主键(类别推荐位不是,是ContentId)</param>
        /// <returns>操作结果</returns>
        [NodePermissionSetPermission("SuperordinateId",Purview = "Manage", IsCategoryId = true)]
        [HttpGet]
        [NotSiteConstraintDataPurviewAttribute]
        virtual public ActionResult ManuallyAdjustPriorities(ICollection<int> ids)
        {
            InjectAuditProcessStepDataToManage();
            return GetManuallyAdjustPriorities(ids, u => new PrioritiesViweModel
            {
                Archived = u.Archived,
                Id = u.ContentId,
                Priority = u.Priority,
                PublishTime = u.PublishTime,
                Status = u.Status,
                Title = u.Title,
                AuditProcessStepStatus = u.AuditProcessStepStatus,
                AuditProcessId = contentNodeLogic.GetEntity(u.NodeId.Value)?.AuditProcessId,
                IsNotApprove = u.IsNotApprove,
                TimedPublishTime = u.TimedPublishTime
            });
        }

        /// <summary>
        /// 关闭敏感信息过滤
        /// </summary>
        /// <param name="id">主键</param>
        /// <returns>提示信息</returns>
        [ValidateAntiForgeryToken]
        [HttpPost]
        [NotSiteConstraintDataPurviewAttribute]
        public virtual ActionResult CloseSensitiveInformationFiltering(int id)
        {
            // When the platform-wide filter is off, per-item settings have no effect, so the
            // request is refused.
            if (!SecurityConfig.Instance.SensitiveInformationFiltering)
            {
                return WarningMessage("平台敏感信息过滤设置已关闭，此处设置无效！");
            }

            // Only negative ids are rejected; 0 goes on to the lookup.
            if (id < 0)
            {
                return WarningMessage("参数不正确！");
            }
            var model = Logic.GetEntity(id);
            if (model == null)
            {
                return WarningMessage("该内容不存在！", "", "");
            }
            if (!Logic.IsPermissionContentRange(model))
            {
                return ErrorMessage(NodePermissionErrorMessage);
            }
            // This toggles rather than sets, so posting twice restores the previous state.
            model.IsCloseSensitiveInformationFiltering = !model.IsCloseSensitiveInformationFiltering;
            Logic.Modify(model);
            // Only the content cache is cleared here; static pages are not regenerated.
            baseContentLogicHelper.DeleteContentCache(model);

            var msg = model.IsCloseSensitiveInformationFiltering ? "已强制关闭此内容的敏感信息过滤功能" : "已开启此内容的敏感信息过滤功能";
            string pageSourceType = Request.Query("pageSourceType");
            // The comparison is case-insensitive. A missing pageSourceType returns no redirect
            // URL.
            if (pageSourceType?.ToLower() == "details")
            {
                string showPageSide = Request.Query("showPageSide") ?? "false";
                return SuccessMessage(msg, Url.AdminAction("Details", new
                {
                    id = model.ContentId,
                    nodeId = model.NodeId,
                    pageSourceType = PageSourceType.ContentManage,
                    showPageSide
                }), false);
            }
            return SuccessMessage(msg, "", false);
        }

        /// <summary>
        /// 获取本站部门列表
        /// 根据权限获取部门树状数据，控制对部门组织架构的内容操作权限
        /// 权限值为0或为空则重权限判断（用于单位投稿内容中），为1则返回所有
        /// </summary>
        /// <returns>单位列表</returns>
        [AllowAnyRole]
        [DisableValidateAntiForgeryToken]
        [NotSiteConstraintDataPurviewAttribute]
        public JsonResult GetSiteDepartments(int isAllDepartments = 0)
        {
            int id = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
            var departmentTreeParentNodeList = new List<TreeParentNode>();

            //获取站点对应的有效的部门
            var departmentEntities = isAllDepartments == 0 ?
                globalDepartmentLogic.GetMany(d => d.SiteId == SiteContext.Current.SiteId && d.Enabled) :
                (SiteContext.Current.SiteId == 1 ?
                globalDepartmentLogic.GetMany(d => d.Enabled) : null);

            if (departmentEntities != null)
            {
                //定义无效的部门
                List<int> excludeDepartmentIds = ContentManageConfig.Instance.ExcludeDepartmentIds?
                                                             .Trim()
                                                             .Split(',')
                                                             .Where(x => !string.IsNullOrEmpty(x))
                                                             .ToList()
                                                             .ConvertAll(Convert.ToInt32) ?? new List<int>();
                departmentEntities = departmentEntities.Where(v => !excludeDepartmentIds.Contains(v.DepartmentId));
            }

            if (departmentEntities != null && departmentEntities.Any())
            {
                List<GlobalDepartment> departmentModels;

                //权限控制，当登录者不是超级管理员时
                if (!SiteContext.Current.Admin.IsSuperAdmin)
                {
                    //根据管理员ID查询出所属部门后，展示数据
                    //判断出所属部门
                    var administratorDepartmnets = globalDepartmentRelationLogic.GetMany(o => o.AdministratorId == id)?.
                        Select(o => o.DepartmentId);

                    // Department 1 is always kept so that the department tree still has its top
                    // node for non-super admins.
                    departmentEntities = departmentEntities.Where(d => administratorDepartmnets.Contains(d.DepartmentId) || d.DepartmentId == 1);

                }

                //对于主站点显示该站下所有片区
                departmentModels = SiteContext.Current.SiteId == 1 ? departmentEntities.OrderBy(n => n.Left).ToList() :
                        departmentEntities.Where(o => o.Depth >= 1).OrderBy(n => n.Left).ToList();

                departmentModels.ForEach(d =>
                {
                    //获取上级部门主键
                    int? parentDepartmentId =
                        globalDepartmentLogic.GetEntity(o => o.Depth == d.Depth - 1 && o.Left < d.Left && o.Right > d.Right)?.DepartmentId;

                    departmentTreeParentNodeList.Add(new TreeParentNode
                    {
                        Name = d.DepartmentName,
                        TreeParentNodeId = d.DepartmentId,
                        ParentId = parentDepartmentId > 0 ? parentDepartmentId : 0,
                        //主站点不能作为上级部门，添加部门时不能添加到主站点下
                        Enable = d.DepartmentId!=1,
                    });

                });
            }

            // An empty list is returned when no department qualifies.
            return Json(departmentTreeParentNodeList);
        }
    }
}
