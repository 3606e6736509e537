/*
 * Builds per-row lists of content created in either the current or the previous calendar month,
 * for use in statistical records. GetList picks a filter and projection by StatisticalType, runs
 * them as a query, and materialises each IContent as a ContentStaticalBase. For the Site and
 * DispatchDepartment types it then fills in site and department details by looking each row up
 * through nodeLogic, siteLogic and globalDepartmentLogic. PraseList copies the elements of an
 * untyped generic collection into a typed List<T>.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.Weibo.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class StatisticalRecordLogic : BaseLogic<StatisticalRecord, GenericRepository<StatisticalRecord, ContentManageDbContext>>
    {
        /// <summary>
        /// isCurrentMonthData picks a half-open window. With nowDate on 17 March, true gives [1
        /// March, 1 April) and false gives [1 February, 1 March). An enum value with no matching
        /// case returns the empty list created below.
        /// </summary>
        private List<ContentStaticalBase> GetList(IQueryable<IContent> dbSet, StatisticalType statisticsType, DateTime nowDate, bool isCurrentMonthData)
        {
            // Steps back Day - 1 days from midnight of nowDate. At 14:30 on the 17th this gives
            // 00:00 on the 1st, and every bound below starts at midnight.
            var currentMonthFirstDay = nowDate.Date.AddDays(-System.Convert.ToInt32(nowDate.Date.Day - 1));

            // AddMonths crosses year ends: from 1 December the next month is 1 January of the
            // following year.
            DateTime nextMonthFirstDay = currentMonthFirstDay.AddMonths(1);
            // From 1 January this gives 1 December of the previous year.
            DateTime preMonthFirstDay = currentMonthFirstDay.AddMonths(-1);

            var webUrlRepository = dataExchangeInterfaceLogic.Repository.DbContext.DataExchangeInterfaces; //获取网站域名
            List<ContentStaticalBase> resultList = new List<ContentStaticalBase>();
            switch (statisticsType)
            {
                case StatisticalType.Site:
                    // Site rows must have a node. The filter and projection run as one query
                    // before ToList, and a null SourceSiteId becomes 0.
                    resultList = dbSet.Where(a => a.NodeId != null && (isCurrentMonthData ? (a.CreateTime >= currentMonthFirstDay && a.CreateTime < nextMonthFirstDay) : (a.CreateTime >= preMonthFirstDay && a.CreateTime < currentMonthFirstDay))).Select(a => new ContentStaticalBase
                    {
                        ContentId = a.ContentId,
                        NodeId = a.NodeId,
                        SourceId = a.SourceId,
                        SourceSiteId = a.SourceSiteId ?? 0,
                        BelongSiteId = a.BelongSiteId,
                        Status = a.Status
                    }).ToList();

                    foreach (var item in resultList)
                    {
                        // NodeId.Value cannot be null here because the filter excluded null nodes.
                        // Each row costs one node query, plus one site query when the node is
                        // found. Rows whose node is missing keep the default SiteId and a null
                        // SiteName.
                        var siteId = nodeLogic.GetEntity(n => n.NodeId == item.NodeId.Value)?.SiteId;
                        if (siteId.HasValue)
                        {
                            item.SiteId = siteId.Value;
                            item.SiteName = siteLogic.GetEntity(s => s.SiteId == (siteId))?.SiteName;
                        }

                    }
                    break;
                case StatisticalType.DispatchDepartment:
                    // This case also requires a department. SiteName is not filled in here; only
                    // SiteId and DepartmentName are.
                    resultList = dbSet.Where(a => a.NodeId != null && a.DepartmentId != null && (isCurrentMonthData ? (a.CreateTime >= currentMonthFirstDay && a.CreateTime < nextMonthFirstDay) : (a.CreateTime >= preMonthFirstDay && a.CreateTime < currentMonthFirstDay))).Select(a => new ContentStaticalBase
                    {
                        ContentId = a.ContentId,
                        NodeId = a.NodeId,
                        SourceId = a.SourceId,
                        SourceSiteId = a.SourceSiteId ?? 0,
                        BelongSiteId = a.BelongSiteId,
                        DepartmentId = a.DepartmentId,
                        Status = a.Status
                    }).ToList();



                    foreach (var item in resultList)
                    {
                        var siteId = nodeLogic.GetEntity(n => n.NodeId == item.NodeId.Value)?.SiteId;
                        if (siteId.HasValue)
                        {
                            item.SiteId = siteId.Value;
                        }
                        // A department that is not found leaves DepartmentName null.
                        item.DepartmentName = item.DepartmentId == null ? string.Empty : globalDepartmentLogic.GetEntity(x => x.DepartmentId == item.DepartmentId.Value)?.DepartmentName;
                    }

                    break;
                case StatisticalType.ExternalSite:
                    // SourceSiteId is taken from ExternalSiteId in this case. No lookups follow,
                    // so SiteName stays null.
                    resultList = dbSet.Where(a => a.SourceId > 0 && a.ExternalSiteId > 0 && (isCurrentMonthData ? (a.CreateTime >= currentMonthFirstDay && a.CreateTime < nextMonthFirstDay) : (a.CreateTime >= preMonthFirstDay && a.CreateTime < currentMonthFirstDay))).Select(a => new ContentStaticalBase
                    {
                        ContentId = a.ContentId,
                        NodeId = a.NodeId,
                        SourceId = a.SourceId,
                        SourceSiteId = a.ExternalSiteId ?? 0,
                        BelongSiteId = a.BelongSiteId,
                        SiteName = null,
                        Status = a.Status
                    }).ToList();
                    break;
                case StatisticalType.MainSite:
                    // Rows must have BelongSiteId 1, a positive SourceId, and at least one
                    // positive external or source site id. SiteId carries ExternalSiteId, or 0
                    // when it is null.
                    resultList = dbSet.Where(a => a.BelongSiteId == 1 && a.SourceId > 0 && (a.ExternalSiteId > 0 || a.SourceSiteId > 0) && (isCurrentMonthData ? (a.CreateTime >= currentMonthFirstDay && a.CreateTime < nextMonthFirstDay) : (a.CreateTime >= preMonthFirstDay && a.CreateTime < currentMonthFirstDay))).Select(a => new ContentStaticalBase
                    {
                        ContentId = a.ContentId,
                        NodeId = a.NodeId,
                        SourceId = a.SourceId,
                        SourceSiteId = a.SourceSiteId ?? 0,
                        BelongSiteId = a.BelongSiteId,
                        SiteId = a.ExternalSiteId ?? 0,
                        SiteName = null,
                        Status = a.Status
                    }).ToList();
                    break;
            }
            return resultList;
        }

        /// <summary>
        /// A null listObj throws from GetType. Arrays and non-generic types throw the exception
        /// below. Generic objects that do not implement the non-generic ICollection return an empty
        /// list. An element that is not a T throws InvalidCastException during the cast.
        /// </summary>
        private List<T> PraseList<T>(object listObj)
        {
            List<T> list = new List<T>();

            if (!listObj.GetType().IsGenericType)
            {
                throw new Exception("非集合类型");
            }
            if (listObj is System.Collections.ICollection)
            {
                System.Collections.ICollection collection = (System.Collections.ICollection)listObj;
                if (collection.Count > 0)
                {
                    foreach (var item in collection)
                    {
                        list.Add((T)item);
                    }
                }
            }

            return list;
        }
    }
}
