/*
 * Collects page URLs into a static-HTML task and builds the node tree offered as a target when
 * content is added, moved or copied. GetAllUrlDictionary and BatchGetAllUrlDictionary expand one
 * or many nodes through GetAllNodeUrlDictionary and then queue the site's home page on the same
 * taskId. GetReferenceNodeUrlDictionary hands the mold-specific URL work for a node to a
 * BaseContentLogicHelper resolved from a new service scope. The tree method marks nodes that
 * cannot be picked by setting DisabledClick rather than removing them.
 */
namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic;

using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;

public partial class NodeLogicHelper : IInjectedService
{
    /// <summary>
    /// 引用节点에 대한 URL을 생성하여 분포파일 열에 추가합니다.
    /// </summary>
    public int GetReferenceNodeUrlDictionary(Node node, List<int> referenceNodeIds,
        int priority, int taskId, ActionType type, bool isDelete = false)
    {
        var urlCount = 0;
        // A node without a MoldId holds no content, so the count stays 0.
        if (node.MoldId.HasValue)
        {
            ContentMold contentMold = contentMoldLogic.GetEntity(x => x.MoldId == node.MoldId.Value);
            // BaseContentLogicHelper is taken from a freshly created scope rather than from this
            // helper's own dependencies.
            var serviceScope = serviceScopeFactory.CreateScope();
            var scopedServices = serviceScope.ServiceProvider;
            var baseContentLogicHelper = scopedServices.GetService<BaseContentLogicHelper>();
            // Each mold type picks the matching content entity type for the generic call; any
            // other mold type adds nothing and the method returns 0.
            switch (contentMold.MoldType)
            {
                case MoldType.Content:
                    urlCount += baseContentLogicHelper.GetReferenceNodeContentUrlDictionary<Content>(node, referenceNodeIds, priority, isDelete, taskId, type);
                    break;
                case MoldType.Article:
                    urlCount += baseContentLogicHelper.GetReferenceNodeContentUrlDictionary<Article>(node, referenceNodeIds, priority, isDelete, taskId, type);
                    break;
                case MoldType.Photo:
                    urlCount += baseContentLogicHelper.GetReferenceNodeContentUrlDictionary<Photo>(node, referenceNodeIds, priority, isDelete, taskId, type);
                    break;
                case MoldType.Video:
                    urlCount += baseContentLogicHelper.GetReferenceNodeContentUrlDictionary<Video>(node, referenceNodeIds, priority, isDelete, taskId, type);
                    break;
                case MoldType.PublicInformation:
                    urlCount += baseContentLogicHelper.GetReferenceNodeContentUrlDictionary<PublicInformation>(node, referenceNodeIds, priority, isDelete, taskId, type);
                    break;
                case MoldType.Archive:
                    urlCount += baseContentLogicHelper.GetReferenceNodeContentUrlDictionary<Archive>(node, referenceNodeIds, priority, isDelete, taskId, type);
                    break;
            }
        }
        return urlCount;
    }

    /// <summary>
    /// 콘텐츠 추가, 이동, 복사 대상 노드 트리를 가져옵니다
    /// </summary>
    public List<TreeMoldNode> GetTreeMoldNodesForContentAddMoveCopyToNode
    (
        int siteId, MoldType moldType, bool permissionLimit = false, string permission = "",
        List<NodeType> nodeTypes = null, string currentManageNodeId = null,bool isCopyToNode = false,
        ContentMold currentContentMold = null)
    {
        // 요구 모형 코드
        var moldTypes = new List<MoldType>() { moldType };
        // A copy target may also accept compatible simpler types, e.g. copying PublicInformation
        // gives moldTypes [PublicInformation, Article, Content], while copying Content stays
        // [Content].
        if (isCopyToNode)
        {
            switch (moldType)
            {
                case MoldType.Article:
                    moldTypes.Add(MoldType.Content);
                    break;
                case MoldType.PublicInformation:
                    moldTypes.Add(MoldType.Article);
                    moldTypes.Add(MoldType.Content);
                    break;
            }
        }
        // 액세스 권한이 있는 모든 노드 가져오기
        var nodes = nodeLogic.GetTreeMoldNodesBySiteIdAndMoldType(siteId, permissionLimit, permission, null, moldTypes).ToList();
        // TreeParentNodeId is the id compared against blocked nodes below, both when building
        // errorNodes and when disabling entries.
        var treeIds = nodes.Select(n => n.TreeParentNodeId);
        // These are candidate blocked nodes: nodes on this site that have a mold and are
        // content-changeless, archived or not in Open status.
        var moldIds = nodeLogic.GetMany(n => n.SiteId == siteId && n.MoldId != null && (n.ContentChangeless || n.Archived || n.NodeStatus != NodeStatus.Open));
        var shidList = contentMoldLogic.GetMany(x => moldTypes.Contains(x.MoldType)).Select(x => x.MoldId).ToList(); //根据mold类型获取对应的moldId集合
        // A candidate is blocked only if it also appears in the returned tree and its mold belongs
        // to one of the requested mold types.
        var errorNodes = moldIds.Where(n => treeIds.Contains(n.NodeId) && shidList.Contains(n.MoldId.Value)).Select(n => n.NodeId).ToList(); //获取需要被排除的node
        // When the caller passes no id, it falls back to the "superordinateid" query value of the
        // current HTTP request.
        if(string.IsNullOrEmpty(currentManageNodeId))
        {
            currentManageNodeId= HttpContextTemp.Current.Request.Query["superordinateid"].ToString();
        }
        // 현재 관리 중인 노드는 선택할 수 없습니다
        if (!string.IsNullOrEmpty(currentManageNodeId))
        {
            // int.Parse throws if the id is not numeric, so the value must be a plain integer node
            // id.
            errorNodes.Add(int.Parse(currentManageNodeId));
        }

        // Blocked nodes stay in the list so the tree keeps its shape; they are only flagged as not
        // clickable.
        for (var i = 0; i < nodes.Count(); i++)
        {
            // 선택할 수 없는 노드
            if (errorNodes.Contains(nodes[i].TreeParentNodeId))
            {
                nodes[i].DisabledClick = true;
            }
        }

        return nodes;
    }

    /// <summary>
    /// 대량으로 URL 레지스트리 가져오기
    /// </summary>
    /// <returns>URL 레지스트리 수</returns>
    public int BatchGetAllUrlDictionary(IEnumerable<Node> nodes, int priority, int taskId, ActionType type,
        bool includeContent = true, bool includeChild = true, bool isDelete = false)
    {
        // Returning early also keeps nodes.First() below from throwing on an empty sequence.
        if (!nodes.Any())
        {
            return 0;
        }
        var urlCount = 0;
        foreach (var node in nodes)
        {
            urlCount += GetAllNodeUrlDictionary(node, priority, taskId, type, includeContent, includeChild, isDelete);
        }
        // The home page is queued once, using the site of the first node, so all nodes are
        // expected to share one site.
        Site site = siteLogic.GetEntity(s => s.SiteId == nodes.First().SiteId);
        string siteUrl = siteHelperBusiness.GetForegroundAccessUrl(site, false, true);
        dynamic homePageDetail = new ExpandoObject();
        homePageDetail.RequestUrl = siteUrl;
        homePageDetail.TaskDetailPriority = priority;
        homePageDetail.PageId = site.SiteId;
        homePageDetail.PageTitle = site.SiteName;
        homePageDetail.DetailType = DetailType.Home;
        // The home page entry is queued here, but its result is not added to urlCount, so the
        // returned total counts only the node URLs.
        staticHtmlProvider.AddTaskDetails(taskId, site.Subdomain, new List<object>() { homePageDetail }, (int)type);
        staticHtmlProvider.Sleep();
        return urlCount;
    }
    /// <summary>
    /// 분포 파일 URL 가져오기
    /// </summary>
    /// <returns>URL 레지스트리 수</returns>
    public int GetAllUrlDictionary(Node node, int priority, int taskId, ActionType type,
       bool includeContent = true, bool includeChild = true, bool isDelete = false)
    {
        var urlCount = 0;
        // Counts the URLs of the node and, depending on the flags, its contents and children.
        urlCount += GetAllNodeUrlDictionary(node, priority, taskId, type, includeContent, includeChild, isDelete);

        Site site = siteLogic.GetEntity(s => s.SiteId == node.SiteId);
        string siteUrl = siteHelperBusiness.GetForegroundAccessUrl(site, false, true);
        dynamic homePageDetail = new ExpandoObject();
        homePageDetail.RequestUrl = siteUrl;
        homePageDetail.TaskDetailPriority = priority;
        homePageDetail.PageId = site.SiteId;
        homePageDetail.PageTitle = site.SiteName;
        homePageDetail.DetailType = DetailType.Home;

        // Unlike the batch version, the home page result from AddTaskDetails is added to the
        // returned total.
        urlCount += staticHtmlProvider.AddTaskDetails(taskId, site.Subdomain, new List<object>() { homePageDetail }, (int)type);
        staticHtmlProvider.Sleep();
        return urlCount;
    }

}
