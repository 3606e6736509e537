using System.Collections;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.IDal.UserManage
{
    /// <summary>
    /// 会员积分记录数据访问接口
    /// </summary>
    public interface IUserExpLog
    {
        /// <summary>
        /// 分页取得积分记录，按记录ID倒序；userName 为空时为所有会员的记录
        /// </summary>
        IList<UserExpLogInfo> GetList(int startRowIndexId, int maxNumberRows, string userName, int searchType, string keyword);

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        int GetTotal();

        /// <summary>
        /// 所有会员的积分收支合计：ArrayList(0=合计收入,1=合计支出)
        /// </summary>
        ArrayList GetTotalInComeAndPayOutAll();

        /// <summary>
        /// 某会员的积分收支合计：ArrayList(0=合计收入,1=合计支出)
        /// </summary>
        ArrayList GetTotalInComeAndPayOutAll(string userName);

        /// <summary>
        /// 添加一条积分记录
        /// </summary>
        bool Add(UserExpLogInfo info);

        /// <summary>
        /// 最大的记录ID，没有记录时为 0
        /// </summary>
        int GetMaxId();
    }
}
