/*
 * Provides the shared content operations: an audit-permission check, lookup of the neighbouring
 * content in the same node by ContentId, mapping content ids to node ids, pushing one update to
 * synced copies and queuing index refreshes, and counting a node's live content. Data access goes
 * through the inherited GetEntity, FirstOrDefault, Count, GetMany and BatchUpdate members,
 * together with contentNodeLogic and auditProcessLogic. GetNodeContentSum also reads the current
 * site from SiteContext, so it needs a site context to be set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using DradeZo.Foundation.Data;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Search;
using DradeZo.Foundation;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage;
using DradeZo.Modules.DepartmentManage;
using DradeZo.Infrastructure;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 内容管理中，所有内容模块的业务逻辑父类，提供公共的内容相关业务逻辑。如取前后内容；内容审核过程的实现等等
    /// <seealso cref="DradeZo.Foundation.Web.BaseLogic&lt;TEntity, TRepository&gt;" />
    /// <seealso cref="DradeZo.Modules.ContentManage.Admin.BusinessLogic.IContentLogic" />
    /// <typeparam name="T">内容实体类型</typeparam>
    /// </summary>
    public partial class BaseContentLogic<T> : BaseLogic<T, GenericRepository<T,ContentManageDbContext>>, IContentLogic
        where T : class,IContent,new()
    {

        #region 审核内容状态

        /// <summary>
        /// 检查是否有审核流程中指定步骤的审核权限
        /// </summary>
        /// <param name="status">新的状态编号</param>
        /// <param name="model">内容模块</param>
        /// <returns></returns>
        public bool CheckAuditProcessPermission(T model, int status)
        {
            // NodeId.Value throws if the content has no node, and the node is assumed to exist.
            Node node = contentNodeLogic.GetEntity(x => x.NodeId == model.NodeId.Value)!;

            // A permission is only possible while the content is neither approved nor awaiting
            // approval and its node has an audit process. In every other case the method falls
            // through to false.
            if (!model.IsApprove() && model.Status != Status.ApproveWait && node.AuditProcessId.HasValue)
            {
                AuditProcess auditProcess = auditProcessLogic.GetEntity(x => x.AuditProcessId == node.AuditProcessId.Value)!;

                // When the process is not in step mode, the requested status must match the
                // current step exactly. When the process is in step mode, any higher status is
                // also accepted.
                var isStepAudit = auditProcess.IsStepAudit;
                //逐级审核
                if (!isStepAudit)
                {
                    // The target is the current step, or one step lower if the content was
                    // rejected. For example, at step 2 only status 2 passes, but after a rejection
                    // only status 1 passes.
                    if ((status == model.AuditProcessStepStatus && !model.IsNotApprove) || (status == model.AuditProcessStepStatus - 1 && model.IsNotApprove))
                    {
                        return true;
                    }
                }
                //越级审核
                else
                {
                    // This is a lower bound rather than an exact match. For example, at step 2
                    // after a rejection, statuses 1, 2, 3 and above are all accepted.
                    if ((status >= model.AuditProcessStepStatus && !model.IsNotApprove) || (status >= model.AuditProcessStepStatus - 1 && model.IsNotApprove))
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        #endregion
        #region 不集成IContent接口的load

        /// <summary>
        /// 分页取数据 不集成IContent接口
        /// </summary>
        /// <param name="searchParameters">查询参数</param>
        /// <returns></returns>
        public IEnumerable<T> GetManyWithoutOrderBy(ISearchParameters searchParameters)
        {
            var seeker = new Seeker<T>(searchParameters);
            // The filter is built from the search parameters. The ordering argument is null, so
            // rows come back in whatever order the repository gives.
            return Repository.GetMany(seeker.GetSimpleFilterConstraint(out var parameters), parameters, null);
        }

        #endregion

        #region 取前后内容

        /// <summary>
        /// 获取前一篇内容
        /// </summary>
        /// <param name="id">内容编号</param>
        /// <returns></returns>
        public T? PreviousContent(int id)
        {
            T model = GetEntity(id)!;

            // Sorting descending and taking the first row gives the highest lower id in the same
            // node. With ids 3, 7 and 9, current 9 gives 7. If there is no such row, the result is
            // null.
            return FirstOrDefault(x => x.NodeId == model.NodeId && x.ContentId < model.ContentId, "ContentId DESC");
        }

        /// <summary>
        /// 获取后一篇内容
        /// </summary>
        /// <param name="id">内容编号</param>
        /// <returns></returns>
        public T? NextContent(int id)
        {
            T model = GetEntity(id)!;

            // Sorting ascending gives the smallest higher id. With ids 3, 7 and 9, current 3 gives
            // 7.
            return FirstOrDefault(x => x.NodeId == model.NodeId && x.ContentId > model.ContentId, "ContentId ASC");
        }

        /// <summary>
        /// 判断是否存在前一篇内容
        /// </summary>
        /// <param name="entity">内容实体</param>
        /// <returns></returns>
        public bool HasPreviousContent(T entity)
        {
            // Unlike PreviousContent, this uses the passed entity as it is, without reloading it,
            // and only checks whether any lower id exists in the node.
            return Count(x => x.NodeId == entity.NodeId && entity.ContentId > x.ContentId) > 0;
        }

        /// <summary>
        /// 判断是否存在后一篇内容
        /// </summary>
        /// <param name="entity">内容实体</param>
        /// <returns></returns>
        public bool HasNextContent(T entity)
        {
            return Count(x => x.NodeId == entity.NodeId && entity.ContentId < x.ContentId) > 0;
        }



        #endregion

        #region 根据内容Ids获取栏目Ids
        /// <summary>
        /// 根据内容Ids获取栏目Ids
        /// </summary>
        /// <param name="contentIds">内容编号</param>
        public int[] GetContentNodeIds(ICollection<int> contentIds)
        {
            // A content with no node maps to 0, so 0 can appear in the result. Distinct removes
            // repeated node ids, and empty input gives an empty array.
            var query = GetMany(x => contentIds.Contains(x.ContentId)).Select(c => c.NodeId ?? 0).Distinct();
            return query.ToArray();
        }
        #endregion

        #region 获取实例

        /// <summary>
        /// 获取实例
        /// </summary>
        public IContent? GetContentEntity(int contentId)
        {
            return GetEntity(contentId)!;
        }
        #endregion

        #region 更新同步内容

        /// <summary>
        /// 更新同步内容
        /// </summary>
        /// <param name="model">内容模型</param>
        /// <param name="updateExpression">属性更新表达式</param>
        public void AutoSyncContent(T model, Expression<Func<T, T>> updateExpression)
        {
            List<int> syncIds = GetSyncContentIds(model.ContentId);

            if (syncIds.Any())
            {
                // Applies the same update expression to every synced copy. The given model itself
                // is only changed if its id is in that list.
                BatchUpdate(x => syncIds.Contains(x.ContentId), updateExpression);
            }

            // Runs after the update, so only the copies that are approved now get index update
            // instructions.
            List<int> ids = GetMany(x => syncIds.Contains(x.ContentId) && x.Status == Status.Approve).Select(x => x.ContentId).ToList();

            if (ids.Any())
            {
                indexInstructionProvider.BatchAddUpdateInstruction(GetIndexContentProviderName(), ids);
            }
        }
        #endregion

        #region 栏目内容数
        /// <summary>
        /// 栏目内容数 公共模块方法
        /// </summary>
        /// <param name="moldId">当前栏目的模型编号</param>
        /// <param name="nodeId">栏目编号</param>
        /// <returns></returns>
        public object GetNodeContentCount(int moldId, int nodeId)
        {
            int count = GetNodeContentSum(moldId, nodeId);
            // Wraps the number in an anonymous object with a single count property.
            return new { count };
        }

        /// <summary>
        /// 栏目内容数
        /// </summary>
        /// <param name="moldId">模型ID</param>
        /// <param name="nodeId">栏目编号</param>
        /// <returns></returns>
        public int GetNodeContentSum(int moldId, int nodeId)
        {
            int siteId = SiteContext.Current.SiteId;
            // The node ids returned for this node and model limit which contents are counted.
            var permissionNodeIds = contentNodeLogic.GetNodeIds(nodeId, moldId);
            // Counts only contents of the current site whose node has the given model, that are
            // not archived and not deleted.
            return Count(a => a.Node!.MoldId == moldId && a.Node!.SiteId == siteId && permissionNodeIds.Contains(a.NodeId!.Value) && a.Archived == false && a.Status != Status.Deleted);
        }
        #endregion
    }
}
