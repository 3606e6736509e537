/*
 * Counts visitors and page views. Each hit is stored together with a cutoff twenty minutes back,
 * and the online list and online count use the same cutoff to decide who is still online. The
 * cutoff is computed again on every call. Total views and today's views come straight from the
 * shared data-access object.
 */
using System;
using System.Collections.Generic;
using System.Web;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Analytics;
using DradeZo.SiteFactory.Model.Analytics;

namespace DradeZo.SiteFactory.Bll.Analytics
{
    /// <summary>
    /// 访问统计：在线访问者与访问量
    /// </summary>
    public sealed class Counter
    {
        /// <summary>
        /// 最后一次访问在这么多分钟之内的访问者算作在线
        /// </summary>
        public const int OnlineMinutes = 20;

        private static readonly ICounter dal = DataAccess.CreateCounter();

        private Counter()
        {
        }

        /// <summary>
        /// Computed again on each read. At 10:30 it is 10:10, so a visitor last seen at 10:09 is no
        /// longer counted as online.
        /// </summary>
        private static DateTime ExpireTime
        {
            get { return DateTime.Now.AddMinutes(-OnlineMinutes); }
        }

        /// <summary>
        /// 访问者的 IP
        /// </summary>
        public static string GetIP(HttpRequest request)
        {
            // Takes the direct client address of the request. No forwarding header is read, so
            // behind a proxy this is the proxy's address.
            return request.UserHostAddress;
        }

        /// <summary>
        /// 记录一次访问（统计页 AnalyticsUI/StatOnline.aspx 每被请求一次）
        /// </summary>
        public static void StatOnlineAdd(StatOnlineInfo statOnlineInfo)
        {
            dal.StatOnlineAdd(statOnlineInfo, ExpireTime);
        }

        /// <summary>
        /// 分页取得在线访问者，最近访问的在前
        /// </summary>
        public static IList<StatOnlineInfo> GetOnlineList(int startRowIndexId, int maxNumberRows)
        {
            return dal.GetOnlineList(startRowIndexId, maxNumberRows, ExpireTime);
        }

        /// <summary>
        /// 在线人数
        /// </summary>
        public static int GetTotalOfOnline()
        {
            // Uses the same kind of cutoff as GetOnlineList, so the count matches that list when
            // both are taken at the same moment.
            return dal.GetTotalOfOnline(ExpireTime);
        }

        /// <summary>
        /// 总访问量
        /// </summary>
        public static int GetTotalView()
        {
            return dal.GetTotalView();
        }

        /// <summary>
        /// 今日访问量
        /// </summary>
        public static int GetTodayView()
        {
            return dal.GetTodayView();
        }
    }
}
