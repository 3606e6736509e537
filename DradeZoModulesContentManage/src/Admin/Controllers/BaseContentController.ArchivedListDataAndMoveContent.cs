/*
 * Two admin actions for the generic content controller. GetArchivedList returns grid data of
 * archived content. It limits the rows to nodes that the current administrator holds under the
 * "Recycle" purview, narrowed to the children of a chosen node when one is given. MoveContent
 * reassigns one content item to another node after a chain of permission and node-state checks. It
 * then refreshes identifiers, pending-audit flags, caches, static pages, the search index and
 * external sync, and returns a success message with a URL that depends on which admin page started
 * the move. Both actions rely on the shared Logic and contentNodeLogic members.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using System.Collections;
using System.Threading.Tasks;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Search;
using DradeZo.Infrastructure;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentController<TModel,TLogic,THistory,THistoryLogic> : AdminSubordinateController<TModel,TLogic>,ICustomSiteConstraint<TModel>
        where TModel:class,IContent,new()
        where TLogic:BaseContentLogic<TModel>
        where THistory:BaseHistory,new()
        where THistoryLogic:BaseHistoryLogic<THistory,TModel,ContentManageDbContext>
    {
        [NotSiteConstraintDataPurview]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public virtual ActionResult GetArchivedList(PageSearchParameters searchParameters,int? nodeId, ICollection<string> gridActionPurviews,PageSourceType pageSourceType=PageSourceType.ContentManage)
        {
            // Called before the query so the adjusted parameters feed GetPagedListByComplexFilter.
            FormatsearchParameters(searchParameters);
            // If no branch below adds ids, the list stays empty and the archived query matches
            // nothing.
            var permissionNodeIds = new List<int>();
            // A null or 0 node id means no node is selected, so every node granted "Recycle" is
            // eligible.
            if (nodeId == null || nodeId == 0)
            {
                permissionNodeIds = contentNodeLogic.GetPermissionNodeIds("Recycle").ToList();
            }
            else
            {
                // A deferred Select over the child nodes. It is enumerated again in whichever
                // branch below uses it.
                var listNodeIds = contentNodeLogic.GetChildNodeList(nodeId.Value).Select(c => c.NodeId);
                var nodeIds = contentNodeLogic.GetPermissionNodeIds("Recycle");
                // Administrators identified as SiteUserIdentity.网站管理员 get all child nodes without
                // a per-node check.
                if (siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员)
                {
                    permissionNodeIds.AddRange(listNodeIds);
                }
                else
                {
                    // For other administrators, a set-all relation for "Recycle" on the current
                    // site grants every child node. Otherwise the children are intersected with
                    // the permitted ids: children {3,4,5} and permitted {4,9} yield {4}.
                    var isHasSiteAdministratorRelationHasFile = nodePermissionSetAllRelationLogic.CheckNodePermissionSetAllRelation(SiteContext.Current.SiteId, SiteContext.Current.Admin.AdministratorInfo.AdministratorId, "Recycle");
                    if (isHasSiteAdministratorRelationHasFile)
                        permissionNodeIds.AddRange(listNodeIds);
                    else
                    {
                        foreach (var listNodeId in listNodeIds)
                        {
                            if(nodeIds.Contains(listNodeId))
                                permissionNodeIds.Add(listNodeId);
                        }
                    }
                }
            }
            // Only rows that are archived and whose node is in the permitted list are paged.
            var result = Logic.GetPagedListByComplexFilter(searchParameters, e => e.Archived&&permissionNodeIds.Contains(e.NodeId.Value));
            result = Logic.ModifyInputterOfList(result);
            // Operate-column purviews are computed from the result after its inputter values were
            // modified.
            var gridActionPurviews1 = GetOperateColumnPurviews(result, gridActionPurviews);
            var gridResult = GridResult.Create(result, gridActionPurviews1);
            // Unpaged requests report PageCount 0 and PageIndex 1, so the grid shows the result as
            // a single page.
            if (searchParameters.NotPage)
            {
                gridResult.PageCount = 0;
                gridResult.PageIndex = 1;
            }
            return gridResult;
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [NodePermissionSetPermission("id", Purview = "Manage")]
        public ActionResult MoveContent(int id, int targetNodeId)
        {
            var entity = Logic.GetEntity(id);
            // Status is captured before any change, so the cache cleanup further down uses the
            // state from before the move.
            Status status = entity.Status;
            var node = contentNodeLogic.GetEntity(entity.NodeId.Value);
            // The source node's mold id is kept for building the return URL after the node
            // changes.
            int? oldNodeMoldId = node.MoldId;
            var verifyResult = VerifyModifyAuthorization(entity, "Manage");
            var superordinateId = Request.Query("superordinateid");
            // An empty superordinateid becomes 0. Any non-numeric value makes int.Parse throw.
            var superordinateNode = contentNodeLogic.GetEntity(int.Parse(string.IsNullOrEmpty(superordinateId)?"0":superordinateId));
            if (!string.IsNullOrEmpty(verifyResult))
                return ErrorMessage(verifyResult);
            // Both the target node's "Manage" purview and the content's permission range must
            // pass.
            if (!nodeInformationPermissionHelper.AuthorizeByNodeId(targetNodeId, "Manage") || !Logic.IsPermissionContentRange(entity))
                return ErrorMessage("目标节点没有相关操作权限！");
            var newNode = contentNodeLogic.GetEntity(targetNodeId);
            // The department is copied only when the target node has one; otherwise the content
            // keeps its current department.
            if (newNode.DepartmentId != null)
            {
                entity.DepartmentId = newNode.DepartmentId;
            }
            var pageSourceType = Request.Query("pageSourceType");
            var notUpdateArchived = Convert.ToBoolean(Request.Get("notUpdateArchived"));
            // With notUpdateArchived set, archived content cannot be moved.
            if (notUpdateArchived && entity.Archived)
                return WarningMessage("已归档的内容，不允许添加到其他节点");
            // The source node must itself be open and not archived.
            if (node.Archived || node.NodeStatus != NodeStatus.Open)
                return WarningMessage("所在节点是已归档、已关闭的节点，不允许添加到其他节点");
            // Moving into the node whose management list is currently open is rejected.
            if (superordinateNode != null && newNode.NodeId == superordinateNode.NodeId)
            {
                return WarningMessage("不允许移动到当前管理列表所在的节点，当前管理列表所在的节点: " + superordinateNode.NodeName);
            }
            // For content that points to an actual content, the target may not be the node holding
            // that actual content.
            if (entity.ActualContentId != null && entity.ActualContentId > 0)
            {
                var actualEntity = Logic.GetEntityAsNoTracking(entity.ActualContentId.Value);
                var actualEntityNode = contentNodeLogic.GetEntity(actualEntity.NodeId.Value);
                if (newNode.NodeId == actualEntityNode.NodeId)
                {
                    return WarningMessage("虚内容不允许移动到其所属实内容所在的节点，实内容所在的节点: " + actualEntityNode.NodeName);
                }
            }
            // Nodes that already hold virtual entries of this content are rejected as targets.
            var conentVirtualnodeId = Logic.GetVirtualNodeId(entity.ContentId);
            if (conentVirtualnodeId.Contains(targetNodeId))
            {
                return WarningMessage("不允许移动到已有虚内容的节点，目标节点：" + newNode.NodeName);
            }
            if (newNode.IsParentAndContentChangeless)
            {
                return WarningMessage("不允许移动到已开启内容不可新增且为父节点的节点，目标节点：" + newNode.NodeName);
            }
            if (newNode.Archived)
            {
                return WarningMessage("不允许移动到已归档的节点，目标节点：" + newNode.NodeName);
            }
            if (newNode.NodeStatus != NodeStatus.Open)
            {
                return WarningMessage("不允许移动到已关闭的节点，目标节点：" + newNode.NodeName);
            }

            // Runs while entity.NodeId still points to the old node.
            BeforeChangeNode(entity, newNode);
            // Approved content has its cache and static page removed before NodeId changes, so the
            // removal targets the old location.
            if (status == Status.Approve)
            {
                baseContentLogicHelper.DeleteContentCache(entity);
                staticHtmlContentHelper.Delete(entity, "移动{MoldName}到其他节点-删除原所在节点缓存");
            }

            entity.NodeId = targetNodeId;
            // Unless notUpdateArchived is set, moving always un-archives the content.
            if (!notUpdateArchived)
                entity.Archived = false;
            // FormatIdentifier applies only when the dynamic setting is on and a rule is
            // configured. SetIdentifier runs in every case, and its return value replaces entity.
            if (DynamicSettingModelProperty.IdentifierRuleValue() &&!string.IsNullOrEmpty(ContentManageConfig.Instance.IdentifierRule))
            {
                Logic.FormatIdentifier(entity, newNode);
            }
            entity = baseContentLogicHelper.SetIdentifier(entity, newNode);
            // Pending-audit flags are worked out against the old node before Modify persists the
            // move.
            Logic.SetNodeExistsPendingAuditByMoveContent(entity, node);
            Logic.Modify(entity);
            Logic.UpdateLinkContentPendingAudit(entity);
            Logic.UpdateContentRouteUrl(entity);
            var site = siteLogic.CurrentSite();
            // Push happens when the status, compared as an int, is at least the site's
            // AutoPushStatus and is not Filing. For example, a threshold of 2 with a status of 3
            // pushes.
            if (site.AutoPushStatus <= (int)entity.Status && entity.Status != Status.Filing)
            {
                nodeCollectRelationLogic.AutoPushContentOnContentReleased(entity, Url, SiteContext.Current.Admin.AdministratorInfo.AdministratorId,SiteContext.Current.Admin.AdministratorInfo.AdministratorName);
                //如果站点设置了生成静态页面-当内容达到某状态时
                if (Logic.IsContentAddStaticHtml(entity))
                {
                    staticHtmlContentHelper.Add(entity, "移动{MoldName}到其他节点");
                }
            }

            // Only the target node's cache is cleared here.
            contentNodeLogic.DeleteContentNodeCache(targetNodeId);

            // Queues a search-index update for the moved content.
            indexInstructionProvider.AddUpdateInstruction(Logic.GetIndexContentProviderName(),entity.ContentId);
            var url = string.Empty;
            // A missing showPageSide defaults to "False"; only a case-insensitive "true" takes the
            // details branch.
            var urlType = Request.Query("showPageSide") ?? false.ToString();
            if (urlType?.ToLower() == true.ToString().ToLower())
            {
                var prevId = Request.Query("prevId");
                var prevIdQuery = !string.IsNullOrEmpty(prevId) ? Convert.ToInt32(Request.Query("prevId")) : 0;
                var nextId = Request.Query("nextId");
                var nextIdQuery = !string.IsNullOrEmpty(nextId) ? Convert.ToInt32(Request.Query("nextId")) : 0;
                // prevId is preferred, then nextId, else the moved item's own id. With prevId=0
                // and nextId=12, the result is 12.
                var Id = prevIdQuery > 0 ? prevIdQuery : nextIdQuery > 0 ? nextIdQuery : 0;
                if (Id > 0)
                {
                    url = Url.AdminAction("Details", new { id = Id, pageSourceType, showPageSide = urlType });
                }
                else
                {
                    url = Url.AdminAction("Details", new { id, pageSourceType, showPageSide = urlType});
                }
            }
            else
            {
                // The default return is managecontent for the superordinate node. It is replaced
                // below when superordinateId is empty.
                url = Url.AdminAction("managecontent", "contenthome",
                    new {nodeId = superordinateId, moldId =newNode.MoldId, pageSourceType, superordinateId});
                if (string.IsNullOrEmpty(superordinateId))
                {
                    var statusQuery = Request.Query("status");
                    if (!string.IsNullOrEmpty(statusQuery))
                    {
                        // Enum.Parse throws if the status query is neither a Status name nor a
                        // number.
                        Status nodeStatus=(Status)Enum.Parse(typeof (Status),statusQuery);
                        // A non-empty pageSourceType leads to the content list; otherwise the
                        // status list is filtered by the parsed status.
                        if (!string.IsNullOrEmpty(pageSourceType))
                        {
                            url = Url.AdminAction("managecontentlist", "contenthome",
                                new { moldId = oldNodeMoldId, pageSourceType});
                        }
                        else
                        {
                            url = Url.AdminAction("managestatuslist",
                                new { moldId = oldNodeMoldId, status = (int)nodeStatus, pageSourceType });
                        }

                    }
                    else
                    {
                        url = Url.AdminAction("managecontentlist", "contenthome",
                            new { moldId = oldNodeMoldId, pageSourceType});

                    }
                }
            }
            // Content with a source and an external site blocks on the audit synchronization
            // before responding.
            if (entity.SourceId > 0 && entity.ExternalSiteId>0)
            {
                Task.Run(async () =>
                {
                   await Logic.SynchronousAuditTask(entity);
                }).Wait();
            }
            // Reloaded so that IsPushed and IsSubmited reflect the state after Modify and the
            // synchronization.
            var changedEntity = Logic.GetEntity(entity.ContentId);
            if (changedEntity.IsPushed == true || changedEntity.IsSubmited == true)
            {
                UpdateSourceNodeData(changedEntity, newNode);
            }
            return SuccessMessage("移动成功",url);
        }
    }
}
