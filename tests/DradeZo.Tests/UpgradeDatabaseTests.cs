extern alias UpgradeDatabase;

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml;
using DradeZo.Framework.Common;
using UpgradeDatabase::SiteFactory.UpgradeDatabase;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The database migration tool (UpgradeDatabase) run as its README says: the old database made from
    /// UpgradeDatabase/OldDatabase.sql on a stand-in of its own, the target the site's database under XSP4.
    /// </summary>
    public class UpgradeDatabaseTests : IClassFixture<UpgradeDatabaseTests.Migration>
    {
        const string Site = "Data Source=127.0.0.1,14330;Initial Catalog=DradeZo;User ID=sa;Password=sa;Pooling=false";
        const string Old = "Data Source=127.0.0.1,14333;User ID=sa;Password=sa;Pooling=false;Initial Catalog=";

        readonly Migration m_Migration;

        public UpgradeDatabaseTests(Migration migration)
        {
            m_Migration = migration;
        }

        [Fact]
        public void TheMigratedAdministratorSignsInWithTheOldPassword()
        {
            Assert.Equal(0, m_Migration.Run.ExitCode);
            var cookies = new CookieContainer();
            Assert.Contains("<li>管理员名或密码错误！</li>", m_Migration.SignIn(cookies, "admin", "secret", "/").Body);
            SiteFixture.Reply signedIn = m_Migration.SignIn(cookies, "oldadmin", "oldadmin", "/Admin/Shop/PriceHelp.aspx");
            Assert.Equal(HttpStatusCode.Found, signedIn.Status);
            Assert.EndsWith("/Admin/Shop/PriceHelp.aspx", signedIn.Location);
            Assert.Equal(HttpStatusCode.OK, m_Migration.Send("/Admin/Shop/PriceHelp.aspx", cookies).Status);
            Assert.Contains("旧站的第一篇新闻", m_Migration.Send("/", new CookieContainer()).Body);
        }

        [Fact]
        public void ChannelsClassesAndGuestbookKindsBecomeTheNodeTree()
        {
            // The highest old ClassID is 4: channel n becomes node 4 + n, its classes keep their IDs under it, and the
            // guestbook kind follows the highest node. Node -2, the home page, comes with the new database.
            Assert.Equal(new[] { "-2 网站首页 0", "1 国内新闻 5", "2 国际新闻 5", "3 风景 8", "4 图书 6", "5 新闻中心 0", "6 网上商城 0", "7 留言板 0", "8 图片中心 0", "9 建议 7" },
                Rows("SELECT NodeID, NodeName, ParentID FROM PE_Nodes ORDER BY NodeID"));
            Assert.Equal(new[] { "5,1,2", "7,9" }, Rows("SELECT arrChildID FROM PE_Nodes WHERE NodeID IN (5, 7) ORDER BY NodeID"));
        }

        [Fact]
        public void ArticlesPhotosGuestbookAndCommentsBecomeContents()
        {
            Assert.Equal(new[] { "1 1 PE_U_Article 旧站的第一篇新闻 1 0", "2 2 PE_U_RedirectLink 外部新闻链接 0 0", "3 3 PE_U_Photo 海边风景 0 0",
                    "4 4 PE_U_Product 旧书 0 1", "5 9 PE_U_GuestBook 网站很好 0 0" },
                Rows("SELECT GeneralID, NodeID, TableName, Title, CommentAudited, CommentUnAudited FROM PE_CommonModel ORDER BY GeneralID"));
            Assert.Equal(new[] { "<p>正文，图片在 {PE.SiteConfig.ApplicationPath/}{PE.SiteConfig.uploaddir/}/News_UploadFiles/a.jpg</p> ★★★" },
                Rows("SELECT Content, Stars FROM PE_U_Article"));
            Assert.Equal(new[] { "http://news.example.com/1" }, Rows("SELECT RedirectLink FROM PE_U_RedirectLink WHERE ID = 2"));
            Assert.Equal(new[] { "Photo_UploadPhotos/sea_s.jpg 海边的照片 旧相机" }, Rows("SELECT PhotoThumb, PhotoIntro, Camera FROM PE_U_Photo"));
            // The old comments keep their IDs, but one on a guestbook entry (module 4), which has no item to follow; the
            // guestbook's reply follows them.
            Assert.Equal(new[] { "1 1 写得好", "2 4 书不错", "3 5 同意" }, Rows("SELECT CommentID, GeneralID, Content FROM PE_Comment ORDER BY CommentID"));
            Assert.Equal(new[] { "新闻 1", "旧站 1" }, Rows("SELECT KeywordText, GeneralID FROM PE_Keywords WHERE GeneralID IS NOT NULL ORDER BY KeywordID"));
        }

        [Fact]
        public void TopicLinksFollowTheirArticle_OneOnAGuestbookEntryIsLeftOut()
        {
            // Link 1 is on a guestbook entry (module 4), which has no item to follow; link 2 is on article 1.
            Assert.Equal(new[] { "2 1 1" }, Rows("SELECT SpecialInfoID, SpecialID, GeneralID FROM PE_SpecialInfos"));
        }

        [Fact]
        public void MembersKeepTheirPasswordsAndGetTheStatusOfTheirGroup()
        {
            Assert.Equal(new[] { "alice 7abdccbea8473767e91378e37850d296 0", "bob 2acba7f51acfd4fd5102ad090fc612ee 3" },
                Rows("SELECT UserName, UserPassword, Status FROM PE_Users ORDER BY UserID"));
            Assert.Equal(new[] { "2 alice 深圳" }, Rows("SELECT AddressID, UserName, City FROM PE_Address WHERE IsDefault = 1"));
            string password = Rows("SELECT AdminPassword FROM PE_Admin WHERE AdminName = 'oldadmin'").Single();
            Assert.True(StringHelper.ValidateMD5(password, StringHelper.MD5("oldadmin")));
        }

        [Fact]
        public void OrdersKeepTheirItemsWithTheNewProductAndPresentAndTheirDelivery()
        {
            Assert.Equal(new[] { "1 DD20080301001 alice" }, Rows("SELECT OrderID, OrderNum, UserName FROM PE_Orders"));
            Assert.Equal(new[] { "1 4 PE_U_Product 旧书", "2 1  书签" }, Rows("SELECT ItemID, ProductID, TableName, ProductName FROM PE_OrderItem ORDER BY ItemID"));
            Assert.Equal(new[] { "4 1 Shop_UploadShop/book_s.jpg" }, Rows("SELECT ProductID, PresentId, ProductThumb FROM PE_CommonProduct"));
            // The product's first stock entry is under its new ID.
            Assert.Equal(new[] { "4 100" }, Rows("SELECT ProductID, Amount FROM PE_StockItem"));
            Assert.Equal(new[] { "1 书签 B0001" }, Rows("SELECT PresentID, PresentName, PresentNum FROM PE_Present"));
            Assert.Equal(new[] { "快递公司 1 " }, Rows("SELECT c.ShortName, d.CourierID, d.Memo FROM PE_DeliverItem d JOIN PE_Courier c ON c.CourierID = d.CourierID"));
            Assert.Equal(new[] { "1 1 1", "2 2 1" }, Rows("SELECT DeliverItemDetailsID, ProductID, ProductNum FROM PE_DeliverItemDetails ORDER BY DeliverItemDetailsID"));
        }

        [Fact]
        public void TheSettingsAndTheContentLabelsGoIntoTheSiteFolder()
        {
            var config = new XmlDocument();
            config.Load(Path.Combine(m_Migration.Website, "Config", "Site.config"));
            Assert.Equal("17", config.SelectSingleNode("/SiteConfigInfo/ShopConfig/TaxRate").InnerText);
            Assert.Equal("订单 {$OrderNum} 已确认", config.SelectSingleNode("/SiteConfigInfo/ShopConfig/EmailOfOrderConfirm").InnerText);
            Assert.Equal("新闻,图片", config.SelectSingleNode("/SiteConfigInfo/SiteInfo/MetaKeywords").InnerText);
            string label = File.ReadAllText(Path.Combine(m_Migration.Website, "Template", "默认方案", "标签库", "图片_内容页.config"));
            Assert.Contains("INNER JOIN PE_U_Photo ON", label);
            Assert.Contains("<Camera>\r\n<xsl:value-of select=\"/NewDataSet/Table/Camera\"/>", label);
            Assert.True(Directory.Exists(Path.Combine(m_Migration.Website, "UploadFiles", "News_UploadFiles")));
        }

        [Fact]
        public void ASourceWithoutChannelsEndsWithTheToolsMessage()
        {
            Migration.Result run = m_Migration.RunTool("Source=" + Old + "EmptyChannels", "Target=" + Old + "Target");
            Assert.Equal(1, run.ExitCode);
            Assert.Contains("升级失败：[4/48] ChannelFieldToModelTable → PE_Model：", run.Error);
        }

        [Fact]
        public void AWrongConnectionStringEndsWithTheToolsMessage()
        {
            Migration.Result run = m_Migration.RunTool("Source=Data Source=127.0.0.1,14339;Initial Catalog=OldDatabase;User ID=sa;Password=sa", "Target=" + Site);
            Assert.Equal(1, run.ExitCode);
            Assert.StartsWith("无法连接旧数据库（Data Source=127.0.0.1,14339;", run.Error);
            Assert.Equal(string.Empty, run.Output);
        }

        [Fact]
        public void EachFieldTypeIsWrittenAsItsSqlLiteral_TextDecodedUnlessItIsHtml()
        {
            var table = new DataTable();
            table.Columns.Add("Title", typeof(string));
            table.Columns.Add("Intro", typeof(string));
            table.Columns.Add("Passed", typeof(bool));
            table.Columns.Add("ReplyTime", typeof(DateTime));
            table.Rows.Add("O'Neil &amp; Co", "<b>&amp;</b>", true, DBNull.Value);
            var field = new SqlField();
            using (var reader = new NullableDataReader(table.CreateDataReader()))
            {
                reader.Read();
                Assert.Equal("N'O''Neil & Co'", field.GetSqlFromFieldValue(reader, new Relation("Title", FieldType.String)));
                Assert.Equal("N'<b>&amp;</b>'", field.GetSqlFromFieldValue(reader, new Relation("Intro", FieldType.UnHtmlDecodeString)));
                Assert.Equal("1", field.GetSqlFromFieldValue(reader, new Relation("Passed", FieldType.Boolean)));
                Assert.Equal("null", field.GetSqlFromFieldValue(reader, new Relation("ReplyTime", FieldType.NullableDateTime)));
                Assert.Equal("0", field.GetSqlFromFieldValue(reader, new Relation("IsLock", false)));
                Assert.Equal("N'x'", field.GetSqlFromFieldValue(reader, new Relation("Intro", "Intro", FieldType.UnHtmlDecodeString, new ConvertStringField(value => "x"))));
                Assert.Equal("'O''Neil & Co'", reader.GetInsertString("Title"));
                Assert.Equal("null", reader.GetInsertNullableDateTime("ReplyTime"));
            }
        }

        [Fact]
        public void APagedStepReadsEveryRowOnceAcrossPagesAndStopsWhenCancelled()
        {
            Migration.Execute(Old + "Target", "CREATE TABLE Numbers (ID int PRIMARY KEY) DECLARE @i int SET @i = 1 BEGIN TRAN "
                + "WHILE @i <= 1001 BEGIN INSERT INTO Numbers VALUES (@i) SET @i = @i + 1 END COMMIT");
            var step = new NumbersStep();
            Assert.True(step.Upgrade());
            Assert.Equal(Enumerable.Range(1, 1001), step.Keys);
            Assert.Equal(1001, step.NumberToUpgrade);

            var cancelled = new NumbersStep();
            cancelled.RecordInserted += (sender, e) => cancelled.CancelUpgrade = cancelled.Keys.Count == 3;
            Assert.False(cancelled.Upgrade());
            Assert.Equal(new[] { 1, 2, 3 }, cancelled.Keys);
        }

        /// <summary>A step that reads the table Numbers in pages and keeps the keys it was given.</summary>
        sealed class NumbersStep : AbstractTable
        {
            public readonly List<int> Keys = new List<int>();

            public NumbersStep()
            {
                ConnSource = new SqlConnection(Old + "Target");
                ConnSourceTemp = new SqlConnection(Old + "Target");
                ConnTarget = new SqlConnection(Old + "Target");
                SourceProvider = "System.Data.SqlClient";
                PageingTableName = "Numbers";
                Filter = "";
                SortColumn = "ID";
                Sorts = "ASC";
                StrColumn = "*";
            }

            public override bool IsPageingSelect { get { return true; } }
            public override string NewTableName { get { return "Numbers"; } }
            protected override string CountCommandText { get { return "SELECT COUNT(*) FROM Numbers"; } }
            protected override string SelectCommandText { get { return null; } }

            protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
            {
                Keys.Add(rdrSource.GetInt32("ID"));
            }
        }

        static string[] Rows(string sql)
        {
            var rows = new List<string>();
            using (var conn = new SqlConnection(Site))
            using (var command = new SqlCommand(sql, conn))
            {
                conn.Open();
                using (SqlDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        rows.Add(string.Join(" ", Enumerable.Range(0, reader.FieldCount).Select(i => Convert.ToString(reader[i]))));
                    }
                }
            }
            return rows.ToArray();
        }

        /// <summary>
        /// The site (under XSP4, its database the target) and a stand-in on port 14333 with the old database, the
        /// old database without channels and a second target; the tool runs once into the site's database, its
        /// site folder a copy of the site's settings.
        /// </summary>
        public sealed class Migration : SiteFixture, IDisposable
        {
            readonly Process m_Old;
            readonly string m_Folder;

            public Migration()
            {
                string root = Root;
                string top = Path.GetFullPath(Path.Combine(root, "..", ".."));
                string source = Path.Combine(top, "tests", "DradeZo.Tests", "UpgradeDatabase", "OldDatabase.sql");
                m_Folder = Path.Combine(Path.GetTempPath(), "dradezo-upgrade-" + Guid.NewGuid().ToString("N"));
                Website = Path.Combine(m_Folder, "Website");
                Directory.CreateDirectory(Path.Combine(Website, "Config"));
                File.Copy(Path.Combine(root, "Config", "SiteOption.config"), Path.Combine(Website, "Config", "SiteOption.config"));
                string emptyChannels = Path.Combine(m_Folder, "EmptyChannels.sql");
                File.WriteAllText(emptyChannels, File.ReadAllText(source) + "\nDELETE FROM [PE_Channel]\nGO\n");
                string server = Directory.GetFiles(Path.Combine(top, "stubs", "SqlServer", "bin"), "SqlServer.dll", SearchOption.AllDirectories)
                    .OrderByDescending(File.GetLastWriteTimeUtc).First();
                m_Old = Start("dotnet", string.Format("\"{0}\" 14333 \"{1}\" OldDatabase \"{2}\" EmptyChannels \"{3}\" Target \"{4}\"",
                    server, Path.Combine(m_Folder, "data"), source, emptyChannels, Path.Combine(root, "App_Data", "SQLServer2005.sql")), root, "listening");
                Run = RunTool("Source=" + Old + "OldDatabase", "Target=" + Site);
            }

            /// <summary>The site folder the tool writes (Config, Template, UploadFiles).</summary>
            public string Website { get; private set; }

            /// <summary>The run into the site's database.</summary>
            public Result Run { get; private set; }

            public Result RunTool(params string[] settings)
            {
                string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpgradeDatabase.exe");
                var start = new ProcessStartInfo("mono", "\"" + exe + "\" \"Website=" + Website + "\" " + string.Join(" ", settings.Select(s => "\"" + s + "\"")))
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true
                };
                start.EnvironmentVariables["MONO_IOMAP"] = "all";
                using (Process process = Process.Start(start))
                {
                    var result = new Result { Error = process.StandardError.ReadToEnd(), Output = process.StandardOutput.ReadToEnd() };
                    process.WaitForExit();
                    result.ExitCode = process.ExitCode;
                    return result;
                }
            }

            public static void Execute(string connectionString, string sql)
            {
                using (var conn = new SqlConnection(connectionString))
                using (var command = new SqlCommand(sql, conn))
                {
                    conn.Open();
                    command.ExecuteNonQuery();
                }
            }

            public new void Dispose()
            {
                base.Dispose();
                if (!m_Old.HasExited)
                {
                    m_Old.Kill();
                }
                m_Old.WaitForExit();
                Directory.Delete(m_Folder, true);
            }

            public sealed class Result
            {
                public int ExitCode;
                public string Output;
                public string Error;
            }
        }
    }
}
