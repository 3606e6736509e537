/*
 * Sends one content item's review status to an external site. Each public method picks an action
 * name and calls Send. Send posts a JSON body with the content id, the service class namespace and
 * an optional opinion to the base URL plus that action, using a Bearer token.
 */
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace DradeZo.Weibo
{
    /// <summary>
    /// 向外部站点同步一条内容的审核状态：POST {接口地址}/{动作}，正文为 JSON，令牌放在 Authorization 头中
    /// </summary>
    public class SyncWebContentRequest
    {
        /// <summary>
        /// One HttpClient is shared by every instance.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient();
        private readonly string webBaseUrl;
        private readonly string interfaceToken;
        private readonly int contentId;
        private readonly string serviceClasssNameSpace;

        public SyncWebContentRequest(string webBaseUrl, string interfaceToken, int contentId, string serviceClasssNameSpace)
        {
            this.webBaseUrl = webBaseUrl;
            this.interfaceToken = interfaceToken;
            this.contentId = contentId;
            this.serviceClasssNameSpace = serviceClasssNameSpace;
        }

        /// <summary>
        /// 同步审核通过状态
        /// </summary>
        public Task SyncStatus() => Send("SyncStatus", null);

        /// <summary>
        /// 同步待审核状态
        /// </summary>
        public Task SyncPendingAuditStatus() => Send("SyncPendingAuditStatus", null);

        /// <summary>
        /// 同步审核不通过状态及理由
        /// </summary>
        public Task SyncNotApproveStatus(object notApproveOpinion) => Send("SyncNotApproveStatus", notApproveOpinion);

        private async Task Send(string action, object opinion)
        {
            // For SyncStatus and SyncPendingAuditStatus the opinion is null, so NotApproveOpinion
            // is serialized as null.
            var body = JsonConvert.SerializeObject(new { ContentId = contentId, ServiceClassNameSpace = serviceClasssNameSpace, NotApproveOpinion = opinion });
            // Trailing slashes are trimmed from the base URL, so a base ending in "/api/" with
            // action SyncStatus gives ".../api/SyncStatus".
            using var request = new HttpRequestMessage(HttpMethod.Post, webBaseUrl.TrimEnd('/') + "/" + action)
            {
                Content = new StringContent(body, Encoding.UTF8, "application/json")
            };
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", interfaceToken);
            using var response = await httpClient.SendAsync(request);
            // A non-success status makes the returned task fault with HttpRequestException.
            response.EnsureSuccessStatusCode();
        }
    }
}
