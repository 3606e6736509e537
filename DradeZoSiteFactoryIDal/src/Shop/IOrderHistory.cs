using System.Data;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.IDal.Shop
{
    /// <summary>
    /// 订单操作历史（PE_OrderHistory）及其修改项（PE_OrderHistoryItem）数据访问接口
    /// </summary>
    public interface IOrderHistory
    {
        /// <summary>
        /// 添加订单操作历史
        /// </summary>
        void AddOrderHistory(OrderHistoryInfo orderHistroyInfo);

        /// <summary>
        /// 操作历史ID的最大值
        /// </summary>
        int GetMaxID();

        /// <summary>
        /// 订单的操作历史，新的在前
        /// </summary>
        DataSet SelectHistoryByOrderNum(string OrderNum);

        /// <summary>
        /// 删除订单已不存在的操作历史
        /// </summary>
        int DeleteNoOrderNum();

        /// <summary>
        /// 添加一条修改项
        /// </summary>
        bool InsertModifyItem(OrderHistoryItemInfo historyItem);

        /// <summary>
        /// 操作历史的修改项
        /// </summary>
        DataTable getItemList(int historyID);
    }
}
