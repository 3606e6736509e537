using System;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Crm
{
    /// <summary>
    /// 删除客户：客户与其企业资料一并删除，联系人、联系记录等相关信息按所选删除
    /// </summary>
    public class ClientDelete : IClientDelete
    {
        #region IClientDelete 成员

        /// <summary>
        /// 删除客户的全部联系人
        /// </summary>
        public void DelContacter(int clientId)
        {
            DBHelper.ExecuteNonQuerySql("DELETE FROM PE_Contacter WHERE ClientID = @ClientID", new Parameters("@ClientID", DbType.Int32, clientId));
        }

        /// <summary>
        /// exclusion 为不删除的客户（Balance 有余额的、Owner 有所有者的）；返回删除的客户数
        /// </summary>
        public int Delete(string clientIdList, string groupIdList, string deleteInfo, string exclusion)
        {
            string strWhere = " WHERE 1 = 1";
            if (clientIdList != null)
            {
                strWhere += " AND ClientID IN (" + DBHelper.ToValidId(clientIdList) + ")";
            }
            if (groupIdList != null)
            {
                strWhere += " AND GroupID IN (" + DBHelper.ToValidId(groupIdList) + ")";
            }
            if (Contains(exclusion, "Balance"))
            {
                strWhere += " AND Balance = 0";
            }
            if (Contains(exclusion, "Owner"))
            {
                strWhere += " AND ISNULL(Owner, '') = ''";
            }
            string clients = "SELECT ClientID FROM PE_Client" + strWhere;
            string strSql = "DELETE FROM PE_Company WHERE ClientID IN (" + clients + ")";
            foreach (string table in new string[] { "Contacter", "ClientAnnal", "ServiceItem", "ComplainItem", "ClientHistory" })
            {
                if (Contains(deleteInfo, table))
                {
                    strSql += " DELETE FROM PE_" + table + " WHERE ClientID IN (" + clients + ")";
                }
            }
            if (Contains(deleteInfo, "RemindItem"))
            {
                strSql += " DELETE FROM PE_RemindItem WHERE CorrelativeClient IN (" + clients + ")";
            }
            int count = DBHelper.ObjectToInt32(DBHelper.ExecuteScalarSql("SELECT COUNT(*) FROM PE_Client" + strWhere));
            DBHelper.ExecuteNonQuerySql(strSql + " DELETE FROM PE_Client" + strWhere);
            return count;
        }

        #endregion

        /// <summary>
        /// 逗号分隔的列表中是否含有某值
        /// </summary>
        private static bool Contains(string list, string value)
        {
            return Array.IndexOf(("," + list + ",").Replace(" ", string.Empty).Split(','), value) >= 0;
        }
    }
}
