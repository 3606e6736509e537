/*
 * Serves content of a generic content type T to site front ends and to the submitting user, on top
 * of a generic repository over the content-manage DbContext. Single-entity lookups are narrowed to
 * content that the status helper marks as shown on the front. The many list shortcuts only fix the
 * site, sort and cache flag before handing off to a broader GetList overload, while GetPagedList
 * resolves page size and page index and then reads either through reference-node ids or through
 * the node's own id. User counts filter by the current site and user, and hit counting issues one
 * UPDATE whose SQL dialect is picked from the database provider on each call.
 */
using DradeZo.Foundation;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.EntityFrameworkCore;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DepartmentManage.Services;
using DradeZo.Foundation.Power;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using MySql.EntityFrameworkCore.Extensions;
using System;

namespace DradeZo.Modules.ContentManage.Services
{
    public partial class ContentBaseService<T> : BaseService<T, GenericRepository<T, ContentManageDbContext>> where T : class, IContent, new()
    {
        #region 字段
        private readonly ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic;
        private readonly ContentNotApproveOpinionLogic contentNotApproveOpinionLogic;
        private readonly PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic;
        private readonly VideoNotApproveOpinionLogic videoNotApproveOpinionLogic;
        private readonly PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic;
        private readonly AuditProcessService auditProcessService;
        private readonly AuditProcessStepService auditProcessStepService;
        private readonly DispatchDepartmentService dispatchDepartmentService;
        private readonly SiteService siteService;
        private readonly NodeService nodeService;
        private readonly GenericContentService<T> genericContentService;
        private readonly ContentMoldService contentMoldService;
        private readonly SpecialSectionService specialSectionService;
        private readonly ArticleTagService articleTagService;
        private readonly PhotoTagService photoTagService;
        private readonly ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic;
        private readonly SiteContentManageConfigService siteContentManageConfigService;
        private readonly IUserProvider userProvider;
        private readonly ContentManage.Admin.BusinessLogic.BaseContentLogic<T> baseContentLogicT;
        private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;
        private readonly TemplateEngineDbContext templateEngineDbContext;
        private readonly IndexManage indexManage;
        private readonly IPowerCache powerCache;
        private readonly ContentManageViewCacheManager contentManageViewCacheManager;
        /// <summary>
        /// Quote character for SQL identifiers: a double quote when the repository's context runs
        /// on Kdbndp or Npgsql, otherwise an empty string. It is assigned once, at the end of the
        /// constructor.
        /// </summary>
        private string quot = string.Empty;
        private const string ListDataCacheKey = "PowerCache::ContentListData::";

        #endregion

        /// <summary>
        /// The base constructor receives the repository before this body runs, so Repository and
        /// its DbContext are already available when quot is computed on the last line.
        /// </summary>
        public ContentBaseService(GenericRepository<T, ContentManageDbContext> repository,
            ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic,
            ContentNotApproveOpinionLogic contentNotApproveOpinionLogic,
            PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic,
            VideoNotApproveOpinionLogic videoNotApproveOpinionLogic,
            PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic,
            AuditProcessStepService auditProcessStepService,
            AuditProcessService auditProcessService,
            DispatchDepartmentService dispatchDepartmentService,
            SiteService siteService,
            NodeService nodeService,
            GenericContentService<T> genericContentService,
            ContentExtendFieldService contentExtendFieldService,
            NodeReferenceRelationService nodeReferenceRelationService,
            ContentMoldService contentMoldService,
            ContentManage.Admin.BusinessLogic.BaseContentLogic<T> baseContentLogicT,
            ContentRouteUrlHelperExtend contentRouteUrlHelperExtend,
          
            TemplateEngineDbContext templateEngineDbContext,
            IndexManage indexManage,
            IPowerCache powerCache,
            ContentManageViewCacheManager contentManageViewCacheManager,
            SpecialSectionService specialSectionService,
            ArticleTagService articleTagService, PhotoTagService photoTagService,
            ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic,
            SiteContentManageConfigService siteContentManageConfigService,
            IUserProvider userProvider
            ) : base(repository)
        {
            // These two services are kept as public get-only properties rather than private
            // fields, so callers of the service can reach them, but they can only be assigned
            // here.
            this.ContentExtendFieldService = contentExtendFieldService;
            this.NodeReferenceRelationService = nodeReferenceRelationService;
            this.articleNotApproveOpinionLogic = articleNotApproveOpinionLogic;
            this.contentNotApproveOpinionLogic = contentNotApproveOpinionLogic;
            this.photoNotApproveOpinionLogic = photoNotApproveOpinionLogic;
            this.videoNotApproveOpinionLogic = videoNotApproveOpinionLogic;
            this.publicInformationNotApproveOpinionLogic = publicInformationNotApproveOpinionLogic;
            this.auditProcessStepService = auditProcessStepService;
            this.auditProcessService = auditProcessService;
            this.dispatchDepartmentService = dispatchDepartmentService;
            this.siteService = siteService;
            this.nodeService = nodeService;
            this.genericContentService = genericContentService;
            this.contentMoldService = contentMoldService;
            this.baseContentLogicT = baseContentLogicT;
            this.contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
            this.templateEngineDbContext = templateEngineDbContext;
            this.indexManage = indexManage;
            this.powerCache = powerCache;
            this.contentManageViewCacheManager = contentManageViewCacheManager;
            this.specialSectionService = specialSectionService;
            this.articleTagService = articleTagService;
            this.photoTagService = photoTagService;
            this.archiveNotApproveOpinionLogic = archiveNotApproveOpinionLogic;
            this.siteContentManageConfigService = siteContentManageConfigService;
            this.userProvider = userProvider;
            // Kdbndp and Npgsql get a double quote because quoted identifiers there keep their
            // mixed case. Every other provider, MySQL included, gets an empty string, so
            // identifiers are written bare.
            this.quot = Repository.DbContext.Database.IsKdbndp() || Repository.DbContext.Database.IsNpgsql() ? "\"" : string.Empty;
        }

        #region 属性
        /// <summary>
        /// 内容扩展字段的Service
        /// </summary>
        public ContentExtendFieldService ContentExtendFieldService { get; }

        /// <summary>
        /// 节点引用关系的Service
        /// </summary>
        public NodeReferenceRelationService NodeReferenceRelationService { get; }

        #endregion

        #region 重写方法
        /// <summary>
        /// This sealed override ANDs the helper's show-on-front expression onto any caller
        /// predicate, so derived services cannot bypass the visibility rule. For example, a
        /// ContentId match on content whose status is not front-visible gives the same result as an
        /// id that does not exist.
        /// </summary>
        public override sealed T GetEntity(Expression<Func<T, bool>> where)
        {
            where = where.And(ContentStatusHelper<T>.GetShowOnFrontExpression());
            return base.GetEntity(where);
        }

        /// <summary>
        /// 根据内容id获取实体t，只有显示状态的内容可以访问，其他状态视为内容已经被删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public override sealed T GetEntity(int id)
        {
            // Routes through the expression overload rather than base.GetEntity(id). That is what
            // makes the visibility filter apply to lookups by id as well.
            return GetEntity(x => x.ContentId == id);
        }
        #endregion

        #region Get获取数据集合
        /// <summary>
        /// 获取指定节点当前站点所有子级节点的文章（按浏览次数排序）
        /// </summary>
        /// <param name="nodeIdentifier">节点标识</param>
        /// <param name="count">获取前几条信息内容</param>
        /// <param name="includeChildNodes">是否包含子节点中的数据</param>
        /// <param name="initExtendContent">是否初始化对象的扩展属性值</param>
        public IEnumerable<T> GetHotList(string nodeIdentifier, int count, bool includeChildNodes = true, bool initExtendContent = false)
        {
            // Fixes the site to SiteContext.Current and sorts by Hits descending, so the
            // most-viewed items come first. Every other option is passed through unchanged.
            return GetList(nodeIdentifier, SiteContext.Current.SiteId, count, includeChildNodes, initExtendContent, orderBy: "Hits desc");
        }

        /// <summary>
        /// 获取指定节点当前站点所有子级节点的文章（按浏览次数排序,并缓存）
        /// </summary>
        /// <param name="nodeIdentifier">节点标识</param>
        /// <param name="count">获取前几条信息内容</param>
        /// <param name="includeChildNodes">是否包含子节点中的数据</param>
        /// <param name="initExtendContent">是否初始化对象的扩展属性值</param>
        public IEnumerable<T> GetCachedHotList(string nodeIdentifier, int count, bool includeChildNodes = true, bool initExtendContent = false)
        {
            // Same query as GetHotList, but with useCachedData set so that the shared GetList
            // overload may answer from cached data.
            return GetList(nodeIdentifier, SiteContext.Current.SiteId, count, includeChildNodes, initExtendContent, orderBy: "Hits desc", useCachedData: true);
        }

        /// <summary>
        /// 获取指定节点当前站点所有子级节点的文章（按发布时间排序）
        /// </summary>
        /// <param name="nodeIdentifier">节点标识</param>
        /// <param name="count">获取前几条信息内容</param>
        /// <param name="includeChildNodes">是否包含子节点中的数据</param>
        /// <param name="initExtendContent">是否初始化对象的扩展属性值</param>
        public IEnumerable<T> GetLatestList(string nodeIdentifier, int count, bool includeChildNodes = true, bool initExtendContent = false)
        {
            // Sorting by PublishTime descending puts the newest items first. The site comes from
            // the current SiteContext, unlike the overload below that takes siteId explicitly.
            return GetList(nodeIdentifier, SiteContext.Current.SiteId, count, includeChildNodes, initExtendContent, orderBy: "PublishTime desc");
        }

        /// <summary>
        /// 获取指定节点当前站点所有子级节点的文章（按发布时间排序，并缓存）
        /// </summary>
        /// <param name="nodeIdentifier">节点标识</param>
        /// <param name="count">获取前几条信息内容</param>
        /// <param name="includeChildNodes">是否包含子节点中的数据</param>
        /// <param name="initExtendContent">是否初始化对象的扩展属性值</param>
        public IEnumerable<T> GetCachedLatestList(string nodeIdentifier, int count, bool includeChildNodes = true, bool initExtendContent = false)
        {
            // Cached twin of the current-site GetLatestList; only the useCachedData flag differs.
            return GetList(nodeIdentifier, SiteContext.Current.SiteId, count, includeChildNodes, initExtendContent, orderBy: "PublishTime desc", useCachedData: true);
        }

        /// <summary>
        /// 获取指定站点、指定节点所有子级节点的文章（按发布时间排序）
        /// </summary>
        /// <param name="nodeIdentifier">节点标识</param>
        /// <param name="siteId">站点Id</param>
        /// <param name="count">获取前几条信息内容</param>
        /// <param name="includeChildNodes">是否包含子节点中的数据</param>
        /// <param name="initExtendContent">是否初始化对象的扩展属性值</param>
        public IEnumerable<T> GetLatestList(string nodeIdentifier, int siteId, int count, bool includeChildNodes = true, bool initExtendContent = false)
        {
            // Lets callers read a node on another site, since siteId is taken from the argument
            // instead of SiteContext.
            return GetList(nodeIdentifier, siteId, count, includeChildNodes, initExtendContent, orderBy: "PublishTime desc");
        }

        /// <summary>
        /// 获取指定站点、指定节点所有子级节点的文章（按发布时间排序,并缓存）
        /// </summary>
        /// <param name="nodeIdentifier">节点标识</param>
        /// <param name="siteId">站点Id</param>
        /// <param name="count">获取前几条信息内容</param>
        /// <param name="includeChildNodes">是否包含子节点中的数据</param>
        /// <param name="initExtendContent">是否初始化对象的扩展属性值</param>
        public IEnumerable<T> GetCachedLatestList(string nodeIdentifier, int siteId, int count, bool includeChildNodes = true, bool initExtendContent = false)
        {
            // Cached twin of the explicit-site GetLatestList; only the useCachedData flag differs.
            return GetList(nodeIdentifier, siteId, count, includeChildNodes, initExtendContent, orderBy: "PublishTime desc", useCachedData: true);
        }

        /// <summary>
        /// 根据节点标识，返回用于展示的内容列表
        /// </summary>
        /// <param name="nodeIdentifier">节点标识</param>
        /// <param name="count">输出信息内容的数量</param>
        /// <param name="includeChildNodes">是否获取节点子级节点下的数据</param>
        /// <param name="initExtendContent">是否初始化对象的扩展属性值</param>
        /// <param name="orderBy">排序方式</param>
        /// <param name="where">附加查询条件</param>
        /// <param name="useSimpleModelList">指示是否用简化模型</param>
        public IEnumerable<T> GetList(string nodeIdentifier, int count, bool includeChildNodes = true, bool initExtendContent = false, string orderBy = "", Expression<Func<T, bool>> @where = null, bool useSimpleModelList = true)
        {
            // Passes where and useSimpleModelList by name because the target overload has
            // useCachedData ahead of where, as the call in GetCachedList shows.
            return GetList(nodeIdentifier, SiteContext.Current.SiteId, count, includeChildNodes, initExtendContent, orderBy, where: where, useSimpleModelList: useSimpleModelList);
        }

        /// <summary>
        /// Cached variant of the current-site GetList. Unlike that one, it takes no
        /// useSimpleModelList, so the target overload's default for it applies.
        /// </summary>
        public IEnumerable<T> GetCachedList(string nodeIdentifier, int count, bool includeChildNodes = true, bool initExtendContent = false, string orderBy = "", Expression<Func<T, bool>> @where = null)
        {
            // The positional @where after the named useCachedData compiles only because
            // useCachedData sits in its own position, so where fills the next parameter slot.
            // Reordering the target's parameters would shift it silently.
            return GetList(nodeIdentifier, SiteContext.Current.SiteId, count, includeChildNodes, initExtendContent, orderBy, useCachedData: true, @where);
        }


        /// <summary>
        /// 根据节点标识，返回用于展示的分页内容列表
        /// <para>数据列表自动分页，每页多少由节点设置来进行，获取那一页的数据由前台url参数来进行，参数名为p，注意：当一个节点调用了2个以上该方法时，由于直接读取p参数，将造成2个地方都会分页到p参数的那一页</para>
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="initExtendContent">是否初始化对象的扩展属性值</param>
        public IEnumerable<T> GetPagedList(Node node, bool initExtendContent = false)
        {
            // Page size comes from the node's ContentPageSize, child nodes are always included,
            // and the order is newest first. The page number itself is resolved inside the full
            // overload.
            return GetPagedList(node, node.ContentPageSize, includeChildNodes: true, initExtendContent: initExtendContent, sortExpression: "PublishTime desc");
        }

        /// <summary>
        /// 根据节点标识，返回用于展示的分页内容列表
        /// <para>数据列表自动分页，每页多少由节点设置来进行，获取那一页的数据由前台url参数来进行，参数名为p，注意：当一个节点调用了2个以后该方法时，由于直接读取p参数，将造成2个地方都会分页到p参数的那一页</para>
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="count">每页的数据量</param>
        /// <param name="includeChildNodes">是否获取节点子级节点下的数据</param>
        /// <param name="initExtendContent">是否初始化对象的扩展属性值</param>
        /// <param name="sortExpression">排序方式</param>
        /// <param name="where">附加查询条件</param>
        public IEnumerable<T> GetPagedList(Node node, int count, bool includeChildNodes = true, bool initExtendContent = false, string sortExpression = "", Expression<Func<T, bool>> where = null)
        {
            // Local alias of the injected generic content service, used by both query branches
            // below.
            var genericContentService = this.genericContentService;
            var list = new List<T>();

            // An empty sort expression falls back to the node's own sort condition, so passing ""
            // honours the node setting.
            if (string.IsNullOrEmpty(sortExpression))
            {
                sortExpression = GetNodeSortCondition(node);
            }

            //获取附加条件where
            if (where == null)
            {
                where = PredicateBuilder.True<T>();
            }

            // GetPageCount may replace the requested count based on the node. Both size and index
            // are resolved before branching, so the reference path and the ordinary path page the
            // same way.
            count = GetPageCount(count, node);
            var pageIndex = GetPageIndex();

            // A node whose NodeReferenceCount is above zero pulls content from the nodes it
            // references: the node-id expression is ANDed into where, content is queried without a
            // node id, and ReplaceDataNode rewrites the results using the reference relation. Any
            // other node is queried by node.NodeId and includeChildNodes directly.
            IEnumerable<T> result;
            //判断节点类型
            if (node.NodeReferenceCount > 0)
            {
                //引用节点
                //获取节点数组ids
                var nodeIds = GetReferenceNodeIdsExpression(node, includeChildNodes, true);
                where = where.And(nodeIds);

                //根据引用节点获取节点被引用的关系
                var refInfo = NodeReferenceRelationService.GetNodeReferenceRelation(node);

                // On this path, node scoping comes only from the ANDed id expression, since this
                // GetList overload takes no node id.
                result = genericContentService.GetList(count, pageIndex, where, sortExpression);
                // ToList fixes the rewritten items in a list, so InitListExtendContent and the
                // copy loop below work on the same objects.
                result = ReplaceDataNode(result, refInfo).ToList();

            }
            else
            {
                //数据或者扩展节点
                result = genericContentService.GetList(count, pageIndex, node.NodeId, includeChildNodes, where, sortExpression).Cast<T>();
            }

            // Extended field values are loaded only on request, and only for the items of the
            // current page.
            if (initExtendContent)
            {
                InitListExtendContent(result);
            }

            // Copying into a fresh List hands callers a concrete list, whichever branch produced
            // the result sequence.
            foreach (var item in result)
            {
                list.Add(item);
            }

            return list;
        }

        /// <summary>
        /// 根据节点标识，返回用于管理投稿内容列表
        /// </summary>
        /// <param name="outputCount">获取前几条信息内容</param>
        /// <param name="where">附加查询条件</param>
        /// <param name="orderBy">排序方式</param>
        public IPagedList<T> GetUserSubmissionPagedList(int outputCount, Expression<Func<T, bool>> where, string orderBy)
        {
            // A null where becomes an always-true predicate, so every row is eligible.
            if (where == null)
            {
                where = PredicateBuilder.True<T>();
            }

            // Without an explicit order, the most recently created submissions come first.
            if (string.IsNullOrEmpty(orderBy))
            {
                orderBy = "CreateTime Desc";
            }

            // Calls the three-argument GetPagedList(count, where, orderBy), not the node-based
            // overloads above, so no node scoping or reference handling happens here; outputCount
            // becomes its first argument.
            return GetPagedList(outputCount, where, orderBy);
        }

        #endregion

        #region GetSelf方法

        /// <summary>
        /// 返回我创建的没有审核通过的稿件数量
        /// </summary>
        public int GetMySubmissionCount()
        {
            // Site and user are read into locals first, so the expression below captures plain
            // values rather than calls.
            var siteId = SiteContext.Current.SiteId;
            var userId = userProvider.GetCurrentUserId();

            // Leaves out Status -1, the value GetMyDraftCount counts, and Status -3, and keeps
            // only rows whose ActualContentId is null or zero. Status is cast to int so it can be
            // compared with these raw numbers.
            Expression<Func<T, bool>> where =
                m => m.BelongSiteId == siteId
                && m.UserId == userId
                && (int)m.Status != -1
                && (int)m.Status != -3
                && (m.ActualContentId == null || m.ActualContentId == 0);

            // Returns the number of rows matching the predicate, 0 when the current user has none
            // on this site.
            return Count(where);
        }
        /// <summary>
        /// 返回我创建的还未提交审核的稿件数量
        /// </summary>
        public int GetMyDraftCount()
        {
            var siteId = SiteContext.Current.SiteId;
            var userId = userProvider.GetCurrentUserId();

            // Drafts are exactly the Status -1 rows, the value GetMySubmissionCount excludes, so
            // the two counts never include the same row.
            Expression<Func<T, bool>> where =
                m => m.BelongSiteId == siteId
                && m.UserId == userId
                && (int)m.Status == -1
                && (m.ActualContentId == null || m.ActualContentId == 0);

            return Count(where);
        }
        #endregion

        #region 其他方法
        /// <summary>
        /// 根据内容ID更新浏览次数
        /// </summary>
        /// <param name="id">内容ID</param>
        public void UpdateHits(int id)
        {
            // Each provider branch increments Hits with a single UPDATE and never loads the
            // entity. Because id is an int, interpolating it puts only digits into the SQL. The
            // provider is checked on every call rather than read from quot.
            if (Repository.DbContext.Database.IsMySql())
            {
                // The table name comes from the EF model mapping of T, so each content type
                // updates its own table.
                string tableName = Repository.DbContext.Model.FindEntityType(typeof(T)).GetTableName();
                // MySQL receives bare table and column names.
                Repository.DbContext.Database.ExecuteSqlRaw($"UPDATE {tableName} set Hits=Hits+1 where ContentId={id}");
            }
            else if (Repository.DbContext.Database.IsDm())
            {
                string tableName = Repository.DbContext.Model.FindEntityType(typeof(T)).GetTableName();
                // On Dm, only the table name is quoted; the Hits and ContentId columns stay bare.
                Repository.DbContext.Database.ExecuteSqlRaw($"UPDATE \"{tableName}\" set Hits=Hits+1 where ContentId={id}");
            }
            else if (Repository.DbContext.Database.IsOracle())
            {
                string tableName = Repository.DbContext.Model.FindEntityType(typeof(T)).GetTableName();
                // Oracle gets the table and both columns quoted. Quoted identifiers are case
                // sensitive there, so "Hits" matches only a column stored with that exact case,
                // not one stored as HITS.
                Repository.DbContext.Database.ExecuteSqlRaw($"UPDATE \"{tableName}\" set \"Hits\"=\"Hits\"+1 where \"ContentId\"={id}");
            }
            else if (Repository.DbContext.Database.IsNpgsql())
            {
                string tableName = Repository.DbContext.Model.FindEntityType(typeof(T)).GetTableName();
                // Same quoting as Oracle. In PostgreSQL unquoted names fold to lower case, so the
                // quotes keep the mixed-case names intact.
                Repository.DbContext.Database.ExecuteSqlRaw($"UPDATE \"{tableName}\" set \"Hits\"=\"Hits\"+1 where \"ContentId\"={id}");
            }
            else
            {
                // Any other provider, Kdbndp included, uses a batch Update extension on the DbSet.
                // It computes the new Hits from each matching row's current value, for rows whose
                // ContentId equals id.
                Repository.DbSet
                    .Where(x => x.ContentId == id)
                    .Update(x => new T() { Hits = x.Hits + 1 });
            }
          

        }
        #endregion
    }
}
