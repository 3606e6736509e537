using System.Collections.Generic;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.IDal.UserManage
{
    /// <summary>
    /// 会员点券记录数据访问接口
    /// </summary>
    public interface IUserPointLog
    {
        /// <summary>
        /// 添加一条记录
        /// </summary>
        bool Add(UserPointLogInfo info);

        /// <summary>
        /// 符合条件的记录，按记录ID倒序（条件见 Bll.UserManage.UserPointLog.GetList）
        /// </summary>
        IList<UserPointLogInfo> GetList(int searchType, int field, string keyword, int incomePayOut);
    }
}
