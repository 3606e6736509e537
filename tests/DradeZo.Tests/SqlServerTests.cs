using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The database made from SQLServer2005.sql, through Mono's SqlClient and the SQL Server stand-in that the
    /// collection's SqlServerFixture starts.
    /// </summary>
    [Collection(SqlServerCollection.Name)]
    public class SqlServerTests
    {
        static SqlConnection Open()
        {
            // As the site's data access finds it.
            var connection = new SqlConnection(ConfigurationManager.ConnectionStrings["Connection String"].ConnectionString);
            connection.Open();
            return connection;
        }

        static void AddAdmins(SqlConnection connection, int firstId, int count)
        {
            var command = new SqlCommand("INSERT INTO PE_Admin (AdminID, AdminName, AdminPassword) VALUES (@id, @name, N'')", connection);
            command.Parameters.Add("@id", SqlDbType.Int);
            command.Parameters.Add("@name", SqlDbType.NVarChar, 50);
            for (int id = firstId; id < firstId + count; id++)
            {
                command.Parameters["@id"].Value = id;
                command.Parameters["@name"].Value = "user" + id;
                command.ExecuteNonQuery();
            }
        }

        [Fact]
        public void TextQueryWithTopIsNullAndGetDateReadsTheAdministrator()
        {
            using (SqlConnection connection = Open())
            {
                var command = new SqlCommand("SELECT TOP 1 AdminName, ISNULL(RndPassword, @none) AS Rnd, GETDATE() AS Now FROM PE_Admin ORDER BY AdminID", connection);
                command.Parameters.AddWithValue("@none", "none");
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    Assert.True(reader.Read());
                    Assert.Equal("admin", reader.GetString(0));
                    Assert.Equal("none", reader.GetString(1));
                    Assert.InRange(reader.GetDateTime(2), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
                    Assert.False(reader.Read());
                }
            }
        }

        [Fact]
        public void StringsDatesAndShortFormsOfTheSitesSqlRunAsOnSqlServer()
        {
            using (SqlConnection connection = Open())
            {
                var command = new SqlCommand(
                    "INSERT PE_Admin (AdminID, AdminName, AdminPassword, LastLoginTime) VALUES (@id, N'dates', N'', @time) "
                    + "SELECT AdminName + '-' + CONVERT(varchar(10), LastLoginTime, 120), AdminID + 1, DATEDIFF(dd, LastLoginTime, '2024-3-1'), "
                    + "DATEADD(MM, 1, LastLoginTime) FROM PE_Admin WHERE AdminID = @id "
                    + "DELETE PE_Admin WHERE AdminID = @id "
                    + "SELECT COUNT(*) FROM PE_Admin WHERE AdminID = @id", connection);
                command.Parameters.AddWithValue("@id", 401);
                command.Parameters.AddWithValue("@time", new DateTime(2024, 1, 31, 10, 5, 0));
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    Assert.True(reader.Read());
                    Assert.Equal("dates-2024-01-31", reader.GetString(0));
                    Assert.Equal(402, reader.GetInt32(1));
                    Assert.Equal(30, reader.GetInt32(2));
                    Assert.Equal(new DateTime(2024, 2, 29, 10, 5, 0), reader.GetDateTime(3));
                    Assert.True(reader.NextResult() && reader.Read());
                    Assert.Equal(0, reader.GetInt32(0));
                }
            }
        }

        static SqlCommand GetList(SqlConnection connection, string procedure, int startRows, int pageSize, string sortColumn, string filter)
        {
            var command = new SqlCommand(procedure, connection) { CommandType = CommandType.StoredProcedure };
            command.Parameters.AddWithValue("@StartRows", startRows);
            command.Parameters.AddWithValue("@PageSize", pageSize);
            command.Parameters.AddWithValue("@SortColumn", sortColumn);
            command.Parameters.AddWithValue("@StrColumn", "*");
            command.Parameters.AddWithValue("@Sorts", "DESC");
            command.Parameters.AddWithValue("@TableName", "PE_Admin");
            command.Parameters.AddWithValue("@Filter", filter);
            command.Parameters.Add("@Total", SqlDbType.Int).Direction = ParameterDirection.Output;
            return command;
        }

        static List<int> AdminIds(SqlCommand command)
        {
            var ids = new List<int>();
            using (SqlDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    ids.Add(reader.GetInt32(reader.GetOrdinal("AdminID")));
                }
            }
            return ids;
        }

        [Fact]
        public void CommonGetListGivesAPageAndTheTotalAsOutputParameter()
        {
            using (SqlConnection connection = Open())
            {
                AddAdmins(connection, 201, 5);
                SqlCommand command = GetList(connection, "PR_Common_GetList", 2, 2, "AdminID", "AdminID BETWEEN 201 AND 205");
                Assert.Equal(new[] { 203, 202 }, AdminIds(command));
                Assert.Equal(5, command.Parameters["@Total"].Value);
            }
        }

        [Fact]
        public void CommonGetListBySortColumnOrdersEqualValuesByThePrimaryColumn()
        {
            using (SqlConnection connection = Open())
            {
                AddAdmins(connection, 501, 4);
                new SqlCommand("UPDATE PE_Admin SET LoginTimes = 2 WHERE AdminID IN (502, 503)", connection).ExecuteNonQuery();
                SqlCommand command = GetList(connection, "PR_Common_GetListBySortColumn", 1, 2, "LoginTimes", "AdminID BETWEEN 501 AND 504");
                command.Parameters.AddWithValue("@PrimaryColumn", "AdminID");
                command.Parameters.AddWithValue("@SortColumnDbType", "int");
                Assert.Equal(new[] { 502, 504 }, AdminIds(command));
                Assert.Equal(4, command.Parameters["@Total"].Value);
            }
        }

        [Fact]
        public void CommonPageGivesThePageAsItsSecondResultAndTheTotal()
        {
            using (SqlConnection connection = Open())
            {
                AddAdmins(connection, 301, 5);
                var command = new SqlCommand("PR_CommonPage", connection) { CommandType = CommandType.StoredProcedure };
                command.Parameters.AddWithValue("@StrSql", "SELECT AdminID, AdminName FROM PE_Admin WHERE AdminID BETWEEN 301 AND 305 ORDER BY AdminID");
                command.Parameters.AddWithValue("@CurrentPage", 2);
                command.Parameters.AddWithValue("@PageSize", 2);
                SqlParameter total = command.Parameters.Add("@Total", SqlDbType.Int);
                total.Direction = ParameterDirection.Output;
                var data = new DataSet();
                new SqlDataAdapter(command).Fill(data);
                Assert.Equal(0, data.Tables[0].Rows.Count);
                Assert.Equal(new[] { 303, 304 }, data.Tables[1].Rows.Cast<DataRow>().Select(row => (int)row["AdminID"]));
                Assert.Equal(5, total.Value);
            }
        }

        [Fact]
        public void RolledBackTransactionLeavesTheAdministratorAsItWas()
        {
            using (SqlConnection connection = Open())
            {
                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    new SqlCommand("UPDATE PE_Admin SET AdminName = N'changed' WHERE AdminID = 1", connection, transaction).ExecuteNonQuery();
                    Assert.Equal("changed", new SqlCommand("SELECT AdminName FROM PE_Admin WHERE AdminID = 1", connection, transaction).ExecuteScalar());
                    transaction.Rollback();
                }
                Assert.Equal("admin", new SqlCommand("SELECT AdminName FROM PE_Admin WHERE AdminID = 1", connection).ExecuteScalar());
            }
        }

        [Fact]
        public void MalformedStatementComesBackAsSqlException()
        {
            using (SqlConnection connection = Open())
            {
                var error = Assert.Throws<SqlException>(() => new SqlCommand("SELEC AdminName FROM PE_Admin", connection).ExecuteScalar());
                Assert.Equal(102, error.Number);
                Assert.Equal(1, new SqlCommand("SELECT COUNT(*) FROM PE_Admin WHERE AdminID = 1", connection).ExecuteScalar());
            }
        }
    }
}
