using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DradeZo.ContentManage.Tests
{
    /// <summary>
    /// The site-group interface as a partner sees it: the sites and nodes it may send to.
    /// </summary>
    public partial class ContentManageTests
    {
        private static void ClearCached<TEntity>()
        {
            PowerCache.Remove($"Power::{typeof(TEntity).Name}::{typeof(TEntity).GUID}");
        }

        /// <summary>
        /// A pending or approved copy of another item, as the push and use paths store it
        /// </summary>
        private void InsertArticle(int contentId, int sourceId, int? nodeId = null, int? belongSiteId = null, int? externalSiteId = null, int? sourceSiteId = null,
            int? externalSourceSiteId = null, int? siteInterfaceId = null, SourceType sourceType = SourceType.Push, Status status = Status.PendingAudit, int daysAgo = 0)
        {
            host.Scalar("INSERT INTO \"PE_ContentManage_Article\" (\"ContentId\", \"SourceId\", \"Title\", \"TitleFontStyle\", \"EnabledComment\", \"Hits\", \"PcHits\", \"PadHits\", \"PhoneHits\", \"WeiXinHits\", \"Priority\", \"Status\", \"Archived\", " +
                        "\"PublishTime\", \"CreateTime\", \"UpdateTime\", \"SourceType\", \"PushToWeibo\", \"UserId\", \"PhotoQuantity\", \"AudioQuantity\", \"MultimediaQuantity\", \"HistoryId\", \"AutoSync\", \"AuditProcessStepStatus\", " +
                        "\"IsNotApprove\", \"RelationCount\", \"Likes\", \"Favorites\", \"CommentCount\", \"ExternalSyncStatus\", \"IsCloseSensitiveInformationFiltering\", \"IsExclusive\", \"SigninSchedule\", \"Remuneration\", " +
                        "\"RemunerationStatus\", \"IsStudyMaterial\", \"AnyPendingAuditComment\", \"NodeId\", \"BelongSiteId\", \"ExternalSiteId\", \"SourceSiteId\", \"ExternalSourceSiteId\", \"SiteInterfaceId\") " +
                        "VALUES (@id, @source, '送来的稿', 0, false, 0, 0, 0, 0, 0, 0, @status, false, now(), now() - make_interval(days => @days), now(), @sourceType, false, 0, 0, 0, 0, 0, false, 0, false, 0, 0, 0, 0, 0, false, false, 0, 0, 0, false, false, " +
                        "@node, @belong, @external, @sourceSite, @externalSource, @interface)",
                ("id", contentId), ("source", sourceId), ("status", (int)status), ("days", daysAgo), ("sourceType", (int)sourceType), ("node", (object)nodeId ?? System.DBNull.Value),
                ("belong", (object)belongSiteId ?? System.DBNull.Value), ("external", (object)externalSiteId ?? System.DBNull.Value), ("sourceSite", (object)sourceSiteId ?? System.DBNull.Value),
                ("externalSource", (object)externalSourceSiteId ?? System.DBNull.Value), ("interface", (object)siteInterfaceId ?? System.DBNull.Value));
        }

        [Fact]
        public async Task PartnerGetsTheNodesOfSitesThatAcceptItWithThoseHoldingItsItemDisabled()
        {
            var secret = (string)host.Scalar("SELECT \"SecretKey\" FROM \"PE_Common_DataExchangeInterface\" WHERE \"DataExchangeInterfaceId\" = 1");
            var token = (string)JObject.Parse(await (await RequestToken(secret)).Content.ReadAsStringAsync())["access_token"];
            async Task<JArray> NodeTree(int sourceId)
            {
                var request = new HttpRequestMessage(HttpMethod.Get, "/api/ContentManage/Article/GetExternalSiteNodeListForBatch?targetDataExchangeInterfaceId=1" +
                    $"&dataExchangeInterfaceId=9&contentId=1&moldType=Article&sourceType=1&sourceId={sourceId}&externalSourceSiteId=0");
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
                var response = await host.Client.SendAsync(request);
                Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                return JArray.Parse(await response.Content.ReadAsStringAsync());
            }

            // The seeded site takes nothing from other sites.
            host.Scalar("UPDATE \"PE_ContentManage_Node\" SET \"SendPermissionType\" = 1 WHERE \"NodeId\" = 1");
            ClearCached<Node>();
            ClearCached<Site>();
            Assert.Empty(await NodeTree(0));

            host.Scalar("UPDATE \"PE_Common_Site\" SET \"OtherSiteSendPermissionType\" = @type WHERE \"SiteId\" = 1", ("type", (int)OtherSiteSendPermissionType.AllowAllSiteSend));
            ClearCached<Site>();
            var tree = await NodeTree(0);
            Assert.Equal(new[] { "默认站点", "新闻" }.OrderBy(n => n), tree.Select(n => (string)n["Name"]).OrderBy(n => n));
            Assert.True((bool)tree.Single(n => (string)n["Name"] == "新闻")["Enable"]);

            // A pending copy of the partner's item 777 already sits in the node.
            InsertArticle(900777, 777, nodeId: 1, belongSiteId: 1, externalSiteId: 1);
            Assert.False((bool)(await NodeTree(777)).Single(n => (string)n["Name"] == "新闻")["Enable"]);
        }

        [Fact]
        public void PushAndUseStatisticsCountTheCopiesBySiteInterfaceOrCategoryWithinThePeriod()
        {
            host.Scalar("INSERT INTO \"PE_Common_Site\" (\"SiteId\", \"SiteName\", \"Identifier\", \"Enable\", \"FrontEnable\", \"EnableCatalogDomain\", \"IsStaticHtmlGeneration\", \"AutoPushStatus\", " +
                        "\"OtherSiteSendPermissionType\", \"Order\", \"ForegroundAccessMode\", \"AdministratorId\", \"AllowSendToOtherSite\", \"CategoryId\") VALUES (900, '子站', 'sub', true, true, false, false, 0, 0, 2, 0, 1, true, 5)");
            ClearCached<Site>();
            InsertArticle(900801, 11, sourceSiteId: 1, belongSiteId: 900, status: Status.Approve);
            InsertArticle(900802, 12, sourceSiteId: 1, belongSiteId: 900);
            // Outside the month, submitted rather than pushed, or sent by another site: not counted.
            InsertArticle(900803, 13, sourceSiteId: 1, belongSiteId: 900, status: Status.Approve, daysAgo: 62);
            InsertArticle(900804, 14, sourceSiteId: 1, belongSiteId: 900, sourceType: SourceType.Submit);
            InsertArticle(900805, 15, sourceSiteId: 900, belongSiteId: 1);
            // Sent through the data-exchange interface 1 and taken up there.
            InsertArticle(900806, 16, externalSourceSiteId: 1, siteInterfaceId: 1, status: Status.ApproveWait);

            using var scope = host.Services.CreateScope();
            var logic = scope.ServiceProvider.GetRequiredService<ArticlePushLogic>();
            var rows = logic.GetSitePushStatisticsList(1, "month", null, null, null, (int)SourceType.Push);
            var site = rows.Single(r => r.SiteOrSiteInterface == (int)PushedFilter.Site && r.SiteId == 900);
            Assert.Equal((900, "子站", 2, 1), (site.SiteId, site.SiteName, site.PushCount, site.ByUseCount));
            var dataExchangeInterface = rows.Single(r => r.SiteOrSiteInterface == (int)PushedFilter.SiteInterface && r.SiteId == 1);
            Assert.Equal(("本站接口", 1, 1), (dataExchangeInterface.SiteName, dataExchangeInterface.PushCount, dataExchangeInterface.ByUseCount));

            var category = logic.GetSitePushStatisticsList(1, "month", null, null, null, (int)SourceType.Push, 1).Single(r => r.CategoryId == 5);
            Assert.Equal((5, 2, 1), (category.CategoryId, category.PushCount, category.ByUseCount));

            // The same copies as site 900 sees them: received from site 1, one taken up.
            SiteContext.Current = new SiteContext(null) { SiteId = 900 };
            var received = Assert.Single(logic.GetThisSiteUseStatisticsList("month", null, null, null, (int)SourceType.Push));
            Assert.Equal((1, "默认站点", 2, 1), (received.SiteId, received.SiteName, received.AcceptCount, received.UseCount));
        }

        [Fact]
        public void FrontListFiltersByTagByWhetherTheContentWasPushedInAndByDepartment()
        {
            // Approved articles of site 1, kept out of the "news" node whose lists the other tests read.
            InsertArticle(900901, 0, nodeId: 2, belongSiteId: 1, sourceType: SourceType.HomeStation, status: Status.Approve);
            InsertArticle(900902, 0, nodeId: 2, belongSiteId: 1, sourceType: SourceType.HomeStation, status: Status.Approve);
            InsertArticle(900903, 31, nodeId: 2, belongSiteId: 1, sourceType: SourceType.Push, status: Status.Approve);
            var tagId = host.Scalar("INSERT INTO \"PE_ContentManage_ArticleTag\" (\"TagName\", \"SiteId\") VALUES ('要闻', 1) RETURNING \"TagId\"");
            host.Scalar("INSERT INTO \"PE_ContentManage_ArticleTagRelation\" (\"TagId\", \"ContentId\") VALUES (@tag, 900901)", ("tag", tagId));

            using var scope = host.Services.CreateScope();
            var service = scope.ServiceProvider.GetRequiredService<ArticleService>();
            int[] List(string key, object value) => service.GetList(new Dictionary<string, object> { ["site"] = 1, ["count"] = 100, [key] = value }).Select(a => a.ContentId).ToArray();

            Assert.Equal(new[] { 900901 }, List("tag", "要闻, 其他"));
            Assert.Empty(List("tag", "没有的标签"));
            var pushedIn = List("pushdata", true);
            Assert.Contains(900903, pushedIn);
            Assert.DoesNotContain(900901, pushedIn);
            var ownContent = List("pushdata", "false");
            Assert.Contains(900901, ownContent);
            Assert.DoesNotContain(900903, ownContent);

            host.Scalar("INSERT INTO \"PE_Common_GlobalDepartment\" (\"DepartmentId\", \"DepartmentName\", \"Identifier\", \"SiteId\", \"Enabled\", \"Left\", \"Right\", \"Depth\") VALUES (900, '办公室', 'office', 1, true, 1, 2, 0)");
            host.Scalar("UPDATE \"PE_ContentManage_Article\" SET \"DepartmentId\" = 900 WHERE \"ContentId\" = 900902");
            ClearCached<GlobalDepartment>();
            Assert.Equal(new[] { 900902 }, List("dispatchdepartment", "office"));
            Assert.Empty(List("dispatchdepartment", "没有的部门"));
        }
    }
}
