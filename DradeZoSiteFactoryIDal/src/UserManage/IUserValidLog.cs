using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.IDal.UserManage
{
    /// <summary>
    /// 会员有效期记录数据访问接口
    /// </summary>
    public interface IUserValidLog
    {
        /// <summary>
        /// 添加一条记录
        /// </summary>
        bool Add(UserValidLogInfo info);

        /// <summary>
        /// 符合条件的记录，按记录ID倒序（条件见 Bll.UserManage.UserValidLog.GetList）
        /// </summary>
        IList<UserValidLogInfo> GetList(int searchType, int field, string keyword, int incomePayOut);

        /// <summary>
        /// 删除此时间以前的记录；没有这样的记录时为 false
        /// </summary>
        bool Delete(DateTime beforeTime);
    }
}
