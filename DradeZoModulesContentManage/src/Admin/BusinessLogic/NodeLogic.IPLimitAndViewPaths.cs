/*
 * Node business logic for the content admin, covering five areas. It answers per-node questions
 * used when paging audit lists: whether the node is open, whether an audit process applies, and
 * whether it is archived. It keeps the cached list of IP-limited node routes in step with node
 * edits, reading and writing the whole list through nodeIPLimitCacheModelHelper. It builds icon
 * classes and tree models for node pickers. It rewrites template paths for another site
 * identifier: GetViewPath calls ChangePath and then PushIntoList, which fills source and
 * PC/Phone/Pad target lists passed by ref, and CopyFile later copies those pairs by index.
 */
using DradeZo.Modules.ContentManage.Business;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HtmlAgilityPack;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.IO;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.RequestFiltering;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure;
using System.Linq.Expressions;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    ///     节点业务逻辑
    /// </summary>
    public partial class NodeLogic : CachedTreeSubordinateLogic<Node, NodeRepository>
    {
        #region 审核分页时的权限判断

        /// <summary>
        ///     判断节点状态是否为开放
        /// </summary>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        internal bool NodeStatusByNodeId(int? nodeId)
        {
            // Comparisons on a null int? are false, so a null id skips this branch and also fails
            // the == 0 test below. Null or negative ids give false, while 0 counts as open.
            if (nodeId > 0)
            {
                return GetEntity(n => n.NodeId == nodeId.Value).NodeStatus == NodeStatus.Open;
            }
            return nodeId == 0;
        }

        /// <summary>
        ///     是否启用审核过程
        /// </summary>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        internal bool AuthorizeByNodeId(int? nodeId)
        {
            if (nodeId > 0)
            {
                var node = GetEntity(n => n.NodeId == nodeId.Value);
                // Both conditions are needed: the node must reference an audit process, and that
                // id must still exist among all audit processes. A dangling id counts as no audit.
                return node.AuditProcessId != null && auditProcessLogic.GetAll().Any(o => o.AuditProcessId == node.AuditProcessId.Value);
            }
            return false;
        }

        /// <summary>
        ///     归档
        /// </summary>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        internal bool ArchivedByNodeId(int? nodeId)
        {
            // Null, zero and negative ids are never treated as archived.
            if (nodeId > 0)
            {
                return GetEntity(n => n.NodeId == nodeId.Value).Archived;
            }
            return false;
        }


        /// <summary>
        /// Adds, replaces or drops this node's entry in the shared IP-limit route cache.
        /// isCleanIPLimit requests removal; otherwise the node's current IPLimit is compared with
        /// oldIPLimit. Nodes without a route URL never touch the cache.
        /// </summary>
        internal void SetNodeIPLimitCache(Node node, string oldIPLimit, bool isCleanIPLimit = false)
        {
            if (string.IsNullOrEmpty(node.NodeRouteUrl))
            {
                return;
            }
            // Normalises the route to exactly one leading and one trailing slash, e.g.
            // "news/local" or "/news/local/" both become "/news/local/", so cached routes compare
            // equal as plain strings.
            var nodeRouteUrl = "/" + node.NodeRouteUrl.TrimStart('/').TrimEnd('/') + "/";

            var helper = nodeIPLimitCacheModelHelper;
            var nodeIPLimitList = helper.GetCaches();
            if (nodeIPLimitList != null && nodeIPLimitList.Any())
            {
                if (isCleanIPLimit)
                {
                    // Presence is tested by route and site, but the filter below drops every entry
                    // carrying this node's id.
                    if (nodeIPLimitList.Any(x => x.RouteUrl == nodeRouteUrl && x.SiteId == node.SiteId))
                    {
                        nodeIPLimitList = nodeIPLimitList.Where(x => x.NodeId != node.NodeId).ToList();
                        helper.SetCaches(nodeIPLimitList);
                    }
                }
                else
                {
                    if (nodeIPLimitList.Any(x => x.RouteUrl == nodeRouteUrl && x.SiteId == node.SiteId))
                    {
                        // The list is rewritten only when the node still has an IPLimit and it
                        // differs from oldIPLimit. An unchanged limit leaves the cache as is. An
                        // emptied limit also leaves the entry, which is removed only through
                        // isCleanIPLimit.
                        if (!string.IsNullOrEmpty(node.IPLimit) && oldIPLimit != node.IPLimit)
                        {
                            nodeIPLimitList = nodeIPLimitList.Where(x => x.NodeId != node.NodeId).ToList();
                            nodeIPLimitList.Add(new NodeIPLimitCacheModel
                            {
                                SiteId = node.SiteId,
                                RouteUrl = nodeRouteUrl,
                                NodeId = node.NodeId,
                                Depth = node.Depth
                            });

                            // The second OrderByDescending is the primary key, and because LINQ
                            // ordering is stable, Depth breaks ties. For example, "/a/b/" (length
                            // 5) comes before "/a/" (length 3), and two routes of equal length put
                            // the deeper node first.
                            nodeIPLimitList = nodeIPLimitList
                                .OrderByDescending(x => x.Depth)
                                .OrderByDescending(x=>x.RouteUrl.Length)
                                .ToList();
                            helper.SetCaches(nodeIPLimitList);
                        }
                    }
                    else if (!string.IsNullOrEmpty(node.IPLimit))
                    {
                        // The route is not cached yet for this site, so the node is added only if
                        // it actually has an IP limit.
                        nodeIPLimitList.Add(new NodeIPLimitCacheModel
                        {
                            SiteId = node.SiteId,
                            RouteUrl = nodeRouteUrl,
                            NodeId = node.NodeId,
                            Depth = node.Depth
                        });

                        nodeIPLimitList = nodeIPLimitList
                                .OrderByDescending(x => x.Depth)
                                .OrderByDescending(x => x.RouteUrl.Length)
                                .ToList();
                        helper.SetCaches(nodeIPLimitList);
                    }
                }
            }
            else if (!string.IsNullOrEmpty(node.IPLimit))
            {
                // Reached when the cache is null or empty. A null cache is replaced by a new list
                // so the single entry can be stored.
                nodeIPLimitList = nodeIPLimitList == null ? new List<NodeIPLimitCacheModel>() : nodeIPLimitList;
                nodeIPLimitList.Add(new NodeIPLimitCacheModel
                {
                    SiteId = node.SiteId,
                    RouteUrl = nodeRouteUrl,
                    NodeId = node.NodeId,
                    Depth = node.Depth
                });
                nodeIPLimitList = nodeIPLimitList
                                .OrderByDescending(x => x.Depth)
                                .OrderByDescending(x => x.RouteUrl.Length)
                                .ToList();

                helper.SetCaches(nodeIPLimitList);
            }
        }

        #endregion

        /// <summary>
        /// 获取栏目显示的图标样式
        /// </summary>
        /// <param name="node"></param>
        /// <param name="contentMoldList"></param>
        /// <returns></returns>
        private string GetIconSkin(Node node, List<ContentMold> contentMoldList)
        {
            string iconClass = string.Empty;
            // The suffix reflects the access level: Open gives "_docu", HalfOpen gives
            // "_halfOpen", and every other purview type gives "_authentication".
            switch (node.PurviewType)
            {
                case PurviewType.Open:
                    iconClass = "_docu";
                    break;
                case PurviewType.HalfOpen:
                    iconClass = "_halfOpen";
                    break;
                default:
                    iconClass = "_authentication";
                    break;
            }
            var iconSkin = string.Empty;
            if (node.NodeType == NodeType.Content)
            {
                // A content node with no MoldId, or with an id missing from contentMoldList, falls
                // back to "Content_ico". For example, a Photo mold on a HalfOpen node yields
                // "Photo_ico_halfOpen".
                var mold = node.MoldId == null ? null : contentMoldList.FirstOrDefault(x => x.MoldId == node.MoldId.Value);
                if (mold != null)
                {
                    if (mold.MoldType == MoldType.Content)
                    {
                        iconSkin = "Content_ico" + iconClass;
                    }
                    else if (mold.MoldType == MoldType.Article)
                    {
                        iconSkin = "Article_ico" + iconClass;
                    }
                    else if (mold.MoldType == MoldType.Photo)
                    {
                        iconSkin = "Photo_ico" + iconClass;
                    }
                    else if (mold.MoldType == MoldType.Video)
                    {
                        iconSkin = "Video_ico" + iconClass;
                    }
                    else if (mold.MoldType == MoldType.PublicInformation)
                    {
                        iconSkin = "PublicInformation_ico" + iconClass;
                    }

                    else
                    {
                        iconSkin = "Content_ico" + iconClass;
                    }
                }
                else
                {
                    iconSkin = "Content_ico" + iconClass;
                }
            }
            else if (node.NodeType == NodeType.Single)
            {
                iconSkin = "Single_ico" + iconClass;
            }
            else if (node.NodeType == NodeType.Link)
            {
                iconSkin = "Link_ico" + iconClass;
            }
            // Node types other than Content, Single and Link return an empty string.
            return iconSkin;
        }

        /// <summary>
        ///     根据审核记录类型获取对应的审核记录业务逻辑
        /// </summary>
        /// <typeparam name="TAuditRecord">审核记录类型</typeparam>
        /// <returns></returns>
        private BaseAuditRecordLogic<TAuditRecord> GetAuditRecordLogic<TAuditRecord>() where TAuditRecord : class, IAuditRecord, new()
        {
            // Maps the record type to the matching injected audit-record logic. An unlisted type
            // returns null, and so does an `as` cast that does not match, so callers must handle
            // null.
            BaseAuditRecordLogic<TAuditRecord> auditRecordLogic = null;
            if (typeof(TAuditRecord) == typeof(ArticleAuditRecord))
            {
                auditRecordLogic = articleAuditRecordLogic as BaseAuditRecordLogic<TAuditRecord>;
            }
            else if (typeof(TAuditRecord) == typeof(ContentAuditRecord))
            {
                auditRecordLogic = contentAuditRecordLogic as BaseAuditRecordLogic<TAuditRecord>;
            }
            else if (typeof(TAuditRecord) == typeof(VideoAuditRecord))
            {
                auditRecordLogic = videoAuditRecordLogic as BaseAuditRecordLogic<TAuditRecord>;
            }
            else if (typeof(TAuditRecord) == typeof(PhotoAuditRecord))
            {
                auditRecordLogic = photoAuditRecordLogic as BaseAuditRecordLogic<TAuditRecord>;
            }
            else if (typeof(TAuditRecord) == typeof(PublicInformationAuditRecord))
            {
                auditRecordLogic = publicInformationAuditRecordLogic as BaseAuditRecordLogic<TAuditRecord>;
            }
            else if (typeof(TAuditRecord) == typeof(ArchiveAuditRecord))
            {
                auditRecordLogic = archiveAuditRecordLogic as BaseAuditRecordLogic<TAuditRecord>;
            }
            return auditRecordLogic;
        }

        /// <summary>
        ///     增加节点关连关系
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="changeNodeRelationIds">关联节点Ids</param>
        private void AppendNodeReferenceRelation(Node node, List<int> changeNodeRelationIds)
        {
            // Relations are only created toward nodes whose mold shares this node's MoldType, so
            // the source node's mold is looked up first.
            var mold = contentMoldLogic.GetEntity(x => x.MoldId == node.MoldId);
            // This collects every mold id of the same MoldType, not just this node's own mold. For
            // example, any node using any Article mold qualifies.
            var moldIds = contentMoldLogic.GetMany(x => x.MoldType == mold.MoldType).Select(x => x.MoldId);
            foreach (var nodeId in changeNodeRelationIds)
            {
                // Ids that do not exist, or whose node uses a mold of another type, are skipped
                // silently without any error.
                var temNode = GetEntity(n => n.NodeId == nodeId && moldIds.Contains(n.MoldId.Value));
                if (temNode != null)
                {
                    var nodeReferenceRelation = new NodeReferenceRelation
                    {
                        NodeId = node.NodeId,
                        ReferenceNodeId = nodeId
                    };
                    nodeReferenceRelationLogic.Add(nodeReferenceRelation);
                }
            }
        }


        /// <summary>
        /// 获取父栏目名称
        /// </summary>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        private List<string> GetParentNodeNames(int nodeId)
        {
            // Names come back in the order GetParentNodes yields the parents.
            return GetParentNodes(nodeId).Select(p => p.NodeName).ToList();
        }


        /// <summary>
        ///     根据节点Id获取视图模型
        /// </summary>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        private TemplateViewModel TemplateViewModelFactory(int nodeId)
        {
            // Only nodes with a mold are considered. A missing node, a node with no mold, or a
            // blank ListViewPath all give null.
            var node = GetEntity(x => x.MoldId != null && x.NodeId == nodeId);
            TemplateViewModel templateViewModel = null;
            // TemplatePath is ListViewPath passed through ReplaceIdentifier with the identifier of
            // the node's own site. The route, site and node id are copied from the node.
            if (!string.IsNullOrWhiteSpace(node?.ListViewPath))
            {
                templateViewModel = new TemplateViewModel
                {
                    TemplatePath =
                            node.ListViewPath.ReplaceIdentifier(
                                siteProvider.GetSiteIdentifier(node.SiteId)),
                    TemplateRouteUrl = node.NodeRouteUrl,
                    TemplateSiteId = node.SiteId,
                    TemplateNodeId = node.NodeId
                };
            }
            return templateViewModel;
        }

        /// <summary>
        ///     根据栏目信息获取视图模型
        /// </summary>
        /// <param name="node">节点</param>
        /// <returns></returns>
        private TemplateViewModel TemplateViewModelFactory(Node node)
        {
            // Same as the id-based overload but for an already loaded node. This overload does not
            // require the node to have a mold.
            TemplateViewModel templateViewModel = null;
            if (!string.IsNullOrWhiteSpace(node?.ListViewPath))
            {
                templateViewModel = new TemplateViewModel
                {
                    TemplatePath =
                            node.ListViewPath.ReplaceIdentifier(
                                siteProvider.GetSiteIdentifier(node.SiteId)),
                    TemplateRouteUrl = node.NodeRouteUrl,
                    TemplateSiteId = node.SiteId,
                    TemplateNodeId = node.NodeId
                };
            }
            return templateViewModel;
        }

        /// <summary>
        /// 以源站点标识符开头的模板路径改为目标站点的；其他路径（如 _Common 下的）不变
        /// </summary>
        public string ChangePath(string viewPath, string targetIdentifier, string sourceIdentifier)
        {
            // Only paths starting with the source identifier followed by "/" (case-insensitive)
            // are rewritten. The slash keeps "siteAB/x" from matching source "siteA". Empty inputs
            // pass through unchanged.
            if (string.IsNullOrEmpty(viewPath) || string.IsNullOrEmpty(sourceIdentifier) || !viewPath.StartsWith(sourceIdentifier + "/", StringComparison.OrdinalIgnoreCase))
            {
                return viewPath;
            }
            // Substring keeps the leading slash. For example, "siteA/Article/List.cshtml" with
            // source "siteA" and target "siteB" becomes "siteB/Article/List.cshtml".
            return targetIdentifier + viewPath.Substring(sourceIdentifier.Length);
        }

        /// <summary>
        ///     获取新的路径
        /// </summary>
        /// <param name="viewPath">原路径</param>
        /// <param name="targetIdentifier">目标路径标识符</param>
        /// <param name="sourcePathList">原PC、手机、pad路径列表集合</param>
        /// <param name="targetPathListPC">目标PC路径列表集合</param>
        /// <param name="targetPathListPhone">目标手机路径列表集合</param>
        /// <param name="targetPathListPad">目标PAD路径列表集合</param>
        /// <returns></returns>
        private string GetViewPath(string viewPath, string targetIdentifier, ref List<string> sourcePathList,
            ref List<string> targetPathListPC, ref List<string> targetPathListPhone, ref List<string> targetPathListPad)
        {
            string newViewPath = null;
            //当前站点信息
            var siteInfo = siteLogic.GetEntity(SiteContext.Current.SiteId);
            // An empty path returns null and leaves all lists untouched.
            if (!string.IsNullOrEmpty(viewPath))
            {
                //修改路径标识符
                newViewPath = ChangePath(viewPath, targetIdentifier, siteInfo.Identifier);
                //加入到复制列表中
                newViewPath = PushIntoList(viewPath, newViewPath, ref sourcePathList, ref targetPathListPC, ref targetPathListPhone, ref targetPathListPad);
            }
            return newViewPath;
        }


        /// <summary>
        ///     复制视图
        /// </summary>
        /// <param name="sourcePathList">原路径列表集合</param>
        /// <param name="targetPathList">目标路径列表集合</param>
        /// <param name="limitingDirectory">限制目录</param>
        /// <param name="limitingDestination">限制目标目录</param>
        /// <returns></returns>
        private string CopyFile(List<string> sourcePathList, List<string> targetPathList, string limitingDirectory, string limitingDestination)
        {
            var result = string.Empty;
            // Each target is paired with the source at the same index, so sourcePathList must hold
            // at least as many entries as targetPathList.
            for (int i = 0; i < targetPathList.Count; i++)
            {
                try
                {
                    var newPath = PathWrapper.GetDirectoryName(targetPathList[i]);
                    if (!DirectoryWrapper.Exists(newPath))
                    {
                        // Missing target folders are created first so the copy has somewhere to
                        // land.
                        DirectoryWrapper.CreateDirectory(newPath, limitingDirectory);
                    }
                    // The source is resolved under application root + limitingDirectory + the
                    // relative view path. The target is already an absolute path built by
                    // PushIntoList.
                    FileWrapper.Copy(PathWrapper.Combine(ServerHelper.HttpContextMapPath("~/"), limitingDirectory, sourcePathList[i]), targetPathList[i], limitingDirectory, limitingDestination);
                }
                catch (Exception ex)
                {
                    // A failure on one file is recorded and the loop continues. An empty return
                    // means every copy succeeded, otherwise the messages are concatenated without
                    // separators.
                    result += ex.Message;
                }
            }
            return result;
        }

        /// <summary>
        /// 加入复制集合
        /// </summary>
        /// <param name="viewPath">原路径</param>
        /// <param name="newViewPath">目标文件夹名称</param>
        /// <param name="sourcePathList">原路径列表</param>
        /// <param name="targetPathListPC">目标PC路径列表</param>
        /// <param name="targetPathListPhone">目标Phone路径列表</param>
        /// <param name="targetPathListPad">目标Pad路径列表</param>
        /// <returns>新的文件路径</returns>
        private string PushIntoList(string viewPath, string newViewPath, ref List<string> sourcePathList,
            ref List<string> targetPathListPC, ref List<string> targetPathListPhone, ref List<string> targetPathListPad)
        {
            // Views are laid out in three parallel roots for PC, phone and pad. The same relative
            // path is queued under each root.
            string virtualRoot = ServerHelper.HttpContextMapPath("~/");
            string viewsRoot = virtualRoot + "Views";
            string viewsRootPhone = virtualRoot + "Views.Phone";
            string viewsRootPad = virtualRoot + "Views.Pad";
            // The source is recorded once, even when several nodes share the same view.
            if (!sourcePathList.Contains(viewPath))
                sourcePathList.Add(viewPath);

            string result = string.Empty;
            // The path returned by GetAndRenameFile becomes the copy target. When it differs from
            // the plain combined path, the returned file name is kept and joined to newViewPath's
            // directory to form the relative result.
            string path = PathWrapper.GetAndRenameFile(PathWrapper.Combine(viewsRoot, newViewPath));
            if (path.Equals(PathWrapper.Combine(viewsRoot, newViewPath)))
            {
                result = newViewPath;
            }
            else
            {
                result = PathWrapper.Combine(PathWrapper.GetDirectoryName(newViewPath), Path.GetFileName(path));
            }

            // Only the PC path decides the returned relative path. Phone and pad targets are
            // collected but do not affect it.
            if (!targetPathListPC.Contains(path))
                targetPathListPC.Add(path);

            path = PathWrapper.GetAndRenameFile(PathWrapper.Combine(viewsRootPhone, newViewPath));
            if (!targetPathListPhone.Contains(path))
                targetPathListPhone.Add(path);

            path = PathWrapper.GetAndRenameFile(PathWrapper.Combine(viewsRootPad, newViewPath));
            if (!targetPathListPad.Contains(path))
                targetPathListPad.Add(path);

            // Path.Combine can introduce backslashes, so they are normalised to forward slashes to
            // match stored view paths.
            return result.Replace("\\", "/");
        }

        /// <summary>
        /// 构建树型的栏目Model集
        /// </summary>
        /// <param name="items"></param>
        /// <param name="permissionNodeIds">操作权限的节点</param>
        /// <param name="nodeList">限制可点击的栏目</param>
        /// <param name="moldId">栏目模型Id</param>
        /// <param name="nodeTypes">限制可点击的栏目类型</param>
        /// <param name="siteId">站点Id</param>
        /// <returns></returns>
        private IEnumerable<TreeMoldNode> BuildTreeMoldNodesList(IEnumerable<Node> items, int[] permissionNodeIds = null, List<Node> nodeList = null, int moldId = 0, List<NodeType> nodeTypes = null, int siteId = 0)
        {
            // A siteId below 1 means the current site. Without an explicit permission list, every
            // node id of that site is treated as permitted.
            if (siteId < 1)
            {
                siteId = SiteContext.Current.SiteId;
            }
            if (permissionNodeIds == null)
            {
                permissionNodeIds = GetSiteNodeIds(siteId);
            }


            var result = new List<TreeMoldNode>();
            var nodeArray = items as Node[] ?? items.ToArray();
            // Molds are loaded once and searched in memory for each node, avoiding a query per
            // item.
            var contentMoldList = contentMoldLogic.GetAll().ToList();
            foreach (var item in nodeArray)
            {
                // The parent is found from nested-set bounds: one level shallower and enclosing
                // the item. For example, a node with Depth 2, Left 3, Right 4 has parent Depth 1,
                // Left 2, Right 9. Nodes whose parent is absent from items get ParentId 0.
                var parent = nodeArray.FirstOrDefault(m => m.Depth == item.Depth - 1 && m.Left < item.Left && m.Right > item.Right);
                var parentId = parent?.NodeId ?? 0;
                var contentMold = item.MoldId == null ? null : contentMoldList.FirstOrDefault(x => x.MoldId == item.MoldId.Value);
                var treeMoldNode = new TreeMoldNode
                {
                    TreeParentNodeId = item.NodeId,
                    ParentId = parentId,
                    Name = item.NodeName,
                    Checked = false,
                    IsLeaf = item.IsLeaf,
                    MoldName = contentMold == null ? string.Empty : contentMold.MoldName,
                    NodeType = (int)item.NodeType,
                    MoldType = contentMold == null ? -1 : (int)contentMold.MoldType,
                    DisabledClick = !((nodeTypes == null || !nodeTypes.Contains(item.NodeType)) && (nodeList == null || (!item.IsParentAndContentChangeless && moldId <= 0 || nodeList.Contains(item)))) || !permissionNodeIds.Contains(item.NodeId),
                    IconSkin = contentMold != null ? contentMold.MoldType + "_ico_docu" : string.Empty
                };
                result.Add(treeMoldNode);
            }

            foreach (var node in result)
            {
                // Visibility depends only on permission. Enable additionally requires the node to
                // be clickable.
                node.Enable = permissionNodeIds.Contains(node.TreeParentNodeId) && !node.DisabledClick;
                node.Visible = permissionNodeIds.Contains(node.TreeParentNodeId);

                // When a visible node's parent entry is hidden, SetParentNode is given the list
                // and that parent, and its returned list replaces result.
                if (result.Any(n => n.TreeParentNodeId == node.ParentId))
                {
                    var parent = result.First(n => n.TreeParentNodeId == node.ParentId);
                    if (node.Visible && parent != null && !parent.Visible)
                    {
                        result = SetParentNode(result, parent);
                    }
                }
            }

            // Only nodes marked Visible are returned, so unpermitted nodes drop out unless
            // SetParentNode changed them.
            return result.FindAll(n => n.Visible);
        }
    }
}
