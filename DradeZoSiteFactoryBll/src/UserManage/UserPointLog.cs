using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.UserManage;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.Bll.UserManage
{
    /// <summary>
    /// 会员点券记录
    /// </summary>
    public sealed class UserPointLog
    {
        private UserPointLog() { }

        private static readonly IUserPointLog dal = DataAccess.CreateUserPointLog();

        /// <summary>
        /// 添加一条记录
        /// </summary>
        public static bool Add(UserPointLogInfo info)
        {
            return dal.Add(info);
        }

        /// <summary>
        /// 分页取得记录，按记录ID倒序
        /// </summary>
        /// <param name="startRowIndexId">开始行</param>
        /// <param name="maxNumberRows">取行数</param>
        /// <param name="searchType">搜索方式：10 按 field 搜索 keyword，其他为所有记录</param>
        /// <param name="field">搜索的字段：1 会员名，2 记录日期</param>
        /// <param name="keyword">搜索词</param>
        /// <param name="incomePayOut">1 只取收入，2 只取支出，其他为所有记录</param>
        public static IList<UserPointLogInfo> GetList(int startRowIndexId, int maxNumberRows, int searchType, int field, string keyword, int incomePayOut)
        {
            return ListPage.GetPage(dal.GetList(searchType, field, keyword, incomePayOut), startRowIndexId, maxNumberRows);
        }

        /// <summary>
        /// 符合条件的记录数（ObjectDataSource 分页时调用，条件参数与 GetList 相同）
        /// </summary>
        public static int GetTotal(int searchType, int field, string keyword, int incomePayOut)
        {
            return dal.GetList(searchType, field, keyword, incomePayOut).Count;
        }
    }
}
