using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.IDal.Accessories
{
    /// <summary>
    /// 银行账户数据访问接口
    /// </summary>
    public interface IBank
    {
        /// <summary>
        /// 启用的银行账户，按排序
        /// </summary>
        IList<BankInfo> GetListByEnabled();
    }
}
