/*
 * Handles an admin POST that adds an existing content item to further nodes as virtual content. It
 * loads the source item, then stops early if the modify check returns a message, the
 * range-permission check fails, or the item is virtual, archived, or in an archived or non-open
 * node. Each requested target id is then checked, and a reason is appended to the shared message
 * string for each one skipped. Accepted ids go onto a copy's VirtualNodeIds and are sent through
 * SendVirtualContent. Each returned content gets a route URL update, an index instruction and a
 * history record, and approved ones also get cache and static-page handling. Finally a return URL
 * is built from query values, and the result is reported as success or as a warning listing the
 * skipped targets.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.Caching.Memory;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using System.Diagnostics.CodeAnalysis;
using Microsoft.EntityFrameworkCore.Storage;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Utilities;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 后台内容数据处理基类控制器
    /// </summary>
    /// <typeparam name="TModel">内容模型类型</typeparam>
    /// <typeparam name="TLogic">内容模型业务逻辑类型</typeparam>
    /// <typeparam name="THistory">内容模型审核历史类型</typeparam>
    /// <typeparam name="THistoryLogic">内容模型审核历史业务逻辑类型</typeparam>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        #region 添加内容到其他节点
        //添加到节点功能
        /// <summary>
        /// 添加内容到其他节点
        /// </summary>
        /// <param name="id">内容id</param>
        /// <param name="targetNodeIds">要添加到的节点id集,以“,”分隔</param>
        /// <returns></returns>
        [NodePermissionSetPermission("id", Purview = "Edit")]
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult AddContent(int id, string targetNodeIds)
        {
            // The source item is read untracked; its NodeId gives the node whose MoldId later
            // picks the list the user returns to.
            var entity = Logic.GetEntityAsNoTracking(id);

            Node node = contentNodeLogic.GetEntity(entity.NodeId.Value);
            var moldId = node.MoldId;

            // The message from the modify check doubles as the accumulator for per-target skip
            // notes, so it must be empty here for the method to continue.
            var message = VerifyModifyAuthorization(entity, "Edit");
            var superordinateIdStr = Request.Query("superordinateid");
            // The node of the management list the user came from, taken from the superordinateid
            // query value; it is excluded as a target and reused in the return URL.
            var superordinateNode = contentNodeLogic.GetEntity(superordinateIdStr.EmptyToDefault<int>());

            if (!string.IsNullOrEmpty(message) || !Logic.IsPermissionContentRange(entity, null))
            {
                return ErrorMessage(message, "");
            }

            // A positive ActualContentId marks the item as virtual content, which cannot itself be
            // placed in other nodes.
            if (entity.ActualContentId != null && entity.ActualContentId > 0)
            {
                return WarningMessage("添加失败", "虚内容不允许添加到其他节点，已忽略此操作；");
            }

            if (entity.Archived)
            {
                return WarningMessage("添加失败", "已归档的内容，不允许添加到其他节点，已忽略此操作；");
            }
            if (node.Archived || node.NodeStatus != NodeStatus.Open)
            {
                return WarningMessage("添加失败", "所在节点是已归档、已关闭的节点，不允许添加到其他节点，已忽略此操作；");
            }

            ResetModifyParameter(entity, false);

            var pageSourceType = Request.Query("pageSourceType");

            // Ids are split on commas and parsed with int.Parse, e.g. "12,15" yields 12 and 15;
            // the sequence is consumed once by the loop below.
            var arrayNodeIds = targetNodeIds.Split(',').Select(x => int.Parse(x));

            // The copy is seeded with the item's existing virtual node ids, so targets that
            // already hold a virtual copy can be detected. Any Tags property is cleared by
            // reflection.
            var newContent = entity.AutoMapTo<TModel, TModel>();
            newContent.VirtualNodeIds = Logic.GetVirtualNodeId(newContent.ContentId);
            newContent.GetType().GetProperty("Tags")?.SetValue(newContent, null);

            // For each target, the first failing check appends a reason and moves to the next
            // target, so one rejected node does not stop the others. Only targets that pass every
            // check are added to VirtualNodeIds.
            foreach (var nodeId in arrayNodeIds)
            {
                Node targetNode = contentNodeLogic.GetEntity(nodeId);

                if (!nodeInformationPermissionHelper.AuthorizeByNodeId(nodeId, "Edit"))
                {
                    // "&#10;" puts each skipped target on its own line when the warning is shown.
                    message += "&#10;目标节点 " + targetNode.NodeName + "没有相关操作权限，已忽略此操作；";
                    continue;
                }
                if (newContent.NodeId.Value == nodeId)
                {
                    message += "&#10;不允许添加到其所在的节点，已忽略此操作；";
                    continue;
                }
                // Accepted targets are added to this same list, so a repeated id is also caught
                // here; with "5,5", the second 5 is skipped with this note.
                if (newContent.VirtualNodeIds.Contains(nodeId))
                {
                    message += "&#10;不允许添加到已有虚内容的节点，当前节点：" + node.NodeName + "，目标节点：" + targetNode.NodeName + ", 已忽略此操作；";
                    continue;
                }
                if (superordinateNode != null && targetNode.NodeId == superordinateNode.NodeId)
                {
                    message += "&#10;不允许添加到当前管理列表所在的节点，当前管理列表所在的节点: " + superordinateNode.NodeName + ", 已忽略此操作；";
                    continue;
                }
                if (targetNode.IsParentAndContentChangeless)
                {
                    message += "&#10;不允许添加到已开启内容不可新增且为父节点的节点，目标节点：" + targetNode.NodeName + ", 已忽略此操作；";
                    continue;
                }
                if (targetNode.Archived)
                {
                    message += "&#10;不允许添加到已归档的节点，目标节点：" + targetNode.NodeName + ", 已忽略此操作；";
                    continue;
                }
                if (targetNode.NodeStatus != NodeStatus.Open)
                {
                    message += "&#10;不允许添加到已关闭的节点，目标节点：" + targetNode.NodeName + ", 已忽略此操作；";
                    continue;
                }

                newContent.VirtualNodeIds.Add(targetNode.NodeId);
            }

            {
                // All accepted targets are sent together in audit status; the returned ids are the
                // contents to post-process.
                List<int> contentIds = baseContentLogicHelper.SendVirtualContent(newContent, Status.Audit);

                if (contentIds.Any())
                {
                    // The loop iterates over a snapshot because non-approved ids are removed from
                    // contentIds inside it.
                    foreach (var contentId in contentIds.ToArray())
                    {
                        TModel content = Logic.GetEntity(contentId);

                        Logic.UpdateContentRouteUrl(content);

                        // Only approved contents keep their id in contentIds and have their cache
                        // entry deleted. Every returned content still gets a route update, an
                        // index instruction and a history record.
                        if (content.IsApprove())
                        {
                            baseContentLogicHelper.DeleteContentCache(content);
                        }
                        else
                        {
                            contentIds.Remove(contentId);
                        }
                        indexInstructionProvider.AddUpdateInstruction(Logic.GetIndexContentProviderName(), content.ContentId);
                        // The history entry stores a small JSON diff whose NewData.CreateTime is
                        // the current local time to the minute and whose OldData is null.
                        var newHistory = new THistory()
                        {
                            SourceId = contentId,
                            Details = "{\"NewData\":{\"CreateTime\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "\"},\"OldData\":{\"CreateTime\":\"null\"}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        };
                        HistoryLogic.Add(newHistory);
                    }

                    if (contentIds.Any())
                    {
                        // Static HTML generation is queued only for the approved ids that remain
                        // after the loop.
                        staticHtmlContentHelper.BatchAdd<TModel>(SiteContext.Current.SiteId, SiteContext.Current.Admin.AdministratorName, contentIds, "添加{MoldName}到其他节点");
                    }
                }
            }

            string url = string.Empty;
            // If showPageSide is "true" in any letter case, the user returns to the item's details
            // page; otherwise the user goes to a management list.
            var showPageSide = Request.Query("showPageSide") ?? "false";
            if (showPageSide?.ToLower() == "true")
            {
                url = Url.AdminAction("Details", new { fid = id, pageSourceType = pageSourceType, showPageSide = showPageSide }, true);
            }
            else
            {
                url = Url.AdminAction("managecontent", "contenthome", new { superordinateid = superordinateIdStr, MoldId = node.MoldId, pageSourceType = pageSourceType, viewTreeNodeid = superordinateIdStr }, true);
                // Without a superordinate node, the list is chosen by the query: a status without
                // pageSourceType gives the status list for that mold, and any other case gives the
                // general content list.
                if (string.IsNullOrEmpty(superordinateIdStr))
                {
                    var statusStr = Request.Query("status");
                    if (!string.IsNullOrEmpty(statusStr))
                    {
                        // The status name is parsed to its enum value only for the status-list
                        // route's integer parameter.
                        var status = (Status)Enum.Parse(typeof(Status), statusStr);
                        if (!string.IsNullOrEmpty(pageSourceType))
                        {
                            url = Url.AdminAction("managecontentlist", "contenthome", new { MoldId = moldId, pageSourceType = pageSourceType }, true);
                        }
                        else
                        {
                            url = Url.AdminAction("managestatuslist", new { MoldId = moldId, Status = (int)status, pageSourceType = pageSourceType }, true);
                        }
                    }
                    else
                    {
                        url = Url.AdminAction("managecontentlist", "contenthome", new { MoldId = moldId, pageSourceType = pageSourceType }, true);
                    }
                }
            }
            // An empty message means no target was skipped. Otherwise a warning carrying the same
            // URL lists every reason, and it is still titled as a success even if all targets were
            // skipped.
            if (string.IsNullOrEmpty(message))
            {
                return SuccessMessage("添加成功", url);
            }
            return WarningMessage("添加成功，但存在非允许操作！", "存在非允许操作，详情：" + message, url);
        }
        #endregion
    }
}
