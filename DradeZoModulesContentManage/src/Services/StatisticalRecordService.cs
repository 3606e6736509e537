/*
 * Ranks statistical records by their summed delivery and employ counts over a date range. Each
 * public method builds a filter predicate and passes it to the inherited GetMany. The query then
 * groups the matching rows by site, statistical type and type name and sums both counts. The sums
 * are copied into new StatisticalRecord objects, sorted in memory and optionally trimmed to a
 * count. The two public methods share this pipeline and differ only in the type filter: one builds
 * an OR chain from a comma-separated list of type codes, the other uses department names looked up
 * through DispatchDepartmentService.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;
using AutoMapper;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    public class StatisticalRecordService : BaseService<StatisticalRecord, GenericRepository<StatisticalRecord, ContentManageDbContext>>
    {
        /// <summary>
        /// Used only by GetDepartmentTypeStatisticalRecordList, to find departments whose category
        /// name matches.
        /// </summary>
        private readonly DispatchDepartmentService dispatchDepartmentService;

        public StatisticalRecordService(GenericRepository<StatisticalRecord, ContentManageDbContext> repository, DispatchDepartmentService dispatchDepartmentService)
            : base(repository)
        {
            this.dispatchDepartmentService = dispatchDepartmentService;
        }


        /// <summary>
        /// 内容库交流最活跃的单位排行，根据指定的"统计类型"、"起始日期"、"截止日期"来统计信息数、录用数生成排行的数据集
        /// </summary>
        public IEnumerable<StatisticalRecord> GetContentStatisticalRecordList(int count, int siteId, string statisticalType, DateTime beginDate, DateTime endDate, int order)
        {
            // Empty entries are dropped, so "1,,3" yields the codes 1 and 3. A non-numeric entry
            // makes Convert.ToInt32 throw a FormatException in the loop below.
            List<string> list = statisticalType.Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();
            // Starting from an always-true predicate lets each later filter be appended with And.
            Expression<Func<StatisticalRecord, bool>> typewhere = PredicateBuilder.True<StatisticalRecord>();
            Expression<Func<StatisticalRecord, bool>> typeExpression = null;
            foreach (string s in list)
            {
                int typeCode = Convert.ToInt32(s);
                // Codes 0 to 5 map to statistical types, and any other code adds no condition. For
                // example, "1,3" produces StatisticalType == DispatchDepartment OR StatisticalType
                // == MainSite.
                switch (typeCode)
                {
                    case 0:
                        typeExpression = GetStatisticalTypeExpression(typeExpression, StatisticalType.Site);
                        break;
                    case 1:
                        typeExpression = GetStatisticalTypeExpression(typeExpression, StatisticalType.DispatchDepartment);
                        break;
                    case 2:
                        typeExpression = GetStatisticalTypeExpression(typeExpression, StatisticalType.ExternalSite);
                        break;
                    case 3:
                        typeExpression = GetStatisticalTypeExpression(typeExpression, StatisticalType.MainSite);
                        break;
                    case 4:
                        typeExpression = GetStatisticalTypeExpression(typeExpression, StatisticalType.MainSiteSub);
                        break;
                    case 5:
                        typeExpression = GetStatisticalTypeExpression(typeExpression, StatisticalType.MainSiteExternal);
                        break;
                }
            }
            typewhere = typewhere.And(typeExpression);
            if (siteId > 0)
            {
                typewhere = typewhere.And(x => x.SiteId == siteId);
            }
            // Both date bounds are inclusive.
            typewhere = typewhere.And(x => x.StatisticalDate >= beginDate && x.StatisticalDate <= endDate);

            IQueryable<StatisticalRecord> query = GetMany(typewhere);
            // Grouping and summing run in the query. Several records for the same site, type and
            // name within the range collapse into one row that holds their totals. ToList executes
            // the query here.
            var listquery = query.GroupBy(list => new { list.SiteId, list.StatisticalType, list.TypeName }).Select(m => new { SiteId = m.Key.SiteId, StatisticalType = m.Key.StatisticalType, TypeName = m.Key.TypeName, DeliveryCount = m.Sum(item => item.DeliveryCount), EmployCount = m.Sum(item => item.EmployCount) }).ToList();
            List<StatisticalRecord> adSources = new List<StatisticalRecord>();
            foreach (var entity in listquery)
            {
                // The new records carry only the group keys and the summed counts, and every other
                // property keeps its default.
                adSources.Add(new StatisticalRecord { SiteId = entity.SiteId, StatisticalType = entity.StatisticalType, TypeName = entity.TypeName, DeliveryCount = entity.DeliveryCount, EmployCount = entity.EmployCount });
            }
            IEnumerable<StatisticalRecord> ranking = null;
            // An order of 0 ranks by DeliveryCount first; any other value ranks by EmployCount
            // first. In both cases the other count breaks ties.
            if (order == 0)
            {
                ranking = adSources.OrderByDescending(x => x.DeliveryCount).ThenByDescending(x => x.EmployCount);
            }
            else
            {
                ranking = adSources.OrderByDescending(x => x.EmployCount).ThenByDescending(x => x.DeliveryCount);
            }

            // A count of zero or less returns the whole ranking.
            if (count > 0)
            {
                ranking = ranking.Take(count);
            }
            // The returned sequence is deferred LINQ over the in-memory list, so sorting and Take
            // run when the caller enumerates it.
            return ranking;
        }

        /// <summary>
        /// 根据"部门类型"、"起始日期"、"截止日期"参数生成排行的数据集，所以需要先找出部门分类名称包含此"部门类型"的"发布单位"
        /// </summary>
        public IEnumerable<StatisticalRecord> GetDepartmentTypeStatisticalRecordList(int count, int siteId, string departmentType, DateTime beginDate, DateTime endDate, int order)
        {
            // Only DispatchDepartment records are considered, whatever departmentType is.
            Expression<Func<StatisticalRecord, bool>> typewhere = t => t.StatisticalType == StatisticalType.DispatchDepartment;
            // Matches departmentType as a substring of the category name, and departments without
            // a category are excluded.
            List<GlobalDepartment> departments = dispatchDepartmentService.GetMany(x => x.DepartmentCategory != null && x.DepartmentCategory.CategoryName.Contains(departmentType)).ToList();
            // When no department matches, no name filter is added, so every DispatchDepartment
            // record for the site and date range is ranked.
            if (departments.Any())
            {
                var departmentNames = departments.Select(x => x.DepartmentName);
                // Compares each record's TypeName with the matched department names, so the
                // ranking relies on TypeName holding the department name.
                typewhere = typewhere.And(x => departmentNames.Contains(x.TypeName));
            }
            if (siteId > 0)
            {
                typewhere = typewhere.And(x => x.SiteId == siteId);
            }
            typewhere = typewhere.And(x => x.StatisticalDate >= beginDate && x.StatisticalDate <= endDate);
            IQueryable<StatisticalRecord> query = GetMany(typewhere);
            // The grouping, summing, ordering and count rules here are the same as in
            // GetContentStatisticalRecordList.
            var listquery = query.GroupBy(list => new { list.SiteId, list.StatisticalType, list.TypeName }).Select(m => new { SiteId = m.Key.SiteId, StatisticalType = m.Key.StatisticalType, TypeName = m.Key.TypeName, DeliveryCount = m.Sum(item => item.DeliveryCount), EmployCount = m.Sum(item => item.EmployCount) }).ToList();
            List<StatisticalRecord> adSources = new List<StatisticalRecord>();
            foreach (var entity in listquery)
            {
                adSources.Add(new StatisticalRecord { SiteId = entity.SiteId, StatisticalType = entity.StatisticalType, TypeName = entity.TypeName, DeliveryCount = entity.DeliveryCount, EmployCount = entity.EmployCount });
            }
            IEnumerable<StatisticalRecord> all = null;
            if (order == 0)
            {
                all = adSources.OrderByDescending(x => x.DeliveryCount).ThenByDescending(x => x.EmployCount);
            }
            else
            {
                all = adSources.OrderByDescending(x => x.EmployCount).ThenByDescending(x => x.DeliveryCount);
            }

            if (count > 0)
            {
                all = all.Take(count);
            }
            return all;
        }

        /// <summary>
        /// 分类生成统计类型的表达式
        /// </summary>
        private Expression<Func<StatisticalRecord, bool>> GetStatisticalTypeExpression(Expression<Func<StatisticalRecord, bool>> typewhere, StatisticalType type)
        {
            // The first call starts the chain, and each later call ORs another type onto it, so
            // the final predicate matches any requested type.
            if (typewhere == null)
            {
                typewhere = x => x.StatisticalType == type;
            }
            else
            {
                typewhere = typewhere.Or(x => x.StatisticalType == type);
            }
            return typewhere;
        }
    }
}
