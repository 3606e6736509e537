/*
 * Tests the node import from Excel sheets and the history of articles imported through the API,
 * using site 930, which is created on first use. Import writes a workbook with ClosedXML under the
 * web root's UploadFiles folder and calls NodeController.ImportNode with the path as the site sees
 * it. It returns the result data as JSON text, and the tests search that text for messages. Nodes
 * counts stored rows by identifier prefix to check what actually landed in the site.
 */
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.ContentManage.Admin.Controllers;
using DradeZo.Modules.ContentManage.Models;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Xunit;

namespace DradeZo.ContentManage.Tests
{
    /// <summary>
    /// The module's Excel import (nodes, read through ClosedXML from the upload folder) into a site of its own, 930, and the
    /// import-history list of the articles imported through the API.
    /// </summary>
    [Collection(nameof(ContentManageHost))]
    public class ImportJobsTests
    {
        /// <summary>
        /// A site id of its own, so the imported nodes and the counts taken by identifier stay
        /// apart from other tests' data.
        /// </summary>
        private const int ImportSite = 930;
        private readonly ContentManageHost host;

        public ImportJobsTests(ContentManageHost host)
        {
            this.host = host;
            using var scope = host.Request();
            var common = scope.ServiceProvider.GetRequiredService<CommonDbContext>();
            // The site is added only when it is missing, because the database is shared by every
            // test class. The site cache is then cleared so later requests find the new site.
            if (!common.Sites.Any(s => s.SiteId == ImportSite))
            {
                SharingJobsTests.AddSite(common, ImportSite, "导入站");
                common.SaveChanges();
                scope.ServiceProvider.GetRequiredService<SiteLogic>().ClearCache();
            }
        }

        /// <summary>
        /// Writes the rows (the first one the column titles) to an Excel file in the upload folder and imports it
        /// </summary>
        private string Import(string name, params string[][] rows)
        {
            using var scope = SharingJobsTests.Request(host, ImportSite);
            // The file goes to WebRootPath/UploadFiles/name.xlsx, and the folder is created in
            // case it does not exist yet.
            var path = Path.Combine(scope.ServiceProvider.GetRequiredService<IWebHostEnvironment>().WebRootPath, "UploadFiles", name + ".xlsx");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var workbook = new XLWorkbook())
            {
                var sheet = workbook.AddWorksheet("节点");
                for (var r = 0; r < rows.Length; r++)
                {
                    for (var c = 0; c < rows[r].Length; c++)
                    {
                        // ClosedXML cells are 1-based, so row r and column c go to cell (r+1,
                        // c+1); rows[0] becomes the title row.
                        sheet.Cell(r + 1, c + 1).Value = rows[r][c];
                    }
                }
                workbook.SaveAs(path);
            }
            // The path is given as the site sees it, starting with /UploadFiles/, not as the
            // physical path the file was written to.
            var result = scope.Controller<NodeController>("ImportNode").ImportNode("/UploadFiles/" + name + ".xlsx");
            return JsonConvert.SerializeObject(result.Data);
        }

        /// <summary>
        /// LIKE with identifier + "%" also counts identifiers that begin with the given one.
        /// count(*) comes back as a long, hence the double cast.
        /// </summary>
        private int Nodes(string identifier) =>
            (int)(long)host.Scalar("SELECT count(*) FROM \"PE_ContentManage_Node\" WHERE \"SiteId\" = @site AND \"Identifier\" LIKE @id", ("site", ImportSite), ("id", identifier + "%"));

        [Fact]
        public void NodeSheetImportedIntoASiteCreatesItsNodes()
        {
            var result = Import("nodes", new[] { "节点名称", "节点标识符" }, new[] { "导入新闻", "importnews" }, new[] { "导入公告", "importnotice" });
            // The sheet has two data rows under the title row, so two imported rows are reported
            // and one node exists for each identifier.
            Assert.Contains("成功导入2条数据", result);
            Assert.Equal(1, Nodes("importnews"));
            Assert.Equal(1, Nodes("importnotice"));
        }

        [Fact]
        public void SheetWithAnUnknownColumnOrAnEmptyNameIsRefused()
        {
            // An unknown column title refuses the whole sheet, so none of its rows are stored.
            var wrongColumn = Import("wrongcolumn", new[] { "节点名称", "节点标识符", "颜色" }, new[] { "错列节点", "wrongcolumn", "红" });
            Assert.Contains("数据验证失败，没有导入", wrongColumn);
            Assert.Contains("列“颜色”不是可导入的字段", wrongColumn);

            var emptyName = Import("emptyname", new[] { "节点名称", "节点标识符" }, new[] { "", "emptyname" });
            Assert.Contains("数据验证失败，没有导入", emptyName);
            // An empty node name fails validation, and the message names the NodeName field.
            Assert.Contains("NodeName", emptyName);

            Assert.Equal(0, Nodes("wrongcolumn"));
            Assert.Equal(0, Nodes("emptyname"));

            // A path outside the upload folder is not read
            using var scope = SharingJobsTests.Request(host, ImportSite);
            // "../" would resolve outside the upload folder, so the import refuses for lack of
            // valid data.
            Assert.Contains("无法获取有效数据，禁止导入", JsonConvert.SerializeObject(scope.Controller<NodeController>("ImportNode").ImportNode("/UploadFiles/../nodes.xlsx").Data));
        }

        [Fact]
        public void ImportHistoryListShowsTheSitesImportedArticles()
        {
            // Setting carries FileType and AdministratorId. Content holds a single article for
            // node 1 with OriginalId 9.
            var json = "{\"Setting\":{\"FileType\":\"web\",\"AdministratorId\":1},\"Content\":[" +
                       "{\"Title\":\"历史列表稿\",\"NodeId\":1,\"Content\":\"<p>导入</p>\",\"OriginalId\":9}]}";
            using (var scope = host.Request())
            {
                scope.Controller<DradeZo.Modules.ContentManage.Api.ArticleController>("Import").Import(Newtonsoft.Json.Linq.JObject.Parse(json));
            }
            using (var scope = host.Request())
            {
                // NotPage asks for the whole list. Exactly one row must carry this title, and it
                // must record a Success result.
                var list = Assert.IsType<GridResult>(scope.Controller<ArticleImportHistoryController>("GetList").GetList(new PageSearchParameters { NotPage = true }));
                var history = Assert.Single(list.DataSource.Cast<ArticleImportHistory>(), h => h.Title == "历史列表稿");
                Assert.Equal(ImportStatus.Success, history.OperationResult);
            }
        }
    }
}
