/*
 * Deletes content items, advances an item through its node's audit process, and builds filtered,
 * sorted, paged or projected queries from grid search parameters. Both delete paths first detach
 * copies that point at the deleted items through SourceId, then write one deleted-info record per
 * item, then run the virtual delete step before the base delete. The query methods combine a
 * dynamic string constraint and its parameter values from Seeker with an optional expression tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic
        where T : class, IContent, new()
    {
        public override void BatchDelete(ICollection<int> ids)
        {
            // The ids are matched against SourceId here, which finds copies made from the items
            // being deleted. Those copies get SourceId 0 and AutoSync false, so they stay as
            // standalone rows instead of pointing at removed content.
            var dataIds = GetMany(x => ids.Contains(x.SourceId)).Select(x => x.ContentId).ToList();
            if (dataIds.Any())
            {
                BatchUpdate(x => dataIds.Contains(x.ContentId), x => new T { SourceId = 0, AutoSync = false });
            }

            var entityList = GetMany(x => ids.Contains(x.ContentId)).ToList();
            foreach (var entity in entityList)
            {
                // When no node or site is found, the site id falls back to the entity's
                // SourceSiteId and the mold id to 0.
                var node = contentNodeLogic.GetEntity(x => x.NodeId == entity.NodeId.Value);
                var site = node == null ? null : siteLogic.GetEntity(x => x.SiteId == node.SiteId);
                var siteId = site?.SiteId ?? entity.SourceSiteId.Value;
                var moldId = node?.MoldId ?? 0;
                // The record is built before the base delete runs, so title, inputter, creation
                // time and histories are read while the row still exists.
                var record = new DeletedInfoRecord(entity.ContentId, siteId, entity.Title, entity.Inputter, entity.CreateTime, GetHistoriesById(entity.ContentId), moldId);
                deletedInfoRecorder.Create(record, GetDeletedRecordType());
            }

            // The virtual delete step runs before the rows themselves are removed by the base
            // delete.
            BatchDeleteVirtual(ids);

            base.BatchDelete(ids);
        }

        public override void Delete(int id)
        {
            // This is the single-id form of the same detach step: copies whose SourceId equals id
            // are unlinked.
            var dataIds = GetMany(x => x.SourceId == id).Select(x => x.ContentId).ToList();
            if (dataIds.Any())
            {
                BatchUpdate(x => dataIds.Contains(x.ContentId), x => new T { SourceId = 0, AutoSync = false });
            }

            var entity = GetEntity(id);
            var node = contentNodeLogic.GetEntity(x => x.NodeId == entity.NodeId);
            // An entity with a node takes its site from that node; one without a node uses
            // SourceSiteId, or 0 when that is null.
            var siteId = entity.NodeId.HasValue ? node.SiteId : entity.SourceSiteId.GetValueOrDefault();
            var moldId = node?.MoldId ?? 0;

            if (string.IsNullOrEmpty(entity.Inputter))
            {
                // An empty inputter is replaced by the name of the administrator with id 1 for the
                // record, and it stays null if that administrator is not found.
                entity.Inputter = administratorLogic.GetEntity(1)?.AdministratorName;
            }

            var record = new DeletedInfoRecord(entity.ContentId, siteId, entity.Title, entity.Inputter, entity.CreateTime, GetHistoriesById(id), moldId);
            deletedInfoRecorder.Create(record, GetDeletedRecordType());

            DeleteVirtual(id);

            base.Delete(id);
        }

        public void AuditProcess(T model, bool isRelease = false)
        {
            // isRelease only selects the status set when the final level is reached: Approve for a
            // release, ApproveWait otherwise.
            var status = isRelease ? Status.Approve : Status.ApproveWait;
            var hasPermission = false;
            // The model changes only if at least one returned step level passes the permission
            // check and the node's audit process exists; in every other case, including an empty
            // list, nothing is touched.
            var levelList = auditProcessStepLogic.GetAuditProcessStepStatus(model.NodeId.Value);
            if (levelList?.Any() ?? false)
            {
                foreach (var level in levelList)
                {
                    if (CheckAuditProcessPermission(model, level))
                    {
                        hasPermission = true;
                        break;
                    }
                }

                if (hasPermission)
                {
                    var node = contentNodeLogic.GetEntity(c => c.NodeId == model.NodeId);
                    var auditProcess = auditProcessLogic.GetEntity(node.AuditProcessId ?? 0);
                    if (auditProcess != null)
                    {
                        var auditLevel = auditProcess.AuditProcessLevel;
                        if (!auditProcess.IsStepAudit)
                        {
                            // AuditProcessStepStatus counts levels already passed. With auditLevel
                            // 3, step 0 gives Audit and step 1, step 1 gives Audit and step 2, and
                            // step 2 gives the final status and resets the step to 0. A set
                            // IsNotApprove flag is cleared instead of advancing the step.
                            var reachedLastLevel = false;
                            if (model.AuditProcessStepStatus + 1 < auditLevel)
                            {
                                model.Status = Status.Audit;
                            }
                            else if (model.AuditProcessStepStatus + 1 == auditLevel && !model.IsNotApprove)
                            {
                                model.Status = status;
                                model.AuditProcessStepStatus = 0;
                                reachedLastLevel = true;
                            }

                            if (model.IsNotApprove)
                            {
                                model.IsNotApprove = false;
                            }
                            else if (!reachedLastLevel)
                            {
                                model.AuditProcessStepStatus++;
                            }
                        }
                        else
                        {
                            // Step audit jumps to the highest permitted level. With levels {0,1}:
                            // for auditLevel 3, max+1 = 2 < 3, so Status is Audit and the step is
                            // 2; for auditLevel 2, the final status is set and the step resets to
                            // 0. When max+1 exceeds auditLevel, the status is left as it is.
                            var maxValue = levelList.Max();
                            if (maxValue + 1 < auditLevel)
                            {
                                model.Status = Status.Audit;
                                model.AuditProcessStepStatus = maxValue + 1;
                            }
                            else if (maxValue + 1 == auditLevel)
                            {
                                model.Status = status;
                                model.AuditProcessStepStatus = 0;
                            }

                            if (model.IsNotApprove)
                            {
                                model.IsNotApprove = false;
                            }
                        }
                    }
                }
            }
        }

        public override IPagedList<T> GetPagedListByComplexFilter(PageSearchParameters gridParameters, Expression<Func<T, bool>> expression, params Expression<Func<T, object>>[] includes)
        {
            Expression<Func<T, bool>> complexExpression = null;
            var seeker = new Seeker<T>(gridParameters, this as IFilterConstraintProvider);
            // Seeker yields a dynamic LINQ string with its parameter values, plus an optional
            // expression; the caller's expression is ANDed onto that expression, or used alone.
            var constraint = seeker.GetComplexFilterConstraint(out var values, ref complexExpression);
            if (expression != null)
            {
                complexExpression = complexExpression == null ? expression : complexExpression.And(expression);
            }

            var orderConstraint = seeker.GetOrderConstraint();
            //获得查询项
            IQueryable<T> queryableSet = null;
            if (includes != null && includes.Length > 0)
            {
                queryableSet = Repository.DbSet.Include(includes).Where(constraint, values);
            }
            else
            {
                queryableSet = Repository.DbSet.Where(constraint, values);
            }

            if (complexExpression != null)
            {
                queryableSet = queryableSet.Where(complexExpression);
            }

            // Ordering is applied before the count and paging, so every page slices one stable
            // order. The count covers the whole filtered set.
            queryableSet = queryableSet.OrderBy(orderConstraint);
            var count = queryableSet.Count();
            var pagedList = new PagedList<T>(queryableSet, gridParameters.PageIndex, gridParameters.PageSize, count);
            // Subset is filled only when rows exist, from the page's queryable converted to simple
            // models.
            if (count > 0)
                pagedList.Subset = ConvertToSimpleModelList(pagedList.QueryableDateSet).ToList();

            return pagedList;
        }


        /// <summary>
        /// The command timeout rises to 300 seconds when any rule in any group filters on the
        /// Content field. On a DbContext this applies to commands that run later on that same
        /// context.
        /// </summary>
        public void SetTimeoutForSearchContent(PageSearchParameters searchParameters)
        {
            var conditionAdvance = false;
            var groups = searchParameters?.Where?.Groups;
            if (groups != null)
            {
                foreach (var group in groups)
                {
                    if (group != null && group.Rules != null)
                    {
                        if (group.Rules.Any(c => c.Field.Equals("Content")))
                        {
                            conditionAdvance = true;
                            break;
                        }
                    }
                }
            }

            if (conditionAdvance)
                Repository.DbContext.Database.SetCommandTimeout(300);
        }

        public virtual IQueryable<TResult> GetManyWithSelector<TResult>(ISearchParameters searchParameters, Expression<Func<T, bool>> expression, Expression<Func<T, TResult>> selector)
        {
            //获得查询约束
            var seeker = new Seeker<T>(searchParameters, this as IFilterConstraintProvider);
            Expression<Func<T, bool>> complexExpression = null;
            var constraint = seeker.GetComplexFilterConstraint(out var values, ref complexExpression);
            if (complexExpression != null)
            {
                expression = expression.And(complexExpression);
            }

            // The result is a deferred, no-tracking query: nothing runs until the caller
            // enumerates it. The caller's expression is applied directly, ahead of the Seeker
            // constraint, then the results are ordered and projected through selector.
            var dataSet = Repository.DbSet
                .AsNoTracking()
                .Where(expression)
                .Where(constraint, values)
                .OrderBy(seeker.GetOrderConstraint())
                .Select(selector);

            return dataSet;
        }
    }
}
