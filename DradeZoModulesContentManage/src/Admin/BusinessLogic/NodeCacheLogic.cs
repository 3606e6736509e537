/*
 * Keeps an in-memory list of Node rows, shared through IPowerCache, in step with the database, and
 * can broadcast each change over RabbitMQ. The list is fetched once in the constructor; if it is
 * not there, nodeCache stays null and every cache operation does nothing. Site-level calls drop
 * all of a site's entries and reload them from the database. Single-node calls use the nested-set
 * Left/Right values to drop and reload only the part of the tree the change touches. Each change
 * is done under a lock on the list itself.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 节点 缓存信息逻辑类
    /// </summary>
    public class NodeCacheLogic : IInjectedService
    {
        #region 字段

        private readonly RabbitMQHelper rabbitMqHelper;
        private readonly CachedTreeSubordinateLogic<Node, NodeRepository> nodeRepository;
        private readonly IPowerCache powerCache;
        private readonly IServiceScopeFactory serviceScopeFactory;
        private readonly ILogger<NodeCacheLogic> logger;
        /// <summary>
        /// Null when the constructor's powerCache lookup misses; otherwise it is both the cached
        /// data and the object every lock in this class uses.
        /// </summary>
        private readonly List<Node> nodeCache;

        #endregion 字段

        #region 构造函数

        /// <summary>
        /// 初始化 NodeCacheLogic 类的新实例。
        /// </summary>
        public NodeCacheLogic(RabbitMQHelper rabbitMQHelper, CachedTreeSubordinateLogic<Node, NodeRepository> nodeRepository,IPowerCache powerCache, IServiceScopeFactory serviceScopeFactory, ILogger<NodeCacheLogic> logger)
        {
            this.rabbitMqHelper = rabbitMQHelper;
            this.nodeRepository = nodeRepository;
            this.powerCache = powerCache;
            this.serviceScopeFactory = serviceScopeFactory;
            // The key is built from the Node type name and its GUID, so it is the same in every
            // process that holds this cache.
            if (this.powerCache.TryGetValue($"Power::{nameof(Node)}::{typeof(Node).GUID}", out List<Node> nodes))
            {
                nodeCache = nodes;
            }
            this.logger = logger;
        }

        #endregion 构造函数

        #region 公有方法

        /// <summary>
        /// Sends, for example, "3&amp;Update" for site 3 after the local update, so other listeners
        /// can repeat the change; returns true even when the cache was absent.
        /// </summary>
        internal bool UpdateAndNoticeMQ(int siteId)
        {
            Update(siteId);
            NoticeMQ(siteId + "&Update");
            return true;
        }
        internal bool DeleteAndNoticeMQ(int siteId)
        {
            Delete(siteId);
            NoticeMQ(siteId + "&Delete");
            return true;
        }
        /// <summary>
        /// Loads the site's nodes ordered by Left before touching the cache, so the list is left
        /// without that site only between the two locked steps.
        /// </summary>
        internal bool Update(int siteId)
        {
            List<Node> newNodes = GetNodes(siteId).ToList();
            PrivateDelete(siteId);//先删除相关缓存项
            PrivateAdd(newNodes);//再添加缓存项（使用局部变量不受影响，故没有设计成原子性）
            return true;
        }
        /// <summary>
        /// Does the same reload as Update: rows already removed from the database are simply not
        /// read back, so they leave the cache.
        /// </summary>
        internal bool Delete(int siteId)
        {
            List<Node> newNodes = GetNodes(siteId).ToList();
            PrivateDelete(siteId);//先删除相关缓存项
            PrivateAdd(newNodes);//再添加缓存项
            return true;
        }

        /// <summary>
        /// Rebuilds the whole list from every node in the table; the database read happens before
        /// the lock, and PrivateAdd takes the same lock again, which Monitor allows on one thread.
        /// </summary>
        internal void ClearCache()
        {
            if (!CheckNull()) return;
            List<Node> newNodes = GetNodes().ToList();
            lock (nodeCache)
            {
                nodeCache.Clear();
                PrivateAdd(newNodes);
            }
        }

        internal void AddAlsoNoticeMQ(int nodeId)
        {
            Add(nodeId);
            NoticeMQ(nodeId + "&Add");
        }
        /// <summary>
        /// Uses only the node with the largest Left, since reloading around it covers the batch; an
        /// empty list makes First throw.
        /// </summary>
        internal void BatchAddAlsoNoticeMQ(IList<Node> entities)
        {
            var nodeId = entities.OrderByDescending(n => n.Left).First().NodeId;
            BatchAdd(nodeId);
            NoticeMQ(nodeId + "&BatchAdd");
        }
        internal void AddFromSiteAlsoNoticeMQ(int siteId)
        {
            AddFromSite(siteId);
            NoticeMQ(siteId + "&AddFromSite");
        }

        /// <summary>
        /// Returns silently without logging when the cache is missing, unlike the CheckNull paths.
        /// </summary>
        internal void Add(int nodeId)
        {
            if (nodeCache == null) return;//解决互为因果必为负，引用nodeCache不应判断nodeCacheLogic是否为null
            //节点缓存尚未建立，则不执行任何动作，后面将靠管理员查看页面时的添加缓存项来添加
            lock (nodeCache)
            {
                AddCache(nodeId);
            }
        }
        internal void BatchAdd(int nodeId)
        {
            if (nodeCache == null) return;//解决互为因果必为负，引用nodeCache不应判断nodeCacheLogic是否为null
            //节点缓存尚未建立，则不执行任何动作，后面将靠管理员查看页面时的添加缓存项来添加
            lock (nodeCache)
            {
                BatchAddCache(nodeId);
            }
        }
        /// <summary>
        /// Runs the full site reload under the lock.
        /// </summary>
        internal void AddFromSite(int siteId)
        {
            if (nodeCache == null) return;//解决互为因果必为负，引用nodeCache不应判断nodeCacheLogic是否为null
            //节点缓存尚未建立，则不执行任何动作，后面将靠管理员查看页面时的添加缓存项来添加
            lock (nodeCache)
            {
                AddFromSiteCache(siteId);
            }
        }

        /// <summary>
        /// Nested-set filters, always limited to one site: NextAll matches every node whose Left
        /// comes after the given one.
        /// </summary>
        private static Expression<Func<Node, bool>> NextAll(int left, int siteId) => n => n.Left > left && n.SiteId == siteId;
        /// <summary>
        /// Matches strict ancestors, whose Left/Right range encloses the given range.
        /// </summary>
        private static Expression<Func<Node, bool>> AncestryAll(int left, int right, int siteId) => n => n.Left < left && n.Right > right && n.SiteId == siteId;
        /// <summary>
        /// Matches by id or by an equal Left, so a row whose id is still the same but whose Left
        /// has moved is also caught.
        /// </summary>
        private static Expression<Func<Node, bool>> Oneself(int nodeId, int left, int siteId) => n => (n.NodeId == nodeId || n.Left == left) && n.SiteId == siteId;
        private static Expression<Func<Node, bool>> ChildrenAll(int left, int right, int siteId) => n => n.Left > left && n.Right < right && n.SiteId == siteId;
        /// <summary>
        /// List.RemoveAll needs a Predicate, so the compiled Func is wrapped.
        /// </summary>
        private static Predicate<T> ToPredicate<T>(Func<T, bool> source) => new Predicate<T>(source.Invoke);

        #endregion 公有方法

        #region 私有方法

        /// <summary>
        /// Message text is "id&amp;Action", sent through RabbitMQHelper.Send under the name
        /// NodeDataCache.
        /// </summary>
        private void NoticeMQ(string message) => rabbitMqHelper.Send("NodeDataCache", message);
        /// <summary>
        /// Takes the lock itself, so callers that already hold it re-enter it.
        /// </summary>
        private bool PrivateAdd(IEnumerable<Node> nodeList)
        {
            if (!CheckNull()){ return false; }
            lock (nodeCache)
            {
                nodeCache.AddRange(nodeList);
            }
            return true;
        }
        private bool PrivateDelete(int siteId)
        {
            if (!CheckNull()) return false;
            lock (nodeCache)
            {
                nodeCache.RemoveAll(x => x.SiteId == siteId);
            }
            return true;
        }
        /// <summary>
        /// Returns a deferred query; nothing is read until the caller enumerates it, as the ToList
        /// calls do.
        /// </summary>
        private IEnumerable<Node> GetNodes(int? siteId = null) => siteId.HasValue
                ? nodeRepository.Repository.DbSet.AsNoTracking().Where(n => n.SiteId == siteId).OrderBy(n => n.Left)
                : nodeRepository.Repository.DbSet.AsNoTracking().OrderBy(n => n.Left);
        /// <summary>
        /// 检查节点缓存是否为null，为null时输出前置条件。
        /// </summary>
        private bool CheckNull()
        {
            if (nodeCache == null)
            {
                logger.AddFileLog("节点缓存尚未建立，不执行任何操作。");
                return false;
            }
            return true;
        }

        #endregion 私有方法

        #region 局部方法

        /// <summary>
        /// Returns the outermost ancestor, not the parent: for root(1,8), B(4,7), C(5,6), both root
        /// and B enclose C, and ordering by Left gives root.
        /// </summary>
        private Node GetAncestryNode(Node node)
        {
            //查找祖先节点
            Expression<Func<Node, bool>> predicate = PredicateBuilder.True<Node>();
            predicate = predicate.And(AncestryAll(node.Left, node.Right, node.SiteId));
            var query = nodeRepository.Repository.DbSet.AsNoTracking().Where(predicate);
            if (!query.Any()) return null;
            return query.OrderBy(n => n.Left).First();
        }

        /// <summary>
        /// 找到给定节点之后的节点和祖先节点的Id集合。
        /// <para></para>NextAll（既无法用Node.NextAllNode(node.Left)也无法用node.Left<>1，Node.NextAllNode(node.Left)不确定有几代级，node.Left<>1只适合是起点的情况）<para></para>
        /// + AncestryAll
        /// </summary>
        /// <param name="node">给定的节点。</param>
        /// <returns>节点列表。</returns>
        private List<int> GetNextAllAlsoAncestryAllNodeIds(Node node)
        {
            // Starting from False means only the two OR-ed filters decide. For root(1,8), A(2,3),
            // B(4,7), C(5,6) and node A, NextAll gives B and C and AncestryAll gives root. The
            // filter runs against the cached list, not the database.
            Expression<Func<Node, bool>> predicate = PredicateBuilder.False<Node>();
            predicate = predicate.Or(NextAll(node.Left, node.SiteId));
            predicate = predicate.Or(AncestryAll(node.Left, node.Right, node.SiteId));
            return nodeCache.Where(predicate.Compile()).Select(n => n.NodeId).ToList();
        }

        /// <summary>
        /// 由内容模型添加一个缓存项
        /// </summary>
        private void AddCache(int nodeId)
        {
            //查找新添加的节点对应的实体
            Node node = nodeRepository.GetEntityAsNoTracking(nodeId);
            //查找祖先节点
            Node ancestryNode = GetAncestryNode(node);

            //如果不存在祖先节点（即添加的是根节点）则添加一批（一个）缓存项
            if (ancestryNode == null)
            {
                // No enclosing node means a root was added, so the whole site is reloaded.
                // Otherwise the remaining steps drop and re-read the outermost ancestor and every
                // later node in the site, whose Left/Right values may have shifted.
                AddFromSiteCache(node.SiteId); return;
            }
            //存在祖先节点才继续操作
            //更新缓存项：之后与祖先节点同级的节点
            RemoveNextAll(ancestryNode.Left, ancestryNode.SiteId);
            //更新缓存项：祖先节点自身
            RemoveOneself(ancestryNode.NodeId, ancestryNode.Left, ancestryNode.SiteId);

            //添加缓存项：之后与祖先节点同级的节点
            AddRangeNextAll(ancestryNode.Left, ancestryNode.SiteId);
            //添加缓存项：祖先节点自身
            AddRangeOneself(ancestryNode.NodeId, ancestryNode.Left, ancestryNode.SiteId);
        }

        /// <summary>
        /// 由内容模型通知批量添加一个缓存项
        /// </summary>
        private void BatchAddCache(int nodeId) => AddCache(nodeId);

        /// <summary>
        /// 直接用给定站点Id判断来更新缓存项。
        /// </summary>
        /// <param name="siteId">将用于判断的siteId。</param>
        private void AddFromSiteCache(int siteId)
        {
            // The caller must already hold the lock on nodeCache, because neither step locks.
            RemoveFromSite(siteId);//先删除相关缓存项
            AddRangeFromSite(siteId);//再添加相关缓存项
        }

        /// <summary>
        /// 更新内容模型自身及其所有下级节点的缓存
        /// </summary>
        private void UpdateCache(int nodeId)
        {
            // Reads the node from the database, then replaces it and everything inside its
            // Left/Right range in the cache with fresh rows.
            Node node = nodeRepository.GetEntityAsNoTracking(nodeId);
            //更新缓存项：内容模型自身及其所有下级节点

            //更新缓存项:删除内容模型自身
            RemoveOneself(node.NodeId, node.Left, node.SiteId);
            //更新缓存项:删除内容模型的所有下级节点
            RemoveChildrenAll(node.Left, node.Right, node.SiteId);

            //添加缓存项： 内容模型自身
            AddRangeOneself(node.NodeId, node.Left, node.SiteId);
            //添加缓存项： 内容模型的所有下级节点
            AddRangeChildrenAll(node.Left, node.Right, node.SiteId);
        }

        /// <summary>
        /// 删除一个缓存项
        /// </summary>
        private void DeleteCache(int nodeId)
        {
            // Uses the cached copy, because its Left/Right are the values from before the change;
            // if the id is not cached, nothing happens.
            Node node = nodeCache.FirstOrDefault(n => n.NodeId == nodeId);
            if (node == null) { return; }

            // In the earlier example, deleting A collects root, B and C.
            List<int> nodeIds = GetNextAllAlsoAncestryAllNodeIds(node);

            //更新缓存项： 给定节点同级的节点自身、所有下级节点及所有祖先节点
            RemoveIds(nodeIds);

            //更新缓存项：给定节点本身
            RemoveOneself(node.NodeId, node.Left, node.SiteId);
            //更新缓存项：给定节点的所有下级
            RemoveChildrenAll(node.Left, node.Right, node.SiteId);

            // Reloads only the collected ids, so the deleted node and its descendants are not read
            // back; the reloaded rows carry their new Left/Right.
            AddRangeIds(nodeIds);
        }

        /// <summary>
        /// None of these helpers lock; they run inside the lock taken by Add, BatchAdd or
        /// AddFromSite.
        /// </summary>
        private void RemoveIds(ICollection<int> ids) => nodeCache.RemoveAll(n => ids.Contains(n.NodeId));
        private void RemoveNextAll(int left, int siteId) => nodeCache.RemoveAll(ToPredicate(NextAll(left, siteId).Compile()));
        private void RemoveOneself(int nodeId, int left, int siteId) => nodeCache.RemoveAll(ToPredicate(Oneself(nodeId, left, siteId).Compile()));
        private void RemoveChildrenAll(int left, int right, int siteId) => nodeCache.RemoveAll(ToPredicate(ChildrenAll(left, right, siteId).Compile()));
        private void RemoveFromSite(int siteId) => nodeCache.RemoveAll(x => x.SiteId == siteId);
        private void AddRangeFromSite(int siteId)
        {
            // Resolves NodeLogic from a new scope that is disposed after the rows are read,
            // instead of using the injected nodeRepository.
            using var scope=serviceScopeFactory.CreateScope();
            var logic= scope.ServiceProvider.GetRequiredService<NodeLogic>();
            nodeCache.AddRange(logic.Repository.DbSet.AsNoTracking().Where(x => x.SiteId == siteId));
        }
        
        /// <summary>
        /// Each AddRange enumerates the query at once, so the database is read while the lock is
        /// held.
        /// </summary>
        private void AddRangeIds(ICollection<int> ids) => nodeCache.AddRange(nodeRepository.Repository.DbSet.AsNoTracking().Where(n => ids.Contains(n.NodeId)));
        private void AddRangeNextAll(int left, int siteId) => nodeCache.AddRange(nodeRepository.Repository.DbSet.AsNoTracking().Where(NextAll(left, siteId)));
        private void AddRangeOneself(int nodeId, int left, int siteId) => nodeCache.AddRange(nodeRepository.Repository.DbSet.AsNoTracking().Where(Oneself(nodeId, left, siteId)));
        private void AddRangeChildrenAll(int left, int right, int siteId) => nodeCache.AddRange(nodeRepository.Repository.DbSet.AsNoTracking().Where(ChildrenAll(left, right, siteId)));

        #endregion 局部方法
    }
}
