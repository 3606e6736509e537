/*
 * Moves, adds or copies batches of content items between nodes, and builds preview redirects for
 * single items. BatchMoveToNode does its own work. It first checks permissions and the target
 * node. It then walks the loaded items, skipping ineligible ones with a warning line and removing
 * their ids. Only after that does it queue static HTML and index updates for the remaining ids.
 * BatchAddToNode and BatchCopyToNode pass each id to AddContent or CopyContent and collect the
 * resulting error and warning text. All three build the same style of return URL, and Preview
 * sends unapproved content through a temporary preview token.
 */
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Mvc;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容基类管理控制器基类
    /// </summary>
    /// <typeparam name="TModel">数据类型</typeparam>
    /// <typeparam name="TLogic">数据逻辑处理类型</typeparam>
    /// <typeparam name="THistory">数据历史记录类型</typeparam>
    /// <typeparam name="THistoryLogic">数据历史记录逻辑处理类型</typeparam>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// 批量移动信息到其他节点
        /// </summary>
        /// <param name="moldType">模型类型</param>
        /// <param name="ids">数据主键Id集合</param>
        [ValidateAntiForgeryToken]
        [HttpPost]
        [NodePermissionSetPermission("Ids", Purview = "Manage")]
        public ActionResult BatchMoveToNode(int moldType, [SiteConstraintDataPurview]ICollection<int> ids)
        {
            // A missing nodeId becomes 0, meaning the request came from a list that is not scoped
            // to one node; the value is used for the permission check and the return URL.
            var nodeId = Convert.ToInt32(Request.Get("nodeId", "0"));
            var targetNodeId = Convert.ToInt32(Request.Get("targetNodeId"));
            // Both the current list node and the target node need Manage rights; failing either
            // returns an error before any content is touched.
            if (!nodeInformationPermissionHelper.AuthorizeByNodeId(nodeId, "Manage") || !nodeInformationPermissionHelper.AuthorizeByNodeId(targetNodeId, "Manage"))
            {
                return ErrorMessage(NodePermissionErrorMessage);
            }
            var targetNode = contentNodeLogic.GetEntity(targetNodeId);
            // These three target checks reject the whole batch, unlike the per-item checks below,
            // which only skip single items.
            if (targetNode.IsParentAndContentChangeless)
            {
                return ErrorMessage("不允许添加到已开启内容不可新增且为父级节点的节点，目标节点：" + targetNode.NodeName);
            }
            if (targetNode.Archived)
            {
                return ErrorMessage("不允许添加到已归档的节点，目标节点：" + targetNode.NodeName);
            }
            if (targetNode.NodeStatus != NodeStatus.Open)
            {
                return ErrorMessage("不允许添加到已关闭的节点，目标节点：" + targetNode.NodeName);
            }
            var targetNodeName = targetNode.NodeName;
            var type = (MoldType)moldType;
            var moldName = GetModelDisplayName(typeof(TModel));
            var pageSourceType = Request.Query("pageSourceType");
            var sourceNode = contentNodeLogic.GetEntity(nodeId);
            // Only contents whose node's mold type matches moldType are loaded; ids of other mold
            // types are not moved and get no warning.
            var contents = from m in Logic.GetMany(m => ids.Contains(m.ContentId) && (int)m.Node.Mold.MoldType == (int)type)
                           select m;
            string otherMessage = string.Empty;
            // ToList runs the query once up front, so the ids.Remove calls inside the loop cannot
            // change which contents are iterated.
            foreach (var content in contents.ToList())
            {
                // Contents outside the administrator's permitted range are skipped silently: no
                // message is added and the id stays in ids.
                if (!Logic.IsPermissionContentRange(content, null))
                {
                    continue;
                }
                var sourceChangeNode = contentNodeLogic.GetEntity(content.NodeId.Value);
                //节点是已归档的节点或是已关闭的节点需要忽略掉，不需要移动
                if (content.Archived)
                {
                    otherMessage += content.Title + " 已归档，不允许移动到其他节点，已忽略此操作；&#10;";
                    // Removing the id keeps skipped items out of the static HTML batch and index
                    // instruction issued after the loop.
                    ids.Remove(content.ContentId);
                    continue;
                }
                if (sourceChangeNode.Archived || sourceChangeNode.NodeStatus != NodeStatus.Open)
                {
                    otherMessage += content.Title + " 所在节点是已归档、已关闭的节点，不允许移动到其他节点，已忽略此操作；&#10;";
                    ids.Remove(content.ContentId);
                    continue;
                }
                //不允许添加到同一节点
                if (content.NodeId.Value == targetNodeId)
                {
                    otherMessage += content.Title + " 不允许移动到其所在的节点，所在节点：" + sourceChangeNode.NodeName + "，目标节点：" + targetNode.NodeName + "，已忽略此操作；&#10;";
                    ids.Remove(content.ContentId); continue;
                }
                // This test does not depend on the item, so if the target equals the list's node
                // (nodeId 5, targetNodeId 5) every item is skipped, each with its own message.
                if (sourceNode != null && (targetNodeId == sourceNode.NodeId))
                {
                    otherMessage += content.Title + " 不允许移动到当前管理列表所在的节点，当前管理列表所在的节点: " + sourceNode.NodeName + "，已忽略此操作；&#10;";
                    ids.Remove(content.ContentId); continue;
                }
                // The item is a virtual content pointing at an actual content; moving it into the
                // actual content's node is refused.
                if (content.ActualContentId.HasValue && content.ActualContentId > 0)
                {
                    var actualContent = Logic.GetEntityAsNoTracking(content.ActualContentId.Value);
                    var actualNode = contentNodeLogic.GetEntity(x => x.NodeId == actualContent.NodeId.Value);
                    //禁止节点改变的情况下，虚内容移动到其实内容节点，这样会有问题
                    if (targetNodeId == actualNode.NodeId)
                    {
                        otherMessage += content.Title + " 虚内容不允许移动到其所属实内容所在的节点，实内容所在的节点: " + actualNode.NodeName + "，已忽略此操作；&#10;";
                        ids.Remove(content.ContentId); continue;
                    }
                }
                //判断 目标节点是否已有此虚内容
                var vitualNodeIds = Logic.GetVirtualNodeId(content.ContentId);
                // GetVirtualNodeId gives the nodes that already hold a virtual copy of this
                // content; a target among them would end up with the content twice, so the item is
                // skipped.
                if (vitualNodeIds.Contains(targetNodeId)) //目标节点已存在此内容
                {
                    otherMessage += content.Title + " 不允许移动到已有虚内容的节点，目标节点：" + targetNode.NodeName + "，已忽略此操作；&#10;";
                    ids.Remove(content.ContentId); continue;
                }

                // Caches and static pages are cleared while NodeId still holds the old node, so
                // the entries for the old location are the ones removed.
                baseContentLogicHelper.DeleteContentCache(content, true);
                staticHtmlContentHelper.Delete(content, "批量移动{MoldName}到其他节点-删除原所在节点缓存");
                BeforeChangeNode(content, targetNode, true); //修改前置操作，要在内容的 NodeId 修改前调用 BeforeChangeNode 方法
                content.NodeId = targetNodeId;
                // Turning off AutoSync stops the moved content from being synchronized as before.
                content.AutoSync = false;

                //是否根据栏目规则验证码做处理
                if (DynamicSettingModelProperty.IdentifierRuleValue() && !string.IsNullOrEmpty(ContentManageConfig.Instance.IdentifierRule))
                {
                    // The identifier is re-generated for the target node only when the dynamic
                    // setting is on and a rule is configured.
                    Logic.FormatIdentifier(content, targetNode);
                }
                // The source node is passed so pending-audit flags can be recalculated now that
                // the content has left it.
                Logic.SetNodeExistsPendingAuditByMoveContent(content, sourceChangeNode);

                // The content is saved first, then its route URL is recomputed for the new node,
                // then the cache is cleared again for the new state.
                Logic.Modify(content);

                Logic.UpdateContentRouteUrl(content);

                baseContentLogicHelper.DeleteContentCache(content);
            }

            // At this point ids holds the moved items plus any that were skipped silently or not
            // loaded by the mold-type filter.
            staticHtmlContentHelper.BatchAdd<TModel>(SiteContext.Current.SiteId, SiteContext.Current.Admin.AdministratorName, ids.ToList(), "批量移动{MoldName}到其他节点");
            indexInstructionProvider.BatchAddUpdateInstruction(Logic.GetIndexContentProviderName(), ids);

            // The default return URL goes back to the source node's content management page; the
            // two checks below override it, and the sourceNode null check runs last, so it wins
            // when both apply.
            var returnUrl = Url.AdminAction("managecontent", "contenthome", new { managerNodeId = nodeId, modelId = sourceNode?.MoldId, pageSourceType = pageSourceType, nodeId = nodeId }, true);

            if (nodeId == 0)
            {
                var moldId = Request.Query("moldId");
                returnUrl = Url.AdminAction("managecontentlist", "contenthome", new { moldId = moldId, pageSourceType = pageSourceType }, true);
            }

            if (sourceNode == null)
            {
                var moldType1 = Request.Query("moldtype");
                returnUrl = Url.AdminAction("managecontentlist", "contenthome", new { moldtype = moldType1, pageSourceType = pageSourceType }, true);
            }

            if (string.IsNullOrEmpty(otherMessage))
            {
                return SuccessMessage("批量移动" + moldName + "到" + targetNodeName + "成功", returnUrl);
            }
            // Skipped items still produce a success-flavoured warning; otherMessage lists them
            // separated by the HTML line-feed entity.
            return WarningMessage("批量移动" + moldName + "到" + targetNodeName + "成功，但存在非允许操作！", otherMessage, returnUrl);
        }

        /// <summary>
        /// 批量添加信息到其他节点
        /// </summary>
        /// <param name="moldType">模型类型</param>
        /// <param name="ids">数据主键Id集合</param>
        [ValidateAntiForgeryToken]
        [HttpPost]
        [NodePermissionSetPermission("Ids", Purview = "Edit")]
        public ActionResult BatchAddToNode(MoldType moldType, [SiteConstraintDataPurview]ICollection<int> ids)
        {
            var nodeId = Convert.ToInt32(Request.Get("nodeId", "0"));
            // targetNodeIds is a comma-separated list; int.Parse throws on any empty or
            // non-numeric entry such as the middle one in "3,,4".
            var targetNodeIds = Request.Get("targetNodeIds");
            // Edit is required on the source node and on every target node.
            if (!nodeInformationPermissionHelper.AuthorizeByNodeId(nodeId, "Edit")
                || !nodeInformationPermission.AuthorizeByNodeIds(targetNodeIds.Split(',').Select(x => int.Parse(x)).ToList(), "Edit"))
            {
                return ErrorMessage(NodePermissionErrorMessage);
            }
            var moldName = GetModelDisplayName(typeof(TModel));
            var message = string.Empty;
            var otherMessage = string.Empty;
            var pageSourceType = Request.Query("pageSourceType");
            var sourceNode = contentNodeLogic.GetEntity(nodeId);
            foreach (var id in ids)
            {
                // Each id is added to all target nodes by AddContent; its MessageResult type
                // decides whether the text counts as an error or a warning.
                var messageResult = AddContent(id, targetNodeIds) as MessageResult;
                if (messageResult.MessageType == MessageType.Error)
                {
                    message += messageResult.Message;
                }
                if (messageResult.MessageType == MessageType.Warning)
                {
                    // The content is reloaded only to prefix the warning with its title.
                    var content = Logic.GetEntity(id);
                    otherMessage += content.Title + " " + messageResult.DetailsMessage + "&#10;";
                }
            }
            // Any error text turns the whole response into an error, even though items processed
            // before and after the failing one have already been added.
            if (!string.IsNullOrEmpty(message))
            {
                return ErrorMessage("批量添加" + moldName + "到其他节点出现异常; 详细信息：" + message);
            }
            var returnUrl = Url.AdminAction("managecontent", "contenthome", new { managerNodeId = nodeId, modelId = sourceNode?.MoldId, pageSourceType = pageSourceType, nodeId = nodeId }, true);

            if (nodeId == 0)
            {
                var moldId = Request.Query("moldId");
                returnUrl = Url.AdminAction("managecontentlist", "contenthome", new { moldId = moldId, pageSourceType = pageSourceType }, true);
            }

            // As in the move action, this check runs last and so decides the return URL when both
            // overrides apply.
            if (sourceNode == null)
            {
                var moldType1 = Request.Query("moldtype");
                returnUrl = Url.AdminAction("managecontentlist", "contenthome", new { moldtype = moldType1, pageSourceType = pageSourceType }, true);
            }
            if (string.IsNullOrEmpty(otherMessage))
            {
                return SuccessMessage("批量添加" + moldName + "到其他节点成功", returnUrl);
            }
            return WarningMessage("批量添加" + moldName + "到其他节点成功，但存在非允许操作！", otherMessage, returnUrl);
        }

        /// <summary>
        /// 批量复制信息到其他节点
        /// </summary>
        /// <param name="moldType">模型类型</param>
        /// <param name="ids">数据主键Id集合</param>
        [ValidateAntiForgeryToken]
        [HttpPost]
        [NodePermissionSetPermission("Ids", Purview = "Edit")]
        public ActionResult BatchCopyToNode(int moldType, [SiteConstraintDataPurview]ICollection<int> ids)
        {
            var nodeId = Convert.ToInt32(Request.Get("nodeId", "0"));
            var targetNodeIds = Request.Get("targetNodeIds");
            if (!nodeInformationPermissionHelper.AuthorizeByNodeId(nodeId, "Edit") || !nodeInformationPermission.AuthorizeByNodeIds(targetNodeIds.Split(',').Select(x => int.Parse(x)).ToList(), "Edit"))
            {
                return ErrorMessage(NodePermissionErrorMessage);
            }
            var moldName = GetModelDisplayName(typeof(TModel));
            var message = string.Empty;
            var otherMessage = string.Empty;
            var pageSourceType = Request.Query("pageSourceType");
            var sourceNode = contentNodeLogic.GetEntity(nodeId);
            var failIds = new List<int>();
            //要排序一下，方便移动好判断
            ids = ids.OrderBy(x => x).ToList();
            foreach (var id in ids)
            {
                // A default success result exists so the catch block has an object to turn into a
                // warning when CopyContent throws.
                var messageResult = new MessageResult(MessageType.Success, string.Empty, "", "");
                try
                {
                    messageResult = CopyContent(id, targetNodeIds) as MessageResult;
                }
                catch (Exception ex)
                {
                    // A failed copy is recorded as a warning, not an error, so one exception does
                    // not turn the batch into an error response; the full exception goes to the
                    // file log.
                    failIds.Add(id);
                    messageResult.Message = ex.Message;
                    messageResult.MessageType = MessageType.Warning;
                    Logger.AddFileLogByAsync($"Id为{id}的内容复制出错，详细信息：{ex}。");
                }
                if (messageResult.MessageType == MessageType.Error)
                {
                    message += messageResult.Message;
                }
                if (messageResult.MessageType == MessageType.Warning)
                {
                    var content = Logic.GetEntity(id);
                    // The content is loaded again just for its title; failures get "复制出错" in front
                    // of the details.
                    otherMessage += content.Title + "复制出错 " + messageResult.DetailsMessage + "&#10;";
                }
            }
            if (!string.IsNullOrEmpty(message))
            {
                return ErrorMessage("批量复制" + moldName + "到其他节点出现异常; 详细信息：" + message);
            }
            var returnUrl = Url.AdminAction("managecontent", "contenthome", new { managerNodeId = nodeId, modelId = sourceNode?.MoldId, pageSourceType = pageSourceType, nodeId = nodeId }, true);

            if (nodeId == 0)
            {
                var moldId = Request.Query("moldId");
                returnUrl = Url.AdminAction("managecontentlist", "contenthome", new { moldId = moldId, pageSourceType = pageSourceType }, true);
            }

            if (sourceNode == null)
            {
                var moldType1 = Request.Query("moldtype");
                returnUrl = Url.AdminAction("managecontentlist", "contenthome", new { moldtype = moldType1, pageSourceType = pageSourceType }, true);
            }
            if (string.IsNullOrEmpty(otherMessage))
            {
                return SuccessMessage("批量复制" + moldName + "到其他节点成功", returnUrl);
            }
            else
            {
                // Every exception adds a warning, so otherMessage is never empty when failIds has
                // entries and the failed id list is always appended here.
                if (failIds.Any())
                {
                    otherMessage += "存在无法复制的数据，Id为：" + string.Join(",", failIds);
                }
                return WarningMessage("批量复制" + moldName + "到其他节点成功，但存在非允许操作！", otherMessage, returnUrl);
            }
        }

        #region 预览

        /// <summary>
        /// 预览信息
        /// </summary>
        /// <param name="id">主键Id</param>
        [NodePermissionSetPermission("id", Purview = "Details")]
        [HttpGet]
        public ActionResult Preview(int id)
        {
            var model = Logic.GetEntity(id);
            var siteSubdomain = SiteContext.Current.SiteSubdomain;  //当站点开启二级域名的时候会应用，当前站点的二级域名，这样生成的链接不包含二级域名，没有二级域名的时候为EMPTY
            // The front-end content URL is computed first; for items with a link address it is
            // already the final target.
            string referenceUrl = contentRouteUrlHelperExtend.ContentUrl(model);
            if (!string.IsNullOrWhiteSpace(model.LinkUrl))
            {
                // Content with an external link is redirected directly, without the same-domain
                // check.
                return RedirectNotCheckSameDomain(referenceUrl);
            }   //有链接地址的信息，直接跳转

            // Example: subdomain "news" and URL "/news/a.html" gives "/a.html", since "news/" is
            // removed wherever it appears.
            if (!string.IsNullOrEmpty(siteSubdomain) && (referenceUrl.StartsWith(siteSubdomain) || referenceUrl.StartsWith("/" + siteSubdomain)))
            {
                referenceUrl = referenceUrl.Replace(siteSubdomain + "/", string.Empty);
            }       //去掉站点链接中包含的站点域名的部分，如果不包含则不处理

            var node = contentNodeLogic.GetEntity(model.NodeId.Value);
            var site = siteLogic.GetEntity(node.SiteId);

            //获取真正的站点访问地址
            referenceUrl = siteHelperBusiness.GetForegroundAccessUrl(site, true).TrimEnd('/') + referenceUrl;


            // Approved content is publicly visible, so the browser goes straight to it.
            if (model.IsApprove())
            {
                return Redirect(referenceUrl);
            }
            //否则不是审核状态时，进行未审核预览处理
            var nodeId = model.NodeId;
            // The foreign keys and navigation objects are cleared before mapping, so the preview
            // copy is built without the loaded Node and GlobalDepartment objects; only the two ids
            // are put back on the copy afterwards.
            model.NodeId = null;
            model.Node = null;
            var departmentId = model.DepartmentId;
            model.DepartmentId = null;
            model.GlobalDepartment = null;
            var previewModel = model.AutoMapTo<TModel>();
            previewModel.NodeId = nodeId;
            previewModel.DepartmentId = departmentId;
            // SetModelFields fills the copy's remaining fields before it is stored.
            SetModelFields(previewModel);
            // The copy is saved as temporary preview data, and the front end finds it through the
            // returned token.
            var token = temporaryPreviewDataLogic.AddPreviewData(previewModel);
            return Redirect(referenceUrl + "?istemporarypreviewdata=true&token=" + token);
        }

        #endregion 预览
    }
}
