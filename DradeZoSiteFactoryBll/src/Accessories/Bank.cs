/*
 * Thin wrapper that returns enabled bank accounts from the data layer in their configured order;
 * construction is blocked and one shared data-access instance serves every call.
 */
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Accessories;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.Bll.Accessories
{
    /// <summary>
    /// 银行账户
    /// </summary>
    public sealed class Bank
    {
        private Bank() { }

        private static readonly IBank dal = DataAccess.CreateBank();

        /// <summary>
        /// 启用的银行账户，按排序
        /// </summary>
        public static IList<BankInfo> GetListByEnabled()
        {
            return dal.GetListByEnabled();
        }
    }
}
