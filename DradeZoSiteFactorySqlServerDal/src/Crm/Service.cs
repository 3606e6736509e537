using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Crm;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Crm
{
    /// <summary>
    /// 客户服务记录（PE_ServiceItem）的数据访问；回访过（有回访时间）的服务为已完成
    /// </summary>
    public class Service : IService
    {
        /// <summary>
        /// 服务记录的字段（ItemID 之外）
        /// </summary>
        private const string Columns = "ClientID, ContacterID, OrderID, ServiceTime, ServiceType, ServiceMode, ServiceTitle, ServiceContent, ServiceResult, TakeTime, ServicePoint, Processor, Inputer, Feedback, ConfirmTime, ConfirmCaller, ConfirmScore, ConfirmFeedback, Remark";

        /// <summary>
        /// 上次查询的服务记录总数
        /// </summary>
        private int m_TotalOfService;

        #region IService 成员

        /// <summary>
        /// 添加服务记录，新ID写回 info
        /// </summary>
        public bool Add(ServiceInfo info)
        {
            // ItemID 为标识列
            string strSql = "INSERT INTO PE_ServiceItem (" + Columns + ") VALUES (@" + Columns.Replace(", ", ", @") + ") SELECT SCOPE_IDENTITY()";
            info.ItemId = DBHelper.ObjectToInt32(DBHelper.ExecuteScalarSql(strSql, GetParameters(info)));
            return info.ItemId > 0;
        }

        /// <summary>
        /// 更新服务记录
        /// </summary>
        public bool Update(ServiceInfo info)
        {
            StringBuilder sb = new StringBuilder("UPDATE PE_ServiceItem SET ");
            foreach (string column in Columns.Split(new string[] { ", " }, StringSplitOptions.None))
            {
                sb.Append(column).Append(" = @").Append(column).Append(", ");
            }
            sb.Length -= 2;
            sb.Append(" WHERE ItemID = @ItemID");
            return DBHelper.ExecuteSql(sb.ToString(), GetParameters(info));
        }

        /// <summary>
        /// 删除所选服务记录
        /// </summary>
        public bool Delete(string itemIdList)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_ServiceItem WHERE ItemID IN (" + DBHelper.ToValidId(itemIdList) + ")");
        }

        /// <summary>
        /// 根据ID获取服务记录，没有时 IsNull 为 true
        /// </summary>
        public ServiceInfo GetServiceById(int itemId)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT S.*, C.ClientName, C.ShortedForm FROM PE_ServiceItem S LEFT JOIN PE_Client C ON C.ClientID = S.ClientID WHERE S.ItemID = @ItemID", new Parameters("@ItemID", DbType.Int32, itemId)))
            {
                if (rdr.Read())
                {
                    return ServiceFromrdr(rdr);
                }
            }
            return new ServiceInfo(true);
        }

        /// <summary>
        /// 客户的服务积分总数
        /// </summary>
        public int GetServicePointByClientID(int clientId)
        {
            return DBHelper.ObjectToInt32(DBHelper.ExecuteScalarSql("SELECT SUM(ServicePoint) FROM PE_ServiceItem WHERE ClientID = @ClientID", new Parameters("@ClientID", DbType.Int32, clientId)));
        }

        /// <summary>
        /// 服务列表：type 为 ServiceFinish；searchType 10 时 field 为 ClientID（按客户）或 ComplexSearch（高级搜索）
        /// </summary>
        public IList<ServiceInfo> GetList(int startRowIndex, int maximumRows, int searchType, string field, string keyword, int type)
        {
            Parameters parameters = new Parameters();
            StringBuilder sb = new StringBuilder("SELECT S.*, C.ClientName, C.ShortedForm FROM PE_ServiceItem S LEFT JOIN PE_Client C ON C.ClientID = S.ClientID WHERE 1 = 1");
            if (type == (int)ServiceFinish.UnFinish)
            {
                sb.Append(" AND S.ConfirmTime IS NULL");
            }
            else if (type == (int)ServiceFinish.Finish)
            {
                sb.Append(" AND S.ConfirmTime IS NOT NULL");
            }
            if (searchType == 10 && !string.IsNullOrEmpty(keyword))
            {
                if (field == "ClientID")
                {
                    sb.Append(" AND S.ClientID = @ClientID");
                    parameters.AddInParameter("@ClientID", DbType.Int32, DataConverter.CLng(keyword));
                }
                else if (field == "ComplexSearch")
                {
                    AppendComplexSearch(sb, parameters, new Serialize<ServiceInfo>().DeserializeField(keyword));
                }
            }
            sb.Append(" ORDER BY S.ItemID DESC");
            return PagedQuery.GetList(sb.ToString(), parameters, startRowIndex, maximumRows, ServiceFromrdr, out m_TotalOfService);
        }

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        public int GetTotalOfService()
        {
            return m_TotalOfService;
        }

        #endregion

        /// <summary>
        /// 高级搜索：文本条件为空、选项条件为负时不限；Remark 为“是否回访|服务起|服务止|回访起|回访止”，是否回访 1 为已回访、0 为未回访
        /// </summary>
        private static void AppendComplexSearch(StringBuilder sb, Parameters parameters, ServiceInfo info)
        {
            if (info == null)
            {
                return;
            }
            string[][] likes = { new[] { "C.ClientName", info.ClientName }, new[] { "S.ServiceTitle", info.ServiceTitle }, new[] { "S.Processor", info.Processor }, new[] { "S.Inputer", info.Inputer }, new[] { "S.ConfirmCaller", info.ConfirmCaller } };
            foreach (string[] like in likes)
            {
                if (!string.IsNullOrEmpty(like[1]))
                {
                    string name = "@" + like[0].Substring(2);
                    sb.Append(" AND ").Append(like[0]).Append(" LIKE ").Append(name);
                    parameters.AddInParameter(name, DbType.String, "%" + like[1] + "%");
                }
            }
            object[][] equals = { new object[] { "ServiceType", DataConverter.CLng(info.ServiceType, -1) }, new object[] { "ServiceMode", DataConverter.CLng(info.ServiceMode, -1) }, new object[] { "ServiceResult", info.ServiceResult }, new object[] { "TakeTime", info.TakeTime }, new object[] { "ConfirmScore", info.ConfirmScore } };
            foreach (object[] equal in equals)
            {
                // 选项列表的第一项（0）表示“所有”
                if ((int)equal[1] > 0)
                {
                    sb.Append(" AND S.").Append(equal[0]).Append(" = @").Append(equal[0]);
                    parameters.AddInParameter("@" + equal[0], DbType.Int32, equal[1]);
                }
            }
            string[] items = (info.Remark ?? string.Empty).Split('|');
            if (items[0] == "1" || items[0] == "0")
            {
                sb.Append(items[0] == "1" ? " AND S.ConfirmTime IS NOT NULL" : " AND S.ConfirmTime IS NULL");
            }
            for (int i = 1; i < items.Length && i < 5; i++)
            {
                if (!string.IsNullOrEmpty(items[i]))
                {
                    string name = "@Date" + i;
                    sb.Append(i < 3 ? " AND S.ServiceTime" : " AND S.ConfirmTime").Append(i % 2 == 1 ? " >= " : " < ").Append(name);
                    parameters.AddInParameter(name, DbType.DateTime, i % 2 == 1 ? DataConverter.CDate(items[i]) : DataConverter.CDate(items[i]).AddDays(1));
                }
            }
        }

        /// <summary>
        /// 服务实体的全部字段参数
        /// </summary>
        private static Parameters GetParameters(ServiceInfo info)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@ItemID", DbType.Int32, info.ItemId);
            parameters.AddInParameter("@ClientID", DbType.Int32, info.ClientId);
            parameters.AddInParameter("@ContacterID", DbType.Int32, info.ContacterId);
            parameters.AddInParameter("@OrderID", DbType.Int32, info.OrderId);
            parameters.AddInParameter("@ServiceTime", DbType.DateTime, info.ServiceTime);
            parameters.AddInParameter("@ServiceType", DbType.String, info.ServiceType);
            parameters.AddInParameter("@ServiceMode", DbType.String, info.ServiceMode);
            parameters.AddInParameter("@ServiceTitle", DbType.String, info.ServiceTitle);
            parameters.AddInParameter("@ServiceContent", DbType.String, info.ServiceContent);
            parameters.AddInParameter("@ServiceResult", DbType.Int32, info.ServiceResult);
            parameters.AddInParameter("@TakeTime", DbType.Int32, info.TakeTime);
            parameters.AddInParameter("@ServicePoint", DbType.Int32, info.ServicePoint);
            parameters.AddInParameter("@Processor", DbType.String, info.Processor);
            parameters.AddInParameter("@Inputer", DbType.String, info.Inputer);
            parameters.AddInParameter("@Feedback", DbType.String, info.Feedback);
            parameters.AddInParameter("@ConfirmTime", DbType.DateTime, info.ConfirmTime);
            parameters.AddInParameter("@ConfirmCaller", DbType.String, info.ConfirmCaller);
            parameters.AddInParameter("@ConfirmScore", DbType.Int32, info.ConfirmScore);
            parameters.AddInParameter("@ConfirmFeedback", DbType.String, info.ConfirmFeedback);
            parameters.AddInParameter("@Remark", DbType.String, info.Remark);
            return parameters;
        }

        /// <summary>
        /// 从读取器生成服务实体
        /// </summary>
        private static ServiceInfo ServiceFromrdr(NullableDataReader rdr)
        {
            ServiceInfo info = new ServiceInfo();
            info.ItemId = rdr.GetInt32("ItemID");
            info.ClientId = rdr.GetInt32("ClientID");
            info.ContacterId = rdr.GetInt32("ContacterID");
            info.OrderId = rdr.GetInt32("OrderID");
            info.ServiceTime = rdr.GetDateTime("ServiceTime");
            info.ServiceType = rdr.GetString("ServiceType");
            info.ServiceMode = rdr.GetString("ServiceMode");
            info.ServiceTitle = rdr.GetString("ServiceTitle");
            info.ServiceContent = rdr.GetString("ServiceContent");
            info.ServiceResult = rdr.GetInt32("ServiceResult");
            info.TakeTime = rdr.GetInt32("TakeTime");
            info.ServicePoint = rdr.GetInt32("ServicePoint");
            info.Processor = rdr.GetString("Processor");
            info.Inputer = rdr.GetString("Inputer");
            info.Feedback = rdr.GetString("Feedback");
            info.ConfirmTime = rdr.GetNullableDateTime("ConfirmTime");
            info.ConfirmCaller = rdr.GetString("ConfirmCaller");
            info.ConfirmScore = rdr.GetInt32("ConfirmScore");
            info.ConfirmFeedback = rdr.GetString("ConfirmFeedback");
            info.Remark = rdr.GetString("Remark");
            info.ClientName = rdr.GetString("ClientName");
            info.ShortedForm = rdr.GetString("ShortedForm");
            return info;
        }
    }
}
