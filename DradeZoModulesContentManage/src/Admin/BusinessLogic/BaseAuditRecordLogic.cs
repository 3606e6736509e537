/*
 * Keeps the audit-trail rows of one content type in line with content moves and deletions, and
 * builds lists of audited content for the admin screens. The update and delete methods run batch
 * operations against the cached repository for the record type T and then clear the cache.
 * GetAllStepsNameByLevel asks the two injected audit-process logics for the step names of a site's
 * process at a given level. The two list methods ignore T: they pick a record set and a content
 * set from the shared DbContext by MoldType. They then join, group and filter these in memory.
 */
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;


namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// T fixes which audit-record table the batch methods touch. new() is needed because the batch
    /// updates build a fresh T as the template of the columns to set.
    /// </summary>
    public class BaseAuditRecordLogic<T> : CachedBaseLogic<T, GenericCachedRepository<T, ContentManageDbContext>>
        where T : class, IAuditRecord, new()
    {
        /// <summary>
        /// Used only by GetAllStepsNameByLevel, together with the step logic below, to turn a
        /// process level into its ordered step names.
        /// </summary>
        private readonly AuditProcessLogic auditProcessLogic;
        private readonly AuditProcessStepLogic auditProcessStepLogic;


        public BaseAuditRecordLogic(GenericCachedRepository<T, ContentManageDbContext> repository,
                                    AuditProcessLogic auditProcessLogic,
                                    AuditProcessStepLogic auditProcessStepLogic)
            : base(repository)
        {
            this.auditProcessLogic = auditProcessLogic;
            this.auditProcessStepLogic = auditProcessStepLogic;
        }

        /// <summary>
        /// Moves every audit record of the content from oldNodeId to the content's current node.
        /// model.NodeId must have a value, since the update reads model.NodeId.Value.
        /// </summary>
        public void UpdateAuditRecord(IContent model,int oldNodeId)
        {

            // Only the NodeId set in the template is meant to change on the matched rows;
            // ContentId in the filter keeps other content at the same node untouched.
            BatchUpdate(a => a.NodeId == oldNodeId && a.ContentId == model.ContentId,
                m => new T { NodeId = model.NodeId.Value });
            // The batch runs as one statement outside the cached entities, so the cache is emptied
            // to stop later reads returning the old node.
            ClearCache();

        }

        /// <summary>
        /// Used when content leaves oldNodeId. Records that belong to a process step are dropped,
        /// while records with no step are kept and moved to newNodeId. newNodeId must have a value
        /// when the update runs.
        /// </summary>
        public void DeleteOtherAuditRecord(IContent model,int? newNodeId, int oldNodeId)
        {
            // Matches records that carry a step (AuditProcessSteps not null), so only step-bound
            // history at the old node is removed.
            BatchDelete(a => a.AuditProcessSteps != null &&
                               a.ContentId == model.ContentId &&
                               a.NodeId == oldNodeId);
            // The complement of the delete above: rows with no step survive and are retargeted.
            // Together the two batches leave no record of this content at oldNodeId.
            BatchUpdate(a => a.NodeId == oldNodeId &&
                               a.ContentId == model.ContentId && a.AuditProcessSteps == null,
                m => new T { NodeId = newNodeId.Value });
            ClearCache();
        }

        /// <summary>
        /// Removes every audit record of the content at oldNodeId, whatever its step, and then
        /// clears the cache.
        /// </summary>
        public void DeleteAllAuditRecord(IContent model, int oldNodeId)
        {
            BatchDelete(a =>a.ContentId == model.ContentId &&
                               a.NodeId == oldNodeId);
            ClearCache();
        }

        /// <summary>
        /// Deletes only the records at either of two step values. For example, step1 = 1 and step2
        /// = 2 removes rows at steps 1 and 2 and keeps a row at step 3.
        /// </summary>
        public void DeleteAuditRecordByStep(IContent model, int oldNodeId,int step1,int step2)
        {
            BatchDelete(a => a.ContentId == model.ContentId &&
                                         a.NodeId == oldNodeId && (a.AuditProcessSteps == step1 || a.AuditProcessSteps == step2));
            ClearCache();
        }

        /// <summary>
        /// Returns the step names of the current site's audit process for a level. Level 0
        /// short-circuits to one fixed name without a lookup.
        /// </summary>
        public List<string> GetAllStepsNameByLevel(int level)
        {
            var allStepNames = new List<string>();

            // Level 0 needs no configured process, so the list holds exactly one fixed entry.
            if (level ==0)
            {
                allStepNames.Add("终审");
            }
            else
            {
                // The lookup is scoped to SiteContext.Current, so the same level can map to
                // different processes on different sites.
                var auditProcess = auditProcessLogic.GetEntity(x => x.AuditProcessLevel == level && x.SiteId==SiteContext.Current.SiteId);
                if (auditProcess != null)
                {
                    // When no process matches, this branch is skipped and the caller gets an empty
                    // list, not null. Names come back in the order GetMany yields the steps.
                    allStepNames =
                        auditProcessStepLogic.GetMany(x => x.AuditProcessId == auditProcess.AuditProcessId).Select(x=>x.AuditProcessStepName).ToList();
                }
            }

            return allStepNames;
        }

        /// <summary>
        /// Returns one page of approved or waiting content that has audit records, with one row per
        /// content and node. Each row is stamped with the latest audit time. T plays no part here;
        /// moldType alone chooses the tables.
        /// </summary>
        public IPagedList<object> GetArticlePageList(int[] nodeIds, PageSearchParameters searchParameters, MoldType moldType)
        {
            IPagedList<object> result = null;
            IQueryable<IAuditRecord> iAuditRecords = null;
            IQueryable<IContent> iContents = null;
            // Each supported MoldType maps to its own audit-record set and its matching content
            // set. Both are read through the IAuditRecord and IContent interfaces, so one query
            // body serves all six.
            switch (moldType)
            {

                case MoldType.Article:
                    iAuditRecords = Repository.DbContext.ArticleAuditRecords;
                    iContents = Repository.DbContext.Articles;
                    break;
                case MoldType.Photo:
                    iAuditRecords = Repository.DbContext.PhotoAuditRecords;
                    iContents = Repository.DbContext.Photos;
                    break;
                case MoldType.Video:
                    iAuditRecords = Repository.DbContext.VideoAuditRecords;
                    iContents = Repository.DbContext.Videos;
                    break;
                case MoldType.Content:
                    iAuditRecords = Repository.DbContext.ContentAuditRecords;
                    iContents = Repository.DbContext.Contents;
                    break;
                case MoldType.PublicInformation:
                    iAuditRecords = Repository.DbContext.PublicInformationAuditRecords;
                    iContents = Repository.DbContext.PublicInformations;
                    break;
                case MoldType.Archive:
                    iAuditRecords = Repository.DbContext.ArchiveAuditRecords;
                    iContents = Repository.DbContext.Archives;
                    break;
                default: break;


            }
            // A null nodeIds means no node restriction. The two branches differ only in that
            // filter, so any change to the projection, filters or paging must be made in both.
            if (nodeIds == null)
            {

                // The inner join drops content with no audit record. The status test keeps only
                // Approve and ApproveWait content, so content in any other status never shows up.
                var query = from a in iAuditRecords
                            join b in iContents on a.ContentId equals b.ContentId
                            where b.Status == Status.Approve || b.Status == Status.ApproveWait
                            select new { a, b };

                // Only the column projection runs in the database. After AsEnumerable, grouping,
                // filtering, sorting and paging all run in memory over every joined row. Rows are
                // grouped on the content fields, without AuditTime and UserId. CreateTime becomes
                // the latest audit time and UserId the largest value. For example, content 7
                // audited three times yields one row whose CreateTime is the last of the three
                // audit times.
                var auditedContents = query.Select(item => new
                {
                    item.a.ContentId,
                    item.b.Title,
                    item.b.NodeId,
                    item.b.Inputter,
                    item.b.PublicationForm,
                    item.b.SecretMatters,
                    item.b.Department,
                    item.a.AuditTime,
                    item.b.UserId
                }).AsEnumerable().GroupBy(g => new
                {
                    g.ContentId,
                    g.Title,
                    g.NodeId,
                    g.PublicationForm,
                    g.SecretMatters,
                    g.Department,
                    g.Inputter
                }).Select(g => new
                {
                    ContentId = g.Select(o => o.ContentId).FirstOrDefault(),
                    Title = g.Select(o => o.Title).FirstOrDefault(),
                    NodeId = g.Select(o => o.NodeId).FirstOrDefault(),
                    Inputter = g.Select(o => o.Inputter).FirstOrDefault(),
                    PublicationForm = g.Select(o => o.PublicationForm).FirstOrDefault(),
                    SecretMatters = g.Select(o => o.SecretMatters).FirstOrDefault(),
                    Department = g.Select(o => o.Department).FirstOrDefault(),
                    CreateTime = g.Select(o => o.AuditTime).Max(),
                    UserId = g.Select(o => o.UserId).Max()
                });


                // Each group contributes one filter, chosen by its first rule's field, compared
                // without regard to case. Fields other than title and createtime are ignored.
                // Every group must hold at least one rule, or Rules[0] throws.
                if (searchParameters.Where != null && searchParameters.Where.Groups.Any())
                    foreach (var item in searchParameters.Where.Groups)
                    {
                        // rule is declared inside the loop, so each deferred Where keeps its own
                        // rule even though the filters only run when the list is materialised
                        // below.
                        ConstraintRule rule = item.Rules[0];
                        switch (rule.Field.ToLower())
                        {
                            case "title":
                                {
                                    // In memory this is string.Contains, an ordinal,
                                    // case-sensitive substring test on the title.
                                    auditedContents = auditedContents.Where(c => c.Title.Contains(rule.Data));
                                    break;
                                }
                            case "createtime":
                                {
                                    // A createtime group must carry two rules, start then end.
                                    // DateTime.Parse uses the current culture and throws
                                    // FormatException on text it cannot read.
                                    var start = DateTime.Parse(item.Rules[0].Data);
                                    var end = DateTime.Parse(item.Rules[1].Data);
                                    // Both bounds are exclusive. A row whose latest audit time
                                    // equals the start or end value is left out.
                                    auditedContents = auditedContents.Where(c => start < c.CreateTime && c.CreateTime < end);
                                    break;
                                }
                        }
                    }
                //默认按创建时间排序
                auditedContents = auditedContents.OrderByDescending(x => x.CreateTime);
                // The sorted, filtered rows are paged in memory. Items are anonymous objects, so
                // callers read them as object or through reflection or serialization.
                result = auditedContents.ToPagedList(searchParameters.PageIndex, searchParameters.PageSize);

            }
            else
            {
                // nodeIds.Contains is turned into an IN test on the audit record's node. The
                // grouped row still reports the content's own NodeId, which can differ from the
                // node that matched.
                var query = from a in iAuditRecords
                            join b in iContents on a.ContentId equals b.ContentId
                            where nodeIds.Contains(a.NodeId) && (b.Status == Status.Approve || b.Status == Status.ApproveWait)
                            select new { a, b };

                // Same projection and grouping as the unrestricted branch: one row per content and
                // node, with CreateTime as the latest matching audit time and UserId as the
                // largest.
                var auditedContents = query.Select(item => new
                {
                    item.a.ContentId,
                    item.b.Title,
                    item.b.NodeId,
                    item.b.Inputter,
                    item.b.PublicationForm,
                    item.b.SecretMatters,
                    item.b.Department,
                    item.a.AuditTime,
                    item.b.UserId
                }).AsEnumerable().GroupBy(g => new
                {
                    g.ContentId,
                    g.Title,
                    g.NodeId,
                    g.PublicationForm,
                    g.SecretMatters,
                    g.Department,
                    g.Inputter
                }).Select(g => new
                {
                    ContentId = g.Select(o => o.ContentId).FirstOrDefault(),
                    Title = g.Select(o => o.Title).FirstOrDefault(),
                    NodeId = g.Select(o => o.NodeId).FirstOrDefault(),
                    Inputter = g.Select(o => o.Inputter).FirstOrDefault(),
                    PublicationForm = g.Select(o => o.PublicationForm).FirstOrDefault(),
                    SecretMatters = g.Select(o => o.SecretMatters).FirstOrDefault(),
                    Department = g.Select(o => o.Department).FirstOrDefault(),
                    CreateTime = g.Select(o => o.AuditTime).Max(),
                    UserId = g.Select(o => o.UserId).Max()
                });

                // Same filter rules as above: the first rule picks the field, title is a substring
                // match, and createtime needs a start and an end rule with exclusive bounds.
                if (searchParameters.Where != null && searchParameters.Where.Groups.Any())
                    foreach (var item in searchParameters.Where.Groups)
                    {
                        ConstraintRule rule = item.Rules[0];
                        switch (rule.Field.ToLower())
                        {
                            case "title":
                                {
                                    auditedContents = auditedContents.Where(c => c.Title.Contains(rule.Data));
                                    break;
                                }
                            case "createtime":
                                {
                                    var start = DateTime.Parse(item.Rules[0].Data);
                                    var end = DateTime.Parse(item.Rules[1].Data);
                                    auditedContents = auditedContents.Where(c => start < c.CreateTime && c.CreateTime < end);
                                    break;
                                }
                        }
                    }
                //默认按创建时间排序
                auditedContents = auditedContents.OrderByDescending(x => x.CreateTime);
                // Paging happens after the in-memory sort, so PageIndex and PageSize apply to the
                // grouped rows, not to raw audit records.
                result = auditedContents.ToPagedList(searchParameters.PageIndex, searchParameters.PageSize);
            }


            return result;
        }

        /// <summary>
        /// Same selection, grouping and filters as GetArticlePageList, but without the UserId
        /// column. It returns every matching row, newest first, instead of one page, so PageIndex
        /// and PageSize are not used. Rows are typed as dynamic, so callers reach ContentId, Title
        /// and the other fields by name at run time.
        /// </summary>
        public IEnumerable<dynamic> GetArticleAllPageList(int[] nodeIds, PageSearchParameters searchParameters, MoldType moldType)
        {
            IEnumerable<dynamic> result = null;
            IQueryable<IAuditRecord> iAuditRecords = null;
            IQueryable<IContent> iContents = null;
            switch (moldType)
            {

                case MoldType.Article:
                    iAuditRecords = Repository.DbContext.ArticleAuditRecords;
                    iContents = Repository.DbContext.Articles;
                    break;
                case MoldType.Photo:
                    iAuditRecords = Repository.DbContext.PhotoAuditRecords;
                    iContents = Repository.DbContext.Photos;
                    break;
                case MoldType.Video:
                    iAuditRecords = Repository.DbContext.VideoAuditRecords;
                    iContents = Repository.DbContext.Videos;
                    break;
                case MoldType.Content:
                    iAuditRecords = Repository.DbContext.ContentAuditRecords;
                    iContents = Repository.DbContext.Contents;
                    break;
                case MoldType.PublicInformation:
                    iAuditRecords = Repository.DbContext.PublicInformationAuditRecords;
                    iContents = Repository.DbContext.PublicInformations;
                    break;
                case MoldType.Archive:
                    iAuditRecords = Repository.DbContext.ArchiveAuditRecords;
                    iContents = Repository.DbContext.Archives;
                    break;
                default: break;
            }

            if (nodeIds == null)
            {
                var query = from a in iAuditRecords
                            join b in iContents on a.ContentId equals b.ContentId
                            where b.Status == Status.Approve || b.Status == Status.ApproveWait
                            select new { a, b };

                // The projection has no UserId, so rows from this method cannot be told apart by
                // user. Grouping still gives one row per content and node, with the latest
                // AuditTime as CreateTime.
                var auditedContents = query.Select(item => new
                {
                    item.a.ContentId,
                    item.b.Title,
                    item.b.NodeId,
                    item.b.Inputter,
                    item.b.PublicationForm,
                    item.b.SecretMatters,
                    item.b.Department,
                    item.a.AuditTime
                }).AsEnumerable().GroupBy(g => new
                {
                    g.ContentId,
                    g.Title,
                    g.NodeId,
                    g.PublicationForm,
                    g.SecretMatters,
                    g.Department,
                    g.Inputter
                }).Select(g => new
                {
                    ContentId = g.Select(o => o.ContentId).FirstOrDefault(),
                    Title = g.Select(o => o.Title).FirstOrDefault(),
                    NodeId = g.Select(o => o.NodeId).FirstOrDefault(),
                    Inputter = g.Select(o => o.Inputter).FirstOrDefault(),
                    PublicationForm = g.Select(o => o.PublicationForm).FirstOrDefault(),
                    SecretMatters = g.Select(o => o.SecretMatters).FirstOrDefault(),
                    Department = g.Select(o => o.Department).FirstOrDefault(),
                    CreateTime = g.Select(o => o.AuditTime).Max()
                });


                // Filters follow the same rules as the paged method. Each group needs a first
                // rule, and createtime also needs a second rule for the end bound.
                if (searchParameters.Where != null && searchParameters.Where.Groups.Any())
                    foreach (var item in searchParameters.Where.Groups)
                    {
                        ConstraintRule rule = item.Rules[0];
                        switch (rule.Field.ToLower())
                        {
                            case "title":
                                {
                                    auditedContents = auditedContents.Where(c => c.Title.Contains(rule.Data));
                                    break;
                                }
                            case "createtime":
                                {
                                    var start = DateTime.Parse(item.Rules[0].Data);
                                    var end = DateTime.Parse(item.Rules[1].Data);
                                    auditedContents = auditedContents.Where(c => start < c.CreateTime && c.CreateTime < end);
                                    break;
                                }
                        }
                    }

                //默认按创建时间排序
                auditedContents = auditedContents.OrderByDescending(x => x.CreateTime);
                // ToList forces the whole in-memory pipeline to run once, so the returned list
                // does not re-run the join when enumerated again.
                result = auditedContents.ToList();
            }
            else
            {
                // Node-restricted variant: the audit record's node must be in nodeIds, and the
                // status rule is the same as in the other branch.
                var query = from a in iAuditRecords
                            join b in iContents on a.ContentId equals b.ContentId
                            where nodeIds.Contains(a.NodeId) && (b.Status == Status.Approve || b.Status == Status.ApproveWait)
                            select new { a, b };

                var auditedContents = query.Select(item => new
                {
                    item.a.ContentId,
                    item.b.Title,
                    item.b.NodeId,
                    item.b.Inputter,
                    item.b.PublicationForm,
                    item.b.SecretMatters,
                    item.b.Department,
                    item.a.AuditTime
                }).AsEnumerable().GroupBy(g => new
                {
                    g.ContentId,
                    g.Title,
                    g.NodeId,
                    g.PublicationForm,
                    g.SecretMatters,
                    g.Department,
                    g.Inputter
                }).Select(g => new
                {
                    ContentId = g.Select(o => o.ContentId).FirstOrDefault(),
                    Title = g.Select(o => o.Title).FirstOrDefault(),
                    NodeId = g.Select(o => o.NodeId).FirstOrDefault(),
                    Inputter = g.Select(o => o.Inputter).FirstOrDefault(),
                    PublicationForm = g.Select(o => o.PublicationForm).FirstOrDefault(),
                    SecretMatters = g.Select(o => o.SecretMatters).FirstOrDefault(),
                    Department = g.Select(o => o.Department).FirstOrDefault(),
                    CreateTime = g.Select(o => o.AuditTime).Max()
                });

                if (searchParameters.Where != null && searchParameters.Where.Groups.Any())
                    foreach (var item in searchParameters.Where.Groups)
                    {
                        ConstraintRule rule = item.Rules[0];
                        switch (rule.Field.ToLower())
                        {
                            case "title":
                                {
                                    auditedContents = auditedContents.Where(c => c.Title.Contains(rule.Data));
                                    break;
                                }
                            case "createtime":
                                {
                                    var start = DateTime.Parse(item.Rules[0].Data);
                                    var end = DateTime.Parse(item.Rules[1].Data);
                                    auditedContents = auditedContents.Where(c => start < c.CreateTime && c.CreateTime < end);
                                    break;
                                }
                        }
                    }

                //默认按创建时间排序
                auditedContents = auditedContents.OrderByDescending(x => x.CreateTime);
                // Materialised as a list for the same reason as the unrestricted branch. An empty
                // match gives an empty list, not null.
                result = auditedContents.ToList();
            }


            return result;
        }
    }
}
