/*
 * Reads and writes company records in PE_TR_Organization, either across all rows or limited to a
 * user name. Paged lists go through the shared PR_Common_GetList procedure, and each stores the
 * procedure's @Total output in its own field, which a matching getter returns afterwards. Every
 * insert and update builds its parameters with GetParameters, and every row read goes through
 * OrganizationFromrdr. The column names in the INSERT, the two UPDATE statements and the mapper
 * must therefore stay in step. A new organization's ID is one above the table's current largest
 * OrganizationID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Recruitment;
using DradeZo.SiteFactory.Model.Recruitment;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.SqlServerDal.Recruitment
{
    public class Organization : IOrganization
    {
        /// <summary>
        /// Total rows reported by the paging procedure on the most recent GetList call; it is 0
        /// until GetList has run on this instance.
        /// </summary>
        int m_TotalOfOrganization;

        /// <summary>
        /// Total rows from the most recent GetListbyUserName call. It is kept apart from
        /// m_TotalOfOrganization so the two paged lists do not overwrite each other's counts.
        /// </summary>
        int m_TotalOfOrganizationbyUser;

        #region IOrganization 成员

        //读取机构资料列表
        public IList<OrganizationInfo> GetList(int startRowIndexId, int maxNumberRows, string keyword)
        {
            // Uses the default database from Enterprise Library configuration, because the
            // procedure's @Total output must be read after execution.
            var db = DatabaseFactory.CreateDatabase();

            IList<OrganizationInfo> organizationList = new List<OrganizationInfo>();

            var dbCommand = db.GetStoredProcCommand("PR_Common_GetList");

            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "OrganizationID");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            // Only whether keyword is empty matters here. Any non-empty value limits the page to
            // rows with IsAdmin=1, and its text does not reach the query.
            if (string.IsNullOrEmpty(keyword))
            {
                db.AddInParameter(dbCommand, "@Filter", DbType.String, "");
            }
            else
            {
                db.AddInParameter(dbCommand, "@Filter", DbType.String, "IsAdmin=1");
            }
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_TR_Organization");
            // The procedure writes the total matching row count into @Total, while the reader
            // returns just one page, sorted by OrganizationID descending.
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (var rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    organizationList.Add(OrganizationFromrdr(rdr));
                }
            }

            // Output parameters are filled only once the reader is closed, so the total is read
            // after the using block.
            m_TotalOfOrganization = Convert.ToInt32(db.GetParameterValue(dbCommand, "@Total"));

            return organizationList;
        }

        //返回机构总数
        public int GetTotalOfOrganization()
        {
            // Returns the count saved by the last GetList call rather than querying again.
            return m_TotalOfOrganization;
        }

        //得到企业机构(管理员列表)
        public IList<OrganizationInfo> GetOrganizationAdmin()
        {
            // Returns the same IsAdmin=1 rows as GetList with a keyword, but unpaged and in the
            // order the database returns them.
            const string sqlStr = "SELECT * FROM PE_TR_Organization WHERE IsAdmin=1";
            var organizationInfoList = new List<OrganizationInfo>();
            using (var rdr = DBHelper.ExecuteReaderSql(sqlStr))
            {
                while (rdr.Read())
                {
                    organizationInfoList.Add(OrganizationFromrdr(rdr));
                }
            }

            return organizationInfoList;
        }

        //添加机构
        public bool Add(OrganizationInfo organizationInfo)
        {
            // The twenty columns here match the twenty parameters GetParameters adds, one for one.
            // A column added to the table needs a placeholder here, a parameter there and a line
            // in OrganizationFromrdr.
            const string sqlStr =
                 "INSERT INTO PE_TR_Organization ( OrganizationID, CompanyKind, Industry, OrganizationName, City, Address, ZipCode, Phone, Fax, Homepage, CompanySize, CompanyIntro, OrganizationPic, Contacter, Sex, Email, UserName, Country, Province, IsAdmin ) VALUES ( @OrganizationID, @CompanyKind, @Industry, @OrganizationName, @City, @Address, @ZipCode, @Phone, @Fax, @Homepage, @CompanySize, @CompanyIntro, @OrganizationPic, @Contacter, @Sex, @Email, @UserName, @Country, @Province, @IsAdmin )";
            //获取最大ID
            organizationInfo.OrganizationID = GetMaxId() + 1;

            // OrganizationID has just been set to GetMaxId() + 1, replacing any value the caller
            // supplied, so the caller's object holds the new ID after the call.
            return DBHelper.ExecuteSql(sqlStr, GetParameters(organizationInfo));
        }

        //获取机构的最大ID
        public int GetMaxId()
        {
            const string tableName = "PE_TR_Organization";
            const string filed = "OrganizationID";
            // Largest OrganizationID in the table, as returned by DBHelper.GetMaxId.
            return DBHelper.GetMaxId(tableName, filed);
        }

        //检查满足条件的机构资料是否存在
        public bool CheckExist(string id)
        {
            // Queries the job table PE_TR_Job, not the organization table. It returns true when
            // any job row references one of the given organization IDs after ToValidId has
            // normalized the list.
            return DBHelper.ExistsSql("SELECT * From PE_TR_Job WHERE OrganizationID IN (" + DBHelper.ToValidId(id) + ")");
        }

        //编辑机构
        public bool Update(OrganizationInfo organizationInfo)
        {
            // Matches the row by OrganizationID alone and rewrites every other column, UserName
            // included.
            const string sqlStr =
                "UPDATE PE_TR_Organization SET CompanyKind = @CompanyKind, Industry = @Industry, OrganizationName = @OrganizationName, City = @City, Address = @Address, ZipCode = @ZipCode, Phone = @Phone, Fax = @Fax, Homepage = @Homepage, CompanySize = @CompanySize, CompanyIntro = @CompanyIntro, OrganizationPic = @OrganizationPic, Contacter = @Contacter, Sex = @Sex, Email = @Email, UserName = @UserName, Country = @Country, Province = @Province, IsAdmin = @IsAdmin WHERE OrganizationID = @OrganizationID";
            return DBHelper.ExecuteSql(sqlStr, GetParameters(organizationInfo));
        }

        //删除机构
        public bool Delete(string id)
        {
            // Removes the organization rows whose IDs appear in the normalized list. Rows in
            // PE_TR_Job that reference them are not touched by this statement.
            return DBHelper.ExecuteSql("Delete From PE_TR_Organization where OrganizationID IN (" + DBHelper.ToValidId(id) + ")");
        }

        //根据机构ID返回公司资料实体
        public OrganizationInfo GetOrganizationById(int id)
        {
            const string sqlStr = "SELECT * FROM PE_TR_Organization WHERE OrganizationID=@OrganizationID";
            // A missing ID yields an OrganizationInfo built with the true argument rather than
            // null, so callers get an object on both branches.
            var organization = new OrganizationInfo();

            using (var rdr = DBHelper.ExecuteReaderSql(sqlStr, new Parameters("@OrganizationID", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    organization = OrganizationFromrdr(rdr);
                }
                else
                {
                    organization = new OrganizationInfo(true);

                }
            }

            return organization;
        }

        /// <summary>
        /// 编辑企业机构(用户)
        /// </summary>
        /// <param name="organizationInfo">资料实体</param>
        /// <param name="userName">用户管理</param>
        /// <returns>是否修改成功</returns>
        public bool Update(OrganizationInfo organizationInfo, string userName)
        {
            // The cleaned user name is copied onto the entity because GetParameters reads
            // @UserName from there.
            userName = DBHelper.FilterBadChar(userName);

            organizationInfo.UserName = userName;

            // Unlike the other Update, UserName is left out of SET and used in WHERE. The row
            // changes only when both its ID and its owner's user name match.
            const string sqlStr = "UPDATE PE_TR_Organization SET CompanyKind = @CompanyKind, Industry = @Industry,OrganizationName = @OrganizationName, City = @City,Address = @Address,ZipCode = @ZipCode,Phone = @Phone,Fax = @Fax,Homepage = @Homepage, CompanySize = @CompanySize, CompanyIntro = @CompanyIntro,OrganizationPic = @OrganizationPic,Contacter = @Contacter,Sex = @Sex,Email = @Email,Country = @Country,Province = @Province,IsAdmin = @IsAdmin WHERE OrganizationID = @OrganizationID And UserName = @UserName";

            return DBHelper.ExecuteSql(sqlStr, GetParameters(organizationInfo));
        }

        /// <summary>
        /// 根据用户管理获取对应的企业机构
        /// </summary>
        public IList<OrganizationInfo> GetOrganization()
        {
            const string sqlStr = "SELECT * FROM PE_TR_Organization WHERE UserName=@UserName";
            var organizationInfoList = new List<OrganizationInfo>();
            // Takes the user name from PEContext.Current rather than from a parameter, so the
            // result depends on who is signed in. The list is not paged.
            using (var rdr = DBHelper.ExecuteReaderSql(sqlStr, new Parameters("@UserName", DbType.String, PEContext.Current.User.UserName)))
            {
                while (rdr.Read())
                {
                    organizationInfoList.Add(OrganizationFromrdr(rdr));
                }
            }
            return organizationInfoList;
        }

        /// <summary>
        /// 读取机构资料列表
        /// </summary>
        /// <param name="startRowIndexId">起始位置</param>
        /// <param name="maxNumberRows">读取记录条数</param>
        /// <returns>机构资料列表</returns>
        public IList<OrganizationInfo> GetListbyUserName(int startRowIndexId, int maxNumberRows)
        {
            var db = DatabaseFactory.CreateDatabase();

            IList<OrganizationInfo> organizationList = new List<OrganizationInfo>();

            var dbCommand = db.GetStoredProcCommand("PR_Common_GetList");

            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "OrganizationID");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            // The current user's name passes through FilterBadChar and is embedded as
            // UserName='name' in the filter string, limiting the page to that user's
            // organizations.
            db.AddInParameter(dbCommand, "@Filter", DbType.String, "UserName='" + DBHelper.FilterBadChar(PEContext.Current.User.UserName) + "'");
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_TR_Organization");
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (var rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    organizationList.Add(OrganizationFromrdr(rdr));
                }
            }

            // Saved in a separate field, so GetTotalOfOrganization still returns its own last
            // count.
            m_TotalOfOrganizationbyUser = Convert.ToInt32(db.GetParameterValue(dbCommand, "@Total"));

            return organizationList;
        }

        /// <summary>
        /// 返回机构总数
        /// </summary>
        /// <returns>机构总数</returns>
        public int GetTotalOfOrganizationbyUser()
        {
            // Returns the count from the last GetListbyUserName call.
            return m_TotalOfOrganizationbyUser;
        }

        #endregion

        /// <summary>
        /// Builds all twenty parameters used by Add and by both Update overloads, in any order,
        /// since the statements bind them by name.
        /// </summary>
        private static Parameters GetParameters(OrganizationInfo organizationInfo)
        {
            var parms = new Parameters();
            parms.AddInParameter("@OrganizationID", DbType.Int32, organizationInfo.OrganizationID);
            parms.AddInParameter("@OrganizationName", DbType.String, organizationInfo.OrganizationName);
            parms.AddInParameter("@City", DbType.String, organizationInfo.City);
            parms.AddInParameter("@Address", DbType.String, organizationInfo.Address);
            parms.AddInParameter("@ZipCode", DbType.String, organizationInfo.ZipCode);
            parms.AddInParameter("@Phone", DbType.String, organizationInfo.Phone);
            parms.AddInParameter("@Fax", DbType.String, organizationInfo.Fax);
            parms.AddInParameter("@Homepage", DbType.String, organizationInfo.Homepage);
            parms.AddInParameter("@CompanySize", DbType.Int32, organizationInfo.CompanySize);
            parms.AddInParameter("@CompanyIntro", DbType.String, organizationInfo.CompanyIntro);
            parms.AddInParameter("@OrganizationPic", DbType.String, organizationInfo.OrganizationPic);
            parms.AddInParameter("@Contacter", DbType.StringFixedLength, organizationInfo.Contacter);
            parms.AddInParameter("@Sex", DbType.Int32, organizationInfo.Sex);
            parms.AddInParameter("@Email", DbType.String, organizationInfo.Email);
            parms.AddInParameter("@Industry", DbType.String, organizationInfo.Industry);
            parms.AddInParameter("@UserName", DbType.String, organizationInfo.UserName);
            parms.AddInParameter("@Country", DbType.String, organizationInfo.Country);
            parms.AddInParameter("@Province", DbType.String, organizationInfo.Province);
            parms.AddInParameter("@IsAdmin", DbType.Boolean, organizationInfo.IsAdmin);
            parms.AddInParameter("@CompanyKind", DbType.Int32, organizationInfo.CompanyKind);
            return parms;
        }

        /// <summary>
        /// 创建企业资料实体类
        /// </summary>
        /// <param name="rdr">记录指针</param>
        /// <returns>企业实体</returns>
        private static OrganizationInfo OrganizationFromrdr(NullableDataReader rdr)
        {
            // Reads every column by name, so each query it maps must select all of them. All its
            // callers use SELECT * or the procedure with @StrColumn set to *.
            return new OrganizationInfo()
            {
                OrganizationID = rdr.GetInt32("OrganizationID"),
                OrganizationName = rdr.GetString("OrganizationName"),
                City = rdr.GetString("City"),
                Address = rdr.GetString("Address"),
                ZipCode = rdr.GetString("ZipCode"),
                Phone = rdr.GetString("Phone"),
                Fax = rdr.GetString("Fax"),
                Homepage = rdr.GetString("Homepage"),
                CompanySize = rdr.GetInt32("CompanySize"),
                CompanyIntro = rdr.GetString("CompanyIntro"),
                OrganizationPic = rdr.GetString("OrganizationPic"),
                Contacter = rdr.GetString("Contacter"),
                Sex = rdr.GetInt32("Sex"),
                Email = rdr.GetString("Email"),
                Industry = rdr.GetString("Industry"),
                UserName = rdr.GetString("UserName"),
                Country = rdr.GetString("Country"),
                Province = rdr.GetString("Province"),
                CompanyKind = rdr.GetInt32("CompanyKind"),
                IsAdmin = rdr.GetBoolean("IsAdmin")
            };
        }
    }
}
