/*
 * Narrows a content query to the nodes named by the "node" entry of a parameter dictionary. A node
 * can be given as a Node, an int id, a JObject, a "[2,3,5]" id list or comma-separated
 * identifiers. The nodes are resolved through nodeService into the caller's allNodeList,
 * optionally limited to the given sites. They then become one OR-combined predicate over the
 * content's RootNodeID, MasterNodeID or NodeId. The first resolved node and whether reference
 * nodes were added are passed back through the ref parameters. When no node filter applies, the
 * query is limited to the given sites or made to match nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Newtonsoft.Json.Linq;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    public partial class ContentBaseService<T> : BaseService<T, GenericRepository<T, ContentManageDbContext>> where T : class, IContent, new()
    {
        /// <summary>
        /// The three ref parameters are outputs. allNodeList is appended to and may be replaced by
        /// a filtered copy, so the caller's variable ends up holding the resolved nodes.
        /// </summary>
        private IQueryable<T> AnalyzeNode(Dictionary<string, object> parameterDictionary, IQueryable<T> selector, List<int> siteIds, ref Node refNode, ref bool containReferenceNode, ref List<Node> allNodeList)
        {
            #region 特殊处理  兼容 前三种写法都可以正常获取到节点列表
            // Stays true whenever a "node" key exists, except for an empty string value. The final
            // branch uses it to choose between a site-only filter and an empty result.
            var searchNode = false;
            if (parameterDictionary.ContainsKey("node"))
            {
                searchNode = true;
                var nodeObject = parameterDictionary["node"];
                // Child nodes are included by default. bool.TryParse sets its out value to false
                // when parsing fails, so an unparseable "includechildnodes" value turns this off
                // rather than keeping the default.
                var includeChildNodes = true;
                var refNodeResult = false;
                if (parameterDictionary.ContainsKey("includechildnodes"))
                {
                    bool.TryParse(parameterDictionary["includechildnodes"].ToString(), out includeChildNodes);
                }
                if (parameterDictionary.ContainsKey("refnode"))
                {
                    bool.TryParse(parameterDictionary["refnode"].ToString(), out refNodeResult);
                }

                // Each accepted form of the node value is checked by its own type test. Only the
                // lookups that find a node with an id above zero add to allNodeList.
                if (nodeObject is Node)
                {
                    var nodeId = (nodeObject as Node).NodeId;
                    if (nodeId > 0)
                    {
                        var node = nodeService.GetEntity(nodeId);
                        if (node != null)
                        {
                            allNodeList.Add(node);
                        }
                    }
                }
                if (nodeObject is int)
                {
                    int nodeId;
                    int.TryParse(nodeObject.ToString(), out nodeId);
                    if (nodeId > 0)
                    {
                        var node = nodeService.GetEntity(nodeId);
                        if (node != null)
                        {
                            allNodeList.Add(node);
                        }
                    }

                }
                // Only string values can reset searchNode. For an empty string the method falls
                // through to the site-only filter.
                if (nodeObject is string)
                {
                    var stringNodePara = nodeObject.ToString();
                    if (!string.IsNullOrEmpty(stringNodePara))
                    {
                        // JSON格式 [2,3,5]
                        if (stringNodePara.StartsWith("[") && stringNodePara.EndsWith("]"))
                        {
                            var charsToTrim = new[] { '[', ']' };
                            // For example, "[2, 3]" is trimmed to "2, 3" and split into "2" and "
                            // 3". Each piece is trimmed, parsed, and looked up by id, and ids that
                            // fail to parse stay 0 and are skipped.
                            var ids = stringNodePara.TrimStart(charsToTrim).TrimEnd(charsToTrim).Split(',');
                            foreach (var id in ids)
                            {
                                var idTemp = id.Trim();
                                int.TryParse(idTemp, out var nodeId);
                                if (nodeId > 0)
                                {
                                    var node = nodeService.GetEntity(nodeId);
                                    if (node != null)
                                    {
                                        allNodeList.Add(node);
                                    }
                                }
                            }
                        }

                        // The whole string is also treated as comma-separated identifiers. For
                        // example, "news, sports" gives the identifiers "news" and "sports".
                        var nodeIdentifiers = stringNodePara.Split(',').Select(x => x.Trim());

                        if (nodeIdentifiers.Any())
                        {
                            // getEntity 解决栏目名称重复的问题

                            if (nodeIdentifiers.Count() == 1 && siteIds.Count == 1)
                            {
                                // With one identifier and exactly one site, the lookup is scoped
                                // to that site, so the same identifier used on other sites does
                                // not match.
                                var nodeEntity = nodeService.GetEntity(nodeIdentifiers.FirstOrDefault(), siteIds.FirstOrDefault());
                                if (nodeEntity != null)
                                {
                                    allNodeList.Add(nodeEntity);
                                }                                
                            }
                            else if (nodeIdentifiers.Count() == 1 && siteIds.Count > 0)
                            {
                                // With one identifier and several sites, every node with that
                                // identifier on any of those sites is added.
                                var nodeEntityList = nodeService.GetMany(x =>
                                       siteIds.Contains(x.SiteId) && x.Identifier == nodeIdentifiers.FirstOrDefault()
                                       );
                                allNodeList.AddRange(nodeEntityList);
                            }
                            else
                            {
                                                     
                                // This branch covers several identifiers, or no site ids. It
                                // matches on identifier alone, and site filtering happens later
                                // only if siteIds is non-empty.
                                var nodeEntityList = nodeService.GetMany(x =>
                                    nodeIdentifiers.Contains(x.Identifier));
                                allNodeList.AddRange(nodeEntityList);
                            }


                        }
                    }
                    else
                    {
                        searchNode = false;
                    }
                }

                if (nodeObject is JObject)
                {
                    var nodeId = (nodeObject as JObject).ToObject<Node>().NodeId;
                    if (nodeId > 0)
                    {
                        var node = nodeService.GetEntity(nodeId);
                        if (node != null)
                        {
                            allNodeList.Add(node);
                        }
                    }
                }

                // If nothing was resolved, no predicate is built. Execution then reaches the final
                // else, which returns an empty result because searchNode is true.
                if (allNodeList.Any())
                {
                    // 过滤多站点栏目
                    if (siteIds.Any())
                    {
                        // This drops nodes belonging to other sites. If it removes them all,
                        // predicate stays null and the query matches nothing.
                        allNodeList = allNodeList.Where(x => siteIds.Contains(x.SiteId)).ToList();
                    }

                    Expression<Func<T, bool>> predicate = null;
                    if (includeChildNodes)
                    {
                        // Top-level nodes (Depth 0) match content by RootNodeID. For example, node
                        // 5 at depth 0 selects content whose RootNodeID is 5.
                        var oneDepthNodes = allNodeList.Where(x => x.Depth == 0)?.Select(x => x.NodeId).ToList();
                        if (oneDepthNodes != null && oneDepthNodes.Any())
                        {
                            if (oneDepthNodes.Count == 1)
                            {
                                var oneDepthNodeId = oneDepthNodes.FirstOrDefault();

                                predicate = x => x.RootNodeID == oneDepthNodeId;
                            }
                            else
                            {
                                predicate = x => oneDepthNodes.Contains(x.RootNodeID.Value);
                            }
                        }

                        // Depth-1 nodes match content by MasterNodeID. They are OR-ed with any
                        // root clause, so content under either kind of node is returned.
                        var twoDepthNodes = allNodeList.Where(x => x.Depth == 1)?.Select(x => x.NodeId).ToList();

                        if (twoDepthNodes != null && twoDepthNodes.Any())
                        {
                            if (twoDepthNodes.Count == 1)
                            {
                                var twoDepthNodeId = twoDepthNodes.FirstOrDefault();

                                predicate = predicate == null ? x => x.MasterNodeID == twoDepthNodeId : predicate.Or(x => x.MasterNodeID == twoDepthNodeId);
                            }
                            else
                            {
                                predicate = predicate == null ? x => twoDepthNodes.Contains(x.MasterNodeID.Value) : predicate.Or(x => twoDepthNodes.Contains(x.MasterNodeID.Value));
                            }
                        }

                        // Deeper nodes have no ancestor column on the content to match against.
                        // Their own ids and every descendant id from GetAllChildNodeList are
                        // therefore collected and matched against NodeId.
                        var otherNodeList = allNodeList.Where(x => x.Depth >= 2).ToList();
                        if (otherNodeList != null && otherNodeList.Any())
                        {
                            var otherNodeIds = otherNodeList.Select(x => x.NodeId).ToList();

                            var allChildNodeIds = new List<int>();

                            allChildNodeIds = allChildNodeIds.Concat(otherNodeIds).ToList();

                            foreach (var otherNode in otherNodeList)
                            {
                                var childNodes = nodeService.GetAllChildNodeList(otherNode)?.Select(x => x.NodeId).ToList();

                                if (childNodes != null && childNodes.Any())
                                {
                                    allChildNodeIds = allChildNodeIds.Concat(childNodes).ToList();
                                }
                            }

                            // Overlapping subtrees can list the same id twice. Distinct keeps the
                            // Contains list short.
                            allChildNodeIds = allChildNodeIds.Distinct().ToList();

                            if (allChildNodeIds != null && allChildNodeIds.Any())
                            {
                                predicate = predicate == null ? x => allChildNodeIds.Contains(x.NodeId.Value) : predicate.Or(x => allChildNodeIds.Contains(x.NodeId.Value));
                            }
                        }
                    }
                    else
                    {
                        // 只查询单个节点时可优化
                        if (allNodeList.Count == 1)
                        {
                            // Without child nodes, only content placed directly on the resolved
                            // nodes matches. A single node uses an equality test instead of a list
                            // lookup.
                            var nodeId = allNodeList.FirstOrDefault().NodeId;
                            predicate = x => x.NodeId == nodeId;
                        }
                        else if (allNodeList.Count > 1)
                        {
                            var allNodeId = allNodeList.Select(x => x.NodeId).ToList();
                            predicate = x => allNodeId.Contains(x.NodeId.Value);
                        }
                    }

                    // When "refnode" is true, content of each resolved node's reference nodes is
                    // OR-ed in. containReferenceNode tells the caller this happened.
                    if (refNodeResult)
                    {
                        var myNodes = allNodeList;
                        var referenceNodeList = new List<Node>();
                        foreach (var myNode in myNodes)
                        {
                            referenceNodeList.AddRange(nodeService.GetReferenceNodeList(myNode));
                        }

                        if (referenceNodeList.Any())
                        {
                            var referenceNodeIds = referenceNodeList.Select(x => x.NodeId).ToList();

                            predicate = predicate == null ? x => referenceNodeIds.Contains(x.NodeId.Value) : predicate.Or(x => referenceNodeIds.Contains(x.NodeId.Value));
                            containReferenceNode = true;
                        }
                    }

                    // 取第一次出现的节点(刚添加时可能会出现多次相同的节点)
                    allNodeList = allNodeList.Distinct().ToList();

                    // predicate can still be null here, for example if every node was filtered
                    // out. In that case execution falls through to the empty-result branch.
                    if (allNodeList.Any() && predicate != null)
                    {
                        // 取第一次出现的节点(刚添加时可能会出现多次相同的节点)
                        var currentNodeId = allNodeList.FirstOrDefault().NodeId;
                        // The first node in the list is reloaded by id from nodeService and
                        // returned through refNode.
                        refNode = nodeService.GetEntity(currentNodeId);
                        return selector.Where(predicate);
                    }
                }
            }
            #endregion

            // 若无栏目限制则栏目只限定在指定的站点数据上
            if (searchNode == false && siteIds.Any())
            {
                // This applies only when no node filter was requested, or the node string was
                // empty. Content is then limited to the given sites through BelongSiteId.
                selector = selector.Where(x => siteIds.Contains(x.BelongSiteId.Value));
            }
            else
            {
                // This also runs when there is no node filter and siteIds is empty.
                // PredicateBuilder.False makes the query return no rows rather than every site's
                // content.
                selector = selector.Where(PredicateBuilder.False<T>());
            }

            return selector;
        }
    }
}
