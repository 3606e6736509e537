/*
 * Runs DBHelper against a live database over SqlClient, covering existence, update and max-id
 * queries and a multi-batch script that must roll back as a unit. Both tests share the server set
 * up for SqlServerCollection and touch the same PE_Admin rows. The rollback test leaves those rows
 * as it found them only because the failing script undoes its own update.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using DradeZo.Framework.Database;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// DBHelper, called as the data access calls it, through Mono's SqlClient into the SQL Server stand-in, on a
    /// database made from SQLServer2005.sql.
    /// </summary>
    [Collection(SqlServerCollection.Name)]
    public class DatabaseTests
    {
        private static Parameters AdminName(string name)
        {
            return new Parameters("@AdminName", DbType.String, name);
        }

        [Fact]
        public void ExistsUpdateAndMaxIdReportWhatTheStatementFound()
        {
            // ExistsSql is false for a COUNT(*) that returns one row holding 0, so a returned row
            // alone is not enough; the admin queries here and below come back true.
            Assert.True(DBHelper.ExistsSql("SELECT * FROM PE_Admin WHERE AdminName=@AdminName", AdminName("admin")));
            Assert.False(DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_Admin WHERE AdminName=@AdminName", AdminName("nobody")));
            // ExecuteSql reports whether any row was affected: the same no-op UPDATE is false when
            // the WHERE matches nothing and true when it matches a row.
            Assert.False(DBHelper.ExecuteSql("UPDATE PE_Admin SET AdminName=AdminName WHERE AdminName=@AdminName", AdminName("nobody")));
            Assert.True(DBHelper.ExecuteSql("UPDATE PE_Admin SET AdminName=AdminName WHERE AdminName=@AdminName", AdminName("admin")));
            Assert.True(DBHelper.GetMaxId("PE_Admin", "AdminID") >= 1);
            // When the filter matches nothing, GetMaxId returns 0.
            Assert.Equal(0, DBHelper.GetMaxId("PE_Admin", "AdminID", "AdminName='nobody'"));
        }

        [Fact]
        public void ScriptThatFailsIsRolledBackWhole()
        {
            string file = Path.Combine(Path.GetTempPath(), "rollback-" + Guid.NewGuid().ToString("N") + ".sql");
            // The script has two GO-separated batches. The first renames admin and the second
            // selects from a table that does not exist, so the failure comes after a change has
            // been made.
            File.WriteAllText(file, "UPDATE PE_Admin SET AdminName='renamed' WHERE AdminName='admin'\nGO\nSELECT * FROM PE_NoSuchTable\nGO\n");

            Assert.Throws<SqlException>(() => SiteFactory.Bll.Upgrade.DBHelper.ExecuteScripts(file));

            // These checks show the rename was undone, which also keeps admin in place for the
            // other test that shares this database.
            Assert.True(DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_Admin WHERE AdminName=@AdminName", AdminName("admin")));
            Assert.False(DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_Admin WHERE AdminName=@AdminName", AdminName("renamed")));
        }
    }
}
