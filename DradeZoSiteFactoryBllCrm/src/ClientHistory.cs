using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Crm;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.Bll.Crm
{
    /// <summary>
    /// 客户交互历程：对客户的每次操作记一条历程，修改客户资料时历程下记各字段的新旧值
    /// </summary>
    public sealed class ClientHistory
    {
        private static readonly IClientHitory dal = DataAccess.CreateClientHistory();

        private ClientHistory()
        {
        }

        /// <summary>
        /// 最近一次 AddClientHistory 添加的历程ID，修改项记在其下
        /// </summary>
        public static int ClientHistoryID { get; private set; }

        /// <summary>
        /// 当前管理员对客户的一次操作
        /// </summary>
        public static bool AddClientHistory(int clientId, string actionName, string remark)
        {
            ClientHistoryInfo info = new ClientHistoryInfo();
            info.ClientHistoryId = dal.GetMaxID() + 1;
            info.ClientID = clientId;
            info.ActionName = actionName;
            info.ActionTime = DateTime.Now;
            info.UserIP = PEContext.Current.UserHostAddress;
            info.UserName = PEContext.Current.Admin.AdminName;
            info.Remark = remark;
            ClientHistoryID = info.ClientHistoryId;
            return dal.AddClientHistory(info);
        }

        /// <summary>
        /// 记下修改项
        /// </summary>
        public static void InsertModifyItem(IList<ClientHistoryItemInfo> itemList)
        {
            foreach (ClientHistoryItemInfo item in itemList)
            {
                dal.InsertModifyItem(item);
            }
        }

        /// <summary>
        /// 客户的历程，新的在前
        /// </summary>
        public static DataSet SelectHistoryByClientID(int clientId)
        {
            return dal.SelectHistoryByClientID(clientId);
        }

        /// <summary>
        /// 历程的修改项
        /// </summary>
        public static DataTable getItemList(int historyId)
        {
            return dal.getItemList(historyId);
        }
    }
}
