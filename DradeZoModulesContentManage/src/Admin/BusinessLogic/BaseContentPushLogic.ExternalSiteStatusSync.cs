/*
 * Pushes a content item's status change to an external site. It works out which content mold the
 * item belongs to, then looks up the site's interface record and gets an API token. It then sends
 * a GET to the site's ContentManage endpoint, and on a non-OK reply retries once with a fresh
 * token. A second method reports whether any interface record exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Abstractions;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using Newtonsoft.Json;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentPushLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>,IContentLogic  where T: class, IContent, new()
    {
        public async Task SendSyncExternalSiteStatusByUrl(int siteGroupId, T model, string method, Status status)
        {
            // The mold type is taken from the model first, then from the external-site query
            // result, and last from T's class name.
            MoldType? moldType = model.TargetMoldType;
            if (moldType == null)
            {
                // Falls back to the target node id so the query has a source node; this changes
                // the model itself.
                model.ExternalSourceNodeId = model.ExternalSourceNodeId ?? model.SiteInterfaceTargetNodeId;
                var contentIdMoldTypesResult = GetExternalSiteContentsMoldType(new List<T> { model });
                // Blocks synchronously on the query inside this async method.
                contentIdMoldTypesResult.Wait();
                var contentIdMoldTypesStr = contentIdMoldTypesResult.Result;

                if (!string.IsNullOrEmpty(contentIdMoldTypesStr))
                {
                    var contentIdMoldTypes = JsonConvert.DeserializeObject<Dictionary<int, MoldType>>(contentIdMoldTypesStr);

                    if (contentIdMoldTypes!=null && contentIdMoldTypes.Any())
                        moldType = contentIdMoldTypes.FirstOrDefault().Value;
                }
                
                // Enum.Parse throws ArgumentException unless T's name matches a MoldType member.
                moldType = moldType ?? (MoldType)Enum.Parse(typeof(MoldType), typeof(T).Name);
            }
            var externalSite = dataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == siteGroupId);

            string url = new Uri(externalSite.TargetInterfaceDomain + "/api/").AbsoluteUri;
            // 向目标站发送同步请求
            string clientId = externalSite.TargetDataExchangeInterfaceId.ToString();
            string clientsecret = externalSite.SecretKey;
            
            var token = await webApiHelper.GetApiToken(clientId, clientsecret, url + "token/");
            // Example: mold Article, method Update and content 5 give
            // /ContentManage/Article/Update?contentId=5&siteInterfaceId=...&status=..., with
            // status written as its enum name.
            var pushUrl =
                $"/ContentManage/{moldType.ToString()}/{method}?contentId={model.ContentId}&siteInterfaceId={externalSite.TargetDataExchangeInterfaceId}&status={status}";
            var data = await webApiHelper.GetRequest(token, externalSite.TargetInterfaceDomain??"", pushUrl);
            if (data.StatusCode != HttpStatusCode.OK)
            {
                // 清除缓存  又获取一次查数据 考虑到极端情况 多次获取并发操作
                powerCache.Remove(clientId + "_" + clientsecret + "_AccessToken");
                // The cached token is removed first, so this call fetches a new token; the second
                // reply is not checked.
                token = await webApiHelper.GetApiToken(clientId, clientsecret, url + "token/");
                data = await webApiHelper.GetRequest(token, externalSite.TargetInterfaceDomain??"", pushUrl);
            }
        }
        public bool IsHaveDataExchangeInterfaceList()
        {
            // True when at least one data exchange interface record is stored.
            return dataExchangeInterfaceLogic.Count() > 0;
        }
    }
}
