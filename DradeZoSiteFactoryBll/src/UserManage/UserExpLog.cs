using System.Collections;
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.UserManage;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.Bll.UserManage
{
    /// <summary>
    /// 会员积分记录
    /// </summary>
    public sealed class UserExpLog
    {
        private UserExpLog() { }

        private static readonly IUserExpLog dal = DataAccess.CreateUserExpLog();

        /// <summary>
        /// 分页取得积分记录，按记录ID倒序
        /// </summary>
        /// <param name="startRowIndexId">开始行</param>
        /// <param name="maxNumberRows">取行数</param>
        /// <param name="userName">会员名，为空时为所有会员</param>
        /// <param name="searchType">搜索方式：1 收入，2 支出，3 订单ID，4 订单号</param>
        /// <param name="keyword">搜索词</param>
        public static IList<UserExpLogInfo> GetList(int startRowIndexId, int maxNumberRows, string userName, int searchType, string keyword)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, userName, searchType, keyword);
        }

        /// <summary>
        /// 上一次 GetList 的记录总数（ObjectDataSource 分页时在 GetList 之后调用，条件参数与它相同）
        /// </summary>
        public static int GetTotal(string userName, int searchType, string keyword)
        {
            return dal.GetTotal();
        }

        /// <summary>
        /// 所有会员的积分收支合计
        /// </summary>
        /// <returns>ArrayList(0=合计收入,1=合计支出)</returns>
        public static ArrayList GetTotalInComeAndPayOutAll()
        {
            return dal.GetTotalInComeAndPayOutAll();
        }

        /// <summary>
        /// 某会员的积分收支合计
        /// </summary>
        /// <returns>ArrayList(0=合计收入,1=合计支出)</returns>
        public static ArrayList GetTotalInComeAndPayOutAll(string userName)
        {
            return dal.GetTotalInComeAndPayOutAll(userName);
        }
    }
}
