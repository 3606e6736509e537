/*
 * Implements part of a generic content API controller: an endpoint that external programs call
 * after they change a content item, plus helpers for pushing data to external sites, building
 * external node trees, localising remote files and querying front-end content lists.
 * AfterContentUpdated validates the id and the caller's IP, loads the content, sync-pushes it and
 * each of its virtual contents, and collects the ids of approved items. It then either queues
 * static-page regeneration or deletes cached views for those ids. GetContentData turns node
 * identifiers and optional filters into one expression and passes it to Logic.GetMany.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using HtmlAgilityPack;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Down;
using DradeZo.Foundation.History;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.ContentManage.ViewModel;

namespace DradeZo.Modules.ContentManage.Api
{
    /// <summary>
    /// 内容相关api
    /// </summary>
    /// <typeparam name="TModel"></typeparam>
    /// <typeparam name="TLogic"></typeparam>
    /// <typeparam name="THistory"></typeparam>
    /// <typeparam name="THistoryLogic"></typeparam>
    public partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : BaseApiController where TModel : class, IContent, new()
            where TLogic : BaseContentLogic<TModel>
            where THistory : BaseHistory, new()
            where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>

    {
        /// <summary>
        ///内容创建 更新后同步到相关联集群 论坛、微信、微博
        /// 重新生成栏目页，删除相关内容页,为了减轻编辑的操作负担，且号召相关联外部系统手动调用该方法
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [DisableValidateAntiForgeryToken]
        public IActionResult AfterContentUpdated(int contentId)
        {
            //限参数
            if (contentId <= 0)
            {
                // A zero or negative id is rejected before any IP check or database access.
                return JsonFailedResult(WebApiStatusCode.Parameter_WrongOrEmpty);
            }
            var ip = IPHelper.GetClientIP();
            var enableIp = BaseConfig<IPLimitDeleteContentViewCacheApiConfig>.Instance.IPWhiteList;
            //调用api的ip与可调用ip不同
            if (string.IsNullOrEmpty(enableIp) || ip != enableIp)
            {
                // The client IP must equal the configured whitelist string exactly, so an empty
                // setting rejects every call.
                return JsonFailedResult(WebApiStatusCode.Api_SecretErr);
            }
            var model = Logic.GetEntity(contentId);
            if (model == null)
            {
                //内容不存在
                return JsonFailedResult(WebApiStatusCode.Content_NotExist);
            }
            //清空标题
            var removeTileModel = AutoMapperHelper.AutoMapTo<TModel, TModel>(model);
            // The mapped value gets an empty Title and is passed with the loaded model to
            // AutoSyncPushContent.
            removeTileModel.Title = string.Empty;
            baseContentLogicHelper.AutoSyncPushContent(model, removeTileModel);

            // Only approved items are added, so this list can be empty; it is still passed to the
            // regeneration or cache step below.
            var contentIdsForDelContentCache = new List<int>(); //需要清除的内容id列表

            if (model.IsApprove())
            {
                //只有 审核 状态的内容触发该方法，对缓存进行删除操作
                contentIdsForDelContentCache.Add(model.ContentId);
            }

            //虚拟内容集合
            var virtualContentCollection = Logic.GetVirtualContent(model.ContentId);
            // A null or empty virtual collection skips the loop entirely.
            if (virtualContentCollection != null && virtualContentCollection.Count > 0)
            {
                foreach (var virtualContent in virtualContentCollection)
                {
                    // Each virtual content is rebuilt from the real model and saved first. Its
                    // approval check below uses virtualContent as it was loaded.
                    var vContent = Logic.UpdateViturlModel(virtualContent, model);
                    Logic.Update(vContent);

                    if (virtualContent.IsApprove())
                    {
                        //只有 审核 状态的内容触发该方法，对缓存进行删除操作
                        contentIdsForDelContentCache.Add(virtualContent.ContentId);
                    }

                    var removeTileVirtualModel = AutoMapperHelper.AutoMapTo<TModel, TModel>(vContent);
                    removeTileVirtualModel.Title = string.Empty;
                    //虚拟内容自动同步 清空title
                    baseContentLogicHelper.AutoSyncPushContent(vContent, removeTileVirtualModel);
                }
            }
            //修改内容后重新生成静态页面
            if (model.BelongSiteId != null && model.BelongSiteId > 0
                && model.NodeId != null && model.NodeId > 0)
            {
                // Both lookups run only when BelongSiteId and NodeId are present and positive.
                var site = siteLogic.GetEntity(x => x.SiteId == model.BelongSiteId.Value);
                var node = nodeService.GetEntity(x => x.NodeId == model.NodeId.Value);

                //必须都没启用ip限制
                if (site != null && node != null && (string.IsNullOrEmpty(site.IPLimit)
                                                     || IPHelper.DeserializeIPLimit<IPLimitViewModel>(site.IPLimit).IPLimitType == IPLimitType.None)
                                 && (string.IsNullOrEmpty(node.IPLimit)
                                     || IPHelper.DeserializeIPLimit<IPLimitViewModel>(node.IPLimit).IPLimitType == IPLimitType.None))
                {
                    // Static-generation sites queue page regeneration. Other sites delete the
                    // cached views instead. If either the site or the node has an IP limit other
                    // than None, neither action happens.
                    if (site.IsStaticHtmlGeneration)
                    {
                        staticHtmlContentHelper.BatchAdd<TModel>(site.SiteId, "外部程序", contentIdsForDelContentCache, "外部程序的内容更新后续处理（如转码工具）");
                    }
                    else
                    {
                        baseContentLogicHelper.DeleteContentCache<TModel>(contentIdsForDelContentCache);
                    }
                }
            }
            // Success is returned even when the site or node is missing or IP-limited and no
            // regeneration or cache deletion took place.
            return JsonSuccessResult(new StringData("success"));
        }
        /// <summary>
        /// 发送数据交换接口
        /// </summary>
        /// <param name="targetDataExchangeInterfaceId"></param>
        /// <param name="pushUrl"></param>
        /// <returns></returns>
        protected async Task SendSyncExternalSiteByUrl(int targetDataExchangeInterfaceId, string pushUrl)
        {
            // The interface record supplies the client id (its TargetDataExchangeInterfaceId), the
            // secret and the target domain.
            var dataExchangeInterface = DataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == targetDataExchangeInterfaceId);
            var client = webApiHelper;         
            var clientId = dataExchangeInterface.TargetDataExchangeInterfaceId.ToString();
            var clientsecret = dataExchangeInterface.SecretKey;

            // The token URL is the target domain plus "/token/". A null domain gives just
            // "/token/", while the post call below falls back to an empty domain.
            var token = await client.GetApiToken(clientId, clientsecret, dataExchangeInterface.TargetInterfaceDomain + "/token/");
            var data = await client.PostRequest(token, dataExchangeInterface.TargetInterfaceDomain ?? "", pushUrl);
            // On a non-OK response, the powerCache entry keyed as id_secret_AccessToken is removed
            // (id 7, secret "s" gives "7_s_AccessToken"). Then a new token is fetched and the post
            // is sent once more. The second response is not checked, and the method returns
            // nothing to the caller either way.
            if (data.StatusCode != HttpStatusCode.OK)
            {
                //重试一次
                powerCache.Remove(clientId + "_" + clientsecret + "_AccessToken");
                token = await client.GetApiToken(clientId, clientsecret, dataExchangeInterface.TargetInterfaceDomain + "/token/");
                data = await client.PostRequest(token, dataExchangeInterface.TargetInterfaceDomain??"", pushUrl);
            }
        }
        /// <summary>
        /// 获取外部站点节点树（内容模块包含调用模块）
        /// </summary>
        /// <param name="moldType"></param>
        /// <param name="siteIds"></param>
        /// <param name="dataExchangeInterfaceId"></param>
        /// <param name="targetDataExchangeInterfaceId"></param>
        /// <returns></returns>
        protected IEnumerable<ExternalTreeParentNode> GetExternalSiteNodeTree(string moldType, List<int> siteIds, int dataExchangeInterfaceId, int targetDataExchangeInterfaceId)
        {
            var lstTreeNodes = new List<ExternalTreeParentNode>();
            //获取当前站点节点信息
            var nodeQuery = nodeLogic.GetMany(x => x.NodeStatus == NodeStatus.Open && x.Archived == false
                                                   && siteIds.Contains(x.SiteId) && (x.SendPermissionType == SendPermissionType.AllowAllSiteSend || x.SendPermissionType == SendPermissionType.AllowDesignatedSiteSend))
                .GroupBy(n => n.SiteId);
            foreach (var nodeSource in nodeQuery)
            {
                //栏目
                var nodeTree = SetNodeTreeParentNodes(nodeSource, moldType, targetDataExchangeInterfaceId, dataExchangeInterfaceId);
                //同站相同栏目
                nodeTree = nodeTree.Distinct(new CompareTreeNode());
                lstTreeNodes.AddRange(nodeTree);
            }
            //站点
            lstTreeNodes.AddRange(GetSiteTreeParentNodes(siteIds, targetDataExchangeInterfaceId));
            //final
            return GetEnableTreeParentNodes(lstTreeNodes);
        }
        #region 内容前台调用方法
        protected string DownloadFile(string file)
        {
            // A null or empty path is returned unchanged.
            if (!string.IsNullOrEmpty(file))
            {
                //外部站点，目前只处理http
                if (file.ToLower().IndexOf("http://", StringComparison.Ordinal) == 0 || file.ToLower().IndexOf("https://", StringComparison.Ordinal) == 0)
                {
                    var downFileResult = new DownloadResult
                    {
                        IsSuccess = false
                    };
                    try
                    {
                        downFileResult = downloadProvider.DownLoadFileForDataCenter(file.Split('?')[0], "SiteGroupData", null, "");
                    }
                    catch (Exception ex)
                    {
                        // Each failure overwrites DownloadFileExceptionMessage rather than
                        // appending to it.
                        DownloadFileExceptionMessage = new StringBuilder("文件下载失败：" + file + "，异常原因：" + ex.Message)
                            .AppendLine().ToString();

                    }
                    // On success the downloaded local path replaces the URL; on failure or
                    // exception the original URL, query included, is returned.
                    file = downFileResult.IsSuccess ? downFileResult.Path : file;
                }
            }
            return file;
        }
        /// <summary>
        ///（版本 2.0特有的 ）获取指定节点下的内容 ，带有的 栏目子孙继承、栏目联动 功能
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="count"></param>
        /// <param name="includePic"></param>
        /// <param name="includeChildNodes"></param>
        /// <param name="initExtendContent"></param>
        /// <param name="keyword"></param>
        /// <param name="orderBy"></param>
        /// <param name="siteId"></param>
        /// <param name="fruit"></param>
        /// <param name="nodeId"></param>
        /// <param name="tag"></param>
        /// <returns></returns>
        protected virtual IEnumerable<TModel> GetContentData(string identifier, int count, bool includePic = false,
            bool includeChildNodes = true, bool initExtendContent = false, string keyword = "", string orderBy = "", int siteId = 1,
            string fruit = "", string nodeId = "", string tag = "")
        {
            // Nodes are resolved from identifiers first; nodeId is consulted only when this yields
            // nothing or count is below 1.
            var nodes = GetNodesByNodeIdentifiers(identifier, siteId).ToList();
            if (!nodes.Any() || count < 1)
            {
                if (!string.IsNullOrEmpty(nodeId))
                {
                    // Convert.ToInt32 throws on a non-numeric nodeId. If no node is found, nodes
                    // keeps whatever the identifiers returned.
                    var node = nodeLogic.GetEntity(n => n.NodeId == Convert.ToInt32(nodeId));
                    if (node != null)
                    {
                        nodes = new List<Node>();
                        nodes.Add(node);
                    }
                }
                else
                {
                    // With count below 1 and no nodeId, an empty list is returned even when
                    // identifier nodes exist.
                    return new List<TModel>();
                }
                if (!nodes.Any())
                {
                    return new List<TModel>();
                }
            }

            if (string.IsNullOrEmpty(orderBy))
            {
                // Without an explicit order, the first node's sort setting is used for the whole
                // result.
                orderBy = GetNodeSortCondition(nodes.First());
            }

            var isOp = false;
            Expression<Func<TModel, bool>> nodeExpression = null;
            Expression<Func<TModel, bool>> conditionExpression = null;
            // A single node with references switches to linked-node mode: content is matched by
            // the referenced node ids, and isOp marks the results for node replacement further
            // down.
            if (nodes.Count == 1)
            {
                var node = nodes.FirstOrDefault();
                if (node.NodeReferenceCount > 0) //栏目联动
                {
                    var nodeIds = nodeService.GetReferenceNodeIds(node, includeChildNodes);
                    nodeExpression = x => nodeIds.Contains(x.NodeId.Value);
                    isOp = true;
                }
                else
                {
                    nodeExpression = CreateNodeExpression(node, includeChildNodes);
                }
            }
            else
            {
                var isFirst = true;
                foreach (var node in nodes)
                {
                    if (isFirst)
                    {
                        nodeExpression = CreateNodeExpression(node, includeChildNodes);
                        isFirst = false;
                    }
                    else nodeExpression = nodeExpression.Or(CreateNodeExpression(node, includeChildNodes));
                }
            }

            if (conditionExpression == null)
            {
                // The filter starts as approved-only; the archived, node, keyword, picture and tag
                // conditions are ANDed onto it in that order.
                conditionExpression = x => x.Status == Status.Approve;
            }
            else
            {
                conditionExpression = conditionExpression.And(x => x.Status == Status.Approve);
            }
            //不根据config设置过滤归档内容
            if (!BaseConfig<ContentManageConfig>.Instance.ShowArchivedContent)
            {
                conditionExpression = conditionExpression.And(x => x.Archived == false);
            }
            // The node condition is ANDed after status and archive, so it narrows rather than
            // widens the result.
            conditionExpression = conditionExpression.And(nodeExpression);

            if (keyword != string.Empty)
            {
                // A non-empty fruit makes the keyword match Identifier instead of Title.
                if (!string.IsNullOrEmpty(fruit))
                {
                    conditionExpression = conditionExpression.And(x => x.Identifier.Contains(keyword));
                }
                else
                {
                    conditionExpression = conditionExpression.And(x => x.Title.Contains(keyword));
                }
            }
            if (includePic)
            {
                // Items with an empty FeaturedImage are excluded when pictures are required.
                conditionExpression = conditionExpression.And(x => x.FeaturedImage.Length > 0);
            }
            //获取标签过滤条件
            if (!string.IsNullOrEmpty(tag))
            {
                // Tags are comma-separated and trimmed, so "a, b" becomes "a" and "b"; a null
                // condition adds no tag filter.
                var tagNames = tag.Split(',').Select(x => x.Trim()).ToList();
                var condition = GetConditionByTagNames(siteId, tagNames);
                if (condition != null)
                {
                    conditionExpression = conditionExpression.And(condition);
                }
            }



            // At most count items are fetched, ordered by orderBy.
            var contents = Logic.GetMany(count, conditionExpression, orderBy).ToList();
            if (initExtendContent)
            {
                foreach (var content in contents)
                {
                    var node = nodeService.GetEntity(content.NodeId.Value);
                    if (node != null)
                    {
                        // Extended fields are initialised only when the content's node and its
                        // mold both exist; otherwise the content is returned without them.
                        var mold = contentMoldService.GetEntity(node.MoldId.Value);
                        if (mold != null)
                        {
                            var fields = ContentExtendFieldService.GetMany(x => x.MoldId == node.MoldId.Value);
                            //内容返回模板处理 扩展字段 
                            content.ExtendContentObject.InitExtendContent(fields,
                                content.ExtendContent);
                        }
                    }
                }
            }

            //特殊：栏目联动，需要替换栏目信息
            if (isOp)
            {
                // In linked-node mode, the reference relations of the single requested node are
                // used to replace each item's node information.
                var node = nodes.FirstOrDefault();
                var nodeDic = NodeReferenceRelationService.GetNodeReferenceRelation(node);
                contents = ReplaceDataNode(contents, nodeDic).ToList();
            }
            return contents;
        }
        #endregion
    }
}
