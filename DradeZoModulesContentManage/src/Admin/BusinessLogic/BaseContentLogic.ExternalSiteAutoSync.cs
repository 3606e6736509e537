/*
 * Sends content to a remote site's web API, using a data exchange interface record found by site
 * id. That record supplies the API base address, app id and secret key used to get a token. The
 * single-item path works out the content's mold type, then posts an auto-sync request that carries
 * only ids in the query string. The batch path posts the first model, shaped by
 * BaseContentLogicHelper, as a JSON body, and sends every content-to-node pairing in the query
 * string. Both paths retry once after any non-OK status, first removing the access-token cache
 * entry for that app id and secret key.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;
using HtmlAgilityPack;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.SignalR;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic where T : class, IContent, new()
    {
        /// <summary>
        /// Asks the remote site to auto-sync one content item; the request sends only ids (source
        /// content id, target interface id, external node id) and no body.
        /// </summary>
        public async System.Threading.Tasks.Task SendToExternalSiteAutoSyncAsync(T model)
        {
            MoldType? sourceMoldType = model.SourceMoldType;
            if (!sourceMoldType.HasValue)
            {
                // Copies the external node and site ids into the site-interface fields before the
                // lookup, which receives the model in a one-element list.
                model.SiteInterfaceTargetNodeId = model.ExternalSourceNodeId;
                model.SiteInterfaceId = model.ExternalSiteId;
                System.Threading.Tasks.Task<string> task = GetExternalSiteContentsMoldType(new List<T> { model });
                // Blocks until the lookup finishes, since its string result decides the mold type
                // below.
                task.Wait();
                string contentsMoldTypeStr = task.Result;
                if (!string.IsNullOrEmpty(contentsMoldTypeStr))
                {
                    // The result is a JSON map from an int key to a MoldType; only the value of
                    // the first entry is used.
                    var dict = JsonConvert.DeserializeObject<Dictionary<int, MoldType>>(contentsMoldTypeStr);
                    if (dict != null && dict.Any())
                    {
                        sourceMoldType = dict.FirstOrDefault().Value;
                    }
                    dict = null;
                }
                // If the lookup gave nothing, the mold type falls back to T's class name, so a T
                // named Article parses to MoldType.Article; Enum.Parse throws if MoldType has no
                // member with that name.
                sourceMoldType = sourceMoldType is null ? (MoldType)System.Enum.Parse(typeof(MoldType), typeof(T).Name) : sourceMoldType;
            }
            var dataExchange = dataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == model.ExternalSiteId);
            // Uri normalises the address, so a domain D becomes the absolute form of "D/api".
            var webApiAddress = new Uri($"{dataExchange.TargetInterfaceDomain}/api").AbsoluteUri;
            var webApiAppId = dataExchange.TargetDataExchangeInterfaceId.ToString();
            var webApiSecretKey = dataExchange.SecretKey;
            var webApiHelper = this.webApiHelper;
            var rsp = await webApiHelper.GetApiToken(webApiAppId, webApiSecretKey, $"{webApiAddress}/token/");
            // For mold type Article and SourceId 5, the path starts
            // "ContentManage/Article/SendToExternalSiteAutoSync?contentId=5".
            var method = $"ContentManage/{sourceMoldType.ToString()}/SendToExternalSiteAutoSync?contentId={model.SourceId}&siteInterfaceId={dataExchange.TargetDataExchangeInterfaceId}&externalsourcenodeid={model.ExternalSourceNodeId}";

            var result = await webApiHelper.PostRequest(rsp, webApiAddress ?? "", method, null);


            if (result.StatusCode != HttpStatusCode.OK)
            {
                // Removes the cached access-token entry for this app id and secret key, then
                // fetches a token and posts once more; the result of that second attempt is not
                // checked.
                powerCache.Remove($"{webApiAppId}_{webApiSecretKey}_AccessToken");
                rsp = await webApiHelper.GetApiToken(webApiAppId, webApiSecretKey, $"{webApiAddress}/token/");
                result = await webApiHelper.PostRequest(rsp, webApiAddress ?? "", method, null);
            }
        }
        /// <summary>
        /// 自动信息同步
        /// </summary>
        /// <returns></returns>
        public async System.Threading.Tasks.Task SendToExternalSiteContentsAsync(List<T> models,MoldType moldType)
        {
             // ToDictionary throws on a duplicate ContentId, and .Value throws if any model has no
             // target node id.
             var contentIdNodeIds = models.ToDictionary(key => key.ContentId, value => value.SiteInterfaceTargetNodeId.Value);
            // The interface record comes from the first model's SiteInterfaceId, so all models are
            // assumed to share it and the list must not be empty.
            var dataExchange = dataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == models.FirstOrDefault().SiteInterfaceId);
            var webApiAddress = new Uri($"{dataExchange.TargetInterfaceDomain}/api").AbsoluteUri;
            var webApiAppId = dataExchange.TargetDataExchangeInterfaceId.ToString();
            var webApiSecretKey = dataExchange.SecretKey;
            var webApiHelper = this.webApiHelper;
            var rsp = await webApiHelper.GetApiToken(webApiAppId, webApiSecretKey, $"{webApiAddress}/token/");

            using var scope = serviceScopeFactory.CreateScope();
            var provider = scope.ServiceProvider;
            var _contentLogicHelper = provider.GetService<BaseContentLogicHelper>();

            // Only the first model, shaped for the given mold type, is sent as the body; the other
            // items travel only as ids in contentIdNodeIds.
            var model = _contentLogicHelper.SetContentByMoldType(models.FirstOrDefault(),moldType);

            var json = JsonConvert.SerializeObject(model);
            var data = Encoding.UTF8.GetBytes(json);
            var content = new ByteArrayContent(data);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            // Newtonsoft writes int keys as strings, so ContentIds 5 and 6 on node 12 become
            // {"5":12,"6":12} in the query string.
            var method = $"ContentManage/{moldType.ToString()}/SendToExternalSiteContents?siteInterfaceId={dataExchange.TargetDataExchangeInterfaceId}&contentIdNodeIdsStr={JsonConvert.SerializeObject(contentIdNodeIds)}";

            var result = await webApiHelper.PostRequest(rsp, webApiAddress ?? "", method, content);


            if (result.StatusCode != HttpStatusCode.OK)
            {
                powerCache.Remove($"{webApiAppId}_{webApiSecretKey}_AccessToken");
                rsp = await webApiHelper.GetApiToken(webApiAppId, webApiSecretKey, $"{webApiAddress}/token/");
                // Builds a new content object from the same bytes for the retry instead of reusing
                // the one already sent.
                content = new ByteArrayContent(data);
                content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                result = await webApiHelper.PostRequest(rsp, webApiAddress ?? "", method, content);
            }
        }
    }
}
