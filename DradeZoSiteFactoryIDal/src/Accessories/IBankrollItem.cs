using System.Collections;
using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.IDal.Accessories
{
    /// <summary>
    /// 资金明细数据访问接口
    /// </summary>
    public interface IBankrollItem
    {
        /// <summary>
        /// 添加资金明细；ItemId 为 0 时取最大ID加一并写回
        /// </summary>
        bool Add(BankrollItemInfo bankrollItemInfo);

        /// <summary>
        /// 修改资金明细
        /// </summary>
        bool Update(BankrollItemInfo bankrollItemInfo);

        /// <summary>
        /// 按ID取得，没有时 IsNull 为 true
        /// </summary>
        BankrollItemInfo GetBankrollItemById(int itemId);

        /// <summary>
        /// 某订单的资金明细
        /// </summary>
        IList<BankrollItemInfo> GetListByOrderId(int orderId);

        /// <summary>
        /// 分页取得满足条件 filter（拼入 SQL 的条件，可为空）的资金明细，按ID倒序
        /// </summary>
        IList<BankrollItemInfo> GetList(int startRowIndex, int maximumRows, string filter);

        /// <summary>
        /// 上一次 GetList 的总数
        /// </summary>
        int GetTotalOfBankrollItem();

        /// <summary>
        /// 满足条件 filter 的资金明细中已通过或已确认的收入合计与支出合计：ArrayList(0=收入,1=支出)
        /// </summary>
        ArrayList GetTotalInComeAndPayOut(string filter);

        /// <summary>
        /// 某订单是否有待确认的汇款
        /// </summary>
        bool ExistsConfirmRemittance(int orderId);

        /// <summary>
        /// 某会员的资金明细，新的在前
        /// </summary>
        DataTable GetListByUserName(string userName);
    }
}
