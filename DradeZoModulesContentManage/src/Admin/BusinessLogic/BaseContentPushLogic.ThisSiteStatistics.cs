/*
 * Builds the pushed-content statistics list for the site of the current context. It reads the site
 * id from SiteContext.Current and hands it to GetSitePushStatisticsList, along with every filter
 * argument unchanged.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentPushLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic where T : class, IContent, new()
    {
        /// <summary>
        /// 当前站点-统计
        /// </summary>
        public List<ViewModels.PushStatisticsViewModel> GetThisSitePushStatisticsList(string type, string getType, DateTime? beginTime, DateTime? overTime, int sourceType, int? siteCategoryFilterValue = 0)
        {
            // The site id is read at call time, so the result follows whichever site
            // SiteContext.Current holds then. siteCategoryFilterValue defaults to 0 but is
            // nullable, so a null passed by a caller is forwarded as null.
            return GetSitePushStatisticsList(SiteContext.Current.SiteId, type, getType, beginTime, overTime, sourceType, siteCategoryFilterValue);
        }
    }
}
