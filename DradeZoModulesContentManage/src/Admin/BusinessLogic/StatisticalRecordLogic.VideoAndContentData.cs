/*
 * Builds per-site submission statistics for videos and for articles, marking which submissions the
 * default site has adopted. Each method composes a filter for originals submitted by the given
 * site, optionally within a date range, and projects each match to a StatisticalContentManage row.
 * Adoption is found by correlated lookups for approved copies in the default site whose SourceId
 * points back at the original. The result is a deferred query, so the database is hit only when
 * the caller enumerates it.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;

using Microsoft.EntityFrameworkCore;

using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 统计记录业务逻辑
    /// </summary>
    public partial class StatisticalRecordLogic : BaseLogic<StatisticalRecord, GenericRepository<StatisticalRecord, ContentManageDbContext>>
    {
        #region 统计分页
        /// <summary>
        /// 统计视频数据
        /// </summary>
        /// <param name="startDate">开始日期</param>
        /// <param name="endDate">截止日期</param>
        /// <param name="siteId">网站ID</param>
        /// <returns>统计数据</returns>
        private IEnumerable<StatisticalContentManage> GetStatisticalVideoData(DateTime? startDate, DateTime? endDate, int siteId)
        {
            // Starting from an always-true predicate lets each optional filter be appended without
            // special-casing the first one.
            Expression<Func<Video, bool>> condition = v => true;
            // The date filter applies only when both bounds are given; a single bound is ignored.
            if (startDate.HasValue && endDate.HasValue)
            {
                // The range is half-open, so an endDate at the start of the next day includes the
                // whole last day.
                condition = condition.And(v => v.CreateTime >= startDate && v.CreateTime < endDate);
            }
            // A null BelongSiteId selects originals held by their source site, not copies placed
            // in another site.
            condition = condition.And(v => v.SourceSiteId == siteId && v.BelongSiteId == null);
            // This is resolved once, when the method is called, so every row is matched against
            // the same default site.
            var defaultSiteId = siteLogic.GetDefaultSite().SiteId;
            // The query is returned unexecuted, and each row's adoption lookups are expected to
            // run inside the same database query.
            return from v in VideoDb.Where(condition)
                         select new StatisticalContentManage
                         {
                             // UsedTime is the CreateTime of the first approved default-site copy,
                             // meaning when the submission was taken up.
                             ContentId = v.ContentId,
                             SourceContentId = v.SourceId,
                             ContentCategory = ContentCategory.Video,
                             ContentTitle = v.Title,
                             SourceSiteId = v.SourceSiteId ?? 0,
                             SubmitTime = v.CreateTime,
                             IsAdopt = VideoDb.Any(x => x.SourceId == v.ContentId && x.BelongSiteId == defaultSiteId && x.Status == Status.Approve),
                             UsedTime = VideoDb.FirstOrDefault(x => x.SourceId == v.ContentId && x.BelongSiteId == defaultSiteId && x.Status == Status.Approve).CreateTime
                         };
        }
        /// <summary>
        /// 统计内容数据
        /// </summary>
        /// <param name="startDate">开始日期</param>
        /// <param name="endDate">截止日期</param>
        /// <param name="siteId">网站ID</param>
        /// <returns>统计数据</returns>
        private IEnumerable<StatisticalContentManage> GetStatisticalContentData(DateTime? startDate, DateTime? endDate, int siteId)
        {
            // Mirrors the video query over ContentDb, applying the same filtering and adoption
            // rules.
            Expression<Func<Content, bool>> condition = c => true;
            if (startDate.HasValue && endDate.HasValue)
            {
                condition = condition.And(c => c.CreateTime >= startDate && c.CreateTime < endDate);
            }
            // Restricts the query to originals submitted by siteId.
            condition = condition.And(c => c.SourceSiteId == siteId && c.BelongSiteId == null);
            var defaultSiteId = siteLogic.GetDefaultSite().SiteId;
            return from c in ContentDb.Where(condition)
                         select new StatisticalContentManage
                         {
                             // The rows use the same shape as the video rows, so both categories
                             // can be merged into one list.
                             ContentId = c.ContentId,
                             SourceContentId = c.SourceId,
                             ContentCategory = ContentCategory.Content,
                             ContentTitle = c.Title,
                             SourceSiteId = c.SourceSiteId ?? 0,
                             SubmitTime = c.CreateTime,
                             IsAdopt = ContentDb.Any(x => x.SourceId == c.ContentId && x.BelongSiteId == defaultSiteId && x.Status == Status.Approve),
                             UsedTime = ContentDb.FirstOrDefault(x => x.SourceId == c.ContentId && x.BelongSiteId == defaultSiteId && x.Status == Status.Approve).CreateTime
                         };
        }
        #endregion
    }
}
