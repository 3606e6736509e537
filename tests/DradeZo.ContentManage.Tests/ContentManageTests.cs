using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.DataCenter.Data;
using DradeZo.Modules.DataCenter.Models;
using MediatR;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DradeZo.ContentManage.Tests
{
    /// <summary>
    /// The module's jobs through the host: the licence check, the API's save and read-back with its lists, its
    /// argument checks and its access tokens.
    /// </summary>
    [Collection(nameof(ContentManageHost))]
    public partial class ContentManageTests
    {
        private readonly ContentManageHost host;

        public ContentManageTests(ContentManageHost host)
        {
            this.host = host;
        }

        private async Task<JObject> GetJson(string url)
        {
            var response = await host.Client.GetAsync(url);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return JObject.Parse(await response.Content.ReadAsStringAsync());
        }

        private async Task<HttpResponseMessage> RequestToken(string secret)
        {
            return await host.Client.PostAsync("/token/", new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["grant_type"] = "client_credentials",
                ["client_id"] = "1",
                ["client_secret"] = secret
            }));
        }

        private async Task<HttpResponseMessage> Save(string token, string title, int sourceId, int contentId = 0, int categoryId = 1)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, "/api/ContentManage/Article/Save?categoryId=" + categoryId + "&externalSiteId=1&submittingPerson=tester")
            {
                Content = new StringContent(new JObject
                {
                    ["Title"] = title,
                    ["Content"] = "<p>正文</p>",
                    ["ExternalSiteId"] = 1,
                    ["SourceId"] = sourceId,
                    ["ContentId"] = contentId,
                    ["FeaturedImage"] = "/UploadFiles/photo.jpg"
                }.ToString(), Encoding.UTF8, "application/json")
            };
            if (token != null)
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            }
            return await host.Client.SendAsync(request);
        }

        private static async Task AssertRefusedByTheLicence(HttpResponseMessage response)
        {
            Assert.Equal(HttpStatusCode.Forbidden, response.StatusCode);
            Assert.Equal("模块“ContentManage”未授权，不能使用。", await response.Content.ReadAsStringAsync());
        }

        [Theory]
        [InlineData("/Admin/ContentManage/Article/Manage")]
        // The seeded node's own address, which the node route finds it by
        [InlineData("/news")]
        public async Task LicensedPageIsRefusedWithTheLicenceMessage(string url)
        {
            await AssertRefusedByTheLicence(await host.Client.GetAsync(url));
        }

        [Fact]
        public async Task SavedArticleIsReadBackWithItsImageAndCommentLists()
        {
            var secret = (string)host.Scalar("SELECT \"SecretKey\" FROM \"PE_Common_DataExchangeInterface\" WHERE \"DataExchangeInterfaceId\" = 1");
            var tokenResponse = await RequestToken(secret);
            Assert.Equal(HttpStatusCode.OK, tokenResponse.StatusCode);
            var token = (string)JObject.Parse(await tokenResponse.Content.ReadAsStringAsync())["access_token"];

            var photo = Path.Combine(host.Services.GetRequiredService<IWebHostEnvironment>().WebRootPath, "UploadFiles", "photo.jpg");
            Directory.CreateDirectory(Path.GetDirectoryName(photo));
            File.WriteAllBytes(photo, new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
            Assert.Equal(HttpStatusCode.OK, (await Save(token, "接口投来的文章", 501)).StatusCode);

            // The category's node "news" subscribes with auto-audit: the approved copy is in its image list, its image
            // and its page at addresses of the running host (the page is the licensed content page).
            var images = await GetJson("/api/ContentManage/Article/GetImageTextList?identifier=news&siteId=1&count=10");
            var item = Assert.Single(images["resultContent"]);
            Assert.Equal("接口投来的文章", (string)item["title"]);
            using var browser = new HttpClient();
            Assert.Equal(new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 }, await browser.GetByteArrayAsync((string)item["featuredImage"]));
            var contentId = (int)item["contentId"];
            var listed = Assert.Single((await GetJson("/api/ContentManage/Article/GetList?identifier=news&count=10"))["resultContent"]);
            await AssertRefusedByTheLicence(await browser.GetAsync((string)listed["xRouteUrl"]));

            var article = await GetJson("/api/ContentManage/Article/GetArticleById?contentId=" + contentId);
            Assert.Equal(200, (int)article["code"]);
            Assert.Equal("接口投来的文章", (string)article["resultContent"]["title"]);
            Assert.Equal("<p>正文</p>", (string)article["resultContent"]["content"]);
            Assert.Equal("news", (string)article["resultContent"]["identifier"]);

            var userId = host.Scalar("INSERT INTO \"PE_Common_User\" (\"UserName\", \"NickName\", \"Status\", \"RegisterTime\") VALUES (@name, @name, 0, now()) RETURNING \"UserId\"", ("name", "reader"));
            void AddComment(string content, int status) => host.Scalar(
                "INSERT INTO \"PE_ContentManage_ArticleComment\" (\"SourceId\", \"SiteId\", \"UserId\", \"Content\", \"Status\", \"ReplyIds\", \"ReplyCount\", \"RecommendedLevel\", \"CreateTime\") " +
                "VALUES (@source, 1, @user, @content, @status, '/', 0, 0, now())",
                ("source", contentId), ("user", userId), ("content", content), ("status", status));
            AddComment("<b>好文章</b>", 1);
            // Not yet verified (status 0): not listed.
            AddComment("待审核的评论", 0);
            var comments = await GetJson($"/api/ContentManage/Article/GetReplyPageList?outputCount=10&pageId=1&sourceId={contentId}&replyId=0");
            var comment = Assert.Single(comments["resultContent"]);
            Assert.Equal("好文章", (string)comment["content"]);
        }

        [Fact]
        public async Task AnItemSentAgainWithoutASourceIdUpdatesTheRowItsFirstSendingMade()
        {
            int category;
            using (var scope = host.Services.CreateScope())
            {
                var dataCenter = scope.ServiceProvider.GetRequiredService<DataCenterDbContext>();
                var row = new Category { CategoryName = "待审的投稿", ModuleName = "ContentManage", ModuleMoldId = (int)host.Scalar("SELECT \"MoldId\" FROM \"PE_ContentManage_Node\" WHERE \"NodeId\" = 1") };
                dataCenter.Categories.Add(row);
                dataCenter.SaveChanges();
                category = row.CategoryId;
                // Not audited automatically: the sent item is kept but copied into no node
                dataCenter.CategorySites.Add(new CategorySite { CategoryId = category, SiteId = 1, IsExternalSite = true, Enable = true, AllowSubmit = true });
                dataCenter.SaveChanges();
            }
            var secret = (string)host.Scalar("SELECT \"SecretKey\" FROM \"PE_Common_DataExchangeInterface\" WHERE \"DataExchangeInterfaceId\" = 1");
            var token = (string)JObject.Parse(await (await RequestToken(secret)).Content.ReadAsStringAsync())["access_token"];

            // The sending site's own item (no SourceId), sent and then sent again changed
            Assert.Equal(HttpStatusCode.OK, (await Save(token, "第一次投来", 0, 901, category)).StatusCode);
            Assert.Equal(HttpStatusCode.OK, (await Save(token, "第二次投来", 0, 901, category)).StatusCode);

            Assert.Equal("第二次投来", host.Scalar("SELECT string_agg(\"Title\", ',') FROM \"PE_ContentManage_Article\" WHERE \"ExternalSiteId\" = 1 AND \"SourceId\" = 901"));
        }

        [Fact]
        public void EachNotificationHandlerIsRegisteredOnce()
        {
            // MediatR publishes to every registration: a handler registered twice would run twice.
            using var scope = host.Services.CreateScope();
            var handlers = scope.ServiceProvider.GetServices<INotificationHandler<SiteRelationsNotification>>();

            Assert.Single(handlers);
        }

        [Fact]
        public async Task UnknownNodeIdentifierIsRefusedByTheArgumentCheck()
        {
            var result = await GetJson("/api/ContentManage/Article/GetImageTextList?identifier=no-such-node&siteId=1&count=10");

            Assert.Equal(40009, (int)result["code"]);
            Assert.Equal("节点标识符不存在", (string)result["message"]);
        }

        [Fact]
        public async Task WrongSecretGetsNoTokenAndSaveWithoutOneIsRefused()
        {
            Assert.Equal(HttpStatusCode.BadRequest, (await RequestToken("wrong")).StatusCode);

            Assert.Equal(HttpStatusCode.Unauthorized, (await Save(null, "未授权的文章", 502)).StatusCode);
            Assert.Null(host.Scalar("SELECT \"ContentId\" FROM \"PE_ContentManage_Article\" WHERE \"Title\" = @title", ("title", "未授权的文章")));
        }
    }
}
