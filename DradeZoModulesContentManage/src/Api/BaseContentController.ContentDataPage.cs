/*
 * Builds one page of approved content for a set of nodes and offers small helpers for presenting
 * content items. GetContentDataPage turns comma-separated node identifiers into Node records with
 * GetNodesByNodeIdentifiers. When the caller gives no order, it takes the sort order from the
 * first node via GetNodeSortCondition. It combines per-node predicates from CreateNodeExpression
 * with status, archive, keyword, image and tag filters into one expression for the repository's
 * paged query. Extended fields are filled in on the returned items if requested, and
 * ReplaceDataNode rewrites items reached through node references so they appear under the
 * referencing node.
 */
using HtmlAgilityPack;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.SignalR;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.MediatR;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.Weibo;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Linq.Expressions;
using System.Text.Json;
using System.Web;
using System.Xml;

namespace DradeZo.Modules.ContentManage.Api
{
    public partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : BaseApiController
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        #region 新的业务逻辑处理接口

        /// <summary>
        /// 获得一组文档分页数据。
        /// </summary>
        /// <param name="identifier">多个栏目的Identifier用,连接</param>
        /// <returns></returns>
        protected virtual IPagedList<TModel> GetContentDataPage(string identifier, int pageid, int pageSize,
            bool includeChildNodes = true,
            bool initExtendContent = false,
            string orderBy = "",
            string keyword = "",
            bool includePic = false,
            int siteId = 1,
            string tag = "",
            bool includeActualContent = true)
        {
            // An empty identifier yields every node of the site, so a blank call covers the whole
            // site rather than nothing.
            var nodeFilter = GetNodesByNodeIdentifiers(identifier, siteId).ToList();
            // No matching nodes, a negative page size or a page index below 1 all give an empty
            // page with index 1 and the requested size, without querying content.
            if (!(nodeFilter.Any() && pageSize >= 0) || pageid < 1)
            {
                return new PagedList<TModel>(new List<TModel>(), 1, pageSize);
            }
            if (string.IsNullOrEmpty(orderBy))
            {
                // The first node decides the order for the whole query, even when several nodes
                // were requested.
                orderBy = GetNodeSortCondition(nodeFilter.First());
            }

            var hasNodeReference = false;
            Expression<Func<TModel, bool>> condition = null;
            // A single node is used even when the identifier was empty and the site has just that
            // one node; a blank identifier only reaches the site-wide filter when the site has
            // several nodes.
            if (nodeFilter.Count == 1)
            {
                var node = nodeFilter.FirstOrDefault();
                if (node.NodeReferenceCount > 0)
                {
                    // A node with references queries by an explicit id list from the node service
                    // instead of the node tree; the flag makes the results get remapped at the
                    // end.
                    var nodeIds = nodeService.GetReferenceNodeIds(node, includeChildNodes, true);
                    condition = x => nodeIds.Contains(x.NodeId.Value);
                    hasNodeReference = true;
                }
                else
                {
                    condition = CreateNodeExpression(node, includeChildNodes);
                }
            }
            else if (string.IsNullOrEmpty(identifier))
            {
                condition = x => x.BelongSiteId == siteId;
            }
            else
            {
                var addCondition = true;
                // The first node seeds the predicate and each later node is ORed onto it. For
                // example, "a,b" gives node(a) OR node(b), each with its children when
                // includeChildNodes is set.
                foreach (var node in nodeFilter)
                {
                    if (addCondition)
                    {
                        condition = CreateNodeExpression(node, includeChildNodes);
                        addCondition = false;
                        continue;
                    }

                    condition = condition.Or(CreateNodeExpression(node, includeChildNodes));
                }
            }

            // Every query starts from approved items only; the other filters are ANDed onto this
            // base.
            Expression<Func<TModel, bool>> cond = x => x.Status == Status.Approve;
            if (ContentManageConfig.Instance.ShowArchivedContent == false)
            {
                cond = cond.And(x => x.Archived == false);
            }
            if (includeActualContent == false)
            {
                // Keeps only items whose ActualContentId is null or not positive.
                cond = cond.And(x => x.ActualContentId == null || x.ActualContentId <= 0);
            }

            // Node scope is applied after the status and archive filters. Every branch above
            // leaves condition set, because an empty node list already returned.
            cond = cond.And(condition);

            if (keyword != string.Empty)
            {
                cond = cond.And(x => x.Title.Contains(keyword));
            }

            if (includePic)
            {
                var filter = GetFeaturedImage();
                if (filter != null)
                {
                    cond = cond.And(filter);
                }
                else
                {
                    // With no subclass image filter, an item counts as having a picture when its
                    // FeaturedImage string is non-empty.
                    cond = cond.And(x => x.FeaturedImage.Length > 0);
                }
            }

            if (!string.IsNullOrEmpty(tag))
            {
                // Tag names are trimmed, so "news, sports" becomes ["news", "sports"]. With the
                // base hook returning null, no tag filter is added.
                var names = tag.Split(',').Select(x => x.Trim()).ToList();
                var filter = GetConditionByTagNames(siteId, names);
                if (filter != null)
                {
                    cond = cond.And(filter);
                }
            }

            // orderBy is a sort string such as "Hits Desc,PublishTime Desc", either from the
            // caller or from the node's configured order.
            var pageList = Logic.Repository.GetPagedList(pageid, pageSize, cond, orderBy);
            if (initExtendContent)
            {
                foreach (var content in pageList)
                {
                    // Items whose node or mold lookup returns null keep their extend content
                    // uninitialized. The mold is only checked for existence; the fields are looked
                    // up by the node's MoldId.
                    var node = nodeService.GetEntity(content.NodeId.Value);
                    if (node == null)
                    {
                        continue;
                    }

                    var mold = contentMoldService.GetEntity(node.MoldId.Value);
                    if (mold == null)
                    {
                        continue;
                    }

                    var list = ContentExtendFieldService.GetMany(x => x.MoldId == node.MoldId.Value);
                    // Parses the item's raw ExtendContent against the mold's field definitions
                    // into ExtendContentObject.
                    content.ExtendContentObject.InitExtendContent(list, content.ExtendContent);
                }
            }

            if (hasNodeReference)
            {
                var mainNode = nodeFilter.FirstOrDefault();
                // The relation dictionary is keyed by node id and maps to the node the item should
                // appear under.
                var referenceNodes = NodeReferenceRelationService.GetNodeReferenceRelation(mainNode);
                pageList = ReplaceDataNode(pageList, referenceNodes);
            }


            return pageList;
        }


        /// <summary>
        /// 创建节点查询条件
        /// </summary>
        /// <param name="node">栏目</param>
        /// <param name="includeChildNodes">指定是否连同子栏目一起查询</param>
        /// <returns>当前栏目的过滤条件表达式，如果includeChildNodes为true,则返回当前栏目及所有子栏目的文档都符合条件</returns>
        protected Expression<Func<TModel, bool>> CreateNodeExpression(Node node, bool includeChildNodes)
        {
            // Captures the node, so the predicate compares against its NodeId at query time.
            Expression<Func<TModel, bool>> result = x => x.NodeId == node.NodeId;
            if (includeChildNodes)
            {
                var nodes = nodeService.GetAllChildNodeList(node);
                Expression<Func<TModel, bool>> nodesFilter = null;
                // Since C# 5 each foreach iteration has its own childNode variable, so every
                // lambda keeps its own child id. Example: node 5 with children 7 and 9 gives
                // NodeId==5 OR (NodeId==7 OR NodeId==9).
                foreach (var childNode in nodes)
                {
                    if (nodesFilter == null)
                    {
                        nodesFilter = x => x.NodeId == childNode.NodeId;
                        continue;
                    }
                    nodesFilter = nodesFilter.Or(x => x.NodeId == childNode.NodeId);
                }

                // With no children, nodesFilter stays null and only the node's own id is matched.
                if (nodesFilter != null)
                {
                    result = result.Or(nodesFilter);
                }
            }
            return result;
        }

        /// <summary>
        /// 根据栏目ids得到对应的栏目对象列表
        /// </summary>
        /// <param name="nodeIdentifier">栏目ids,用','分隔</param>
        /// <param name="siteId">站点id</param>
        /// <returns>栏目对象列表</returns>
        protected IList<Node> GetNodesByNodeIdentifiers(string nodeIdentifier, int siteId)
        {
            IList<Node> nodes = new List<Node>();

            var logic = nodeLogic;
            if (!string.IsNullOrEmpty(nodeIdentifier))
            {
                // A single identifier uses an exact single-entity lookup. Several identifiers use
                // one Contains query, so unknown identifiers are simply absent from the result.
                var identifiers = nodeIdentifier.Split(',');
                if (identifiers.Length > 1)
                {
                    nodes = logic.GetMany(n => identifiers.Contains(n.Identifier) && n.SiteId == siteId).ToList();
                }
                else
                {
                    var identifier = identifiers.FirstOrDefault();
                    var node = logic.GetEntity(n => identifier == n.Identifier && n.SiteId == siteId);
                    if (null != node)
                    {
                        nodes.Add(node);
                    }
                }
            }
            else
            {
                nodes = logic.GetMany(n => n.SiteId == siteId).ToList();
            }
            return nodes;
        }

        /// <summary>
        /// 根据栏目信息得到排序方式
        /// </summary>
        /// <param name="node">栏目信息</param>
        /// <returns>标准排序条件字符串如："Hits desc"</returns>
        protected string GetNodeSortCondition(Node node)
        {
            // Any order type not listed below, including unknown values, falls back to newest
            // first.
            var sort = "PublishTime Desc";

            switch (node.ContentOrderType)
            {
                case OrderType.IdAsc:
                    sort = "ContentId";
                    break;
                case OrderType.IdDesc:
                    sort = "ContentId Desc";
                    break;
                case OrderType.PublishTimeAsc:
                    sort = "PublishTime";
                    break;
                case OrderType.PublishTimeDesc:
                    sort = "PublishTime Desc";
                    break;
                case OrderType.Hits:
                    sort = "Hits Desc";
                    break;
                case OrderType.HitsAndPublishTime:
                    sort = "Hits Desc,PublishTime Desc";
                    break;
            }
            return sort;
        }

        #endregion 新的业务逻辑处理接口


        protected string Title(TModel model)
        {
            var result = string.Empty;
            // The full title wins whenever it has non-whitespace text; otherwise the plain Title
            // is returned, even if empty.
            if (!string.IsNullOrWhiteSpace(model.TitleIntact))
            {
                result = model.TitleIntact;
                return result;
            }

            result = model.Title;
            return result;
        }

        /// <summary>
        /// 替换主集合中包含引用栏目的数据的栏目id和url
        /// </summary>
        /// <param name="dataSet">数据集</param>
        /// <param name="dictionary">包含字典</param>
        protected IEnumerable<TModel> ReplaceDataNode(IEnumerable<TModel> dataSet, Dictionary<int, Node> dictionary)
        {
            // Materializing first makes sure the returned items are the same objects that get
            // modified. Re-enumerating a lazy source could produce fresh, unmodified objects.
            var source = dataSet.ToList();

            foreach (var item in source)
            {
                if (!item.NodeId.HasValue)
                {
                    continue;
                }

                if (!dictionary.ContainsKey(item.NodeId.Value))
                {
                    continue;
                }

                // Route URL comes before NodeId because both lookups use the original NodeId.
                // Example: NodeId 12 mapped to a node with NodeRouteUrl "news" and NodeId 3 turns
                // "abc" into "news__abc" and sets NodeId to 3.
                item.ContentRouteUrl = dictionary[item.NodeId.Value].NodeRouteUrl + "__" + item.ContentRouteUrl;
                item.NodeId = dictionary[item.NodeId.Value].NodeId;
            }
            return source;
        }

        /// <summary>
        /// Extension hook for tag filtering. Null means the tag parameter adds no condition.
        /// </summary>
        protected virtual Expression<Func<TModel, bool>> GetConditionByTagNames(int siteId, List<string> tagNames)
        {
            return null;
        }

        /// <summary>
        /// Extension hook for the picture filter. Null makes the caller fall back to the
        /// FeaturedImage length check.
        /// </summary>
        protected virtual Expression<Func<TModel, bool>> GetFeaturedImage()
        {
            return null;
        }

        /// <summary>
        /// 替换主集合中包含引用栏目的数据的栏目id和url
        /// </summary>
        /// <param name="dataSet">数据集</param>
        /// <param name="dictionary">包含字典</param>
        protected IPagedList<TModel> ReplaceDataNode(IPagedList<TModel> dataSet,
            Dictionary<int, Node> dictionary)
        {
            // Mutates the page's items in place and returns the same instance, so paging totals
            // and the page index are kept. Items without a NodeId or without a dictionary entry
            // are left unchanged.
            var source = dataSet;

            foreach (var item in source)
            {
                if (!item.NodeId.HasValue)
                {
                    continue;
                }

                if (!dictionary.ContainsKey(item.NodeId.Value))
                {
                    continue;
                }

                item.ContentRouteUrl = dictionary[item.NodeId.Value].NodeRouteUrl + "__" + item.ContentRouteUrl;
                item.NodeId = dictionary[item.NodeId.Value].NodeId;
            }
            return source;
        }

        /// <summary>
        /// 转换时间格式
        /// </summary>
        /// <param name="dateTime">时间</param>
        /// <returns>转换后的时间字符串</returns>
        protected string ConverDate(DateTime dateTime)
        {
            // Gives a four-digit year, two-digit month and two-digit day joined by hyphens, with
            // no time part.
            return dateTime.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// 转换xml的格式
        /// </summary>
        /// <param name="json">转换的xml对象</param>
        /// <returns>转换后的对象</returns>
        protected object ConverJson(string json)
        {
            dynamic objJsonResult = null;
            // The serialized form of an empty ExtendContent element has no fields, so it maps
            // straight to null.
            if (json == "<ExtendContent xmlns=\"\" />")
            {
                return null;
            }

            if (null != json)
            {
                XmlDocument doc = new XmlDocument();  //XmlDocument为System.Xml命名空间下的xml文件处理类
                doc.LoadXml(json);

                /***SerializeXmlNode方法将XmlNode转换为Json格式的字符串，然后再将字符串反序列化为对象。***/
                string strJson = Newtonsoft.Json.JsonConvert.SerializeXmlNode(doc);
                strJson = strJson.Replace("{\"ExtendContent\":", string.Empty);
                strJson = strJson.Substring(0, strJson.Length - 1);

                // Deserializing to dynamic with System.Text.Json gives a JsonElement, not an
                // expando object.
                objJsonResult = System.Text.Json.JsonSerializer.Deserialize<dynamic>(strJson);
            }

            return objJsonResult;
        }

        /// <summary>
        /// 获得推送源栏目目录
        /// </summary>
        protected string GetPushSourceNodeDirectory(int nodeId)
        {
            var logic = nodeLogic;


            // An unknown node id gives an empty string, not a path.
            var node = logic.GetEntity(x => x.NodeId == nodeId);

            if (null != node)
            {
                var site = siteLogic.GetEntity(s => s.SiteId == node.SiteId);

                // Node names are joined in the order GetNodeLevelDirectory returns them, for
                // example "Parent >> Child".
                var querable = nodeLogic.GetNodeLevelDirectory(node);

                var data = querable.Select(x => x.NodeName);

                var result = string.Join(" >> ", data);

                // With no matching site, the null-conditional makes the name empty, so the result
                // starts with " >> ".
                return site?.SiteName + " >> " + result;
            }
            return string.Empty;
        }
    }
}
