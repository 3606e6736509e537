using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Models;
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
            host.Scalar("INSERT INTO \"PE_ContentManage_Article\" (\"ContentId\", \"SourceId\", \"Title\", \"TitleFontStyle\", \"EnabledComment\", \"Hits\", \"PcHits\", \"PadHits\", \"PhoneHits\", \"WeiXinHits\", \"Priority\", \"Status\", \"Archived\", " +
                        "\"PublishTime\", \"CreateTime\", \"UpdateTime\", \"SourceType\", \"PushToWeibo\", \"UserId\", \"PhotoQuantity\", \"AudioQuantity\", \"MultimediaQuantity\", \"HistoryId\", \"AutoSync\", \"AuditProcessStepStatus\", " +
                        "\"IsNotApprove\", \"RelationCount\", \"Likes\", \"Favorites\", \"CommentCount\", \"ExternalSyncStatus\", \"IsCloseSensitiveInformationFiltering\", \"IsExclusive\", \"SigninSchedule\", \"Remuneration\", " +
                        "\"RemunerationStatus\", \"IsStudyMaterial\", \"AnyPendingAuditComment\", \"NodeId\", \"BelongSiteId\", \"ExternalSiteId\") " +
                        "VALUES (900777, 777, '伙伴送来的稿', 0, false, 0, 0, 0, 0, 0, 0, 1, false, now(), now(), now(), 1, false, 0, 0, 0, 0, 0, false, 0, false, 0, 0, 0, 0, 0, false, false, 0, 0, 0, false, false, 1, 1, 1)");
            Assert.False((bool)(await NodeTree(777)).Single(n => (string)n["Name"] == "新闻")["Enable"]);
        }
    }
}
