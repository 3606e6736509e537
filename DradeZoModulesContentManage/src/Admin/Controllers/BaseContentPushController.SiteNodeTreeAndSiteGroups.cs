/*
 * Builds the choices an admin sees when sending content to other sites or exchange interfaces: a
 * tree of receiving sites' columns, a list of site ids allowed to receive, and a list of
 * site-group and interface targets. Each method reads the current site from SiteContext.Current
 * and checks it against permission settings on sites, on nodes, and on designated-site relations.
 * A site or node opened only to chosen senders counts only when a relation names the current site.
 * GetAllowReceiveSiteList narrows sites, and GeSiteNodeTree then filters the columns of those
 * sites.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 推送相关(推送文章，下载，动态文章)基类
    /// </summary>
    /// <typeparam name="TModel"></typeparam>
    /// <typeparam name="TLogic"></typeparam>
    /// <typeparam name="TBaseContentLogic"></typeparam>
    public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>, ICustomSourceSiteIdConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentPushLogic<TModel>
        where TBaseContentLogic : BaseContentLogic<TModel>
    {
        /// <summary>
        /// 获取站点栏目树
        /// </summary>
        /// <param name="moldType"></param>
        /// <param name="siteIds"></param>
        /// <param name="dataExchangeInterfaceId"></param>
        /// <param name="currentContentMold"></param>
        /// <returns></returns>
        [HttpGet]
        public IEnumerable<ExternalTreeParentNode> GeSiteNodeTree(string moldType, List<int> siteIds, int dataExchangeInterfaceId, ContentMold currentContentMold = null)
        {
            List<ExternalTreeParentNode> treeParentNodes = new List<ExternalTreeParentNode>();
            IEnumerable<IGrouping<int, Node>> siteNodeGroup;
            if (!string.IsNullOrEmpty(moldType))
            {
                // Loads every open, unarchived node once, then narrows it in memory below.
                var contentNodes = contentNodeLogic.GetMany(x => x.NodeStatus == NodeStatus.Open && x.Archived == false);
                var currentSiteId = SiteContext.Current.SiteId;
                // These are node-level relations in which a node has designated the current site
                // as an allowed sender.
                var nodeAllowDesignatedSiteRelations = nodeAllowDesignatedSiteRelationLogic.GetMany(x => x.SiteOrInterface == PushedFilter.Site && x.DesignatedSiteId == currentSiteId).ToList();
                List<int> nodeAllowDesignatedSiteRelationsNodeIds = new List<int>();
                // A relation with no NodeId becomes 0 here, so it matches no real node id.
                nodeAllowDesignatedSiteRelationsNodeIds = nodeAllowDesignatedSiteRelations.Select(x => x.NodeId.GetValueOrDefault()).ToList();
                // With a mold type, a node in the requested sites is kept if it accepts all
                // senders, or if it accepts designated senders and one of the relations above
                // names it. The result is grouped per site so each site builds its own subtree.
                siteNodeGroup =
                    contentNodes.Where(x => x.NodeStatus == NodeStatus.Open && x.Archived == false && siteIds.Contains(x.SiteId) &&
                    (x.SendPermissionType == SendPermissionType.AllowAllSiteSend || (x.SendPermissionType == SendPermissionType.AllowDesignatedSiteSend && nodeAllowDesignatedSiteRelationsNodeIds.Contains(x.NodeId)))).GroupBy(n => n.SiteId);
            }
            else
            {
                // Without a mold type, send permissions are not checked, and every open,
                // unarchived node in the requested sites is grouped by site.
                siteNodeGroup = contentNodeLogic.GetMany(x => x.NodeStatus == NodeStatus.Open && x.Archived == false && siteIds.Contains(x.SiteId)).GroupBy(n => n.SiteId);
            }
            foreach (var item in siteNodeGroup)
            {
                // Builds the tree nodes for one site's columns, using the mold type, interface and
                // content mold to shape them.
                var parentnodes = SetNodeTreeParentNodes(item, moldType, dataExchangeInterfaceId, currentContentMold);
                // A site whose subtree has exactly one node gets that node marked as a leaf, so
                // the tree does not show it as expandable.
                if (parentnodes.Count() == 1)
                {
                    parentnodes.FirstOrDefault().isParent = false;
                }
                treeParentNodes.AddRange(parentnodes);
            }
            //获取站点的父节点列表
            treeParentNodes.AddRange(GetSiteTreeParentNodes(siteIds, dataExchangeInterfaceId, moldType));
            // The combined list of column nodes and site parent nodes is passed through
            // GetEnableTreeParentNodes before it is returned.
            return GetEnableTreeParentNodes(treeParentNodes);
        }

        /// <summary>
        /// 允许接收的站点：当前站点以外的、允许所有站点报送或允许申请报送且指定了当前站点的站点，
        /// 除去稿件 contentIds 所在的站点和 excludeSiteIds 中的站点；栏目的模型在节点树（<see cref="GeSiteNodeTree"/>）中再筛选
        /// </summary>
        [NonAction]
        public List<int> GetAllowReceiveSiteList(ICollection<int> contentIds, string moldType, int sourceType, ContentMold contentMold, List<int> excludeSiteIds = null)
        {
            var currentSiteId = SiteContext.Current.SiteId;
            // Copies the caller's list, or starts empty when null, so adding content sites below
            // leaves the argument unchanged.
            var exclude = new List<int>(excludeSiteIds ?? new List<int>());
            if (contentIds != null && contentIds.Any())
            {
                // Sites that already own any of the given contents are excluded; contents without
                // a BelongSiteId are skipped.
                exclude.AddRange(Logic.GetMany(x => contentIds.Contains(x.ContentId) && x.BelongSiteId != null).Select(x => x.BelongSiteId.Value).ToList());
            }
            // Site ids whose site-level relation names the current site as a designated sender.
            var designatingSiteIds = siteAllowDesignatedSiteRelationLogic.GetMany(r => r.IsSiteOrInterface && r.DesignatedSiteId == currentSiteId).Select(r => r.SiteId).ToList();
            // Example: the current site is 5. Site 7 allows all senders, and site 9 allows
            // applications and has designated 5. If contents belong to 7, only 9 is returned.
            return siteLogic.GetMany(x => x.SiteId != currentSiteId && !exclude.Contains(x.SiteId)
                    && (x.OtherSiteSendPermissionType == Common.Models.OtherSiteSendPermissionType.AllowAllSiteSend
                        || (x.OtherSiteSendPermissionType == Common.Models.OtherSiteSendPermissionType.AllowApplySend && designatingSiteIds.Contains(x.SiteId))))
                .Select(x => x.SiteId).ToList();
        }

        /// <summary>
        /// 获取站群列表
        /// </summary>
        /// <param name="sourceType">推送或投稿</param>
        /// <param name="nodeId">栏目ID</param>
        /// <returns></returns>
        [HttpGet]
        [AllowAnyRole]
        [NotSiteConstraintDataPurview]
        [DisableValidateAntiForgeryToken]
        public JsonResult GetSiteGroupList(int sourceType, int? nodeId)
        {
            var list = new List<object>();
            //可推送的采集接口
            var dataExchangeInterfaces = dataExchangeInterfaceLogic.GetMany(x => x.Enable)?.ToList();
            if (dataExchangeInterfaces != null && dataExchangeInterfaces.Any())
            {
                // Iterates over a copy so that removing items from the list inside the loop is
                // allowed.
                foreach (var item in dataExchangeInterfaces.ToArray())
                {
                    //可以推送的站点接口关系过滤
                    var interfacePushed = interfaceAllowPushSiteRelationLogic.Exists(i => i.DataExchangeInterfaceId == item.DataExchangeInterfaceId && i.SiteId == SiteContext.Current.SiteId);
                    if (!interfacePushed)
                    {
                        dataExchangeInterfaces.Remove(item);
                    }
                }
            }
            // The integer is cast to SourceType to select the push or submit branches below.
            var sourceTypeString = (SourceType)sourceType;
            // Entry with id 0 that stands for the site group itself, shown alongside the interface
            // entries.
            var baseData = new { id = 0, name = "本站群" };
            // Candidate receivers are other sites that accept senders either openly or by
            // application.
            var sites = siteLogic.GetMany(x => (x.OtherSiteSendPermissionType == Common.Models.OtherSiteSendPermissionType.AllowApplySend || x.OtherSiteSendPermissionType == Common.Models.OtherSiteSendPermissionType.AllowAllSiteSend) && x.SiteId != SiteContext.Current.SiteId)?.ToList();
            if (sites != null && sites.Any())
            {
                foreach (var item in sites.ToArray())
                {
                    if (item.OtherSiteSendPermissionType == Common.Models.OtherSiteSendPermissionType.AllowApplySend)
                    {
                        // An application-only site remains only if it has designated the current
                        // site.
                        var exists = siteAllowDesignatedSiteRelationLogic.Exists(r => r.SiteId == item.SiteId && r.IsSiteOrInterface && r.DesignatedSiteId == SiteContext.Current.SiteId);
                        if (!exists)
                        {
                            sites.Remove(item);
                        }
                    }
                }
            }
            // Set to true when at least one remaining site has a node that would accept the
            // current site, either through all-site send or through a node relation naming it.
            var flag = false;
            if (sites != null && sites.Any())
            {
                var enablePushedSiteIds = sites.Select(s => s.SiteId)?.ToList();
                flag = contentNodeLogic.Exists(n => enablePushedSiteIds.Contains(n.SiteId) && n.SendPermissionType == SendPermissionType.AllowAllSiteSend);
                var nodeAllowDesignatedSiteRelations = nodeAllowDesignatedSiteRelationLogic.GetMany(n => n.DesignatedSiteId == SiteContext.Current.SiteId && n.SiteOrInterface == PushedFilter.Site)?.ToList();
                //当前登录的子站点
                if (nodeAllowDesignatedSiteRelations != null && nodeAllowDesignatedSiteRelations.Any())
                {
                    var nodeAllowDesignatedSiteRelationNodeIds = nodeAllowDesignatedSiteRelations.Select(x => x.NodeId.GetValueOrDefault()).ToList();
                    var oFlag = contentNodeLogic.Exists(x => enablePushedSiteIds.Contains(x.SiteId) && nodeAllowDesignatedSiteRelationNodeIds.Contains(x.NodeId) && x.SendPermissionType == SendPermissionType.AllowDesignatedSiteSend);
                    flag = flag || oFlag;
                }
            }
            // Push and Adoptanother use this branch. When the current site id is 1, the list gets
            // the site-group entry (if flag is set) and the interfaces that allow push. Any other
            // site clears the list.
            if (sourceTypeString == SourceType.Push || sourceTypeString == SourceType.Adoptanother)
            {
                if (SiteContext.Current.SiteId == 1)
                {
                    if (flag)
                    {
                        list.Add(baseData);
                    }
                    var dtl = dataExchangeInterfaces?.Where(x => x.AllowPush)?.ToList();
                    foreach (var item in dtl)
                    {
                        var interfaceName = item.DataExchangeInterfaceName;
                        var gplData = new { id = item.DataExchangeInterfaceId, name = interfaceName };
                        list.Add(gplData);
                    }
                }
                else
                {
                    list.Clear();
                }
            }
            // Adoptanother enters this branch as well, so its entries are appended after the push
            // branch's. Example: site 1, flag true, interface A allows push and interface B does
            // not, giving 本站群, A, A, B.
            if (sourceTypeString == SourceType.Submit || sourceTypeString == SourceType.Adoptanother)
            {
                if (SiteContext.Current.SiteId == 1)
                {
                    foreach (var item in dataExchangeInterfaces)
                    {
                        var interfaceName = item.DataExchangeInterfaceName;
                        var gplData = new { id = item.DataExchangeInterfaceId, name = interfaceName };
                        list.Add(gplData);
                    }
                }
                else
                {
                    // When the site id is not 1, the site-group entry appears only if flag is set,
                    // followed by every linked interface.
                    if (flag)
                    {
                        list.Add(baseData);
                    }
                    foreach (var item in dataExchangeInterfaces)
                    {
                        var interfaceName = item.DataExchangeInterfaceName;
                        var gplData = new { id = item.DataExchangeInterfaceId, name = interfaceName };
                        list.Add(gplData);
                    }
                }
            }
            // Serialized as an array of {id, name} objects, where id 0 is the site group and other
            // ids are interface ids.
            return Json(list);
        }
    }
}
