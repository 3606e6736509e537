using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Crm;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Crm
{
    /// <summary>
    /// 企业资料（PE_Company）的数据访问；企业模型的自定义字段存在该模型的表里，以企业ID（ID 列）对应
    /// </summary>
    public class Company : ICompany
    {
        /// <summary>
        /// 企业资料的字段（ID 之外）
        /// </summary>
        private const string Columns = "ClientID, CompanyName, Country, Province, City, Address, ZipCode, Phone, Fax, Homepage, BankOfDeposit, BankAccount, TaxNum, StatusInField, CompanySize, BusinessScope, AnnualSales, ManagementForms, RegisteredCapital, CompanyIntro";

        #region ICompany 成员

        /// <summary>
        /// 添加企业资料，新ID写回 companyInfo
        /// </summary>
        public bool Add(CompanyInfo companyInfo)
        {
            companyInfo.CompanyId = DBHelper.GetMaxId("PE_Company", "CompanyID") + 1;
            string strSql = "INSERT INTO PE_Company (CompanyID, " + Columns + ") VALUES (@CompanyID, @" + Columns.Replace(", ", ", @") + ")";
            return DBHelper.ExecuteSql(strSql, GetParameters(companyInfo));
        }

        /// <summary>
        /// 更新企业资料
        /// </summary>
        public bool Update(CompanyInfo companyInfo)
        {
            StringBuilder sb = new StringBuilder("UPDATE PE_Company SET CompanyID = @CompanyID");
            foreach (string column in Columns.Split(new string[] { ", " }, StringSplitOptions.None))
            {
                sb.Append(", ").Append(column).Append(" = @").Append(column);
            }
            sb.Append(" WHERE CompanyID = @CompanyID");
            return DBHelper.ExecuteSql(sb.ToString(), GetParameters(companyInfo));
        }

        /// <summary>
        /// 客户的企业资料，没有时 IsNull 为 true
        /// </summary>
        public CompanyInfo GetCompanyByClientId(int clientId)
        {
            return GetCompany("SELECT * FROM PE_Company WHERE ClientID = @ClientID", new Parameters("@ClientID", DbType.Int32, clientId));
        }

        /// <summary>
        /// 企业资料，没有时 IsNull 为 true
        /// </summary>
        public CompanyInfo GetCompanyById(int companyId)
        {
            return GetCompany("SELECT * FROM PE_Company WHERE CompanyID = @CompanyID", new Parameters("@CompanyID", DbType.Int32, companyId));
        }

        /// <summary>
        /// 查询的第一条企业资料，没有时 IsNull 为 true
        /// </summary>
        private static CompanyInfo GetCompany(string strSql, Parameters parameters)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, parameters))
            {
                if (rdr.Read())
                {
                    return CompanyFromrdr(rdr);
                }
            }
            return new CompanyInfo(true);
        }

        /// <summary>
        /// 别的企业是否已用此名称
        /// </summary>
        public bool Exists(int companyId, string companyName)
        {
            Parameters parameters = new Parameters("@CompanyID", DbType.Int32, companyId);
            parameters.AddInParameter("@CompanyName", DbType.String, companyName);
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_Company WHERE CompanyName = @CompanyName AND CompanyID <> @CompanyID", parameters);
        }

        /// <summary>
        /// 把企业模型的自定义字段写入模型表 tableName
        /// </summary>
        public bool AddCompanyOption(string tableName, CompanyInfo companyInfo)
        {
            StringBuilder columns = new StringBuilder("ID");
            StringBuilder values = new StringBuilder("@ID");
            Parameters parameters = GetOptionParameters(companyInfo);
            foreach (Parameter parameter in parameters.Entries)
            {
                if (parameter.Name != "@ID")
                {
                    columns.Append(", ").Append(parameter.Name.Substring(1));
                    values.Append(", ").Append(parameter.Name);
                }
            }
            return DBHelper.ExecuteSql("INSERT INTO " + CheckName(tableName) + " (" + columns + ") VALUES (" + values + ")", parameters);
        }

        /// <summary>
        /// 更新模型表 tableName 中企业的自定义字段，没有时添加
        /// </summary>
        public bool UpdateCompanyOption(string tableName, CompanyInfo companyInfo)
        {
            string table = CheckName(tableName);
            if (!DBHelper.ExistsSql("SELECT COUNT(*) FROM " + table + " WHERE ID = @ID", new Parameters("@ID", DbType.Int32, companyInfo.CompanyId)))
            {
                return AddCompanyOption(tableName, companyInfo);
            }
            StringBuilder sb = new StringBuilder("UPDATE " + table + " SET ID = @ID");
            Parameters parameters = GetOptionParameters(companyInfo);
            foreach (Parameter parameter in parameters.Entries)
            {
                if (parameter.Name != "@ID")
                {
                    sb.Append(", ").Append(parameter.Name.Substring(1)).Append(" = ").Append(parameter.Name);
                }
            }
            sb.Append(" WHERE ID = @ID");
            return DBHelper.ExecuteSql(sb.ToString(), parameters);
        }

        #endregion

        /// <summary>
        /// 自定义字段的参数：Fields 中 FieldLevel 不小于 0 的字段（没有 FieldLevel 列时为全部），字段名须为单词
        /// </summary>
        private static Parameters GetOptionParameters(CompanyInfo companyInfo)
        {
            Parameters parameters = new Parameters("@ID", DbType.Int32, companyInfo.CompanyId);
            if (companyInfo.Fields != null)
            {
                foreach (DataRow row in companyInfo.Fields.Rows)
                {
                    if (companyInfo.Fields.Columns.Contains("FieldLevel") && Convert.ToInt32(row["FieldLevel"]) < 0)
                    {
                        continue;
                    }
                    parameters.AddInParameter("@" + CheckName(row["FieldName"].ToString()), DbType.String, row["FieldValue"]);
                }
            }
            return parameters;
        }

        /// <summary>
        /// 检查表名或字段名只含字母、数字和下划线
        /// </summary>
        private static string CheckName(string name)
        {
            if (!Regex.IsMatch(name, "^[A-Za-z_][A-Za-z0-9_]*$"))
            {
                throw new ArgumentException("Invalid name: " + name);
            }
            return name;
        }

        /// <summary>
        /// 企业资料实体的全部字段参数
        /// </summary>
        private static Parameters GetParameters(CompanyInfo info)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@CompanyID", DbType.Int32, info.CompanyId);
            parameters.AddInParameter("@ClientID", DbType.Int32, info.ClientId);
            parameters.AddInParameter("@CompanyName", DbType.String, info.CompanyName);
            parameters.AddInParameter("@Country", DbType.String, info.Country);
            parameters.AddInParameter("@Province", DbType.String, info.Province);
            parameters.AddInParameter("@City", DbType.String, info.City);
            parameters.AddInParameter("@Address", DbType.String, info.Address);
            parameters.AddInParameter("@ZipCode", DbType.String, info.ZipCode);
            parameters.AddInParameter("@Phone", DbType.String, info.Phone);
            parameters.AddInParameter("@Fax", DbType.String, info.Fax);
            parameters.AddInParameter("@Homepage", DbType.String, info.Homepage);
            parameters.AddInParameter("@BankOfDeposit", DbType.String, info.BankOfDeposit);
            parameters.AddInParameter("@BankAccount", DbType.String, info.BankAccount);
            parameters.AddInParameter("@TaxNum", DbType.String, info.TaxNum);
            parameters.AddInParameter("@StatusInField", DbType.Int32, info.StatusInField);
            parameters.AddInParameter("@CompanySize", DbType.Int32, info.CompanySize);
            parameters.AddInParameter("@BusinessScope", DbType.String, info.BusinessScope);
            parameters.AddInParameter("@AnnualSales", DbType.String, info.AnnualSales);
            parameters.AddInParameter("@ManagementForms", DbType.Int32, info.ManagementForms);
            parameters.AddInParameter("@RegisteredCapital", DbType.String, info.RegisteredCapital);
            parameters.AddInParameter("@CompanyIntro", DbType.String, info.CompanyIntro);
            return parameters;
        }

        /// <summary>
        /// 从读取器生成企业资料实体
        /// </summary>
        private static CompanyInfo CompanyFromrdr(NullableDataReader rdr)
        {
            CompanyInfo info = new CompanyInfo();
            info.CompanyId = rdr.GetInt32("CompanyID");
            info.ClientId = rdr.GetInt32("ClientID");
            info.CompanyName = rdr.GetString("CompanyName");
            info.Country = rdr.GetString("Country");
            info.Province = rdr.GetString("Province");
            info.City = rdr.GetString("City");
            info.Address = rdr.GetString("Address");
            info.ZipCode = rdr.GetString("ZipCode");
            info.Phone = rdr.GetString("Phone");
            info.Fax = rdr.GetString("Fax");
            info.Homepage = rdr.GetString("Homepage");
            info.BankOfDeposit = rdr.GetString("BankOfDeposit");
            info.BankAccount = rdr.GetString("BankAccount");
            info.TaxNum = rdr.GetString("TaxNum");
            info.StatusInField = rdr.GetInt32("StatusInField");
            info.CompanySize = rdr.GetInt32("CompanySize");
            info.BusinessScope = rdr.GetString("BusinessScope");
            info.AnnualSales = rdr.GetString("AnnualSales");
            info.ManagementForms = rdr.GetInt32("ManagementForms");
            info.RegisteredCapital = rdr.GetString("RegisteredCapital");
            info.CompanyIntro = rdr.GetString("CompanyIntro");
            return info;
        }
    }
}
