/*
 * Computes each node's route URL and writes it back in batches of raw UPDATE statements, with the
 * SQL dialect picked from the detected database provider, then sends a MediatR request with the
 * updated nodes. It also builds LINQ filters for node queries and maps six mold types to display
 * names. Another method writes contribution permission settings to content nodes and inserts
 * per-user-group permission rows. The tree helpers drop menu entries that are disabled and have no
 * enabled descendant.
 */
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using MySql.EntityFrameworkCore.Extensions;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using MediatR;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading.Tasks;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 栏目逻辑类
    /// </summary>
    public partial class NodeLogic : CachedTreeSubordinateLogic<Node, NodeRepository>
    {
        /// <summary>
        /// 批量更新节点路由规则
        /// </summary>
        /// <param name="nodeList">要批量更新的节点数组</param>
        private void UpdateNodeRouteUrl(Node[] nodeList)
        {
            var sql = new StringBuilder();
            var parameters = new List<object>();
            // Index of the last node; the flush check below also fires at this index so the final
            // partial batch is written.
            var execCount = nodeList.Length - 1;
            var nodeToList = nodeList.ToList();
            var children = new List<Node>();
            if (nodeToList.Any())
            {
                // Only the first node's SiteId is used, so every node in the array is taken to
                // belong to that site.
                var siteId = nodeToList[0].SiteId;
                // Loaded with AsNoTracking, so changing Left, Right and Depth below changes only
                // these in-memory copies and nothing is saved through the context.
                children = Repository.DbContext.Set<Node>().AsNoTracking().Where(c => c.SiteId == siteId).ToList();
            }
            // Copies the new tree positions onto the loaded site nodes, so route analysis sees the
            // updated tree rather than the stored one.
            children.ForEach(x =>
            {
                foreach (var item in nodeToList)
                {
                    if (x.NodeId == item.NodeId)
                    {
                        x.Left = item.Left;
                        x.Right = item.Right;
                        x.Depth = item.Depth;
                    }
                }
            });

            Site site = siteLogic.GetEntity(nodeToList[0].SiteId);

            // Provider checks run once, outside the loop; a provider outside these six gets no
            // SQL, so nothing is written for it.
            bool IsSqlServer = Repository.DbContext.Database.IsSqlServer();
            bool IsMySql = Repository.DbContext.Database.IsMySql();
            bool IsDm = Repository.DbContext.Database.IsDm();
            bool IsOracle = Repository.DbContext.Database.IsOracle();
            bool IsKdbndp = Repository.DbContext.Database.IsKdbndp();
            bool IsNpgsql = Repository.DbContext.Database.IsNpgsql();
            for (int i = 0; i < nodeList.Length; i++)
            {
                // For Oracle, each batch is wrapped in an anonymous PL/SQL block so several
                // statements can run as one command. "begin " is added whenever the buffer is
                // empty, which is at the start and after each flush.
                if (IsOracle && sql.Length == 0)
                {
                    sql.Append("begin ");
                }
                var item = nodeList[i];
                // Link nodes get no statement, but they still count toward the 500-item batch
                // index.
                if (item.NodeType != NodeType.Link)
                {
                    var nodeRouteUrl = string.Empty;
                    //更新当前栏目路由
                    nodeRouteUrl = ContentRouteUrlHelper.ReplaceRouteRuleVariableToEmpty(contentRouteUrlHelperExtend.AnalyzeNodeRoute(item, children, site)).ToLower();

                    var id = item.NodeId.ToString();
                    if (IsSqlServer || IsMySql)
                    {
                        // The URL is passed as the {n} placeholder, and n is the current parameter
                        // count, so it matches the value's position in parameters. ExecuteSqlRaw
                        // turns each placeholder into a database parameter. The integer NodeId is
                        // appended as text.
                        sql.Append("Update PE_ContentManage_Node set NodeRouteUrl = {");
                        sql.Append(parameters.Count);
                        sql.Append("} where NodeId = ");
                        sql.Append(id);
                        sql.Append(";");
                        parameters.Add(nodeRouteUrl);
                    }
                    else if (IsDm || IsOracle || IsKdbndp || IsNpgsql)
                    {
                        // Same statement with quoted identifiers, so the mixed-case table and
                        // column names are matched exactly as written on these providers.
                        sql.Append("Update \"PE_ContentManage_Node\" set \"NodeRouteUrl\" = {");
                        sql.Append(parameters.Count);
                        sql.Append("} where \"NodeId\" = ");
                        sql.Append(id);
                        sql.Append(";");
                        parameters.Add(nodeRouteUrl);
                    }
                }

                // Flushes after every 500 nodes and at the last one. With 1203 nodes, flushes
                // happen at i = 499, 999 and 1202.
                if ((i + 1) % 500 == 0 || i == execCount)
                {
                    // A batch made up only of Link nodes has no SQL and is skipped.
                    if (sql.Length > 0)
                    {
                        // Locker is static, so batch writes are serialized across all NodeLogic
                        // instances in the process.
                        lock (Locker)
                        {
                            using (var trans = Repository.DbContext.Database.BeginTransaction())
                            {
                                try
                                {
                                    if (IsOracle)
                                    {
                                        sql.Append(" end;");
                                    }
                                    Repository.DbContext.Database.ExecuteSqlRaw(sql.ToString(), parameters.ToArray());
                                    trans.Commit();
                                }
                                catch (Exception ee)
                                {
                                    trans.Rollback();
                                    logger.AddFileLogByAsync(ee, $"更新节点路由失败！。异常信息：{ee.Message}");
                                }
                            }
                        }
                        // Clearing parameters resets the placeholder numbering to {0} for the next
                        // batch.
                        sql.Clear();
                        parameters.Clear();
                    }
                }
            }
                
            // Runs synchronously after all batches, even if one failed, passing the full node list
            // and the overlaid site nodes.
            mediator.Send(new UpdateNodeRouteUrlRequest(nodeList.ToList(), children, site)).ConfigureAwait(true).GetAwaiter().GetResult();
        }

        private static readonly object Locker = new object();

        /// <summary>
        /// 组装查询指定的多个栏目下的内容的表达式
        /// </summary>
        /// <returns>返回表达式</returns>
        private Expression<Func<Node, bool>> GetNodeCombinationExpression(string keyValue, int siteId, IEnumerable<int> moldIds, Expression<Func<Node, bool>> expression = null, int? moldTypeId = null)
        {
            // Starts from an always-true predicate and ANDs in each filter that was supplied, so
            // with no filters every node matches.
            Expression<Func<Node, bool>> where = n => true;
            if (siteId > 0)
            {
                where = where.And(n => n.SiteId == siteId);
            }

            // Nodes whose MoldId is null never match when mold ids are given.
            if (moldIds != null && moldIds.Any())
            {
                where = where.And(n => n.MoldId != null && moldIds.Contains((int)n.MoldId));
            }

            // The molds of the requested type are looked up and turned into a list when the
            // expression is built; a null, zero or negative type adds no filter.
            if (moldTypeId != null && moldTypeId.HasValue && moldTypeId.Value > 0)
            {
                var typeMoldIds = contentMoldLogic.GetMany(o => o.MoldType == (MoldType)moldTypeId).Select(x => x.MoldId).ToList();
                where = where.And(n => n.MoldId != null && typeMoldIds.Contains((int)n.MoldId));
            }

            if (expression != null)
            {
                where = where.And(expression);
            }

            // Both sides are lowercased, so the name match ignores case.
            if (!string.IsNullOrEmpty(keyValue))
            {
                where = where.And(n => n.NodeName.ToLower().Contains(keyValue.ToLower()));
            }

            return where;
        }

        private Dictionary<string, string> GetAllMoldTypeDisplayName()
        {
            // Keys are the enum member names and values come from GetDisplayName. Only these six
            // MoldType members are included.
            var dic = new Dictionary<string, string>();
            var moldType = typeof(MoldType);
            dic.Add(MoldType.Article.ToString(), moldType.GetDisplayName(MoldType.Article.ToString()));
            dic.Add(MoldType.Photo.ToString(), moldType.GetDisplayName(MoldType.Photo.ToString()));
            dic.Add(MoldType.Video.ToString(), moldType.GetDisplayName(MoldType.Video.ToString()));
            dic.Add(MoldType.Content.ToString(), moldType.GetDisplayName(MoldType.Content.ToString()));
            dic.Add(MoldType.PublicInformation.ToString(), moldType.GetDisplayName(MoldType.PublicInformation.ToString()));
            dic.Add(MoldType.Archive.ToString(), moldType.GetDisplayName(MoldType.Archive.ToString()));
            return dic;
        }


        /// <summary>
        /// 更新栏目权限列表
        /// </summary>
        /// <param name="nodeUserGroup">栏目权限表单信息</param>
        /// <param name="nodeIdList">要更新的栏目ID</param>
        private void UpdateNodeUserGroupPurviewList(NodeUserGroupViewModel nodeUserGroup, List<int> nodeIdList)
        {
            //公开信息模型与档案模型的栏目不能设置会员投稿。
            var excludeMoldTypeIds = contentMoldLogic.GetMany(o => o.MoldType == MoldType.PublicInformation || o.MoldType == MoldType.Archive).Select(n => n.MoldId).ToList();

            // Keeps only content nodes whose mold is not a public-information or archive mold;
            // other ids in nodeIdList get no batch update.
            var nodes = GetMany(o => nodeIdList.Contains(o.NodeId) && o.NodeType == NodeType.Content && !excludeMoldTypeIds.Contains(o.MoldId.Value)).Select(o => o.NodeId).ToList();

            if (nodes.Any())
            {
                #region 第一次更新栏目权限列表，这个可以更新单一的栏目或者多个栏目。批量更新个数不要超过2000个
                if (nodes.Count > 2000)
                {
                    var subNodes = new List<int>();
                    // Splits into chunks of 2000. For 4500 nodes, Ceiling(2.25) = 3 updates of
                    // 2000, 2000 and 500.
                    for (int i = 0; i < Math.Ceiling(nodes.Count / 2000d); i++)
                    {
                        subNodes = nodes.Skip(i * 2000).Take(2000).ToList();
                        // Only the contribution purview type and the auto-approve flag are set on
                        // the matching rows.
                        BatchUpdate(n => subNodes.Contains(n.NodeId), n => new Node { UserGroupContributePurviewType = nodeUserGroup.UserGroupContributePurviewType, UserContributeAutoApprove = nodeUserGroup.UserContributeAutoApprove });
                    }
                }
                else
                {
                    BatchUpdate(n => nodes.Contains(n.NodeId), n => new Node { UserGroupContributePurviewType = nodeUserGroup.UserGroupContributePurviewType, UserContributeAutoApprove = nodeUserGroup.UserContributeAutoApprove });
                }
                #endregion
            }

            #region 只有当指定会员组时才更新会员组栏目权限列表
            // Permission rows are added only in user-group mode with a non-null group list.
            if (nodeUserGroup.UserGroupContributePurviewType == UserGroupContributePurviewType.UserGroup && nodeUserGroup.NodeUserGroupContributePurview != null)
            {

                //一次全部查出栏目权限表，作为一个参照表，剔除已经存在的
                var nodeUserGroupPurviews = nodeUserGroupPurviewLogic.GetAll().Where(x => nodeIdList.Contains((int)x.NodeId)).ToList();

                var insertList = new List<NodeUserGroupPurview>();

                //添加栏目权限表
                foreach (var nodeUserGroupContributePurviews in nodeUserGroup.NodeUserGroupContributePurview)
                {
                    // Rows are built for every id in nodeIdList, including ids the batch update
                    // above filtered out. Two groups and three ids give up to six rows.
                    foreach (var nodeId in nodeIdList)
                    {
                        #region 第二次是更新会员组栏目权限列表
                        // In append mode, a pair that already has a contribute row is skipped.
                        // Otherwise a new row is added whether or not one already exists.
                        if (nodeUserGroup.PurviewAppend && nodeUserGroupPurviews.Any(x => x.UserGroupId == nodeUserGroupContributePurviews.UserGroupId && x.ContributePurview && x.NodeId == nodeId))
                        {
                            //用于判断是否是追加会员组的权限。若选择是，则仅添加这个栏目与某个会员组的投稿权限中，是否包含已存的数据，如不存在，才添加，从而避免重名的，浪费存储空间     
                        }
                        else
                        {
                            NodeUserGroupPurview newPurview = new NodeUserGroupPurview()
                            {
                                NodeId = nodeId,
                                UserGroupId = nodeUserGroupContributePurviews.UserGroupId,
                                ContributePurview = true
                            };
                            insertList.Add(newPurview);
                        }
                        #endregion

                    }
                }                
                // Called even when insertList is empty.
                nodeUserGroupPurviewLogic.BatchCreate(insertList);
            }
            #endregion
        }

        /// <summary>
        /// Key built from the Node type's name and GUID, so it is fixed for the life of the
        /// process.
        /// </summary>
        private static readonly string CacheKey = string.Format("Power::{0}::{1}", typeof(Node).Name, typeof(Node).GUID);

        /// <summary>
        /// 内部类，按上级节点ID比较节点
        /// </summary>
        private class TreeMoldNodeCompare : IEqualityComparer<TreeMoldNode>
        {
            /// <summary>
            /// Two entries count as equal only when their TreeParentNodeId values match; every
            /// other field is ignored.
            /// </summary>
            public bool Equals(TreeMoldNode x, TreeMoldNode y)
            {
                return (x.TreeParentNodeId == y.TreeParentNodeId);
            }

            public int GetHashCode(TreeMoldNode obj)
            {
                // Hashes the same field Equals compares, so hash-based operations group entries
                // the same way Equals does.
                return obj.TreeParentNodeId.GetHashCode();
            }
        }

        private static List<MenuNodeViewModel> DerodeUnwantedTreeParentNodeList(List<MenuNodeViewModel> treeParentNodeList)
        {
            // Ids are collected first and removed after the loop, because removing from a List
            // while enumerating it with foreach throws.
            var removeContainer = new List<int>();

            foreach (var treeParentNode in treeParentNodeList)
            {
                if (!TreeParentNodeHasChildrenEnable(treeParentNode, treeParentNodeList))
                {
                    removeContainer.Add(treeParentNode.TreeParentNodeId);
                }
            }
            // Removes by id, so every entry sharing a removed TreeParentNodeId goes. The same list
            // instance is changed and returned.
            treeParentNodeList.RemoveAll(o => removeContainer.Contains(o.TreeParentNodeId));

            return treeParentNodeList;
        }

        private static bool TreeParentNodeHasChildrenEnable(MenuNodeViewModel menuNode, List<MenuNodeViewModel> treeParentNodeList)
        {
            // An enabled entry is kept whatever its children are.
            if (menuNode.Enable)
            {
                return true;
            }
            else
            {
                // Walks children through ParentId, scanning the whole list at each level. If A and
                // B are disabled and B's child C is enabled, A, B and C are all kept; if C is
                // disabled too, all three are removed.
                foreach (var child in treeParentNodeList.Where(o => o.ParentId == menuNode.TreeParentNodeId))
                {
                    if (TreeParentNodeHasChildrenEnable(child, treeParentNodeList))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
