using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.QA;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.IDal.QA
{
    /// <summary>
    /// 问答积分记录数据访问接口
    /// </summary>
    public interface IPointLog
    {
        /// <summary>
        /// 得到最大ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 增加一条数据
        /// </summary>
        bool Add(PointLogInfo pointLogInfo);

        /// <summary>
        /// 删除2日前的点卷记录
        /// </summary>
        bool Delete(string id);

        /// <summary>
        /// 删除指定时间前的点券记录
        /// </summary>
        int Delete(DateTime time);

        /// <summary>
        /// The boundary is the lowest PointLogId logged after midnight two days before today; DATEADD(dd, DATEDIFF(dd, 0, GETDATE()), -2) gives that midnight.
        /// </summary>
        int DeleteLastRange(int offset);

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        PointLogInfo GetPointLogById(int id);

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        IList<PointLogInfo> GetList(int startRowIndexId, int maxNumberRows, string searchType, string keyword);

        /// <summary>
        /// 获取结果集总条数
        /// </summary>
        int GetTotalOfPointLog();

        /// <summary>
        /// Pages one user's records by exact name match, newest id first.
        /// </summary>
        IList<PointLogInfo> GetPointLogByUserName(string userName, int startRowIndexId, int maxNumberRows);
    }
}
