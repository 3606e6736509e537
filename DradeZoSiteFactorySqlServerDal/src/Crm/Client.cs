using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Crm;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Crm
{
    /// <summary>
    /// 客户（PE_Client）的数据访问；客户的收入、支出和汇款同时写入资金明细（PE_BankrollItem）
    /// </summary>
    public class Client : IClient
    {
        /// <summary>
        /// 上次查询的客户总数
        /// </summary>
        private int m_TotalOfClient;

        #region IClient 成员

        /// <summary>
        /// 添加客户（ClientId 由调用方给出）
        /// </summary>
        public bool Add(ClientInfo clientInfo)
        {
            return DBHelper.ExecuteProc("PR_Crm_Client_Add", GetParameters(clientInfo));
        }

        /// <summary>
        /// 更新客户资料
        /// </summary>
        public bool Update(ClientInfo clientInfo)
        {
            string strSql = "UPDATE PE_Client SET ParentID = @ParentID, ClientNum = @ClientNum, ClientType = @ClientType, ClientName = @ClientName, ShortedForm = @ShortedForm, Area = @Area, ClientField = @ClientField, ValueLevel = @ValueLevel, CreditLevel = @CreditLevel, Importance = @Importance, ConnectionLevel = @ConnectionLevel, GroupID = @GroupID, SourceType = @SourceType, PhaseType = @PhaseType, Remark = @Remark, Owner = @Owner, UpdateTime = @UpdateTime WHERE ClientID = @ClientID";
            return DBHelper.ExecuteSql(strSql, GetParameters(clientInfo));
        }

        /// <summary>
        /// 根据ID获取客户，没有时 IsNull 为 true
        /// </summary>
        public ClientInfo GetClientById(int clientId)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_Client WHERE ClientID = @ClientID", new Parameters("@ClientID", DbType.Int32, clientId)))
            {
                if (rdr.Read())
                {
                    return ClientFromrdr(rdr);
                }
            }
            return new ClientInfo(true);
        }

        /// <summary>
        /// 客户名称，没有此客户时为空字符串
        /// </summary>
        public string GetClientNameById(int clientId)
        {
            object name = DBHelper.ExecuteScalarSql("SELECT ClientName FROM PE_Client WHERE ClientID = @ClientID", new Parameters("@ClientID", DbType.Int32, clientId));
            return name == null ? string.Empty : name.ToString();
        }

        /// <summary>
        /// 获取最大客户ID
        /// </summary>
        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_Client", "ClientID");
        }

        /// <summary>
        /// 客户名称（ClientName）或助记名称（ShortedForm）等于 value 的客户
        /// </summary>
        public IList<ClientInfo> CheckSameData(string fieldName, string value)
        {
            string column = fieldName == "ShortedForm" ? "ShortedForm" : "ClientName";
            return GetClients("SELECT * FROM PE_Client WHERE " + column + " = @Value", new Parameters("@Value", DbType.String, value));
        }

        /// <summary>
        /// 企业资料的电话（Phone）或联系地址（Address）等于 value 的客户
        /// </summary>
        public IList<ClientInfo> CheckSameDataByEnterpriser(string fieldName, string value)
        {
            string column = fieldName == "Address" ? "Address" : "Phone";
            return GetClients("SELECT C.* FROM PE_Client C INNER JOIN PE_Company CO ON CO.ClientID = C.ClientID WHERE CO." + column + " = @Value", new Parameters("@Value", DbType.String, value));
        }

        /// <summary>
        /// 记下客户的原所有者
        /// </summary>
        public bool SetOldOwner(int clientId, string oldOwner)
        {
            Parameters parameters = new Parameters("@OldOwner", DbType.String, oldOwner);
            parameters.AddInParameter("@ClientID", DbType.Int32, clientId);
            return DBHelper.ExecuteSql("UPDATE PE_Client SET OldOwner = @OldOwner WHERE ClientID = @ClientID", parameters);
        }

        /// <summary>
        /// 把所选客户设为公共客户（没有所有者）
        /// </summary>
        public bool SetPublic(string clientIdList)
        {
            return DBHelper.ExecuteSql("UPDATE PE_Client SET OldOwner = Owner, Owner = '' WHERE ClientID IN (" + DBHelper.ToValidId(clientIdList) + ")");
        }

        /// <summary>
        /// 把最后联系时间早于 lastContactedTime 的客户设为公共客户；owner 不为空时只限该所有者的客户
        /// </summary>
        public bool SetPublic(DateTime lastContactedTime, string owner)
        {
            Parameters parameters = new Parameters("@LastContactedTime", DbType.DateTime, lastContactedTime);
            string strSql = "UPDATE PE_Client SET OldOwner = Owner, Owner = '' WHERE Owner <> '' AND LastContactedTime < @LastContactedTime";
            if (!string.IsNullOrEmpty(owner))
            {
                strSql += " AND Owner = @Owner";
                parameters.AddInParameter("@Owner", DbType.String, owner);
            }
            return DBHelper.ExecuteNonQuerySql(strSql, parameters) >= 0;
        }

        /// <summary>
        /// 把所选客户交给 owner 负责
        /// </summary>
        public bool AssociateClient(string clientIdList, string owner)
        {
            return DBHelper.ExecuteSql("UPDATE PE_Client SET Owner = @Owner WHERE ClientID IN (" + DBHelper.ToValidId(clientIdList) + ")", new Parameters("@Owner", DbType.String, owner));
        }

        /// <summary>
        /// 把从属客户合并到主客户（存储过程 PR_Crm_Client_Merge），失败时返回 false
        /// </summary>
        public bool MergeClient(int principalId, int subordinateId, string mergeReason, string mergeUser)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@PrincipalID", DbType.Int32, principalId);
            parameters.AddInParameter("@SubordinateID", DbType.Int32, subordinateId);
            parameters.AddInParameter("@MergeReason", DbType.String, mergeReason);
            parameters.AddInParameter("@MergeUser", DbType.String, mergeUser);
            return DBHelper.ExecuteProc("PR_Crm_Client_Merge", parameters);
        }

        /// <summary>
        /// 把 formerOwner 负责的客户全部交给 owner
        /// </summary>
        public bool ShellOutClient(string formerOwner, string owner)
        {
            Parameters parameters = new Parameters("@Owner", DbType.String, owner);
            parameters.AddInParameter("@FormerOwner", DbType.String, formerOwner);
            return DBHelper.ExecuteSql("UPDATE PE_Client SET OldOwner = Owner, Owner = @Owner WHERE Owner = @FormerOwner", parameters);
        }

        /// <summary>
        /// 更新最后联系时间
        /// </summary>
        public bool UpdateLastContactedTime(int clientId, DateTime lastContactedTime)
        {
            Parameters parameters = new Parameters("@LastContactedTime", DbType.DateTime, lastContactedTime);
            parameters.AddInParameter("@ClientID", DbType.Int32, clientId);
            return DBHelper.ExecuteSql("UPDATE PE_Client SET LastContactedTime = @LastContactedTime WHERE ClientID = @ClientID", parameters);
        }

        /// <summary>
        /// 客户其它收入：余额增加，记一笔现金收入
        /// </summary>
        public bool Income(int clientId, decimal money, string remark, string inputer, string memo)
        {
            return AddBankroll(clientId, money, 1, DateTime.Now, string.Empty, remark, inputer, memo);
        }

        /// <summary>
        /// 客户支出：余额减少，记一笔余额支出
        /// </summary>
        public bool Payment(int clientId, decimal money, string remark, string inputer, string memo)
        {
            return AddBankroll(clientId, -money, 4, DateTime.Now, string.Empty, remark, inputer, memo);
        }

        /// <summary>
        /// 客户银行汇款：余额增加，记一笔银行汇款
        /// </summary>
        public bool Remit(int clientId, decimal money, DateTime receiptDate, string bank, string remark, string inputer, string memo)
        {
            return AddBankroll(clientId, money, 2, receiptDate, bank, remark, inputer, memo);
        }

        /// <summary>
        /// 客户列表：type 1 企业客户、2 个人客户；searchType 见实现
        /// </summary>
        public IList<ClientInfo> GetList(int startRowIndex, int maximumRows, int searchType, string keyword, int type)
        {
            Parameters parameters = new Parameters();
            StringBuilder sb = new StringBuilder("SELECT C.* FROM PE_Client C WHERE 1 = 1");
            if (type == 1 || type == 2)
            {
                sb.Append(" AND C.ClientType = ").Append(type == 1 ? (int)ClientType.Enterprise : (int)ClientType.Personal);
            }
            string adminName = PEContext.Current.Admin.AdminName;
            switch (searchType)
            {
                case 1:
                    sb.Append(" AND (C.ClientName LIKE @Keyword OR C.ShortedForm LIKE @Keyword)");
                    parameters.AddInParameter("@Keyword", DbType.String, "%" + keyword + "%");
                    break;
                case 3:
                case 27:
                case 28:
                    sb.Append(" AND C.Owner = @AdminName");
                    break;
                case 4:
                    sb.Append(" AND C.GroupID = @Keyword");
                    parameters.AddInParameter("@Keyword", DbType.Int32, DataConverter.CLng(keyword));
                    break;
                case 5:
                    sb.Append(" AND C.PhaseType = @Keyword");
                    parameters.AddInParameter("@Keyword", DbType.Int32, DataConverter.CLng(keyword));
                    break;
                case 16:
                    sb.Append(" AND C.Owner = @Keyword");
                    parameters.AddInParameter("@Keyword", DbType.String, keyword);
                    break;
                case 18:
                    sb.Append(" AND C.OldOwner = @AdminName");
                    break;
                case 22:
                case 29:
                case 30:
                    sb.Append(" AND ISNULL(C.Owner, '') = ''");
                    break;
                case 31:
                case 32:
                    sb.Append(" AND (ISNULL(C.Owner, '') = '' OR C.Owner = @AdminName)");
                    break;
                case 99:
                    AppendComplexSearch(sb, parameters, keyword);
                    break;
            }
            switch (searchType)
            {
                case 23:
                case 27:
                case 29:
                case 31:
                    sb.Append(" AND C.LastContactedTime < @LastContactedTime");
                    parameters.AddInParameter("@LastContactedTime", DbType.DateTime, DateTime.Now.AddMonths(-1));
                    break;
                case 24:
                case 28:
                case 30:
                case 32:
                    sb.Append(" AND C.LastContactedTime < @LastContactedTime");
                    parameters.AddInParameter("@LastContactedTime", DbType.DateTime, DateTime.Now.AddMonths(-3));
                    break;
            }
            parameters.AddInParameter("@AdminName", DbType.String, adminName);
            sb.Append(" ORDER BY C.ClientID DESC");
            return PagedQuery.GetList(sb.ToString(), parameters, startRowIndex, maximumRows, ClientFromrdr, out m_TotalOfClient);
        }

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        public int GetTotalOfClient()
        {
            return m_TotalOfClient;
        }

        #endregion

        /// <summary>
        /// 高级搜索：keyword 为搜索条件表（Serialize&lt;DataTable&gt;）；TableName 为 company、contacter 的条件查企业资料或个人客户的联系人，
        /// 所有者条件与“公共客户”（ViewCommon）同在时取两者之一
        /// </summary>
        private static void AppendComplexSearch(StringBuilder sb, Parameters parameters, string keyword)
        {
            DataTable table = new Serialize<DataTable>().DeserializeField(keyword);
            if (table == null)
            {
                return;
            }
            bool viewCommon = table.Select("FieldName = 'ViewCommon'").Length > 0;
            DataRow[] owner = table.Select("FieldName = 'Owner'");
            if (owner.Length > 0 || viewCommon)
            {
                sb.Append(" AND (").Append(owner.Length > 0 ? "C.Owner = @Owner" : "1 = 0").Append(viewCommon ? " OR ISNULL(C.Owner, '') = ''" : string.Empty).Append(")");
                parameters.AddInParameter("@Owner", DbType.String, owner.Length > 0 ? owner[0]["FieldValue"].ToString() : string.Empty);
                foreach (DataRow row in table.Select("FieldName = 'ViewCommon' OR FieldName = 'Owner'"))
                {
                    table.Rows.Remove(row);
                }
            }
            if (table.Select("TableName = 'company'").Length > 0)
            {
                sb.Replace("FROM PE_Client C", "FROM PE_Client C INNER JOIN PE_Company CO ON CO.ClientID = C.ClientID");
            }
            if (table.Select("TableName = 'contacter'").Length > 0)
            {
                sb.Replace("FROM PE_Client C", "FROM PE_Client C INNER JOIN PE_Contacter CT ON CT.ClientID = C.ClientID AND CT.UserType = " + (int)ContacterType.Personal);
            }
            PagedQuery.AppendSearch(sb, parameters, table, delegate(DataRow row)
            {
                switch (row["TableName"].ToString())
                {
                    case "company":
                        return "CO.";
                    case "contacter":
                        return "CT.";
                    default:
                        return "C.";
                }
            });
        }

        /// <summary>
        /// 写入一条客户资金明细
        /// </summary>
        private bool AddBankroll(int clientId, decimal money, int moneyType, DateTime dateAndTime, string bank, string remark, string inputer, string memo)
        {
            string strSql = @"UPDATE PE_Client SET Balance = Balance + @Money WHERE ClientID = @ClientID
                INSERT INTO PE_BankrollItem (ItemID, UserName, ClientID, DateAndTime, Money, MoneyType, CurrencyType, Bank, EBankID, OrderID, PaymentID, Remark, LogTime, Inputer, IP, Status, Memo)
                VALUES (@ItemID, '', @ClientID, @DateAndTime, @Money, @MoneyType, 1, @Bank, 0, 0, 0, @Remark, @LogTime, @Inputer, @IP, @Status, @Memo)";
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@Money", DbType.Currency, money);
            parameters.AddInParameter("@ClientID", DbType.Int32, clientId);
            parameters.AddInParameter("@ItemID", DbType.Int32, DBHelper.GetMaxId("PE_BankrollItem", "ItemID") + 1);
            parameters.AddInParameter("@DateAndTime", DbType.DateTime, dateAndTime);
            parameters.AddInParameter("@MoneyType", DbType.Int32, moneyType);
            parameters.AddInParameter("@Bank", DbType.String, bank);
            parameters.AddInParameter("@Remark", DbType.String, remark);
            parameters.AddInParameter("@LogTime", DbType.DateTime, DateTime.Now);
            parameters.AddInParameter("@Inputer", DbType.String, inputer);
            parameters.AddInParameter("@IP", DbType.String, PEContext.Current.UserHostAddress);
            parameters.AddInParameter("@Status", DbType.Int32, (int)BankrollItemStatus.Confirmed);
            parameters.AddInParameter("@Memo", DbType.String, memo);
            return DBHelper.ExecuteSql(strSql, parameters);
        }

        /// <summary>
        /// 执行查询，返回客户列表
        /// </summary>
        private static IList<ClientInfo> GetClients(string strSql, Parameters parameters)
        {
            int total;
            return PagedQuery.GetList(strSql, parameters, 0, 0, ClientFromrdr, out total);
        }

        /// <summary>
        /// 客户实体的全部字段参数
        /// </summary>
        private static Parameters GetParameters(ClientInfo clientInfo)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@ClientID", DbType.Int32, clientInfo.ClientId);
            parameters.AddInParameter("@ParentID", DbType.Int32, clientInfo.ParentId);
            parameters.AddInParameter("@ClientNum", DbType.String, clientInfo.ClientNum);
            parameters.AddInParameter("@ClientType", DbType.Int32, clientInfo.ClientType);
            parameters.AddInParameter("@ClientName", DbType.String, clientInfo.ClientName);
            parameters.AddInParameter("@ShortedForm", DbType.String, clientInfo.ShortedForm);
            parameters.AddInParameter("@Area", DbType.Int32, clientInfo.Area);
            parameters.AddInParameter("@ClientField", DbType.Int32, clientInfo.ClientField);
            parameters.AddInParameter("@ValueLevel", DbType.Int32, clientInfo.ValueLevel);
            parameters.AddInParameter("@CreditLevel", DbType.Int32, clientInfo.CreditLevel);
            parameters.AddInParameter("@Importance", DbType.Int32, clientInfo.Importance);
            parameters.AddInParameter("@ConnectionLevel", DbType.Int32, clientInfo.ConnectionLevel);
            parameters.AddInParameter("@GroupID", DbType.Int32, clientInfo.GroupId);
            parameters.AddInParameter("@SourceType", DbType.Int32, clientInfo.SourceType);
            parameters.AddInParameter("@PhaseType", DbType.Int32, clientInfo.PhaseType);
            parameters.AddInParameter("@Remark", DbType.String, clientInfo.Remark);
            parameters.AddInParameter("@Owner", DbType.String, clientInfo.Owner ?? string.Empty);
            parameters.AddInParameter("@UpdateTime", DbType.DateTime, DateTime.Now);
            return parameters;
        }

        /// <summary>
        /// 从读取器生成客户实体
        /// </summary>
        private static ClientInfo ClientFromrdr(NullableDataReader rdr)
        {
            ClientInfo info = new ClientInfo();
            info.ClientId = rdr.GetInt32("ClientID");
            info.ParentId = rdr.GetInt32("ParentID");
            info.ClientNum = rdr.GetString("ClientNum");
            info.ClientType = rdr.GetInt32("ClientType");
            info.ClientName = rdr.GetString("ClientName");
            info.ShortedForm = rdr.GetString("ShortedForm");
            info.Area = rdr.GetInt32("Area");
            info.ClientField = rdr.GetInt32("ClientField");
            info.ValueLevel = rdr.GetInt32("ValueLevel");
            info.CreditLevel = rdr.GetInt32("CreditLevel");
            info.Importance = rdr.GetInt32("Importance");
            info.ConnectionLevel = rdr.GetInt32("ConnectionLevel");
            info.GroupId = rdr.GetInt32("GroupID");
            info.SourceType = rdr.GetInt32("SourceType");
            info.PhaseType = rdr.GetInt32("PhaseType");
            info.Remark = rdr.GetString("Remark");
            info.VisitTimes = rdr.GetInt32("VisitTimes");
            info.ServiceTimes = rdr.GetInt32("ServiceTimes");
            info.ComplainTimes = rdr.GetInt32("ComplainTimes");
            info.LastVisitTime = rdr.GetNullableDateTime("LastVisitTime");
            info.LastServiceTime = rdr.GetNullableDateTime("LastServiceTime");
            info.LastComplainTime = rdr.GetNullableDateTime("LastComplainTime");
            info.CreateTime = rdr.GetDateTime("CreateTime");
            info.UpdateTime = rdr.GetDateTime("UpdateTime");
            info.Owner = rdr.GetString("Owner");
            info.OldOwner = rdr.GetString("OldOwner");
            info.Balance = rdr.GetDecimal("Balance");
            info.LastContactedTime = rdr.GetDateTime("LastContactedTime");
            return info;
        }
    }
}
