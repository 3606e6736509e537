using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using DradeZo.Framework.Database;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// DBHelper and Enterprise Library's Database, called as the data access calls them, through
    /// Mono's SqlClient into the SQL Server stand-in, on a database made from SQLServer2005.sql.
    /// </summary>
    [Collection(SqlServerCollection.Name)]
    public class DatabaseTests
    {
        private static Parameters AdminName(string name)
        {
            return new Parameters("@AdminName", DbType.String, name);
        }

        [Fact]
        public void TextQueryWithTopIsNullAndGetDateIsReadByColumnName()
        {
            const string sql = "SELECT TOP 1 AdminName, ISNULL(NULL, 'none') AS Note, GETDATE() AS Now FROM PE_Admin WHERE AdminName=@AdminName";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, AdminName("admin")))
            {
                Assert.True(rdr.Read());
                Assert.Equal("admin", rdr.GetString("AdminName"));
                Assert.Equal("none", rdr.GetString("Note"));
                Assert.InRange(rdr.GetDateTime("Now"), DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1));
                Assert.False(rdr.Read());
            }
        }

        [Fact]
        public void ExistsUpdateAndMaxIdReportWhatTheStatementFound()
        {
            Assert.True(DBHelper.ExistsSql("SELECT * FROM PE_Admin WHERE AdminName=@AdminName", AdminName("admin")));
            Assert.False(DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_Admin WHERE AdminName=@AdminName", AdminName("nobody")));
            Assert.False(DBHelper.ExecuteSql("UPDATE PE_Admin SET AdminName=AdminName WHERE AdminName=@AdminName", AdminName("nobody")));
            Assert.True(DBHelper.ExecuteSql("UPDATE PE_Admin SET AdminName=AdminName WHERE AdminName=@AdminName", AdminName("admin")));
            Assert.True(DBHelper.GetMaxId("PE_Admin", "AdminID") >= 1);
            Assert.Equal(0, DBHelper.GetMaxId("PE_Admin", "AdminID", "AdminName='nobody'"));
        }

        [Fact]
        public void ListProcedureReturnsRowsAndItsTotalAsOutputParameter()
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, 0);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, 10);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "AdminID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, "AdminName='admin'");
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_Admin");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, 10);

            int rows = 0;
            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    Assert.Equal("admin", rdr.GetString("AdminName"));
                    rows++;
                }
            }
            Assert.Equal(1, rows);
            Assert.Equal(1, (int)database.GetParameterValue(dbCommand, "@Total"));
        }

        [Fact]
        public void PagingProcedureReturnsThePageAndTheTotal()
        {
            Database myDB = DatabaseFactory.CreateDatabase();
            DbCommand mycommand = myDB.GetStoredProcCommand("PR_CommonPage");
            myDB.AddInParameter(mycommand, "@StrSql", DbType.String, "SELECT * FROM PE_Admin WHERE AdminName='admin' ORDER BY AdminID DESC");
            myDB.AddInParameter(mycommand, "@CurrentPage", DbType.Int32, 1);
            myDB.AddInParameter(mycommand, "@PageSize", DbType.Int32, 20);
            myDB.AddOutParameter(mycommand, "@Total", DbType.Int32, 0);

            DataSet ds = myDB.ExecuteDataSet(mycommand);

            Assert.Equal("admin", ds.Tables[1].Rows[0]["AdminName"]);
            Assert.Equal(ds.Tables[1].Rows.Count, (int)myDB.GetParameterValue(mycommand, "@Total"));
        }

        [Fact]
        public void BusinessClassReachesTheDatabaseThroughTheFactorysDataAccessClass()
        {
            var school = new DradeZo.SiteFactory.Model.Ssms.SchoolInfo { SchoolName = "第一中学", SchoolCode = "S01", Description = "" };

            Assert.True(DradeZo.SiteFactory.Bll.Ssms.School.Add(school));

            Assert.Equal("第一中学", DradeZo.SiteFactory.Bll.Ssms.School.GetSchoolNameById(school.SchoolId));
        }

        [Fact]
        public void ScriptThatFailsIsRolledBackWhole()
        {
            string file = Path.Combine(Path.GetTempPath(), "rollback-" + Guid.NewGuid().ToString("N") + ".sql");
            File.WriteAllText(file, "UPDATE PE_Admin SET AdminName='renamed' WHERE AdminName='admin'\nGO\nSELECT * FROM PE_NoSuchTable\nGO\n");

            Assert.Throws<SqlException>(() => SiteFactory.Bll.Upgrade.DBHelper.ExecuteScripts(file));

            Assert.True(DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_Admin WHERE AdminName=@AdminName", AdminName("admin")));
            Assert.False(DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_Admin WHERE AdminName=@AdminName", AdminName("renamed")));
        }

        [Fact]
        public void MalformedStatementComesBackAsSqlException()
        {
            Assert.Throws<SqlException>(() => DBHelper.ExecuteSql("UPDATE PE_Admin SET WHERE"));

            Database db = DatabaseFactory.CreateDatabase();
            Assert.Throws<SqlException>(() => db.ExecuteReader(db.GetSqlStringCommand("SELECT FROM WHERE")).Dispose());
        }
    }
}
