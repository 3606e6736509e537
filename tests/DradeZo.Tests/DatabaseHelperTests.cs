/*
 * Checks two parts of the data layer that need no server. The first is a reader wrapper that turns
 * database nulls into type defaults and converts columns looked up by name. The second is the
 * helpers that reduce user text to digits and commas before it is spliced into SQL. The reader is
 * fed from an in-memory DataTable, so the column types declared there decide which conversions
 * run.
 */
using System;
using System.Data;
using DradeZo.Framework.Database;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>DradeZo.Framework.Database: the rules the data access rests on, without a server.</summary>
    public class DatabaseHelperTests
    {
        [Fact]
        public void NullableDataReaderReadsNullsAsDefaultsAndConvertsByName()
        {
            DataTable table = new DataTable();
            table.Columns.Add("Id", typeof(long));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Score", typeof(double));
            table.Columns.Add("Flag", typeof(bool));
            table.Columns.Add("Time", typeof(DateTime));
            // The first row is all DBNull, so each typed getter must fall back to 0, an empty
            // string or false. GetNullableDateTime gives null, while GetDateTime throws instead.
            table.Rows.Add(DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value);
            table.Rows.Add(7L, "a", 92.5, true, new DateTime(2008, 1, 2));

            using (NullableDataReader rdr = new NullableDataReader(table.CreateDataReader()))
            {
                Assert.True(rdr.Read());
                Assert.Equal(0, rdr.GetInt32("Id"));
                Assert.Equal(string.Empty, rdr.GetString("Name"));
                Assert.Equal(0f, rdr.GetSingle("Score"));
                Assert.False(rdr.GetBoolean("Flag"));
                Assert.Null(rdr.GetNullableDateTime("Time"));
                Assert.Throws<InvalidCastException>(() => rdr.GetDateTime("Time"));

                Assert.True(rdr.Read());
                Assert.Equal(7, rdr.GetInt32("Id"));
                // Score is stored as the double 92.5 and read through GetSingle; 92.5 is exact in
                // both types, so the float equality holds.
                Assert.Equal(92.5f, rdr.GetSingle("Score"));
                Assert.True(rdr.GetBoolean("Flag"));
                Assert.Equal(new DateTime(2008, 1, 2), rdr.GetNullableDateTime("Time"));
                Assert.False(rdr.Read());
            }
        }

        [Fact]
        public void TextSplicedIntoSqlIsCleaned()
        {
            // ToValidId keeps only items that are whole numbers: '1' and '3' pass, ' a' is
            // dropped, and '4;DELETE' is dropped whole rather than cut to 4. Empty input becomes
            // '0', and ToNumber trims spaces but turns any non-numeric text into '0'.
            Assert.Equal("1,3", DBHelper.ToValidId("1, a,3,4;DELETE"));
            Assert.Equal("0", DBHelper.ToValidId(""));
            Assert.Equal("12", DBHelper.ToNumber(" 12 "));
            Assert.Equal("0", DBHelper.ToNumber("1 OR 1=1"));
        }
    }
}
