using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Promotion;

namespace DradeZo.SiteFactory.IDal.Promotion
{
    /// <summary>
    /// 推广会员收款帐户数据访问接口
    /// </summary>
    public interface IUserAccount
    {
        /// <summary>
        /// 增加一个收款帐户（编号为最大编号加一）
        /// </summary>
        bool Add(UserAccountInfo userAccountInfo);

        /// <summary>
        /// 更新收款帐户
        /// </summary>
        bool Update(UserAccountInfo userAccountInfo);

        /// <summary>
        /// 删除一个或（isAll 时）多个收款帐户
        /// </summary>
        bool Delete(string id, bool isAll);

        /// <summary>
        /// 会员是否已有收款帐户
        /// </summary>
        bool Exists(string userName);

        /// <summary>
        /// 按会员名取得收款帐户，没有时为空记录
        /// </summary>
        UserAccountInfo GetUserAccountInfoByUserName(string userName);

        /// <summary>
        /// 按关键字分页取得收款帐户
        /// </summary>
        IList<UserAccountInfo> GetUserAccountInfoList(int startRowIndexId, int maxNumberRows, string keyType, string keyWords);

        /// <summary>
        /// 按关键字分页取得有收款帐户的会员名
        /// </summary>
        IList<string> GetUserNameList(int startRowIndexId, int maxNumberRows, string keyWords);

        /// <summary>
        /// 上一次分页查询的记录总数
        /// </summary>
        int GetTotalOfUserAccount();
    }
}
