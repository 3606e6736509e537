using System.Collections.Generic;
using DradeZo.SiteFactory.SqlServerDal.Category;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>The tree store's SQL (DradeZoSiteFactorySqlServerDal Category): BaseCategory marks text columns Text, CreateSql quotes String.</summary>
    public class CategoryTests
    {
        [Fact]
        public void TextColumnsAreQuotedAndEscaped_NumbersAreNot()
        {
            var columns = new List<SqlTextInfo>
            {
                new SqlTextInfo("NodeId", "3", SqlTextType.Numerical),
                new SqlTextInfo("Name", "O'Neil", SqlTextType.Text)
            };
            Assert.Equal("INSERT INTO T (NodeId,Name) VALUES (3,'O''Neil')", CreateSql.CreateInsert(columns, "T"));
            Assert.Equal("UPDATE T SET NodeId = 3,Name = 'O''Neil' WHERE NodeId = 3", CreateSql.CreateUpdate(columns, "T", "NodeId = 3"));
        }
    }
}
