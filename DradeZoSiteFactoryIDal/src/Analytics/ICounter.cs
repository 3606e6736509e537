using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Analytics;

namespace DradeZo.SiteFactory.IDal.Analytics
{
    /// <summary>
    /// 访问统计数据访问接口：在线访问者（PE_StatOnline）与访问量（PE_StatInfoList）
    /// </summary>
    public interface ICounter
    {
        /// <summary>
        /// 记录一次访问：删除最后访问早于 expireTime 的在线者，更新或加入此 IP 的在线记录，总访问量与今日访问量加一
        /// </summary>
        void StatOnlineAdd(StatOnlineInfo info, DateTime expireTime);

        /// <summary>
        /// 分页取得最后访问不早于 expireTime 的在线访问者，按最后访问时间倒序
        /// </summary>
        IList<StatOnlineInfo> GetOnlineList(int startRowIndexId, int maxNumberRows, DateTime expireTime);

        /// <summary>
        /// 最后访问不早于 expireTime 的在线访问者人数
        /// </summary>
        int GetTotalOfOnline(DateTime expireTime);

        /// <summary>
        /// 总访问量
        /// </summary>
        int GetTotalView();

        /// <summary>
        /// 今日访问量
        /// </summary>
        int GetTodayView();
    }
}
