using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentPushLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic where T : class, IContent, new()
    {
        /// <summary>
        /// 站点报（推）送统计：由站点 siteId 以 sourceType 方式送出的稿件，按接收站点（siteCategoryFilterValue 为 1 时按接收站点的分类）或外站群接口统计送出量和被采用量。
        /// 时间取 beginTime 至 overTime（收稿时间），未给出时取 type 所指的时间范围（month 为本月）。
        /// </summary>
        public List<PushStatisticsViewModel> GetSitePushStatisticsList(int siteId, string type, string getType, DateTime? beginTime, DateTime? overTime, int sourceType, int? siteCategoryFilterValue = 0)
        {
            var records = GetStatisticsRecords(x => x.SourceSiteId == siteId || (x.ExternalSourceSiteId == siteId && x.SiteInterfaceId > 0 && x.BelongSiteId == null), type, beginTime, overTime, sourceType);
            var result = new List<PushStatisticsViewModel>();
            foreach (var group in records.Where(x => x.BelongSiteId > 0).GroupBy(x => x.BelongSiteId.Value))
            {
                result.Add(new PushStatisticsViewModel { SiteId = group.Key, SiteOrSiteInterface = (int)PushedFilter.Site, PushCount = group.Count(), ByUseCount = group.Count(IsUsed) });
            }
            foreach (var group in records.Where(x => x.BelongSiteId == null && x.SiteInterfaceId > 0).GroupBy(x => x.SiteInterfaceId.Value))
            {
                result.Add(new PushStatisticsViewModel
                {
                    SiteId = group.Key,
                    SiteName = dataExchangeInterfaceLogic.GetEntity(group.Key)?.DataExchangeInterfaceName,
                    SiteOrSiteInterface = (int)PushedFilter.SiteInterface,
                    PushCount = group.Count(),
                    ByUseCount = group.Count(IsUsed)
                });
            }
            return BySiteOrCategory(result, siteCategoryFilterValue);
        }

        /// <summary>
        /// 本站采用统计：以 sourceType 方式送到当前站点的稿件，按来源站点（siteCategoryFilterValue 为 1 时按来源站点的分类）统计接收量和采用量；时间同 <see cref="GetSitePushStatisticsList"/>。
        /// </summary>
        public List<PushStatisticsViewModel> GetThisSiteUseStatisticsList(string type, string getType, DateTime? beginTime, DateTime? overTime, int sourceType, int? siteCategoryFilterValue = 0)
        {
            var siteId = SiteContext.Current.SiteId;
            var records = GetStatisticsRecords(x => x.BelongSiteId == siteId && x.SourceSiteId > 0, type, beginTime, overTime, sourceType);
            var result = records.GroupBy(x => x.SourceSiteId.Value)
                .Select(g => new PushStatisticsViewModel { SiteId = g.Key, SiteOrSiteInterface = (int)PushedFilter.Site, AcceptCount = g.Count(), UseCount = g.Count(IsUsed) })
                .ToList();
            return BySiteOrCategory(result, siteCategoryFilterValue);
        }

        private List<T> GetStatisticsRecords(Expression<Func<T, bool>> where, string type, DateTime? beginTime, DateTime? overTime, int sourceType)
        {
            var range = new PowerStringHelper().GetTimeRange(type);
            var begin = beginTime ?? range.BeginTime;
            var end = overTime ?? range.EndTime;
            var source = (SourceType)sourceType;
            return GetMany(where).Where(x => x.SourceId > 0 && x.SourceType == source && x.CreateTime >= begin && x.CreateTime <= end).ToList();
        }

        private static bool IsUsed(T content)
        {
            return content.Status == Status.Approve || content.Status == Status.ApproveWait;
        }

        /// <summary>
        /// 填上站点名称；siteCategoryFilterValue 为 1 时把站点的行按站点分类合并
        /// </summary>
        private List<PushStatisticsViewModel> BySiteOrCategory(List<PushStatisticsViewModel> rows, int? siteCategoryFilterValue)
        {
            var siteRows = rows.Where(x => x.SiteOrSiteInterface == (int)PushedFilter.Site).ToList();
            var sites = SiteLogic.GetMany(x => true).ToList();
            foreach (var row in siteRows)
            {
                var site = sites.FirstOrDefault(x => x.SiteId == row.SiteId);
                row.SiteName = site?.SiteName;
                row.CategoryId = site?.CategoryId ?? 0;
            }
            if (siteCategoryFilterValue != 1)
            {
                return rows;
            }
            return siteRows.GroupBy(x => x.CategoryId).Select(g => new PushStatisticsViewModel
            {
                CategoryId = g.Key,
                CategoryName = g.Key > 0 ? g.Key.ToString() : "未分类",
                SiteOrSiteInterface = (int)PushedFilter.Site,
                AcceptCount = g.Sum(x => x.AcceptCount),
                UseCount = g.Sum(x => x.UseCount),
                PushCount = g.Sum(x => x.PushCount),
                ByUseCount = g.Sum(x => x.ByUseCount)
            }).ToList();
        }
    }
}
