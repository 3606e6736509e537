using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Crm;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Crm
{
    /// <summary>
    /// 客户联系记录（PE_ClientAnnal）的数据访问
    /// </summary>
    public class ClientAnnal : IClientAnnal
    {
        /// <summary>
        /// 上次查询的联系记录总数
        /// </summary>
        private int m_Total;

        #region IClientAnnal 成员

        /// <summary>
        /// 添加联系记录，新ID写回 clientAnnalInfo
        /// </summary>
        public bool Add(ClientAnnalInfo clientAnnalInfo)
        {
            clientAnnalInfo.ClientAnnalID = DBHelper.GetMaxId("PE_ClientAnnal", "ClientAnnalID") + 1;
            string strSql = @"INSERT INTO PE_ClientAnnal (ClientAnnalID, ClientID, Contacter, RelationType, RelationTime, AnnalContent, AnnalTime, Inputer)
                VALUES (@ClientAnnalID, @ClientID, @Contacter, @RelationType, @RelationTime, @AnnalContent, @AnnalTime, @Inputer)";
            return DBHelper.ExecuteSql(strSql, GetParameters(clientAnnalInfo));
        }

        /// <summary>
        /// 更新联系记录
        /// </summary>
        public bool Update(ClientAnnalInfo clientAnnalInfo)
        {
            string strSql = "UPDATE PE_ClientAnnal SET ClientID = @ClientID, Contacter = @Contacter, RelationType = @RelationType, RelationTime = @RelationTime, AnnalContent = @AnnalContent, AnnalTime = @AnnalTime, Inputer = @Inputer WHERE ClientAnnalID = @ClientAnnalID";
            return DBHelper.ExecuteSql(strSql, GetParameters(clientAnnalInfo));
        }

        /// <summary>
        /// 删除所选联系记录，返回删除的条数
        /// </summary>
        public int Delete(string clientAnnalIdList)
        {
            return DBHelper.ExecuteNonQuerySql("DELETE FROM PE_ClientAnnal WHERE ClientAnnalID IN (" + DBHelper.ToValidId(clientAnnalIdList) + ")");
        }

        /// <summary>
        /// 根据ID获取联系记录，没有时 IsNull 为 true
        /// </summary>
        public ClientAnnalInfo GetClientAnnalByID(int clientAnnalId)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_ClientAnnal WHERE ClientAnnalID = @ClientAnnalID", new Parameters("@ClientAnnalID", DbType.Int32, clientAnnalId)))
            {
                if (rdr.Read())
                {
                    return ClientAnnalFromrdr(rdr);
                }
            }
            return new ClientAnnalInfo(true);
        }

        /// <summary>
        /// 联系记录列表：searchType 0 全部、1 十天内、2 一个月内（keyword 为 all 时含别人录入的），10 某客户的，100 高级搜索
        /// </summary>
        public IList<ClientAnnalInfo> GetList(int startRowIndex, int maximumRows, int searchType, string field, string keyword)
        {
            Parameters parameters = new Parameters();
            StringBuilder sb = new StringBuilder("SELECT A.* FROM PE_ClientAnnal A LEFT JOIN PE_Client C ON C.ClientID = A.ClientID WHERE 1 = 1");
            switch (searchType)
            {
                case 0:
                case 1:
                case 2:
                    if (keyword != "all")
                    {
                        sb.Append(" AND A.Inputer = @Inputer");
                        parameters.AddInParameter("@Inputer", DbType.String, PEContext.Current.Admin.AdminName);
                    }
                    if (searchType > 0)
                    {
                        sb.Append(" AND A.RelationTime >= @RelationTime");
                        parameters.AddInParameter("@RelationTime", DbType.DateTime, searchType == 1 ? DateTime.Today.AddDays(-10) : DateTime.Today.AddMonths(-1));
                    }
                    break;
                case 10:
                    sb.Append(" AND A.ClientID = @ClientID");
                    parameters.AddInParameter("@ClientID", DbType.Int32, DataConverter.CLng(keyword));
                    break;
                case 100:
                    AppendComplexSearch(sb, parameters, new Serialize<ClientAnnalInfo>().DeserializeField(keyword));
                    break;
            }
            sb.Append(" ORDER BY A.RelationTime DESC, A.ClientAnnalID DESC");
            return PagedQuery.GetList(sb.ToString(), parameters, startRowIndex, maximumRows, ClientAnnalFromrdr, out m_Total);
        }

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        public int GetTotal()
        {
            return m_Total;
        }

        #endregion

        /// <summary>
        /// 高级搜索：AnnalContent 为“记录日期|联系日期|客户名称”，Inputer、Contacter（联系人姓名）为空时不限，RelationType 为负时不限
        /// </summary>
        private static void AppendComplexSearch(StringBuilder sb, Parameters parameters, ClientAnnalInfo info)
        {
            if (info == null)
            {
                return;
            }
            string[] items = (info.AnnalContent ?? string.Empty).Split('|');
            if (items.Length > 0 && !string.IsNullOrEmpty(items[0]))
            {
                sb.Append(" AND A.AnnalTime >= @AnnalTime AND A.AnnalTime < @AnnalTimeEnd");
                parameters.AddInParameter("@AnnalTime", DbType.DateTime, DataConverter.CDate(items[0]));
                parameters.AddInParameter("@AnnalTimeEnd", DbType.DateTime, DataConverter.CDate(items[0]).AddDays(1));
            }
            if (items.Length > 1 && !string.IsNullOrEmpty(items[1]))
            {
                sb.Append(" AND A.RelationTime >= @RelationTime AND A.RelationTime < @RelationTimeEnd");
                parameters.AddInParameter("@RelationTime", DbType.DateTime, DataConverter.CDate(items[1]));
                parameters.AddInParameter("@RelationTimeEnd", DbType.DateTime, DataConverter.CDate(items[1]).AddDays(1));
            }
            if (items.Length > 2 && !string.IsNullOrEmpty(items[2]))
            {
                sb.Append(" AND C.ClientName LIKE @ClientName");
                parameters.AddInParameter("@ClientName", DbType.String, "%" + items[2] + "%");
            }
            if (!string.IsNullOrEmpty(info.Inputer))
            {
                sb.Append(" AND A.Inputer = @Inputer");
                parameters.AddInParameter("@Inputer", DbType.String, info.Inputer);
            }
            if (!string.IsNullOrEmpty(info.Contacter))
            {
                sb.Append(" AND A.Contacter IN (SELECT CAST(ContacterID AS nvarchar(20)) FROM PE_Contacter WHERE TrueName LIKE @Contacter)");
                parameters.AddInParameter("@Contacter", DbType.String, "%" + info.Contacter + "%");
            }
            if (DataConverter.CLng(info.RelationType) >= 0)
            {
                sb.Append(" AND A.RelationType = @RelationType");
                parameters.AddInParameter("@RelationType", DbType.String, info.RelationType);
            }
        }

        /// <summary>
        /// 联系记录实体的全部字段参数
        /// </summary>
        private static Parameters GetParameters(ClientAnnalInfo info)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@ClientAnnalID", DbType.Int32, info.ClientAnnalID);
            parameters.AddInParameter("@ClientID", DbType.Int32, info.ClientID);
            parameters.AddInParameter("@Contacter", DbType.String, info.Contacter);
            parameters.AddInParameter("@RelationType", DbType.String, info.RelationType);
            parameters.AddInParameter("@RelationTime", DbType.DateTime, info.RelationTime);
            parameters.AddInParameter("@AnnalContent", DbType.String, info.AnnalContent);
            parameters.AddInParameter("@AnnalTime", DbType.DateTime, info.AnnalTime);
            parameters.AddInParameter("@Inputer", DbType.String, info.Inputer);
            return parameters;
        }

        /// <summary>
        /// 从读取器生成联系记录实体
        /// </summary>
        private static ClientAnnalInfo ClientAnnalFromrdr(NullableDataReader rdr)
        {
            ClientAnnalInfo info = new ClientAnnalInfo();
            info.ClientAnnalID = rdr.GetInt32("ClientAnnalID");
            info.ClientID = rdr.GetInt32("ClientID");
            info.Contacter = rdr.GetString("Contacter");
            info.RelationType = rdr.GetString("RelationType");
            info.RelationTime = rdr.GetDateTime("RelationTime");
            info.AnnalContent = rdr.GetString("AnnalContent");
            info.AnnalTime = rdr.GetDateTime("AnnalTime");
            info.Inputer = rdr.GetString("Inputer");
            return info;
        }
    }
}
