/*
 * Resolves front-end URLs for nodes, content items, specials and special sections, and keeps node
 * data in step: pending-audit flags, node cache, node-to-interface relations, and a filtered
 * public-information page for communiqué linking. Every URL method looks up an entity through an
 * injected logic object and hands it to contentRouteUrlHelperExtension. The content lookups fall
 * back in tiers when the first one misses: exact ID, then nodes bound to a view, then any approved
 * item in the site. SiteContext.Current supplies the site, and for the department filter the
 * administrator, that scope most queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class ContentManageProvider : IContentManageProvider, IInjectedService
    {
        /// <summary>
        /// 读取视图文件对应的栏目访问Url
        /// </summary>
        /// <param name="viewPath">视图路径</param>
        public string GetNodeFrontUrlForViewPath(string viewPath)
        {
            // The view path is passed through ReplaceViewPathForIdentifierSymbol first, and the
            // replaced form is what gets compared. Both ListViewPath and SingleViewPath count as a
            // match, and link-type nodes are excluded.
            viewPath = ReplaceViewPathForIdentifierSymbol(viewPath);
            var node =
                nodeLogic.GetEntity(
                    n =>
                        (n.ListViewPath == viewPath || n.SingleViewPath == viewPath) &&
                        n.SiteId == SiteContext.Current.SiteId && n.NodeType != NodeType.Link);
            if (node == null)
            {
                // The fallback has no view condition, so it takes whichever node of the current
                // site GetEntity returns first. If the site has no nodes at all, node stays null
                // and null is handed to NodeUrl.
                node = nodeLogic.GetEntity(n => n.SiteId == SiteContext.Current.SiteId);
                //如果未找到，随机读取当前站点下的一个栏目跳转
            }
            return contentRouteUrlHelperExtension.NodeUrl(node, true);
        }

        /// <summary>
        /// 读取视图文件对应的内容访问Url
        /// </summary>
        /// <param name="type">内容模型名称</param>
        /// <param name="contentId">内容ID</param>
        /// <param name="viewPath">视图路径</param>
        public string GetContentFrontUrl(string type, int contentId, string viewPath)
        {
            // content stays null until a tier finds a match, and each later tier runs only while
            // it is still null.
            IContent content = null;
            // A contentId of zero or less skips the direct lookup. An existing ID whose item is
            // not approved also leaves content null, so it falls through to the view-based tier.
            if (contentId > 0)
            {
                // type is lowercased before matching, so "Article" and "article" behave the same.
                // A type outside the six names matches no case in any tier and ends in the
                // exception. A null type throws at ToLower.
                switch (type.ToLower())
                {
                    case "article":
                        content = articleLogic.GetEntity(a => a.ContentId == contentId && a.Status == Status.Approve);
                        break;
                    case "content":
                        content = contentLogic.GetEntity(a => a.ContentId == contentId && a.Status == Status.Approve);
                        break;
                    case "photo":
                        content = photoLogic.GetEntity(a => a.ContentId == contentId && a.Status == Status.Approve);
                        break;
                    case "video":
                        content = videoLogic.GetEntity(a => a.ContentId == contentId && a.Status == Status.Approve);
                        break;
                    case "publicinformation":
                        content =
                            publicInformationLogic.GetEntity(a => a.ContentId == contentId && a.Status == Status.Approve);
                        break;
                    case "archive":
                        content = archiveLogic.GetEntity(a => a.ContentId == contentId && a.Status == Status.Approve);
                        break;
                }
            }
            if (content == null)
            {
                //读取当前绑定视图的栏目列表
                viewPath = ReplaceViewPathForIdentifierSymbol(viewPath);
                // These are the IDs of the current site's non-link nodes whose ContentViewPath
                // equals the normalized view path. They limit the second tier to content filed
                // under those nodes.
                var nodeIdList =
                    nodeLogic.GetMany(
                        n =>
                            n.SiteId == SiteContext.Current.SiteId && n.NodeType != NodeType.Link &&
                            n.ContentViewPath == viewPath)
                        .Select(n => n.NodeId).ToList();
                // When no node is bound to the view, this tier is skipped and the site-wide
                // fallback runs next.
                if (nodeIdList.Count > 0)
                {
                    switch (type.ToLower())
                    {
                        case "article":
                            // NodeId ?? 0 lets content without a node take part in Contains. Such
                            // content matches only if 0 itself is in nodeIdList.
                            content =
                                articleLogic.GetEntity(
                                    a =>
                                        nodeIdList.Contains(a.NodeId ?? 0) &&
                                        a.BelongSiteId == SiteContext.Current.SiteId && a.Status == Status.Approve);
                            break;
                        case "content":
                            content =
                                contentLogic.GetEntity(
                                    a =>
                                        nodeIdList.Contains(a.NodeId ?? 0) &&
                                        a.BelongSiteId == SiteContext.Current.SiteId && a.Status == Status.Approve);
                            break;
                        case "photo":
                            content =
                                photoLogic.GetEntity(
                                    a =>
                                        nodeIdList.Contains(a.NodeId ?? 0) &&
                                        a.BelongSiteId == SiteContext.Current.SiteId && a.Status == Status.Approve);
                            break;
                        case "video":
                            content =
                                videoLogic.GetEntity(
                                    a =>
                                        nodeIdList.Contains(a.NodeId ?? 0) &&
                                        a.BelongSiteId == SiteContext.Current.SiteId && a.Status == Status.Approve);
                            break;
                        case "publicinformation":
                            content =
                                publicInformationLogic.GetEntity(
                                    a =>
                                        nodeIdList.Contains(a.NodeId ?? 0) &&
                                        a.BelongSiteId == SiteContext.Current.SiteId && a.Status == Status.Approve);
                            break;
                        case "archive":
                            content =
                                archiveLogic.GetEntity(
                                    a =>
                                        nodeIdList.Contains(a.NodeId ?? 0) &&
                                        a.BelongSiteId == SiteContext.Current.SiteId && a.Status == Status.Approve);
                            break;
                    }
                }
            }

            if (content == null)
            {
                //如果仍未找到，随机读取当前站点下的一个内容跳转
                switch (type.ToLower())
                {
                    case "article":
                        content =
                            articleLogic.GetEntity(
                                a => a.BelongSiteId == SiteContext.Current.SiteId && a.Status == Status.Approve);
                        break;
                    case "content":
                        content =
                            contentLogic.GetEntity(
                                a => a.BelongSiteId == SiteContext.Current.SiteId && a.Status == Status.Approve);
                        break;
                    case "photo":
                        content =
                            photoLogic.GetEntity(
                                a => a.BelongSiteId == SiteContext.Current.SiteId && a.Status == Status.Approve);
                        break;
                    case "video":
                        content =
                            videoLogic.GetEntity(
                                a => a.BelongSiteId == SiteContext.Current.SiteId && a.Status == Status.Approve);
                        break;
                    case "publicinformation":
                        content =
                            publicInformationLogic.GetEntity(
                                a => a.BelongSiteId == SiteContext.Current.SiteId && a.Status == Status.Approve);
                        break;
                    case "archive":
                        content =
                            archiveLogic.GetEntity(
                                a => a.BelongSiteId == SiteContext.Current.SiteId && a.Status == Status.Approve);
                        break;
                }
            }
            if (content == null)
            {
                // Reached only when the current site has no approved item of the given type, or
                // when the type is not one of the six handled names.
                throw new Exception("ContentId(内容Id)参数值必须是存在的且属于本站点的内容Id。");
            }
            // Example: type "Photo", contentId 0, and a view bound to two nodes. The first tier is
            // skipped, the second returns an approved photo from one of those nodes, and its URL
            // is built here.
            return contentRouteUrlHelperExtension.ContentUrl(content);
        }

        /// <summary>
        /// 读取专题访问Url
        /// </summary>
        /// <param name="identifier">专题标识符</param>
        public string GetSpecialFrontUrl(string identifier)
        {
            // Only the identifier is matched, with no site condition. A missing special throws
            // instead of falling back.
            var special = specialLogic.GetEntity(c => c.Identifier == identifier);
            if (special == null)
            {
                throw new Exception("Identifier(标识符)参数值必须为存在的专题标识符。");
            }
            return contentRouteUrlHelperExtension.SpecialUrl(special);
        }

        /// <summary>
        /// 读取专题栏目访问Url
        /// </summary>
        /// <param name="identifier">专题栏目标识符</param>
        public string GetSpecialSectionFrontUrl(string identifier)
        {
            // Same pattern as for specials: an exact identifier match or an exception.
            var specialSection = specialSectionLogic.GetEntity(c => c.Identifier == identifier);
            if (specialSection == null)
            {
                throw new Exception("Identifier(标识符)参数值必须为存在的栏目标识符。");
            }
            return contentRouteUrlHelperExtension.SpecialSectionUrl(specialSection);
        }

        /// <summary>
        /// 读取栏目ID对应的站点Id
        /// </summary>
        /// <param name="nodeId">栏目ID</param>
        public int GetSiteId(int nodeId)
        {
            // 0 doubles as the not-found result, so a caller that gets 0 cannot tell a missing
            // node from a node stored with SiteId 0.
            var node = nodeLogic.GetEntity(c => c.NodeId == nodeId);
            if (node != null)
            {
                return node.SiteId;
            }
            return 0;
        }


        public List<string> GetMoldTypeNameList()
        {
            var nameList = new List<string>();

            // Enum.GetValues yields the members in order of their underlying values. Each name is
            // lowercased, which is the same form the type switches in GetContentFrontUrl compare
            // against after ToLower.
            foreach (var name in Enum.GetValues(typeof(MoldType)))
            {
                nameList.Add(name.ToString().ToLower());
            }
            return nameList;
        }

        /// <summary>
        /// 更新引用指定文章的连接状态为“待审核”
        /// </summary>
        /// <param name="publicInformationRouteUrl">公共信息路由Url</param>
        public void UpdateLinkContentPendingAuditByPublicInformation(string publicInformationRouteUrl)
        {
            // The six content logics are called one after another with the same URL. An exception
            // in one call stops the later calls, and the earlier calls have already taken effect.
            articleLogic.UpdateLinkContentPendingAuditByPublicInformation(publicInformationRouteUrl);
            contentLogic.UpdateLinkContentPendingAuditByPublicInformation(publicInformationRouteUrl);
            photoLogic.UpdateLinkContentPendingAuditByPublicInformation(publicInformationRouteUrl);
            videoLogic.UpdateLinkContentPendingAuditByPublicInformation(publicInformationRouteUrl);
            publicInformationLogic.UpdateLinkContentPendingAuditByPublicInformation(publicInformationRouteUrl);
            archiveLogic.UpdateLinkContentPendingAuditByPublicInformation(publicInformationRouteUrl);
        }

        /// <summary>
        /// 检查站点标识符是否在指定站点存在(-2523)
        /// </summary>
        /// <param name="siteIdentifier">要检查的站点标识符</param>
        public bool CheckSiteIdentifier(string siteIdentifier, int siteId = 0)
        {
            // A siteId of 0 means "not given" and is replaced by site 1. For example,
            // CheckSiteIdentifier("news") checks site 1, while CheckSiteIdentifier("news", 3)
            // checks site 3.
            if (siteId == 0)
            {
                siteId = 1;
            }
            //根栏目中是否存在Identifier
            return nodeLogic.Exists(n => n.SiteId == siteId && n.Identifier == siteIdentifier);
        }

        /// <summary>
        /// 删除栏目缓存
        /// </summary>
        /// <param name="nodeId">栏目Id</param>
        public void DeleteNodeCache(int? nodeId)
        {
            // The empty string and true are forwarded to DeleteContentNodeCache unchanged. A null
            // nodeId is passed through as is.
            nodeLogic.DeleteContentNodeCache(nodeId, "", true);
        }

        /// <summary>
        /// 修改指定栏目下是否存在待审核文章
        /// </summary>
        /// <param name="nodeId">栏目编号</param>
        public void UpdateExistsPendingAudit(int nodeId)
        {
            // The node must exist. A null result would throw at node.MoldId on the next line.
            var node = nodeLogic.GetEntity(nodeId);
            // MoldId 1 routes to the article logic, 4 to public information and 5 to archive. Any
            // other value, including null, updates nothing.
            switch (node.MoldId)
            {
                case 1:
                    articleLogic.CollectionUpdateAnyPendingAudit(nodeId);
                    break;
                case 4:
                    publicInformationLogic.CollectionUpdateAnyPendingAudit(nodeId);
                    break;
                case 5:
                    archiveLogic.CollectionUpdateAnyPendingAudit(nodeId);
                    break;
            }
        }


        /// <summary>
        /// 更新栏目关联设置(-2575)
        /// </summary>
        /// <param name="relations">栏目Id和接口Id集合</param>
        public void UpdateNodeRelations(Dictionary<int, int> relations, Dictionary<int, int> nodeDeleteRelations, int dataExchangeInterfaceId = 0)
        {
            // The local aliases point to the same injected instances, so clearing their caches
            // clears the shared caches.
            var nodeRelationLogic = nodeAllowDesignatedSiteRelationLogic;
            var contentNodeLogic = nodeLogic;
            // A null or empty relations dictionary skips all creation. The deletion branches below
            // still run.
            if (relations != null && relations.Any())
            {
                //创建关联设置
                var newDataExchangeInterfaceId = 0;
                var list = new List<NodeAllowDesignatedSiteRelation>();
                foreach (var key in relations)
                {
                    // Each dictionary pair is one node (Key) linked to one interface (Value). The
                    // composite value joins them with "|2", so the pair 12→7 stores
                    // DesignatedSiteIdValue "7|2".
                    list.Add(new NodeAllowDesignatedSiteRelation
                    {
                        NodeId = key.Key,
                        SiteOrInterface = PushedFilter.SiteInterface,
                        DesignatedSiteId = key.Value,
                        DesignatedSiteIdValue = key.Value + "|" + 2,
                    });
                    // The variable is overwritten on every pass, so the site relations below all
                    // use the Value of whichever pair the enumeration visits last. With {10→3,
                    // 11→5} in that order, every site relation gets 5.
                    newDataExchangeInterfaceId = key.Value;
                }

                if (list.Any())
                {
                    // The node relation rows are written through the node logic's BatchCreate. The
                    // cache is then cleared on the relation logic, so later reads see the new
                    // rows.
                    contentNodeLogic.BatchCreate(list);
                    //清除栏目关联设置缓存
                    nodeRelationLogic.ClearCache();
                }

                //处理站点上的关联关系(站点要修改站点上的关系, 修改操作仅仅针对数据交换点读接口id，不针对本地交换点)
                var nodeList = contentNodeLogic.GetMany(n => relations.Keys.Contains(n.NodeId));
                var sites = new List<Site>();
                var siteRelations = new List<SiteAllowDesignatedSiteRelation>();
                // Sites are de-duplicated by SiteId, so nodes that share a site produce at most
                // one site relation for it in this call.
                nodeList.ToList().ForEach(n =>
                {
                    if (!sites.Exists(s => s.SiteId == n.Site.SiteId))
                    {
                        sites.Add(n.Site);
                    }
                });
                sites.ForEach(s =>
                {
                    // Close adds no relation. AllowApplySend and AllowAllSiteSend add the same
                    // relation, so the send type only decides whether one is created.
                    switch (s.OtherSiteSendPermissionType)
                    {
                        case OtherSiteSendPermissionType.Close:

                            break;
                        case OtherSiteSendPermissionType.AllowApplySend:
                            // Site relations use "|1" where node relations use "|2". For example,
                            // interface 5 gives "5|1" here, with IsSiteOrInterface false.
                            siteRelations.Add(new SiteAllowDesignatedSiteRelation
                            {
                                SiteId = s.SiteId,
                                DesignatedSiteId = newDataExchangeInterfaceId,
                                IsSiteOrInterface = false,
                                DesignatedSiteIdValue = newDataExchangeInterfaceId + "|1"
                            });
                            break;
                        case OtherSiteSendPermissionType.AllowAllSiteSend:
                            siteRelations.Add(new SiteAllowDesignatedSiteRelation
                            {
                                SiteId = s.SiteId,
                                DesignatedSiteId = newDataExchangeInterfaceId,
                                IsSiteOrInterface = false,
                                DesignatedSiteIdValue = newDataExchangeInterfaceId + "|1"
                            });
                            break;
                    }
                });
                // BatchCreate is called even when siteRelations is empty, for example when every
                // site's permission type is Close. The cache is cleared afterwards either way.
                siteAllowDesignatedSiteRelationLogic.BatchCreate(siteRelations);
                siteAllowDesignatedSiteRelationLogic.ClearCache();
            }
            // Because of the else-if, a non-empty nodeDeleteRelations means
            // dataExchangeInterfaceId is ignored, even when it is positive.
            if (nodeDeleteRelations != null && nodeDeleteRelations.Any())
            {
                //删除设置
                var list = nodeDeleteRelations.ToList();
                // Each pair deletes only rows for that node and that interface with the
                // SiteInterface filter. Relations of other kinds on the same node are kept.
                list.ForEach(
                    x =>
                        nodeRelationLogic.BatchDelete(
                            a =>
                                a.NodeId.Value == x.Key &&
                                a.DesignatedSiteId == x.Value &&
                                a.SiteOrInterface == PushedFilter.SiteInterface));
                nodeRelationLogic.ClearCache();
                contentNodeLogic.ClearCache();
            }
            else if (dataExchangeInterfaceId > 0)
            {
                // Without per-node deletions, a positive interface ID removes every SiteInterface
                // relation that points to it, across all nodes and sites.
                nodeRelationLogic.BatchDelete(
                    x =>
                        x.DesignatedSiteId == dataExchangeInterfaceId && x.SiteOrInterface == PushedFilter.SiteInterface);
                // Both deletion branches clear the relation and node caches. The creation branch
                // above clears the relation and site-relation caches, but not the node cache.
                nodeRelationLogic.ClearCache();
                contentNodeLogic.ClearCache();
            }
        }


        /// <summary>
        /// 根据栏目Id获取模型Id
        /// </summary>
        /// <param name="nodeId">栏目Id</param>
        public int GetModeIdByNodeId(int nodeId)
        {
            // 0 is returned both for a missing node and for a node whose MoldId is null.
            var node = nodeLogic.GetEntity(x => x.NodeId == nodeId);
            if (node != null)
            {
                if (node.MoldId != null)
                {
                    return node.MoldId.Value;
                }

            }
            return 0;
        }


        /// <summary>
        /// 读取所有公共信息列表
        /// </summary>
        /// <param name="searchParameters">搜索信息</param>
        /// <param name="removePublicInformationIds">不需要读取的公共信息集合</param>
        /// <param name="nodeId">栏目ID</param>
        /// <param name="departmentId">发布部门Id</param>
        public IPagedList<object> GetPublicInformationAllListForRelateCommunique(PageSearchParameters searchParameters,
            List<int> removePublicInformationIds, int communiqueId, int nodeId = 0, int departmentId = 0)
        {
            // The public-information ID is held in ContentId, which is also the column the
            // exclusion filter below uses. A sort requested by PublicInformationId is therefore
            // renamed to ContentId.
            if (searchParameters.SortColumn == "PublicInformationId")
            {
                searchParameters.SortColumn = "ContentId";
            }
            // The base filter keeps approved items whose ContentId is not in
            // removePublicInformationIds. Each branch below narrows it further with And.
            var predicate =
                (Expression<Func<PublicInformation, bool>>)(
                    x => x.Status == Status.Approve && !removePublicInformationIds.Contains(x.ContentId));
            // nodeId takes precedence, and departmentId is considered only when nodeId is 0 or
            // less.
            if (nodeId > 0)
            {
                // The filter uses the node's child list when it has entries. When the list is
                // empty, it falls back to items filed directly under nodeId.
                var nodeIds = nodeLogic.GetChildNodeList(nodeId).Select(n => n.NodeId).ToList();
                if (nodeIds.Any())
                {
                    predicate = predicate.And(x => nodeIds.Contains(x.NodeId.Value));
                }
                else
                {
                    predicate = predicate.And(x => x.NodeId == nodeId);
                }
            }
            else if (departmentId > 0)
            {
                // This branch reads the current administrator, so SiteContext.Current.Admin must
                // be populated whenever a department filter is used.
                var administratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
                var department = dispatchDepartmentLogic.GetEntity(d => d.DepartmentId == departmentId);
                // An unknown departmentId adds no node filter. The result is then every approved
                // item that is not excluded.
                if (department != null)
                {
                    //是否有管理部门权限
                    if (nodePermissionSetAllRelationLogic.GetAll().Any(r => r.AdministratorId == administratorId && r.SiteId == department.SiteId) || siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员)
                    {
                        // With full access, the filter covers every public-information node of the
                        // department.
                        var nodeIds = nodeLogic.GetPublicInformationNode(departmentId).Select(x => x.NodeId).ToList();
                        predicate = predicate.And(x => nodeIds.Contains(x.NodeId.Value));
                    }
                    else
                    {
                        // Without full access, only the department nodes in this administrator's
                        // permission tree are searched.
                        var nodeIds =
                            nodeLogic.GetPermissionPublicInformationNodeTree(administratorId, departmentId)
                                .Select(x => x.NodeId)
                                .ToList();
                        predicate = predicate.And(x => nodeIds.Contains(x.NodeId.Value));
                    }
                }
            }
            // Paging and sorting come from searchParameters, including the renamed sort column,
            // and are applied on top of the combined predicate.
            return publicInformationLogic.GetPagedList(searchParameters, predicate);
        }
    }
}
