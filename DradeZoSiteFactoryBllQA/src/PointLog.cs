/*
 * Stores and reads point log entries through a shared IPointLog instance. The question and comment
 * point handlers call Add here after changing a user's points, so each credit or debit leaves one
 * log row. Rows can be removed by id string, by a DateTime, or by an offset passed to
 * DeleteLastRange. Paging by user takes the user name from PEContext.Current rather than from the
 * caller.
 */
using System;
using System.Collections.Generic;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.IDal.QA;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.Model.QA;

namespace DradeZo.SiteFactory.Bll.QA
{
    /// <summary>
    /// 分数日志
    /// </summary>
    public sealed class PointLog
    {
        /// <summary>
        /// Static and readonly, so every caller uses the same instance from
        /// DataAccess.CreatePointLog.
        /// </summary>
        private static readonly IPointLog dal = DataAccess.CreatePointLog();
        private PointLog() { }

        /// <summary>
        /// 最大字段id
        /// </summary>
        public int GetMaxId()
        {
            return dal.GetMaxId();
        }

        /// <summary>
        /// 添加
        /// </summary>
        public static bool Add(PointLogInfo pointLogInfo)
        {
            return dal.Add(pointLogInfo);
        }

        /// <summary>
        /// 更新
        /// </summary>
        public static bool Update(PointLogInfo pointLogInfo)
        {
            return true;
        }

        /// <summary>
        /// 通过ID删除记录
        /// </summary>
        public static bool Delete(string id)
        {
            return dal.Delete(id);
        }

        /// <summary>
        /// 通过时间段删除记录
        /// </summary>
        public static int Delete(DateTime time)
        {
            // Unlike the id overload, this returns the int count reported by the store instead of
            // a flag.
            return dal.Delete(time);
        }

        /// <summary>
        /// 删除N个月前的所有记录
        /// </summary>
        public static int DeleteLastRange(int offset)
        {
            // The offset is passed to the store unchanged; no range check is made here.
            return dal.DeleteLastRange(offset);
        }


        /// <summary>
        /// 通过ID获得积分记录
        /// </summary>
        public static PointLogInfo GetPointLogById(int id)
        {
            return dal.GetPointLogById(id);
        }

        /// <summary>
        /// 分分页获取积分志记录的信息列表。
        /// </summary>
        /// <returns>分页后的积分记录信息列表</returns>
        public static IList<PointLogInfo> GetList(int startRowIndexId, int maxNumberRows, string searchType, string keyword)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, searchType, keyword);
        }

        /// <summary>
        /// 得到问答日志总记录
        /// </summary>
        public static int GetTotalOfPointLog(string searchType, string keyword)
        {
            return dal.GetTotalOfPointLog();
        }

        /// <summary>
        /// 分分页获取积分志记录的信息列表。
        /// </summary>
        /// <returns>分页后的积分记录信息列表</returns>
        public static IList<PointLogInfo> GetPointLogByUserName(int startRowIndexId, int maxNumberRows)
        {
            // The user comes from the current request context, so a caller cannot page another
            // user's log; this depends on PEContext.Current.User being set.
            string userName = PEContext.Current.User.UserName;
            return dal.GetPointLogByUserName(userName, startRowIndexId, maxNumberRows);
        }

        /// <summary>
        /// 得到问答日志总记录
        /// </summary>
        public static int GetTotalOfPointLog()
        {
            return dal.GetTotalOfPointLog();
        }
    }

}
