using System.Data;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.IDal.Crm
{
    /// <summary>
    /// 客户交互历程数据访问接口
    /// </summary>
    public interface IClientHitory
    {
        /// <summary>
        /// 添加历程（PR_Crm_ClientHistory_Add）
        /// </summary>
        bool AddClientHistory(ClientHistoryInfo ClientHistroyInfo);

        /// <summary>
        /// 获取最大历程ID
        /// </summary>
        int GetMaxID();

        /// <summary>
        /// 客户的历程，新的在前
        /// </summary>
        DataSet SelectHistoryByClientID(int ClientID);

        /// <summary>
        /// 删除没有对应客户的历程
        /// </summary>
        int DeleteNoClientID();

        /// <summary>
        /// 添加修改项（PR_Crm_ClientHistoryItem_Add），新ID写回 historyItem
        /// </summary>
        bool InsertModifyItem(ClientHistoryItemInfo historyItem);

        /// <summary>
        /// 历程的修改项：FieldName、OldValue、NewValue
        /// </summary>
        DataTable getItemList(int historyID);
    }
}
