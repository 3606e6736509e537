/*
 * Calls other sites' APIs with the client-credentials flow. GetApiToken posts the id and secret to
 * a token URL and reads access_token. GetRequest and PostRequest then send that token as a Bearer
 * header to the domain joined with a path. Each call takes a new HttpClient from
 * IHttpClientFactory, so the header is set on that client alone.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using DradeZo.Foundation.Abstractions;
using Newtonsoft.Json.Linq;

namespace DradeZo.Foundation.Power
{
    /// <summary>
    /// 调用其他站点群的接口：先以接口Id和密钥到 {域名}/token/ 换取访问令牌，再带令牌请求
    /// </summary>
    public class WebApiHelper : IInjectedService
    {
        private readonly IHttpClientFactory httpClientFactory;

        public WebApiHelper(IHttpClientFactory httpClientFactory)
        {
            this.httpClientFactory = httpClientFactory;
        }

        /// <summary>
        /// 访问令牌；失败时为 null
        /// </summary>
        public async Task<string> GetApiToken(object clientId, string clientSecret, string tokenUrl)
        {
            var client = httpClientFactory.CreateClient();
            // clientId is sent through ToString, so an id of any type can be passed.
            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["grant_type"] = "client_credentials",
                ["client_id"] = clientId?.ToString(),
                ["client_secret"] = clientSecret
            });
            var response = await client.PostAsync(tokenUrl, form);
            // A non-success status returns null instead of throwing. A success body that is not
            // JSON makes JObject.Parse throw, and a body without access_token gives null.
            if (!response.IsSuccessStatusCode)
            {
                return null;
            }
            return JObject.Parse(await response.Content.ReadAsStringAsync())["access_token"]?.ToString();
        }

        public async Task<HttpResponseMessage> GetRequest(string token, string domain, string url)
        {
            var client = CreateClient(token);
            return await client.GetAsync(Combine(domain, url));
        }

        public async Task<HttpResponseMessage> PostRequest(string token, string domain, string url, HttpContent content = null)
        {
            var client = CreateClient(token);
            // An empty StringContent is used when no content is given, so the POST still carries a
            // body.
            return await client.PostAsync(Combine(domain, url), content ?? new StringContent(string.Empty));
        }

        private HttpClient CreateClient(string token)
        {
            var client = httpClientFactory.CreateClient();
            // Without a token the request is sent with no Authorization header.
            if (!string.IsNullOrEmpty(token))
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            }
            return client;
        }

        private static string Combine(string domain, string url)
        {
            return string.IsNullOrEmpty(domain) ? url : domain.TrimEnd('/') + "/" + (url ?? string.Empty).TrimStart('/');
        }
    }
}
