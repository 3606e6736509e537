/*
 * Copies existing contents, either local ones or ones fetched through a data exchange interface,
 * into nodes of other sites, one content at a time or in bulk, and serves the site and node tree
 * used to pick those target nodes. The single and batch actions first reject target lists that hit
 * one site twice. They then call IsAllowUse to check that no earlier copy already lives in a
 * target site, clone the content with AutoMapper once per target node, save the clone, set its
 * route URL and mark the source as adopted through UpdateSourceContent. The tree endpoint builds
 * per-site node trees whose roots carry the negative id -siteId, keeps enabled nodes together with
 * their ancestors, and prunes sites that already hold a copy. TModel's type name must parse as a
 * MoldType member, because several methods call Enum.Parse on it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 网站员工使用系统基类
    /// </summary>
    [AdminAuthorize("BaseContentUse", "Manage")]
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public abstract class BaseContentUseController<TModel, TLogic> : AdminController<TModel, TLogic>
        where TModel : class, IContent, new()
        where TLogic : BaseContentPushLogic<TModel>
    {
        readonly ILogger<BaseContentUseController<TModel, TLogic>> logger;
        readonly ContentApiHelper<TModel> contentApiHelper;
        readonly AdministratorLogic administratorLogic;
        readonly SiteLogic siteLogic;
        readonly NodeLogic nodeLogic;
        readonly ContentMoldLogic contentMoldLogic;
        readonly SiteAllowDesignatedSiteRelationLogic siteAllowDesignatedSiteRelationLogic;
        readonly StaticHtmlContentHelper staticHtmlContentHelper;
        /// <summary>
        /// Kept next to the base Logic because push records are queried through this service when
        /// the source comes from an interface, both in IsAllowUse and in the tree endpoint.
        /// </summary>
        readonly BaseContentPushLogic<TModel> baseContentPushLogicTModel;
        /// <summary>
        /// Used only to decide whether an approved copy gets a static HTML page in UseCommonMethod.
        /// </summary>
        readonly BaseContentLogic<TModel> baseContentLogicTModel;

        /// <summary>
        /// The logic and logger go to the base controller; the logger is also kept here for the
        /// file logging done when an adoption fails.
        /// </summary>
        public BaseContentUseController(TLogic logic, ILogger<BaseContentUseController<TModel, TLogic>> logger, ContentApiHelper<TModel> contentApiHelper, AdministratorLogic administratorLogic, SiteLogic siteLogic, NodeLogic nodeLogic, ContentMoldLogic contentMoldLogic, SiteAllowDesignatedSiteRelationLogic siteAllowDesignatedSiteRelationLogic,
             StaticHtmlContentHelper staticHtmlContentHelper, BaseContentPushLogic<TModel> baseContentPushLogicTModel, BaseContentLogic<TModel> baseContentLogicTModel)
            : base(logic, logger)
        {
            this.contentApiHelper = contentApiHelper;
            this.administratorLogic = administratorLogic;
            this.siteLogic = siteLogic;
            this.nodeLogic = nodeLogic;
            this.contentMoldLogic = contentMoldLogic;
            this.siteAllowDesignatedSiteRelationLogic = siteAllowDesignatedSiteRelationLogic;
            this.staticHtmlContentHelper = staticHtmlContentHelper;
            this.logger = logger;
            this.baseContentPushLogicTModel = baseContentPushLogicTModel;
            this.baseContentLogicTModel = baseContentLogicTModel;
        }

        #region 采用信息

        /// <summary>
        /// 采用信息
        /// </summary>
        [HttpGet]
        public virtual ActionResult Use(int id)
        {
            // The display name is reused in every title and message of this page, e.g. "采用"
            // followed by the model's name.
            var type = this.GetModelDisplayName();
            ViewBag.ModelDisplayName = "采用" + type;
            ViewBag.PageTitle = "采用" + type;
            // TryParse leaves 0 for a missing or non-numeric parameter, and 0 means "local
            // content, no interface" in the next statement and in GetInformationCenterReturnUrl.
            int.TryParse(Request.Get("dataExchangeInterfaceId"), out var dataExchangeInterfaceId);
            int.TryParse(Request.Get("externalSiteId"), out var externalSiteId);
            int.TryParse(Request.Get("belongSiteId"), out var belongSiteId);
            int.TryParse(Request.Get("nodeId"), out var nodeId);
            // A positive interface id loads the source from the external interface; otherwise the
            // id is read from local storage.
            var model = dataExchangeInterfaceId > 0
                ? this.contentApiHelper.GetExternalContentById(dataExchangeInterfaceId, id)
                : this.Logic.GetEntity(id);
            // The form starts the adopted copy at priority 0 instead of keeping the source's
            // priority.
            model.Priority = 0;
            ViewBag.EditState = EditState.Create;
            ViewBag.ControllerName = "BaseContentUse";
            ViewBag.DataExchangeInterfaceId = dataExchangeInterfaceId;
            ViewBag.ExternalSiteId = externalSiteId;
            ViewBag.BelongSiteId = belongSiteId;
            ViewBag.NodeId = nodeId;
            // With no Status in the query string, the form defaults to PendingAudit, sent as its
            // integer value in text form.
            ViewBag.Status = string.IsNullOrEmpty(Request.Get("Status")) ? ((int)Status.PendingAudit).ToString() : Request.Get("Status");
            // Enum.Parse throws ArgumentException when TModel's type name is not a MoldType
            // member, so every concrete TModel needs a matching member.
            ViewBag.MoldType = (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name);
            return View("Use", model);
        }

        /// <summary>
        /// 采用信息
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public virtual ActionResult Use(TModel model, PushViewModel pushViewModel)
        {
            var type = this.GetModelDisplayName();
            // Content with a positive ActualContentId refers to another content and is refused
            // before any target is resolved.
            if (model.ActualContentId.HasValue && model.ActualContentId.Value > 0)
            {
                return WarningMessage(string.Concat("抱歉，虚", type, "不允许采用。"));
            }

            int.TryParse(Request.Get("dataExchangeInterfaceId"), out var dataExchangeInterfaceId);
            int.TryParse(Request.Get("externalSiteId"), out var externalSiteId);
            int.TryParse(Request.Get("belongSiteId"), out var belongSiteId);
            int.TryParse(Request.Get("nodeId"), out var nodeId);

            // UseCommonMethod resolves the push targets again from the same view model; this call
            // only feeds the one-site-per-copy check below.
            var pushTargetInfo = this.Logic.GetPushTargetInfo(pushViewModel);

            var targetNodeIdList = pushTargetInfo.TargetIntos.Select(n => n.NodeId);
            // Grouping the target nodes by site gives one group per site. Example: nodes 5 and 7
            // both in site 2 give one group for two ids, so the warning is returned. A duplicate
            // node id in the list, or an id with no matching node, also makes the counts differ.
            var siteGroup =
                nodeLogic.GetMany(n => targetNodeIdList.Contains(n.NodeId)).GroupBy(n => n.SiteId);
            if (siteGroup.Count() != targetNodeIdList.Count())
            {
                return WarningMessage("同一篇内容不能推送到同一个站点的多个节点中！");
            }

            // UseCommonMethod returns false both when IsAllowUse refuses and when saving throws,
            // so the same error message covers both cases.
            if (this.UseCommonMethod(model, pushViewModel, dataExchangeInterfaceId))
            {
                return SuccessMessage("采用" + type + "成功",
                    GetInformationCenterReturnUrl(dataExchangeInterfaceId, externalSiteId, belongSiteId, nodeId), false);
            }
            else
            {
                return ErrorMessage("采用" + type + "失败", redirectUrl: GetInformationCenterReturnUrl(dataExchangeInterfaceId,
                     externalSiteId, belongSiteId, nodeId), isNotShowReturnUrl: false);
            }
        }

        /// <summary>
        /// 批量采用
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult BatchUse(ICollection<int> ids, int status = (int)DradeZo.Modules.ContentManage.Models.Status.PendingAudit)
        {
            // Unlike the single Use action, the batch takes its target nodes as a comma-separated
            // query value and the status for all copies as a form value, defaulting to
            // PendingAudit.
            var type = this.GetModelDisplayName();
            int.TryParse(Request.Get("dataExchangeInterfaceId"), out var dataExchangeInterfaceId);
            int.TryParse(Request.Get("externalSiteId"), out var externalSiteId);
            int.TryParse(Request.Get("belongSiteId"), out var belongSiteId);
            int.TryParse(Request.Get("nodeId"), out var nodeId);
            var targetNodeIds = Request.Get("targetNodeIds");
            // int.Parse throws on any empty or non-numeric segment, e.g. "3,,4", so the value must
            // be a clean list of node ids.
            var targetNodeIdList = targetNodeIds.Split(',').Select(x => int.Parse(x)).ToList();

            var siteGroup =
                nodeLogic.GetMany(n => targetNodeIdList.Contains(n.NodeId)).GroupBy(n => n.SiteId);
            // The same one-node-per-site rule as the single Use action, checked once for the whole
            // batch before any content is loaded.
            if (siteGroup.Count() != targetNodeIdList.Count)
            {
                return WarningMessage("同一篇内容不能推送到同一个站点的多个节点中！");
            }

            // Problems for each content are appended here, each starting with the HTML line-feed
            // entity &#10;, and the loop keeps going; only an empty string at the end counts as
            // full success.
            var illegalMessage = string.Empty;
            foreach (var id in ids)
            {
                var entity = dataExchangeInterfaceId > 0
                    ? this.contentApiHelper.GetExternalContentById(dataExchangeInterfaceId, id)
                    : this.Logic.GetEntity(id);
                // Only contents with status Approve may be adopted in bulk; the single Use action
                // has no such check.
                if (entity.Status != Models.Status.Approve)
                {
                    illegalMessage += string.Format("&#10; 不可采用未发布内容。当前内容ID：{0}", entity.ContentId);
                    continue;
                }
                if (entity.ActualContentId.GetValueOrDefault(0) > 0)
                {
                    illegalMessage += string.Format("&#10; 不可采用虚{0}。当前内容ID：{1}", type, entity.ContentId);
                    continue;
                }
                string sentToTargetNodeDirectory;
                // The node array is passed to IsAllowUse for every content, so each content is
                // checked against all target sites.
                if (!IsAllowUse(entity, dataExchangeInterfaceId, targetNodeIdList.ToArray(), out sentToTargetNodeDirectory))
                {
                    illegalMessage += string.Format("&#10; {0}已采用在「{1}」，不可重复采用，当前内容ID：{2}", type, sentToTargetNodeDirectory, entity.ContentId);
                    continue;
                }
                // Failures inside the copy step are appended to the same message through ref, so
                // they also turn the final result into a warning.
                this.BatchUseCommonMethod(entity, targetNodeIdList, dataExchangeInterfaceId, (Models.Status)status, ref illegalMessage);
            }
            if (string.IsNullOrEmpty(illegalMessage))
            {
                return SuccessMessage("批量采用成功",
                    GetInformationCenterReturnUrl(dataExchangeInterfaceId, externalSiteId, belongSiteId, nodeId), false);
            }
            else
            {
                // Even with errors, contents that passed were already copied; the warning lists
                // the skipped ones in its details.
                return WarningMessage("操作完成，但存在错误！",
                    detailsMessage:"存在错误，详情：" +  illegalMessage, url : GetInformationCenterReturnUrl(dataExchangeInterfaceId, externalSiteId, belongSiteId, nodeId));
            }
        }

        #endregion

        #region 栏目相关
        /// <summary>
        /// 权限验证忽略（所有角色都开放请求权限，主要应用于多级栏目的适应情况）
        /// </summary>
        [AllowAnyRole]
        [NotSiteConstraintDataPurview]
        [DisableValidateAntiForgeryToken]
        public JsonResult GetSiteNodeTreeAsyncUse(string moldType, int dataExchangeInterfaceId, int contentId = 0,
            int excludesiteId = 0)
        {
            //播出节点列表
            List<ExternalTreeParentNode> treeParentNodes = new List<ExternalTreeParentNode>();
            // This placeholder with id -1 is what the client gets whenever no selectable node
            // remains; it is disabled and has no checkbox.
            treeParentNodes.Add(new ExternalTreeParentNode()
            {
                Enable = false,
                Name = "没有可选的节点",
                ParentId = null,
                TreeParentNodeId = -1,
                DisabledClick = true,
                nocheck = true,
                IconSkin = "pushsite"
            });

            var currentTreeParentNodes = treeParentNodes;

            //当前管理员所属的所有站点ID
            int[] siteIds = nodeLogic.GetPermissionSiteIds("Edit");
            // An administrator without Edit permission on any site gets only the placeholder.
            if (siteIds.Count() == 0) return Json(currentTreeParentNodes);
            //采集接口为0时候，不可用的节点
            var unusedNodes = new List<int>();
            // Non-super administrators have nodes without Edit permission collected into
            // unusedNodes inside GeSiteNodeTreeUse; super administrators skip that, so their tree
            // depends only on mold type and interface and can be cached under a key built from
            // both.
            var isSuperAdmin = SiteContext.Current.Admin.IsSuperAdmin;
            var useParentNodes = new List<ExternalTreeParentNode>();
            if (isSuperAdmin)
            {
                //所有的节点都可用推送采用
                useParentNodes = PowerCache.Get($"Power::AllSiteNodeTreeUse{moldType}_{dataExchangeInterfaceId}",
                    () => GeSiteNodeTreeUse(moldType: moldType, siteIds: siteIds.ToList(),
                        dataExchangeInterfaceId: dataExchangeInterfaceId, unusedNodes: unusedNodes).ToList());
            }
            else
            {
                var useNodeTrees =
                    GeSiteNodeTreeUse(moldType: moldType, siteIds: siteIds.ToList(), dataExchangeInterfaceId: dataExchangeInterfaceId, unusedNodes: unusedNodes);
                useParentNodes = useNodeTrees.ToList();
            }

            var removeNodeIds = new List<int>();
            // RemoveTreeNodes deletes entries from the list it is given, and that list is this
            // mapped one.
            var useParentNodes2 = useParentNodes.MapToList<ExternalTreeParentNode>().ToList();

            //剔除站点
            if (excludesiteId > 0)
            {
                // Site roots have id -siteId, so removing site 3 means removing node -3 together
                // with everything below it.
                removeNodeIds.Add(0 - excludesiteId);
            }
            // Pruning by prior adoption is only done for local content with a known content id.
            if (dataExchangeInterfaceId == 0 && contentId > 0)
            {
                var useContent = this.Logic.GetEntity(n => n.ContentId == contentId);

                //编辑状态下剔除当前站点，他处已采用内容的站点
                if (useContent != null && useContent.BelongSiteId > 0)
                {
                    // A content may not be adopted into the site it already belongs to, so its own
                    // site is pruned.
                    removeNodeIds.Add(0 - useContent.BelongSiteId.Value);
                }
                var oldUseContents = new List<TModel>();
                if (dataExchangeInterfaceId == 0)
                {
                    oldUseContents = this.Logic.GetMany(n => n.SourceId == contentId).ToList();
                    var oldUseSiteIds = oldUseContents.Select(n => n.BelongSiteId).ToArray();
                    foreach (var siteId in oldUseSiteIds)
                    {
                        // Site roots are the only entries with ParentId 0, and 0 -
                        // TreeParentNodeId recovers their site id, e.g. root -4 stands for site 4.
                        if (useParentNodes2.Exists(n => n.ParentId == 0 && oldUseSiteIds.Contains(0 - n.TreeParentNodeId)))
                        {
                            var rms = useParentNodes2.First(n => n.ParentId == 0 && oldUseSiteIds.Contains(0 - n.TreeParentNodeId));
                            removeNodeIds.Add(0 - rms.TreeParentNodeId);
                        }
                    }
                }
                else
                {
                    oldUseContents =
                        this.baseContentPushLogicTModel.GetMany(
                            x => x.SourceId == contentId && x.SiteInterfaceId == dataExchangeInterfaceId && x.SiteInterfaceTargetSiteId.HasValue).ToList();
                    if (oldUseContents.Any())
                    {
                        foreach (var x in oldUseContents)
                        {
                            removeNodeIds.Add(0 - x.SiteInterfaceTargetSiteId.Value);
                        }
                    }
                }
            }

            // Distinct collapses site ids that were added more than once before the subtree
            // removal.
            removeNodeIds = removeNodeIds.Distinct().ToList();
            useParentNodes2 = RemoveTreeNodes(useParentNodes2, removeNodeIds).ToList();
            // When pruning removes every site, the placeholder is returned instead of an empty
            // array.
            if (!useParentNodes2.Any())
            {
                return Json(currentTreeParentNodes);
            }
            return Json(useParentNodes2);
        }
        /// <summary>
        /// 删除树组中的网点
        /// </summary>
        /// <param name="tree">树</param>
        /// <param name="treeParentNodeIds">根节点ID，包含子节点及自身删除</param>
        [HttpGet]
        public IEnumerable<ExternalTreeParentNode> RemoveTreeNodes(List<ExternalTreeParentNode> tree, List<int> treeParentNodeIds)
        {
            // removeNodeIds starts as the caller's list, so the first AddRange also grows that
            // list; later steps work on new lists made by Distinct.
            var removeNodeIds = treeParentNodeIds;
            // ParentId.Value throws when a node has no parent id, so every node in the tree must
            // have ParentId set; site roots use 0.
            var tns = tree.Where(n => removeNodeIds.Contains(n.ParentId.Value))
                        .Select(n => n.TreeParentNodeId).ToList();
            removeNodeIds.AddRange(tns);
            removeNodeIds = removeNodeIds.Distinct().ToList();
            var previousCount = 0;
            // Repeats until a pass adds no new id. Example: removing -3 adds its children 10 and
            // 11, the next pass adds 12 whose parent is 10, and the pass after that adds nothing,
            // so the loop stops.
            while (removeNodeIds.Count() != previousCount)
            {
                previousCount = removeNodeIds.Count();
                tns = tree.Where(n => removeNodeIds.Contains(n.ParentId.Value))
                        .Select(n => n.TreeParentNodeId).ToList();
                removeNodeIds.AddRange(tns);

                removeNodeIds = removeNodeIds.Distinct().ToList();
            }
            // Removes the collected nodes from the given list in place and returns that same list.
            tree.RemoveAll(n => removeNodeIds.Contains(n.TreeParentNodeId));
            return tree;
        }
        /// <summary>
        /// 获得节点目录树（按站点）
        /// </summary>
        [HttpGet]
        public IEnumerable<ExternalTreeParentNode> GeSiteNodeTreeUse(string moldType, List<int> siteIds, int dataExchangeInterfaceId, List<int> unusedNodes)
        {
            var treeParentNodes = new List<ExternalTreeParentNode>();
            var isSuperAdmin = SiteContext.Current.Admin.IsSuperAdmin;
            //获取每个站点对应的节点数据
            var nodeDatas =
                nodeLogic.GetMany(
                    x => x.NodeStatus == NodeStatus.Open && siteIds.Contains(x.SiteId) &&
                         x.Archived == false).GroupBy(n => n.SiteId);

            foreach (var nodeGroup in nodeDatas)
            {
                if (!isSuperAdmin)
                {
                    // unusedNodes is shared across sites and across this call's caller, so node
                    // ids without Edit permission keep accumulating as more sites are processed.
                    var permissionNodeIds = nodeLogic.GetPermissionNodeIdsBySiteId("Edit", nodeGroup.Key).ToArray();
                    var us = nodeGroup.Where(n => !permissionNodeIds.Contains(n.NodeId)).Select(n => n.NodeId).ToList();
                    unusedNodes.AddRange(us);
                }
                var parentNodes = SetNodeTreeParentNodes(nodeGroup, dataExchangeInterfaceId, unusedNodes, moldType: moldType);
                treeParentNodes.AddRange(parentNodes);
            }

            // Site roots are appended after all node subtrees; the top-level nodes of each subtree
            // already point at -siteId.
            treeParentNodes.AddRange(GetSiteTreeParentNodes(siteIds, dataExchangeInterfaceId, moldType: moldType));

            // Disabled nodes are kept only where an enabled node needs them as an ancestor.
            return this.GetEnableTreeParentNodes(treeParentNodes);
        }

        /// <summary>
        /// 生成节点对应的目录结构(并标识是否可用)
        /// </summary>
        [HttpGet]
        public List<ExternalTreeParentNode> SetNodeTreeParentNodes(IGrouping<int, Node> nodeGroup, int dataExchangeInterfaceId, List<int> unusedNodes, string moldType = "Article")
        {
            var siteId = nodeGroup.Key;
            var allNodes = new List<Node>();
            //获得当前类型对应的模型ID
            var molds =
                contentMoldLogic.GetMany(n => n.MoldType.ToString() == moldType)
                    .Select(n => n.MoldId)
                    .ToArray();
            // Nodes without a mold, or whose mold belongs to another type, are not offered.
            var nodeList = nodeGroup.Where(x => x.MoldId.HasValue && molds.Contains(x.MoldId.Value)).ToList();
            if (unusedNodes != null && unusedNodes.Any())
            {
                foreach (var nodeId in nodeList.ToArray())
                {
                    if (unusedNodes.Contains(nodeId.NodeId))
                    {
                        nodeList.Remove(nodeId);
                    }
                }
            }
            // For local content, each usable node's ancestors are added so the tree can show the
            // full path to it even when the ancestors themselves are not usable.
            if (dataExchangeInterfaceId <= 0 && nodeList.Any())
            {
                nodeList.ForEach(x =>
                {
                    allNodes =
                        allNodes.Concat(this.nodeLogic.GetParentNodes(x.NodeId)).Distinct().ToList();
                });
                if (allNodes != null && allNodes.Any())
                {
                    allNodes =
                        allNodes.Concat(nodeList).ToList();
                    // Compare treats nodes with the same NodeId as equal, so a node that is both a
                    // usable node and another node's ancestor appears once.
                    allNodes = allNodes.Distinct(new Compare()).ToList();
                }
                else allNodes = nodeList;
            }
            else allNodes = nodeList;
            var nodes = nodeLogic.BuildTreeNodeNodesList(allNodes, false).ToList();
            var parentNodes = new List<ExternalTreeParentNode>();
            var mapper = new MapperConfiguration(cfg => cfg.CreateMap<TreeParentNode, ExternalTreeParentNode>()).CreateMapper();
            foreach (var node in nodes)
            {
                var parent = mapper.Map<TreeParentNode, ExternalTreeParentNode>(node);
                parent.Enable = true;
                parent.SiteId = siteId;
                parent.DataExchangeInterfaceId = dataExchangeInterfaceId;
                // Top-level nodes have ParentId 0; pointing them at -siteId hangs them under their
                // site root from GetSiteTreeParentNodes.
                if (parent.ParentId == 0)
                {
                    parent.ParentId = 0 - siteId;
                }

                // Nodes that are only present as ancestors are shown but disabled and have no
                // checkbox.
                if (nodeList.All(n => n.NodeId != parent.TreeParentNodeId))
                {
                    parent.Enable = false;
                    parent.nocheck = true;
                }
                // A usable node that is not a content node keeps its checkbox but is disabled.
                if (nodeList.Exists(n => n.NodeId == parent.TreeParentNodeId && n.NodeType != NodeType.Content))
                {
                    parent.Enable = false;
                }
                // Nodes flagged IsParentAndContentChangeless are disabled as well.
                if (nodeList.Exists(n => n.NodeId == parent.TreeParentNodeId && n.IsParentAndContentChangeless))
                {
                    parent.Enable = false;
                }

                parent.IconSkin = parent.IconSkin;

                parentNodes.Add(parent);
            }
            return parentNodes;
        }

        /// <summary>
        /// 获取树形目录
        /// </summary>
        [HttpGet]
        public List<ExternalTreeParentNode> GetSiteTreeParentNodes(IEnumerable<int> siteIds, int dataExchangeInterfaceId, string moldType = "Article")
        {
            var treeParentNodes = new List<ExternalTreeParentNode>();
            // Relations where DesignatedSiteId equals the interface id and IsSiteOrInterface is
            // false decide which site roots start checked.
            var designatedSiteIds =
                this.siteAllowDesignatedSiteRelationLogic.GetMany(
                    n => n.DesignatedSiteId == dataExchangeInterfaceId && n.IsSiteOrInterface == false).ToList();

            var sites = this.siteLogic.GetMany(s => siteIds.Contains(s.SiteId)).ToList();
            foreach (var site in sites)
            {
                // A site root is checked only when moldType is empty and the site appears in those
                // relations; with a mold type set, the root has no checkbox at all.
                var siteTree = new ExternalTreeParentNode()
                {
                    TreeParentNodeId = -site.SiteId,
                    ParentId = 0,
                    Name = site.SiteName,
                    IsLeaf = false,
                    Enable = true,
                    SiteId = site.SiteId,
                    DataExchangeInterfaceId = dataExchangeInterfaceId,
                    Checked = string.IsNullOrEmpty(moldType) && designatedSiteIds != null && designatedSiteIds.Exists(n => n.SiteId == site.SiteId),
                    nocheck = !string.IsNullOrEmpty(moldType),
                    IconSkin = "pushsite"
                };
                treeParentNodes.Add(siteTree);
            }
            return treeParentNodes;
        }

        /// <summary>
        ///     获取有效树节点
        /// </summary>
        [HttpGet]
        public IEnumerable<ExternalTreeParentNode> GetEnableTreeParentNodes(List<ExternalTreeParentNode> treeParentNodes)
        {
            // Both lists start as the enabled nodes; the second one is iterated while the first
            // grows with ancestors, so the collection being enumerated is never changed.
            var enableTreeParentNodes = treeParentNodes.FindAll(t => t.Enable);
            var parentNodes = treeParentNodes.FindAll(t => t.Enable);
            foreach (var node in parentNodes)
            {
                enableTreeParentNodes = BuildParentNodes(treeParentNodes, enableTreeParentNodes, node);
            }

            // Site roots come first ordered by id descending, which is ascending site id (-1, -2,
            // -5 for sites 1, 2, 5), followed by nodes by ascending id.
            var sn = enableTreeParentNodes.FindAll(e => e.TreeParentNodeId < 0).OrderByDescending(e => e.TreeParentNodeId).ToList();

            var pn = enableTreeParentNodes.FindAll(e => e.TreeParentNodeId > 0).OrderBy(e => e.TreeParentNodeId).ToList();
            return sn.Concat(pn);
        }

        /// <summary>
        ///     获取父节点
        /// </summary>
        [HttpGet]
        public List<ExternalTreeParentNode> BuildParentNodes(List<ExternalTreeParentNode> sourceNodes, List<ExternalTreeParentNode> targetNodes, ExternalTreeParentNode checkNode)
        {
            // Climbs one level through all nodes, including disabled ones, so ancestors are found
            // even when they are not enabled.
            var parentNode = sourceNodes.Find(t => t.TreeParentNodeId == checkNode.ParentId);
            if (parentNode != null)
            {
                // Adds the parent once; the climb still continues above it.
                if (!targetNodes.Exists(t => t.TreeParentNodeId == parentNode.TreeParentNodeId))
                {
                    targetNodes.Add(parentNode);
                }
                // Recursion ends at a site root, whose ParentId 0 matches no node, since site
                // roots are negative and node ids positive.
                BuildParentNodes(sourceNodes, targetNodes, parentNode);
            }
            return targetNodes;
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// Returns true only after a copy was saved for every push target; an empty or missing
        /// target list returns false without saving anything.
        /// </summary>
        protected bool UseCommonMethod(TModel model, PushViewModel pushViewModel, int dataExchangeInterfaceId)
        {
            var pushTargetInfo = this.Logic.GetPushTargetInfo(pushViewModel);

            if (pushTargetInfo != null && pushTargetInfo.TargetIntos != null && pushTargetInfo.TargetIntos.Any())
            {
                try
                {
                    // The source is reloaded untracked, or fetched from the interface, instead of
                    // using the posted model, so copies are cloned from stored data.
                    var content = dataExchangeInterfaceId > 0
                                              ? this.contentApiHelper.GetExternalContentById(dataExchangeInterfaceId, model.ContentId)
                                              : this.Logic.GetEntityAsNoTracking(model.ContentId);

                    //判断是否是同一篇内容
                    string sentToTargetNodeDirectory;
                    if (!IsAllowUse(content, dataExchangeInterfaceId, pushTargetInfo.TargetIntos.Select(n => n.NodeId).ToArray(), out sentToTargetNodeDirectory))
                    {
                        return false;
                    }

                    // A TModel-to-TModel map makes each Map call produce a new instance, giving
                    // every target its own copy.
                    var mapper =
                        new MapperConfiguration(cfg => cfg.CreateMap<TModel, TModel>())
                                .CreateMapper();
                    var moldType = (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name);
                    foreach (var targetInfo in pushTargetInfo.TargetIntos)
                    {
                        var adoptedCopy = mapper.Map<TModel>(content);

                        // The copy is initialized for the current administrator before its
                        // adoption data is filled in.
                        adoptedCopy = this.Logic.InitModelValue(adoptedCopy, SiteContext.Current.Admin.AdministratorName, false);

                        // AutoSync is set from IsSameContent, which compares the posted model with
                        // the stored source.
                        adoptedCopy.AutoSync = this.Logic.IsSameContent(model, content);
                        //来源内容模型
                        adoptedCopy.SourceMoldType = moldType;
                        adoptedCopy.PushState = PushState.Success;

                        var node = nodeLogic.GetEntity(x => x.NodeId == targetInfo.NodeId);

                        // Each single adoption is saved as PendingAudit, whatever status the form
                        // carried.
                        this.Logic.InitUseData(adoptedCopy, content, model, node, dataExchangeInterfaceId, Status.PendingAudit);

                        BeforeModelSave(adoptedCopy);
                        this.Logic.Add(adoptedCopy);
                        //处理URL
                        this.Logic.UpdateContentRouteUrl(adoptedCopy);
                        // The source is marked as adopted once per target, right after each copy
                        // is saved.
                        this.UpdateSourceContent(content, adoptedCopy, dataExchangeInterfaceId);

                        //如果内容状态为已发布则需要生成静态内容
                        if (adoptedCopy.IsApprove() && this.baseContentLogicTModel.IsContentAddStaticHtml(adoptedCopy))
                        {
                            this.staticHtmlContentHelper.Add(adoptedCopy, "采用{MoldName}",
                                targetInfo.SiteId, SiteContext.Current.Admin.AdministratorName);
                        }
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    // Copies saved for earlier targets before the exception are not removed here;
                    // the caller only sees false.
                    logger.AddFileLog(ex);
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Copies one source into every target node, collecting problems into illegalMessage
        /// instead of stopping at the first failing node.
        /// </summary>
        private void BatchUseCommonMethod(TModel sourceModel, IEnumerable<int> targetNodeIds, int dataExchangeInterfaceId, Models.Status status, ref string illegalMessage)
        {
            var insertReturnIds = new List<int>();
            // Only the first target node's site is kept, and the static pages of all copies from
            // this call are queued under that site.
            var siteId = 0;
            var moldType = (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name);
            foreach (var targetNodeId in targetNodeIds)
            {
                try
                {
                    var mapper =
                        new MapperConfiguration(cfg => cfg.CreateMap<TModel, TModel>())
                                .CreateMapper();
                    var adoptedCopy = mapper.Map<TModel>(sourceModel);
                    var node = nodeLogic.GetEntity(x => x.NodeId == targetNodeId);
                    if (siteId == 0)
                    {
                        siteId = node.SiteId;
                    }

                    adoptedCopy = this.Logic.InitModelValue(adoptedCopy, SiteContext.Current.Admin.AdministratorName, false);
                    // No posted model exists in bulk, so null is passed in its place and the
                    // caller's status is used.
                    this.Logic.InitUseData(adoptedCopy, sourceModel, null, node, dataExchangeInterfaceId: dataExchangeInterfaceId,
                   status: status);
                    // Bulk copies always keep in sync with their source.
                    adoptedCopy.AutoSync = true;
                    adoptedCopy.SourceMoldType = moldType;
                    List<ValidationResult> validationResults = new List<ValidationResult>();
                    ValidationContext validationContext = new ValidationContext(adoptedCopy, null, null);
                    // DataAnnotations validation runs on the copy itself; a failing copy is
                    // skipped for this node only, with its title and node name recorded.
                    if (!Validator.TryValidateObject(adoptedCopy, validationContext, validationResults))
                    {
                        illegalMessage += "&#10;复制失败：模型验证失败，当前内容标题：" + adoptedCopy.Title + "，目标节点：" + node.NodeName + "，已跳过此内容；";
                        continue;
                    }
                    // Any model-state errors from binding this request are cleared.
                    if (!ModelState.IsValid)
                    {
                        ModelState.Clear();
                    }

                    // FormatModel runs before saving, so empty child lists are stored as null.
                    FormatModel(adoptedCopy);
                    BeforeModelSave(adoptedCopy);
                    this.Logic.Add(adoptedCopy);
                    //处理URL
                    this.Logic.UpdateContentRouteUrl(adoptedCopy);
                    this.UpdateSourceContent(sourceModel, adoptedCopy, dataExchangeInterfaceId);

                    // Ids of saved copies feed the single static HTML batch after the loop.
                    insertReturnIds.Add(adoptedCopy.ContentId);
                }
                catch (Exception ex)
                {
                    // An exception skips only this target node; it is logged with the content and
                    // node ids and appended to the message.
                    logger.AddFileLogByAsync(ex, string.Format("当前内容ID：{0}，targetNodeId：{1}", sourceModel.ContentId,targetNodeId));
                    illegalMessage += string.Format("&#10;{0} 当前内容ID：{1}，targetNodeId：{2}", ex.Message, sourceModel.ContentId, targetNodeId);
                }
            }
            // No static pages are queued when nothing was saved.
            if (insertReturnIds.Any() && siteId > 0)
            {
                this.staticHtmlContentHelper.BatchAdd<TModel>(siteId, SiteContext.Current.Admin.AdministratorName, insertReturnIds, "批量采用{MoldName}");
            }
        }

        private string VerifyModifyAuthorization(TModel model, string nodePermissionCode)
        {
            var error = string.Empty;
            var oldModel = this.Logic.GetEntity(model.ContentId);
            //栏目
            var node = nodeLogic.GetEntity(model.NodeId ?? 0);
            if (node == null)
            {
                error = "所属节点不能为空！";
            }
            var notUpdateArchived = Convert.ToBoolean(Request.Get("notUpdateArchived"));
            if (!notUpdateArchived)
            {
                if (Convert.ToBoolean(node.Archived) || (oldModel != null && node.MoldId != nodeLogic.GetEntity(oldModel.NodeId ?? 0)?.MoldId))
                {
                    error = "非法操作！";
                }
            }
            var nodeIds = nodeLogic.GetPermissionNodeIds(nodePermissionCode);
            if (!nodeIds.Contains(node.NodeId))
            {
                error = "没有相关操作权限！";
            }
            return error;
        }


        /// <summary>
        /// Each of the three child lists becomes null when it is empty, so empty and missing are
        /// treated the same; non-empty lists are left as they are.
        /// </summary>
        private void FormatModel(TModel model)
        {
            if (model.ContentCollectionTrackList == null || model.ContentCollectionTrackList.Count == 0)
            {
                model.ContentCollectionTrackList = null;
            }
            if (model.ContentAuditProcessNotApproveOpinionList == null || model.ContentAuditProcessNotApproveOpinionList.Count == 0)
            {
                model.ContentAuditProcessNotApproveOpinionList = null;
            }
            if (model.ContentNotApproveOpinionList == null || model.ContentNotApproveOpinionList.Count == 0)
            {
                model.ContentNotApproveOpinionList = null;
            }
        }

        /// <summary>
        /// 更新源信息：是否采用
        /// </summary>
        /// <param name="model">model</param>
        private void UpdateSourceContent(TModel model, TModel newModel, int dataExchangeInterfaceId)
        {
            // Interface content is updated through the interface with the new copy; local content
            // is reloaded and flagged IsSubmited.
            if (dataExchangeInterfaceId > 0)
            {
                this.contentApiHelper.UpdateByUse(dataExchangeInterfaceId, model.ContentId, newModel);
            }
            else
            {
                var sourceModel = this.Logic.GetEntity(model.ContentId);
                sourceModel.IsSubmited = true;
                this.Logic.Modify(sourceModel);
            }
        }

        /// <summary>
        /// Returns true when none of the target nodes' sites already holds this content. Otherwise
        /// sentToTargetNodeDirectory lists where it was adopted, one "site &gt;&gt; node &gt;&gt;
        /// node" path per line.
        /// </summary>
        private bool IsAllowUse(TModel model, int dataExchangeInterfaceId, int[] useNodeIds, out string sentToTargetNodeDirectory)
        {
            var contentId = model.ContentId;
            var childNodes = nodeLogic.GetMany(n => useNodeIds.Contains(n.NodeId));
            var currentTargetNodeBelongSiteIds = childNodes.Select(n => n.SiteId).ToList().Distinct();
            var oldUseContents = new List<TModel>();
            var oldUseSiteIds = new List<int>();
            sentToTargetNodeDirectory = null;
            if (dataExchangeInterfaceId == 0)
            {
                // The source row itself matches through ContentId, so its own site also counts as
                // already holding the content.
                oldUseContents =
                    this.Logic.GetMany(
                        n =>
                        (n.SourceId == contentId || n.ContentId == contentId)
                        && n.BelongSiteId.HasValue).ToList();
                oldUseSiteIds = oldUseContents.Select(n => n.BelongSiteId.Value).ToList();
            }
            else
            {
                // For interface content, earlier adoptions are found through push records whose
                // target site is set.
                oldUseContents =
                            this.baseContentPushLogicTModel.GetMany(
                                x => x.SourceId == contentId && x.SiteInterfaceId == dataExchangeInterfaceId && x.SiteInterfaceTargetSiteId.HasValue).ToList();
                if (oldUseContents.Any())
                {
                    oldUseSiteIds = oldUseContents.Select(n => n.SiteInterfaceTargetSiteId.Value).ToList();
                }
            }
            oldUseSiteIds = oldUseSiteIds.Distinct().ToList();

            // Example: content 42 lives in site 1 with a copy in site 3; targets in sites 3 and 4
            // intersect in {3}, so one path is built and the method returns false.
            var intersects = oldUseSiteIds.Intersect(currentTargetNodeBelongSiteIds);
            if (intersects.Count() > 0)
            {
                foreach (var excludeSiteId in intersects)
                {
                    var site = siteLogic.GetEntity(excludeSiteId);
                    // The match tries both site fields because local copies carry BelongSiteId
                    // while push records carry SiteInterfaceTargetSiteId.
                    var excludeContent = oldUseContents.First(n => n.BelongSiteId == excludeSiteId || n.SiteInterfaceTargetSiteId == excludeSiteId);
                    if (excludeContent != null)
                    {
                        var names = nodeLogic.GetNodeLevelDirectory(excludeContent.Node).Select(x => x.NodeName);
                        sentToTargetNodeDirectory += (site.SiteName + " >> " + string.Join(" >> ", names) + "\r\n");
                    }
                }
            }

            // The result depends only on whether any path text was built.
            return string.IsNullOrEmpty(sentToTargetNodeDirectory) ? true : false;
        }

        private string GetInformationCenterReturnUrl(int dataExchangeInterfaceId, int externalSiteId, int belongSiteId, int nodeId)
        {
            // The controller name is built from the type name, e.g. TModel Article gives
            // "informationcenterArticle".
            var informationCenterController = "informationcenter" + typeof(TModel).Name;
            var informationCenterUrl = this.Url.AdminAction("Manage", informationCenterController);
            // An interface id takes precedence over belongSiteId; with neither one positive, the
            // plain Manage URL is used.
            if (dataExchangeInterfaceId > 0)
            {
                informationCenterUrl = this.Url.AdminAction("Manage", informationCenterController, new
                {
                    dataExchangeInterfaceId,
                    externalSiteId,
                    step = true,
                    nodeId
                });
            }
            else if (belongSiteId > 0)
            {
                // The doubled braces are string.Format escapes, so belongSiteId 5 becomes
                // {'belongsiteid':'5'}.
                informationCenterUrl = this.Url.AdminAction("Manage", informationCenterController, new
                {
                    search = string.Format("{{'belongsiteid':'{0}'}}", belongSiteId),
                    step = true,
                    nodeId
                });
            }

            return informationCenterUrl;
        }

        /// <summary>
        /// Makes nodes equal when their NodeIds match; Equals treats two nulls as equal.
        /// </summary>
        class Compare : IEqualityComparer<Node>
        {
            public bool Equals(Node x, Node y)
            {
                return x?.NodeId == y?.NodeId;
            }

            public int GetHashCode(Node obj)
            {
                return obj.NodeId.GetHashCode();
            }
        }
        #endregion
    }
}
