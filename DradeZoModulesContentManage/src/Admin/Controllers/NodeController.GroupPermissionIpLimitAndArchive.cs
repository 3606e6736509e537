/*
 * Admin endpoints on the node controller. They save an administrator group's node permission
 * relations and list permission sets and front-end user-group purview. They also read and write a
 * node's IP access limit, build the enriched node tree grid, and archive or reopen nodes. Each
 * write goes through the entity logic first, then adds or removes static HTML for the node and
 * clears the related caches so later reads see the change. IP limit side effects run in a
 * background task after the response is prepared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.WebGrid;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Security;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Compatible;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using AutoMapper;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Services;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public partial class NodeController : AdminTreeSubordinateController<Node, NodeLogic>
    {
        /// <summary>
        /// 保存管理员组节点权限
        /// </summary>
        /// <param name="model">节点权限数据</param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        [AllowAnyRole]
        [AllActionLog]
        public ActionResult SaveAdministratorGroupNodePermission(NodePermissionViewModel model)
        {
            // The caller needs either the site-level or the platform-level manage right on
            // administrator groups; otherwise nothing is changed and an error message is returned.
            if (!purviewHelper.SiteAuthorize("Permission", "SiteAdministratorGroup", "Manage") && !purviewHelper.PlatformAuthorize("Administration", "AdministratorGroup", "Manage"))
            {
                return ErrorMessage("没有权限！", "", "", false);
            }
            var admintratorGroup = administratorGroupLogic.GetEntity((int)model.AdministratorGroupId);
            // A group that belongs to another site can only be edited by someone holding the
            // platform-level right, even if the site-level check above passed.
            if (admintratorGroup.SiteId != SiteContext.Current.SiteId && !purviewHelper.PlatformAuthorize("Administration", "AdministratorGroup", "Manage"))
            {
                return ErrorMessage("没有权限！", "", "", false);
            }
            var nodePermissionSetRelationLgocTemp = this.nodePermissionSetRelationLogic;
            var nodePermissionSetAllRelationLgocTemp = this.nodePermissionSetAllRelationLogic;

            // Saving replaces rather than merges: every existing "all" relation of this group
            // within the group's site is deleted before the posted ones are created, so saving
            // twice does not pile up duplicates.
            var nodePermissionSetAllRelations = nodePermissionSetAllRelationLgocTemp.GetMany(n => n.SiteId == admintratorGroup.SiteId && n.AdministratorGroupId == model.AdministratorGroupId).Select(n => n.Id).ToArray();
            if (nodePermissionSetAllRelations.Any())
            {
                nodePermissionSetAllRelationLgocTemp.BatchDelete(nodePermissionSetAllRelations);
            }

            // Posted rows are kept only when they match the group's site and this group id, so
            // rows for other groups or sites are dropped; if none match, the group is left with no
            // "all" relations.
            if (model.NodePermissionSetAllRelations != null && model.NodePermissionSetAllRelations.Any(n => n.SiteId == admintratorGroup.SiteId && n.AdministratorGroupId == model.AdministratorGroupId))//管理员节点全新关系
            {
                model.NodePermissionSetAllRelations = model.NodePermissionSetAllRelations.Where(n => n.SiteId == admintratorGroup.SiteId && n.AdministratorGroupId == model.AdministratorGroupId).ToList();
                nodePermissionSetAllRelationLgocTemp.BatchCreate(model.NodePermissionSetAllRelations);
            }

            // Ids of the permission sets owned by the group's site; both the delete and the insert
            // below are limited to these, so relations to other sites' sets are untouched.
            var nodePermissionSetIds = nodePermissionSetLogic.GetMany(n => n.SiteId == admintratorGroup.SiteId).Select(t => t.NodePermissionSetId).ToArray();
            //不添加修改 直接 删除 再添加
            var nodePermissionSetRelations = nodePermissionSetRelationLgocTemp.GetMany(n => n.AdministratorGroupId == model.AdministratorGroupId && nodePermissionSetIds.Contains(n.NodePermissionSetId)).Select(n => n.Id).ToArray();
            if (nodePermissionSetRelations.Any())
            {
                nodePermissionSetRelationLgocTemp.BatchDelete(nodePermissionSetRelations);
            }

            if (model.NodePermissionSetRelations != null && model.NodePermissionSetRelations.Any())//站点节点全新关系
            {
                // Same filter for the per-set relations: a posted row pointing at set 5 from
                // another site, or at a different group, is discarded before the batch insert.
                model.NodePermissionSetRelations = model.NodePermissionSetRelations.Where(p => nodePermissionSetIds.Contains(p.NodePermissionSetId) && p.AdministratorGroupId == model.AdministratorGroupId).ToList();
                nodePermissionSetRelationLgocTemp.BatchCreate(model.NodePermissionSetRelations);
            }

            // All three caches are cleared after the writes so readers do not keep serving the
            // relations that were just replaced.
            nodePermissionSetRelationLgocTemp.ClearCache();
            nodePermissionSetAllRelationLgocTemp.ClearCache();
            nodePermissionSetLogic.ClearCache();
            return CreateSuccessMessage("管理员节点关系", "", false);
        }


        /// <summary>
        /// 获取节点权限集列表
        /// </summary>
        /// <param name="administratorSiteId">当前管理员组站点</param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        [AllowAnyRole]
        public ActionResult GetNodePermissionSetData(int administratorSiteId)
        {
            var superiorId = SuperordinateId;
            var gridResult = new GridResult();
            // A missing or empty "nodeid" query value becomes -1; a non-numeric value makes
            // Convert.ToInt32 throw a FormatException.
            var nodeId = Convert.ToInt32(string.IsNullOrEmpty(Request.Get("nodeid")) ? "-1" : Request.Get("nodeid"));
            var nodePermissionSetData = Logic.GetNodesPermissionSetList(administratorSiteId, nodeId);
            gridResult.SetDataSource(nodePermissionSetData);
            // The whole list is returned at once, so the total is simply its count.
            gridResult.TotalItemCount = nodePermissionSetData.Count();
            return gridResult;
        }


        /// <summary>
        /// 获取前台查看权限列表
        /// </summary>
        /// <param name="treeGridParameters"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        public virtual ActionResult GetNodeUserGroupPurviewList(TreeGridParameters treeGridParameters)
        {
            var nodeUserGroupPurview = Logic.GetNodeUserGroupPurview().ToList();
            var gridResult = new GridResult();
            gridResult.SetDataSource(nodeUserGroupPurview);
            // PageCount 0 with PageIndex 1 sends the full purview list as a single unpaged result.
            gridResult.PageCount = 0;
            gridResult.PageIndex = 1;
            gridResult.TotalItemCount = nodeUserGroupPurview.Count;
            return gridResult;
        }

        /// <summary>
        /// 设置IP访问限定
        /// </summary>
        /// <param name="id">当前栏目的id</param>
        /// <returns></returns>
        [HttpGet]
        public ActionResult SetIPLimit(int id)
        {
            ViewBag.id = id;
            var nodeInfo = Logic.GetEntity(id);
            var iplimitInfo = new IPLimitViewModel();
            // A node with no stored limit gets a default view model instead of a deserialized one.
            if (!string.IsNullOrEmpty(nodeInfo.IPLimit))
            {
                iplimitInfo = IPHelper.DeserializeIPLimit<IPLimitViewModel>(nodeInfo.IPLimit);
            }
            // Lists are stored encoded, so they are decoded here for display; the POST action
            // encodes them again before saving.
            ViewBag.whiteIPs = IPHelper.GetDecodeIPRange(iplimitInfo.WhiteList);
            ViewBag.blackIPs = IPHelper.GetDecodeIPRange(iplimitInfo.BlackList);
            return View(iplimitInfo);
        }

        /// <summary>
        /// 设置IP访问限定
        /// </summary>
        /// <param name="id">当前栏目的id</param>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [DataChanged]
        [NotSiteConstraintDataPurview]
        public ActionResult SetIPLimit(int id, IPLimitViewModel model)
        {
            var nodeInfo = Logic.GetEntity(id);
            // The old limit string is read before IPLimit is overwritten below; the background
            // task needs it to detect the type transition and to update the cache.
            var oldIPLimit = nodeInfo.IPLimit;
            var oldEntity = AutoMapperHelper.AutoMapTo<Node, Node>(nodeInfo);
            var oldIPLimitModel = new IPLimitViewModel();
            if (!string.IsNullOrEmpty(oldIPLimit))
            {
                oldIPLimitModel = IPHelper.DeserializeIPLimit<IPLimitViewModel>(oldIPLimit);
            }
            // Encoding the posted white and black lists is the inverse of the decoding done by the
            // GET action, keeping the stored format consistent.
            model.WhiteList = IPHelper.GetEncodeIPRang(model.WhiteList);
            model.BlackList = IPHelper.GetEncodeIPRang(model.BlackList);
            nodeInfo.IPLimit = IPHelper.SerializeIPLimit<IPLimitViewModel>(model);
            Logic.Modify(nodeInfo);
            //托管
            var siteId = Foundation.Web.SiteContext.Current.SiteId;
            var creator = SiteContext.Current.Admin.AdministratorName;
            // The route URL update, static file changes and cache update run through asyncHelper
            // with a NodeLogic and a service provider, while the success message is returned right
            // away.
            asyncHelper.RunAsync<NodeLogic>((logic, provider) =>
            {
                var staticHtmlNodeHelperTemp = provider.GetService<StaticHtmlNodeHelper>();
                logic.UpdateNodeRouteUrl(nodeInfo);
                //在对  有IP限定设置节点操作时，不生成静态文件  只有生成变为实时文件
                if ((string.IsNullOrEmpty(oldIPLimit) || oldIPLimitModel.IPLimitType == IPLimitType.None) && model.IPLimitType != IPLimitType.None)
                {
                    staticHtmlNodeHelperTemp.Delete(siteId, id, creator, "设置节点IP访问限定", true, true);//节点
                }
                else if (oldIPLimitModel.IPLimitType != IPLimitType.None && model.IPLimitType == IPLimitType.None)
                {
                    staticHtmlNodeHelperTemp.Add(siteId, id, creator, "删除节点IP访问限定", true, true);//节点
                }
                //缓存
                var isClose = model.IPLimitType == IPLimitType.None;
                logic.SetNodeIPLimitCache(nodeInfo, oldIPLimit, isClose);
            });

            return SaveSuccessMessage("节点IP访问限定", "", false);
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="treeGridParameters">树型列表参数</param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthorize("Manage")]
        [NotSiteConstraintDataPurview]
        public override ActionResult GetList(TreeGridParameters treeGridParameters)
        {
            var list = Logic.GetTreeList(treeGridParameters, SuperordinateId).ToList();
            // Each row is mapped to a Node and then enriched one by one with its site, front URL,
            // content mold and audit process, so every row costs several lookups.
            list = mapper.Map<List<Node>>(list);
            foreach (var item in list)
            {
                item.Site = siteLogic.GetEntity(s => s.SiteId == item.SiteId);
                item.FrontUrl = nodeExtend.FrontUrl(item);
                if (item.MoldId.HasValue)
                {
                    var mold = contentMoldLogic.GetEntity(m => m.MoldId == item.MoldId.Value);
                    item.Mold = mapper.Map<ContentMold>(mold);
                }
                if (item.AuditProcessId.HasValue)
                {
                    item.AuditProcess = mapper.Map<AuditProcess>(auditProcessLogic.GetEntity(a => a.AuditProcessId == item.AuditProcessId.Value));
                }
                // The flag starts false and becomes true when the parent exists and is Open, or
                // when there is no parent (a root node); it stays false only for a child whose
                // parent is not Open.
                item.IsParentClose = false;
                var parentNode = nodeLogic.GetParentNodeByNode(item);
                if (parentNode != null && parentNode.NodeStatus == NodeStatus.Open)
                {
                    item.IsParentClose = true;
                }
                if (parentNode == null) //说明此时是根栏目
                {
                    item.IsParentClose = true;
                }
            }
            var gridResult = new GridResult();
            gridResult.SetDataSource(list);
            // The page values are fixed while TotalItemCount comes from a separate count query
            // with the same parameters, so it need not equal the number of rows returned.
            gridResult.PageCount = 1;
            gridResult.PageIndex = 1;
            gridResult.TotalItemCount  = Logic.GetTotalItemCount(treeGridParameters, SuperordinateId);
            return gridResult;
        }

        /// <summary>
        /// 节点归档
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isClose"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthorize("Edit")]
        public ActionResult Archived(int id, bool isClose = false)
        {
            var nodeInfo = Logic.GetEntity(id);
            //为归档的节点直接返回
            if (nodeInfo.Archived)
            {
                // An already archived node is left unchanged and only a warning is returned.
                return WarningMessage("节点已归档！", "", "", false);
            }
            //for样式删除节点
            nodeLogicHelper.DeleteNodeCache(id);
            //归档
            nodeLogicHelper.ArchivedNodes(id, isClose);
            // Archiving with close removes the node's static pages; archiving alone queues them to
            // be generated again.
            if (isClose)
            {
                staticHtmlNodeHelper.Delete(SiteContext.Current.SiteId, id, SiteContext.Current.Admin.AdministratorName, "归档并关闭节点", true, true);//节点
            }
            else
            {
                staticHtmlNodeHelper.Add(SiteContext.Current.SiteId, id, SiteContext.Current.Admin.AdministratorName, "归档节点", true, true);//节点
            }

            var message = isClose ? "归档并关闭节点成功！" : "归档节点成功！";
            // View caches and permission relation caches are cleared so listings and permission
            // checks reflect the archived node.
            contentManageViewCacheManager.ClearAllCache();
            nodePermissionSetAllRelationLogic.ClearCache();
            return SuccessMessage(message, "", false);
        }

        /// <summary>
        /// 开启关闭的节点
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthorize("Edit")]
        public ActionResult NodeStatusOpen(int id)
        {
            nodeLogicHelper.DeleteNodeCache(id);
            // The node is read without tracking, set to Open with its previous status cleared, and
            // saved, then statuses are restored through RecoveryStatusByNodeId and the route URL
            // is refreshed before static pages are queued again.
            var nodeInfo = Logic.GetEntityAsNoTracking(id);
            nodeInfo.NodeStatus = NodeStatus.Open;
            nodeInfo.LastNodeStatus = null;
            Logic.Modify(nodeInfo);
            RecoveryStatusByNodeId(id);
            Logic.UpdateNodeRouteUrl(nodeInfo);
            //托管
            staticHtmlNodeHelper.Add(SiteContext.Current.SiteId, id, SiteContext.Current.Admin.AdministratorName, "开启节点", true, true);//节点
            // The site's node cache is deleted and rebuilt so the reopened node appears in cached
            // node data.
            Logic.DeleteNodeCacheAlsoAddAgain(nodeInfo.SiteId);
            contentManageViewCacheManager.ClearAllCache();
            nodePermissionSetAllRelationLogic.ClearCache();
            return this.SuccessMessage("开启节点成功！", "", false);
        }

    }
}
