/*
 * Posts a status to the configured share URL as a form with the access token, text and optional
 * picture, then reads the platform's JSON reply. It returns the new post id, or null with
 * errorMessage set.
 */
using System.Collections.Generic;
using System.Net.Http;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json.Linq;
using DradeZo.Foundation.Abstractions;
using DradeZo.Modules.Weibo.Admin.ViewModels;

namespace DradeZo.Modules.Weibo.Admin.Business
{
    /// <summary>
    /// 向微博平台发布微博；接口地址取配置 Weibo:ShareUrl
    /// </summary>
    public class WeiboHelper : IInjectedService
    {
        private readonly IConfiguration configuration;
        private readonly IHttpClientFactory httpClientFactory;

        public WeiboHelper(IConfiguration configuration, IHttpClientFactory httpClientFactory)
        {
            this.configuration = configuration;
            this.httpClientFactory = httpClientFactory;
        }

        /// <summary>
        /// 发布微博，返回平台的微博Id；失败时 errorMessage 为原因
        /// </summary>
        public string SendToWeibo(WeiboViewModel model, ref string errorMessage)
        {
            var url = configuration["Weibo:ShareUrl"];
            if (string.IsNullOrEmpty(url))
            {
                errorMessage = "未配置微博接口地址（Weibo:ShareUrl）";
                return null;
            }
            var form = new Dictionary<string, string>
            {
                ["access_token"] = model.AccessToken,
                ["status"] = model.Intro ?? string.Empty
            };
            // The pic field is sent only when a featured image is present. A null Intro is sent as
            // an empty status.
            if (!string.IsNullOrEmpty(model.FeaturedImage)) form["pic"] = model.FeaturedImage;
            using var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(form) };
            using var response = httpClientFactory.CreateClient().Send(request);
            var body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            // An empty body becomes an empty object, so the lookups below yield null. A body that
            // is not JSON makes Parse throw.
            var json = string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);
            if (!response.IsSuccessStatusCode || json["error"] != null)
            {
                // The platform's error text is preferred. Without it, the HTTP reason phrase is
                // used.
                errorMessage = (string)json["error"] ?? response.ReasonPhrase;
                return null;
            }
            // idstr is preferred over id. If both are missing, the method returns null while
            // leaving errorMessage unchanged.
            return (string)(json["idstr"] ?? json["id"]);
        }
    }
}
