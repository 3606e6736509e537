using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.IDal.Ssms
{
    /// <summary>
    /// 课程报名数据访问接口
    /// </summary>
    public interface ISignUp
    {
        /// <summary>
        /// 添加报名，新ID写回 info
        /// </summary>
        bool Add(SignupInfo info);

        /// <summary>
        /// 更新报名
        /// </summary>
        bool Update(SignupInfo info);

        /// <summary>
        /// 删除报名（ID以逗号分隔）
        /// </summary>
        bool Delete(string condition);

        /// <summary>
        /// 获取报名分页列表
        /// </summary>
        IList<SignupInfo> GetList(int startRowIndexId, int maxNumberRows, int searchType, string value, int status);

        /// <summary>
        /// 获取最大报名ID
        /// </summary>
        int GetMaxID();

        /// <summary>
        /// 根据ID获取报名
        /// </summary>
        SignupInfo GetInfoByID(int signupID);

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        int getTotal();
    }
}
