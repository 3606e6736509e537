/*
 * Builds the node trees and target lists that the admin screens use to set up content collection
 * and auto-push, and prepares nodes for cloning or cross-site collection. GetCollectNodeTree
 * groups the open, unarchived nodes of the receiving sites into per-site trees and then appends
 * entries for the sites themselves. GetAutoPushSiteGroupList and GetAutoPushExternalNodeTree list
 * the enabled data exchange interfaces and fetch an interface's remote node tree through the push
 * logic that matches the mold type. AutoPushContentOnContentReleased queues the push in the
 * background, and ResetNodesRelations clears node relations in memory and, when not cloning, in
 * storage.
 */
using HtmlAgilityPack;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using DradeZo.Foundation.AspNetCore;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class NodeCollectRelationLogic : CachedBaseLogic<NodeCollectRelation, DradeZo.Foundation.Data.GenericCachedRepository<NodeCollectRelation, ContentManageDbContext>>
    {

        /// <summary>
        /// 获取本站群、允许采集本站的站群节点树
        /// </summary>
        /// <param name="nodeId">改节点下不显示，仅在添加采集节点时使用，查看时要传0</param>
        public IEnumerable<ExternalTreeParentNode> GetCollectNodeTree(int moldId, int nodeId, int getType)
        {
            var result = new List<ExternalTreeParentNode>();

            // getType becomes a flag here: only the value 1 sets it, and any other value clears
            // it.
            var siteIds = GetAllReceiveSiteIds(moldId, getType == 1).ToList();

            // Grouping by SiteId lets each site's nodes be built into their own tree in the loop
            // below.
            var nodes = nodeLogic.GetMany(n => n.NodeStatus == NodeStatus.Open && siteIds.Contains(n.SiteId) && n.Archived == false)
                .OrderBy(n => n.SiteId)
                .OrderBy(n => n.Left)
                .GroupBy(n => n.SiteId);

            foreach (var g in nodes)
            {
                // nodeId is passed down so that node's branch can be left out; a value of 0 is
                // used when only viewing.
                var tp = SetNodeTreeParentNodes(g, nodeId, moldId, getType);

                result.AddRange(tp);
            }

            //加入站群
            result.AddRange(GetSiteTreeParentNodes(siteIds));

            // Node and site entries are combined first and then filtered together through
            // GetEnableTreeParentNodes.
            return GetEnableTreeParentNodes(result);
        }

        public IEnumerable GetAutoPushSiteGroupList()
        {
            List<object> siteList = new List<object>();

            var exchangeList = DataExchangeInterfaceLogic.GetMany(i => i.Enable);

            // The local site group entry, with Id 0, is offered on every site except site 1. For
            // example, on site 5 the list begins with Id 0 and then lists each enabled interface.
            if (SiteContext.Current.SiteId != 1)
            {
                var sitegruop = new { Id = 0, Name = "本站群" };
                siteList.Add(sitegruop);
            }

            foreach (var item in exchangeList)
            {
                string name = item.DataExchangeInterfaceName;
                // Anonymous objects carry only Id and Name, so callers see interfaces and the
                // local group in the same shape.
                var site = new { Id = item.DataExchangeInterfaceId, Name = name };
                siteList.Add(site);
            }
            return siteList;


        }


        /// <summary>
        /// 获取自动采集外部节点列表
        /// </summary>
        public async Task<IEnumerable<ExternalTreeParentNode>> GetAutoPushExternalNodeTree(string moldType, int dataExchangeInerfaceId)
        {
            string externalNodeJson = null;
            if (!string.IsNullOrEmpty(moldType))
            {
                // Enum.Parse is outside the try block, so an unknown mold name throws to the
                // caller and does not become the placeholder node.
                MoldType enumMoldType = (MoldType)Enum.Parse(typeof(MoldType), moldType);
                try
                {

                    if (enumMoldType == MoldType.Article)
                    {
                        // Every branch uses the same arguments and differs only in which push
                        // logic handles the mold type. Any other mold type leaves the JSON null,
                        // and an empty list is returned.
                        externalNodeJson = await articlePushLogic.GetDataExchangeInterfaceNodeList(dataExchangeInerfaceId, "0", enumMoldType.ToString(), 1, 0, 0);
                    }
                    else if (enumMoldType == MoldType.Content)
                    {
                        externalNodeJson = await contentPushLogic.GetDataExchangeInterfaceNodeList(dataExchangeInerfaceId, "0", enumMoldType.ToString(), 1, 0, 0);
                    }
                    else if (enumMoldType == MoldType.Video)
                    {
                        externalNodeJson = await videoPushLogic.GetDataExchangeInterfaceNodeList(dataExchangeInerfaceId, "0", enumMoldType.ToString(), 1, 0, 0);
                    }
                    else if (enumMoldType == MoldType.Photo)
                    {
                        externalNodeJson = await photoPushLogic.GetDataExchangeInterfaceNodeList(dataExchangeInerfaceId, "0", enumMoldType.ToString(), 1, 0, 0);
                    }
                    else if (enumMoldType == MoldType.PublicInformation)
                    {
                        externalNodeJson = await publicInformationPushLogic.GetDataExchangeInterfaceNodeList(dataExchangeInerfaceId, "0", enumMoldType.ToString(), 1, 0, 0);
                    }
                    else if (enumMoldType == MoldType.Archive)
                    {
                        externalNodeJson = await archivePushLogic.GetDataExchangeInterfaceNodeList(dataExchangeInerfaceId, "0", enumMoldType.ToString(), 1, 0, 0);
                    }
                }
                catch
                {
                    // Any failure while calling the interface becomes a single disabled node with
                    // id -9999, so the tree shows the error text and the node cannot be selected.
                    return new List<ExternalTreeParentNode>()
                    {
                        new ExternalTreeParentNode()
                        {
                            Enable=false,
                            Name="配置的接口无法正常访问",
                            ParentId=null,
                            TreeParentNodeId=-9999
                        }
                    };
                }

            }
            // The response arrives as a JSON string that wraps an array. A quoted empty array
            // counts as no nodes.
            if (externalNodeJson != null && externalNodeJson != "\"[]\"")
            {
                // These replacements remove the quotes around the array and then every backslash.
                // For example, "[{\"Id\":1}]" wrapped in quotes becomes [{"Id":1}], which can then
                // be read as a list.
                externalNodeJson = externalNodeJson.Replace("\"[{", "[{");
                externalNodeJson = externalNodeJson.Replace("}]\"", "}]");
                externalNodeJson = externalNodeJson.Replace("\\", string.Empty);
                var treeParentNodeList = JsonConvert.DeserializeObject<IEnumerable<ExternalTreeParentNode>>(externalNodeJson);
                if (treeParentNodeList != null)
                {
                    foreach (var node in treeParentNodeList)
                    {
                        // IconSkin from the remote side is dropped, so icons from the external
                        // site do not appear in the local tree.
                        node.IconSkin = null;
                    }
                }
                return treeParentNodeList;
            }
            return new List<ExternalTreeParentNode>();
        }

        /// <summary>
        /// 内容发布后，自动采集内容
        /// </summary>
        public void AutoPushContentOnContentReleased<T>(T model, IUrlHelper urlHelper, int administratorId = 0, string administratorName = null) where T : class, IContent, new()
        {
            // The work runs through asyncHelper with its own service provider, and this method
            // returns before the push finishes.
            asyncHelper.RunAsync(provider => AsynAutoPushContentOnContentReleased(model, urlHelper
                , administratorId
                , administratorName
                , provider));
        }


        /// <summary>
        /// 处理用于克隆或跨站采集的节点关系
        /// </summary>
        /// <param name="isClone">是否克隆</param>
        /// <param name="isCrossSite">是否跨站采集</param>
        public List<Node> ResetNodesRelations(List<Node> nodes, bool isClone = true, bool isCrossSite = true)
        {
            // The passed-in node objects are changed in place, and the same list is returned.
            nodes.ForEach(x =>
            {
                x.NodeReferenceCount = 0;
                x.NodeReferenceRelations = null;
                x.NodeReferenceRelation = string.Empty;
                x.NodeCollectedByCount = 0;
                x.NodeAllowDesignatedSiteRelations = null;
                x.NodePermissionSetRelations = null;
                x.NodeUserGroupPurviews = null;
                x.NodeUserGroupListPurview = null;
                x.NodeUserGroupContentPurview = null;
                x.NodeUserGroupContributePurview = null;

                // A cross-site copy gets open access, no contributions and no sending, whatever
                // the source node allowed.
                if (isCrossSite)
                {
                    x.PurviewType = PurviewType.Open;       //访问权限
                    x.UserGroupContributePurviewType = UserGroupContributePurviewType.None;      //投稿权限
                    x.SendPermissionType = SendPermissionType.NotAllowSend; //发送权限
                }
            });

            // When the nodes are not clones, they are existing records, so their stored relations
            // are deleted as well. Each delete is followed by ClearCache so that cached reads do
            // not return the removed rows.
            if (!isClone)
            {
                var nodeIds = nodes.Select(x => x.NodeId).ToList();
                if (nodeIds.Count > 0)
                {
                    //删除引用关系
                    nodeReferenceRelationLogic.BatchDelete(x => nodeIds.Contains(x.NodeId) || nodeIds.Contains(x.ReferenceNodeId));
                    nodeReferenceRelationLogic.ClearCache();

                    //删除采集关系
                    BatchDelete(x => nodeIds.Contains(x.NodeId) || nodeIds.Contains(x.CollectNodeId));
                    ClearCache();

                    //删除允许栏目指定网站关系
                    nodeAllowDesignatedSiteRelationLogic.BatchDelete(x => nodeIds.Contains(x.NodeId.Value));
                    nodeAllowDesignatedSiteRelationLogic.ClearCache();

                    //删除节点模型权限关系
                    nodePermissionSetRelationLogic.BatchDelete(x => nodeIds.Contains(x.NodeId));
                    nodePermissionSetRelationLogic.ClearCache();

                    //删除节点权限
                    nodeUserGroupPurviewLogic.BatchDelete(x => nodeIds.Contains(x.NodeId.Value));
                    nodeUserGroupPurviewLogic.ClearCache();
                }
            }

            return nodes;
        }
    }
}
