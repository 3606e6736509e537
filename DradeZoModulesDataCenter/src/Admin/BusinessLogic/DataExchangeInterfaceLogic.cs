/*
 * Reads data exchange interfaces through a cached repository and uses WebApiHelper to call other
 * site groups. The two list methods offer the enabled, push-capable interfaces as select-list
 * options, valued by interface id. Push finds the interface that sent the current request from an
 * id kept in the request items, exchanges that interface's target id and secret key for a token,
 * and then sends a GET or POST. Outcomes are returned as text for logging. Only the three caught
 * exception types are turned into text, and any other exception propagates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace DradeZo.Modules.DataCenter.Admin.BusinessLogic
{
    /// <summary>
    /// 数据交换接口：与其他站点群交换内容
    /// </summary>
    public class DataExchangeInterfaceLogic : CachedBaseLogic<DataExchangeInterface, GenericCachedRepository<DataExchangeInterface, CommonDbContext>>
    {
        private readonly WebApiHelper webApiHelper;

        public DataExchangeInterfaceLogic(GenericCachedRepository<DataExchangeInterface, CommonDbContext> repository, WebApiHelper webApiHelper) : base(repository)
        {
            this.webApiHelper = webApiHelper;
        }

        /// <summary>
        /// 可推送的接口（启用且允许推送），值为接口Id
        /// </summary>
        public IEnumerable<SelectListItem> GetPushSitesSelectListItems()
        {
            // The filtered entities are listed first, and the select items are built from that
            // in-memory list.
            return GetMany(i => i.Enable && i.AllowPush).ToList()
                .Select(i => new SelectListItem(i.DataExchangeInterfaceName, i.DataExchangeInterfaceId.ToString())).ToList();
        }

        /// <summary>
        /// 栏目可指定推送的接口，值为接口Id
        /// </summary>
        public IEnumerable<SelectListItem> GetNodePushSitesSelectListItems()
        {
            // Node push targets are the same set as the general push targets.
            return GetPushSitesSelectListItems();
        }

        /// <summary>
        /// 向发来当前请求的接口（其令牌所属的接口）回送：以该接口的Id和密钥换取令牌后请求 url（post 为 true 时 POST content）。
        /// 返回对方的应答或失败说明，供记入日志。
        /// </summary>
        public string Push(string url, HttpContent content = null, bool post = true, int timeoutSeconds = 10)
        {
            // The id is set under the authorize attribute's item key. If it is absent, or not a
            // boxed int, the cast yields null and Push stops with a failure message.
            var interfaceId = HttpContextTemp.Current?.Items[WebApiAuthorizeAttribute.InterfaceIdItemKey] as int?;
            var dataExchangeInterface = interfaceId == null ? null : GetEntity(interfaceId.Value);
            if (dataExchangeInterface == null)
            {
                return "回送失败：当前请求不是由数据交换接口发来的。" + url;
            }
            try
            {
                var domain = dataExchangeInterface.TargetInterfaceDomain;
                // The token endpoint is built from the target domain with trailing slashes
                // trimmed, so a domain ending in ".../" and one without both give ".../token/".
                var tokenRequest = webApiHelper.GetApiToken(dataExchangeInterface.TargetDataExchangeInterfaceId, dataExchangeInterface.SecretKey, domain.TrimEnd('/') + "/token/");
                // Wait returns false on timeout, which is treated like a missing token. If the
                // task has faulted, Wait throws AggregateException, which the catch below handles.
                var token = tokenRequest.Wait(TimeSpan.FromSeconds(timeoutSeconds)) ? tokenRequest.Result : null;
                if (token == null)
                {
                    return "回送失败：未取得访问令牌。" + url;
                }
                var request = post ? webApiHelper.PostRequest(token, domain, url, content) : webApiHelper.GetRequest(token, domain, url);
                // Each wait gets its own timeout, so with the default of 10 the token step and the
                // request step can take up to 10 seconds each, 20 in total.
                if (!request.Wait(TimeSpan.FromSeconds(timeoutSeconds)))
                {
                    return "回送超时：" + url;
                }
                // The reply text holds the numeric status code followed by the response body. The
                // body is read with a blocking Result that has no timeout of its own.
                return "回送" + url + "：" + (int)request.Result.StatusCode + " " + request.Result.Content.ReadAsStringAsync().Result;
            }
            catch (Exception e) when (e is HttpRequestException || e is AggregateException || e is InvalidOperationException)
            {
                // GetBaseException unwraps an AggregateException, so the message shown is the
                // innermost cause.
                return "回送失败：" + url + " " + e.GetBaseException().Message;
            }
        }
    }
}
