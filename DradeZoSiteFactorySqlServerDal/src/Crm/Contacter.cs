using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components.Enumerations;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Crm;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Crm
{
    /// <summary>
    /// 联系人（PE_Contacter）的数据访问；个人客户的资料也存为该客户的一个联系人
    /// </summary>
    public class Contacter : IContacter
    {
        /// <summary>
        /// 联系人的字段（ContacterID 之外）
        /// </summary>
        private const string Columns = "ClientID, ParentID, UserName, UserType, TrueName, Sex, Title, Company, Department, Position, Operation, CompanyAddress, Email, Homepage, QQ, ICQ, MSN, Yahoo, UC, Aim, OfficePhone, HomePhone, Mobile, PHS, Fax, Country, Province, City, Address, ZipCode, NativePlace, Nation, Birthday, IDCard, Marriage, Family, Income, Education, GraduateFrom, InterestsOfLife, InterestsOfCulture, InterestsOfAmusement, InterestsOfSport, InterestsOfOther, Owner";

        /// <summary>
        /// 上次查询的联系人总数
        /// </summary>
        private int m_TotalOfContacter;

        #region IContacter 成员

        /// <summary>
        /// 添加联系人；ContacterId 为 0 时取最大ID加一并写回
        /// </summary>
        public bool Add(ContacterInfo contacterInfo)
        {
            if (contacterInfo.ContacterId <= 0)
            {
                contacterInfo.ContacterId = GetMaxId() + 1;
            }
            string strSql = "INSERT INTO PE_Contacter (ContacterID, " + Columns + ", CreateTime, UpdateTime) VALUES (@ContacterID, @" + Columns.Replace(", ", ", @") + ", @UpdateTime, @UpdateTime)";
            return DBHelper.ExecuteSql(strSql, GetParameters(contacterInfo));
        }

        /// <summary>
        /// 更新联系人
        /// </summary>
        public bool Update(ContacterInfo contacterInfo)
        {
            StringBuilder sb = new StringBuilder("UPDATE PE_Contacter SET UpdateTime = @UpdateTime");
            foreach (string column in Columns.Split(new string[] { ", " }, StringSplitOptions.None))
            {
                sb.Append(", ").Append(column).Append(" = @").Append(column);
            }
            sb.Append(" WHERE ContacterID = @ContacterID");
            return DBHelper.ExecuteSql(sb.ToString(), GetParameters(contacterInfo));
        }

        /// <summary>
        /// 删除所选联系人
        /// </summary>
        public bool Delete(string contacterIdList)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_Contacter WHERE ContacterID IN (" + DBHelper.ToValidId(contacterIdList) + ")");
        }

        /// <summary>
        /// 删除客户某一类型的联系人
        /// </summary>
        public bool Delete(int clientId, ContacterType userType)
        {
            Parameters parameters = new Parameters("@ClientID", DbType.Int32, clientId);
            parameters.AddInParameter("@UserType", DbType.Int32, (int)userType);
            return DBHelper.ExecuteSql("DELETE FROM PE_Contacter WHERE ClientID = @ClientID AND UserType = @UserType", parameters);
        }

        /// <summary>
        /// 获取最大联系人ID
        /// </summary>
        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_Contacter", "ContacterID");
        }

        /// <summary>
        /// 根据ID获取联系人，没有时 IsNull 为 true
        /// </summary>
        public ContacterInfo GetContacterById(int contacterId)
        {
            return GetContacter("SELECT CT.*, C.ShortedForm FROM PE_Contacter CT LEFT JOIN PE_Client C ON C.ClientID = CT.ClientID WHERE CT.ContacterID = @ID", contacterId);
        }

        /// <summary>
        /// 客户的第一个联系人（个人客户即其本人资料），没有时 IsNull 为 true
        /// </summary>
        public ContacterInfo GetContacterByClientId(int clientId)
        {
            return GetContacter("SELECT CT.*, C.ShortedForm FROM PE_Contacter CT LEFT JOIN PE_Client C ON C.ClientID = CT.ClientID WHERE CT.ClientID = @ID ORDER BY CT.UserType, CT.ContacterID", clientId);
        }

        /// <summary>
        /// 会员对应的联系人，没有时 IsNull 为 true
        /// </summary>
        public ContacterInfo GetContacterByUserName(string userName)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT CT.*, C.ShortedForm FROM PE_Contacter CT LEFT JOIN PE_Client C ON C.ClientID = CT.ClientID WHERE CT.UserName = @UserName", new Parameters("@UserName", DbType.String, userName)))
            {
                if (rdr.Read())
                {
                    return ContacterFromrdr(rdr);
                }
            }
            return new ContacterInfo(true);
        }

        /// <summary>
        /// 客户的联系人：ID 与真实姓名
        /// </summary>
        public Dictionary<int, string> GetContacterListByClientId(int clientId)
        {
            Dictionary<int, string> list = new Dictionary<int, string>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT ContacterID, TrueName FROM PE_Contacter WHERE ClientID = @ClientID ORDER BY UserType, ContacterID", new Parameters("@ClientID", DbType.Int32, clientId)))
            {
                while (rdr.Read())
                {
                    list.Add(rdr.GetInt32("ContacterID"), rdr.GetString("TrueName"));
                }
            }
            return list;
        }

        /// <summary>
        /// 客户某一类型的联系人
        /// </summary>
        public IList<ContacterInfo> GetInfoListByUserType(int clientId, ContacterType userType)
        {
            Parameters parameters = new Parameters("@ClientID", DbType.Int32, clientId);
            parameters.AddInParameter("@UserType", DbType.Int32, (int)userType);
            return GetContacters("SELECT CT.*, C.ShortedForm FROM PE_Contacter CT LEFT JOIN PE_Client C ON C.ClientID = CT.ClientID WHERE CT.ClientID = @ClientID AND CT.UserType = @UserType ORDER BY CT.ContacterID", parameters);
        }

        /// <summary>
        /// 真实姓名、办公电话、移动电话、QQ 或 Email 等于 value 的联系人
        /// </summary>
        public IList<ContacterInfo> CheckSameData(string fieldName, string value)
        {
            if (string.IsNullOrEmpty(value) || Array.IndexOf(new string[] { "TrueName", "OfficePhone", "Mobile", "QQ", "Email" }, fieldName) < 0)
            {
                return new List<ContacterInfo>();
            }
            return GetContacters("SELECT CT.*, C.ShortedForm FROM PE_Contacter CT LEFT JOIN PE_Client C ON C.ClientID = CT.ClientID WHERE CT." + fieldName + " = @Value", new Parameters("@Value", DbType.String, value));
        }

        /// <summary>
        /// 联系人列表：type 3 主联系人、4 其他联系人；searchType 1 按姓名、11 按客户ID、100 高级搜索
        /// </summary>
        public IList<ContacterInfo> GetList(int startRowIndex, int maximumRows, int searchType, string keyword, int type)
        {
            Parameters parameters = new Parameters();
            StringBuilder sb = new StringBuilder("SELECT CT.*, C.ShortedForm FROM PE_Contacter CT LEFT JOIN PE_Client C ON C.ClientID = CT.ClientID WHERE 1 = 1");
            if (type == 3)
            {
                sb.Append(" AND CT.UserType = ").Append((int)ContacterType.主联系人);
            }
            else if (type == 4)
            {
                sb.Append(" AND CT.UserType = ").Append((int)ContacterType.一般联系人);
            }
            if (!string.IsNullOrEmpty(keyword))
            {
                switch (searchType)
                {
                    case 1:
                        sb.Append(" AND CT.TrueName LIKE @Keyword");
                        parameters.AddInParameter("@Keyword", DbType.String, "%" + keyword + "%");
                        break;
                    case 11:
                        sb.Append(" AND CT.ClientID = @Keyword");
                        parameters.AddInParameter("@Keyword", DbType.Int32, DataConverter.CLng(keyword));
                        break;
                    case 100:
                        DataTable table = new Serialize<DataTable>().DeserializeField(keyword);
                        if (table != null)
                        {
                            PagedQuery.AppendSearch(sb, parameters, table, delegate { return "CT."; });
                        }
                        break;
                }
            }
            sb.Append(" ORDER BY CT.ContacterID DESC");
            return PagedQuery.GetList(sb.ToString(), parameters, startRowIndex, maximumRows, ContacterFromrdr, out m_TotalOfContacter);
        }

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        public int GetTotalOfContacter()
        {
            return m_TotalOfContacter;
        }

        #endregion

        /// <summary>
        /// 执行查询，返回一个联系人，没有时 IsNull 为 true
        /// </summary>
        private static ContacterInfo GetContacter(string strSql, int id)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, new Parameters("@ID", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    return ContacterFromrdr(rdr);
                }
            }
            return new ContacterInfo(true);
        }

        /// <summary>
        /// 执行查询，返回联系人列表
        /// </summary>
        private static IList<ContacterInfo> GetContacters(string strSql, Parameters parameters)
        {
            int total;
            return PagedQuery.GetList(strSql, parameters, 0, 0, ContacterFromrdr, out total);
        }

        /// <summary>
        /// 联系人实体的全部字段参数
        /// </summary>
        private static Parameters GetParameters(ContacterInfo info)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@ContacterID", DbType.Int32, info.ContacterId);
            parameters.AddInParameter("@ClientID", DbType.Int32, info.ClientId);
            parameters.AddInParameter("@ParentID", DbType.Int32, info.ParentId);
            parameters.AddInParameter("@UserName", DbType.String, info.UserName);
            parameters.AddInParameter("@UserType", DbType.Int32, (int)info.UserType);
            parameters.AddInParameter("@TrueName", DbType.String, info.TrueName);
            parameters.AddInParameter("@Sex", DbType.Int32, (int)info.Sex);
            parameters.AddInParameter("@Title", DbType.String, info.Title);
            parameters.AddInParameter("@Company", DbType.String, info.Company);
            parameters.AddInParameter("@Department", DbType.String, info.Department);
            parameters.AddInParameter("@Position", DbType.String, info.Position);
            parameters.AddInParameter("@Operation", DbType.String, info.Operation);
            parameters.AddInParameter("@CompanyAddress", DbType.String, info.CompanyAddress);
            parameters.AddInParameter("@Email", DbType.String, info.Email);
            parameters.AddInParameter("@Homepage", DbType.String, info.Homepage);
            parameters.AddInParameter("@QQ", DbType.String, info.QQ);
            parameters.AddInParameter("@ICQ", DbType.String, info.Icq);
            parameters.AddInParameter("@MSN", DbType.String, info.Msn);
            parameters.AddInParameter("@Yahoo", DbType.String, info.Yahoo);
            parameters.AddInParameter("@UC", DbType.String, info.UC);
            parameters.AddInParameter("@Aim", DbType.String, info.Aim);
            parameters.AddInParameter("@OfficePhone", DbType.String, info.OfficePhone);
            parameters.AddInParameter("@HomePhone", DbType.String, info.HomePhone);
            parameters.AddInParameter("@Mobile", DbType.String, info.Mobile);
            parameters.AddInParameter("@PHS", DbType.String, info.Phs);
            parameters.AddInParameter("@Fax", DbType.String, info.Fax);
            parameters.AddInParameter("@Country", DbType.String, info.Country);
            parameters.AddInParameter("@Province", DbType.String, info.Province);
            parameters.AddInParameter("@City", DbType.String, info.City);
            parameters.AddInParameter("@Address", DbType.String, info.Address);
            parameters.AddInParameter("@ZipCode", DbType.String, info.ZipCode);
            parameters.AddInParameter("@NativePlace", DbType.String, info.NativePlace);
            parameters.AddInParameter("@Nation", DbType.String, info.Nation);
            parameters.AddInParameter("@Birthday", DbType.DateTime, info.Birthday);
            parameters.AddInParameter("@IDCard", DbType.String, info.IdCard);
            parameters.AddInParameter("@Marriage", DbType.Int32, (int)info.Marriage);
            parameters.AddInParameter("@Family", DbType.String, info.Family);
            parameters.AddInParameter("@Income", DbType.Int32, info.Income);
            parameters.AddInParameter("@Education", DbType.Int32, info.Education);
            parameters.AddInParameter("@GraduateFrom", DbType.String, info.GraduateFrom);
            parameters.AddInParameter("@InterestsOfLife", DbType.String, info.InterestsOfLife);
            parameters.AddInParameter("@InterestsOfCulture", DbType.String, info.InterestsOfCulture);
            parameters.AddInParameter("@InterestsOfAmusement", DbType.String, info.InterestsOfAmusement);
            parameters.AddInParameter("@InterestsOfSport", DbType.String, info.InterestsOfSport);
            parameters.AddInParameter("@InterestsOfOther", DbType.String, info.InterestsOfOther);
            parameters.AddInParameter("@Owner", DbType.String, info.Owner);
            parameters.AddInParameter("@UpdateTime", DbType.DateTime, DateTime.Now);
            return parameters;
        }

        /// <summary>
        /// 从读取器生成联系人实体
        /// </summary>
        private static ContacterInfo ContacterFromrdr(NullableDataReader rdr)
        {
            ContacterInfo info = new ContacterInfo();
            info.ContacterId = rdr.GetInt32("ContacterID");
            info.ClientId = rdr.GetInt32("ClientID");
            info.ParentId = rdr.GetInt32("ParentID");
            info.UserName = rdr.GetString("UserName");
            info.UserType = (ContacterType)rdr.GetInt32("UserType");
            info.TrueName = rdr.GetString("TrueName");
            info.Sex = (UserSexType)rdr.GetInt32("Sex");
            info.Title = rdr.GetString("Title");
            info.Company = rdr.GetString("Company");
            info.Department = rdr.GetString("Department");
            info.Position = rdr.GetString("Position");
            info.Operation = rdr.GetString("Operation");
            info.CompanyAddress = rdr.GetString("CompanyAddress");
            info.Email = rdr.GetString("Email");
            info.Homepage = rdr.GetString("Homepage");
            info.QQ = rdr.GetString("QQ");
            info.Icq = rdr.GetString("ICQ");
            info.Msn = rdr.GetString("MSN");
            info.Yahoo = rdr.GetString("Yahoo");
            info.UC = rdr.GetString("UC");
            info.Aim = rdr.GetString("Aim");
            info.OfficePhone = rdr.GetString("OfficePhone");
            info.HomePhone = rdr.GetString("HomePhone");
            info.Mobile = rdr.GetString("Mobile");
            info.Phs = rdr.GetString("PHS");
            info.Fax = rdr.GetString("Fax");
            info.Country = rdr.GetString("Country");
            info.Province = rdr.GetString("Province");
            info.City = rdr.GetString("City");
            info.Address = rdr.GetString("Address");
            info.ZipCode = rdr.GetString("ZipCode");
            info.NativePlace = rdr.GetString("NativePlace");
            info.Nation = rdr.GetString("Nation");
            info.Birthday = rdr.GetNullableDateTime("Birthday");
            info.IdCard = rdr.GetString("IDCard");
            info.Marriage = (UserMarriageType)rdr.GetInt32("Marriage");
            info.Family = rdr.GetString("Family");
            info.Income = rdr.GetInt32("Income");
            info.Education = rdr.GetInt32("Education");
            info.GraduateFrom = rdr.GetString("GraduateFrom");
            info.InterestsOfLife = rdr.GetString("InterestsOfLife");
            info.InterestsOfCulture = rdr.GetString("InterestsOfCulture");
            info.InterestsOfAmusement = rdr.GetString("InterestsOfAmusement");
            info.InterestsOfSport = rdr.GetString("InterestsOfSport");
            info.InterestsOfOther = rdr.GetString("InterestsOfOther");
            info.CreateTime = rdr.GetDateTime("CreateTime");
            info.UpdateTime = rdr.GetDateTime("UpdateTime");
            info.Owner = rdr.GetString("Owner");
            info.ShortedForm = rdr.GetString("ShortedForm");
            return info;
        }
    }
}
