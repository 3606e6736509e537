/*
 * Asks a remote site's web API which mold type (category) each content item's target node belongs
 * to, and returns the raw response body. Each content ID is mapped to its target node ID. The
 * first model's interface record supplies the remote domain and credentials. A token is obtained,
 * and the map is sent as JSON in a GET query string. A non-OK reply triggers one retry with a new
 * token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic;

public partial class BaseContentPushLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic where T : class, IContent, new()
{
    #region 查询外部站点的模型分类（栏目分类）

    /// <summary>
    /// 请求外部站点
    /// </summary>
    /// <param name="models"></param>
    /// <param name="externalSite"></param>
    /// <returns></returns>
    public async Task<string> GetExternalSiteContentsMoldType(List<T> models, DataExchangeInterface externalSite = null)
    {
        // ToDictionary throws on a duplicate ContentId, and .Value throws when an item has no
        // target node ID.
        var contentIdNodeIds = models.ToDictionary(key => key.ContentId, value => value.SiteInterfaceTargetNodeId.Value);

        // Only the first model's SiteInterfaceId is used, so every item is sent through that one
        // interface.
        var sharedTypeNode = dataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == models.FirstOrDefault().SiteInterfaceId);

        // 获取接口基础地址
        var targetDomain = new Uri($@"{sharedTypeNode.TargetInterfaceDomain}/api").AbsoluteUri;

        // 获取 Token
        var targetDataExchangeInterfaceId = sharedTypeNode.TargetDataExchangeInterfaceId.ToString();
        var secretKey = sharedTypeNode.SecretKey;
        var accessToken = await webApiHelper.GetApiToken(targetDataExchangeInterfaceId, secretKey, $"{targetDomain}/token/");

        // 构建请求 URL
        var requestUrl = $"ContentManage/{new T().GetType().Name}/GetExternalSiteContentsMoldType?siteInterfaceId={sharedTypeNode.TargetDataExchangeInterfaceId}&contentIdNodeIdsStr={JsonConvert.SerializeObject(contentIdNodeIds)}";

        // 发起请求
        var responseResult = await webApiHelper.GetRequest(accessToken, targetDomain ?? "", requestUrl);
        // On any non-OK status, the cache entry keyed by interface ID, secret and "AccessToken" is
        // removed before a token is requested again and the request is repeated once.
        if (responseResult.StatusCode != HttpStatusCode.OK)
        {
            // 移除缓存的 Token
            PowerCache.Remove(targetDataExchangeInterfaceId + "_" + secretKey + "_" + "AccessToken");

            // 再次获取新的 Token
            accessToken = await webApiHelper.GetApiToken(targetDataExchangeInterfaceId, secretKey, $"{targetDomain}/token/");

            // 再次发起请求
            responseResult = await webApiHelper.GetRequest(accessToken, targetDomain ?? "", requestUrl);
        }

        // If the single retry also fails, an empty string is returned instead of throwing.
        if (responseResult.StatusCode != HttpStatusCode.OK)
            return string.Empty;
        return await responseResult.Content.ReadAsStringAsync();
    }

    #endregion
}
