/*
 * Sends a content item to an external site's UpdateByDataCenter endpoint, retrying once with a new
 * token. It resolves the item's node and mold type, then loads the site interface named by the
 * category relation. It gets an API token and posts the item as JSON to a route built from the
 * mold type and external category. If the reply is not OK, the cached token entry is removed, a
 * token is fetched again, and the same bytes are posted once more.
 */
#pragma warning disable 109

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.Extensions.Caching.Memory;
    using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
    using DradeZo.Modules.DataCenter.Models;
    using DradeZo.Modules.ContentManage.Admin.ViewModels;
    using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
    using DradeZo.Foundation.Power;
    using DradeZo.Foundation.Web;
    using DradeZo.Foundation.Data;
    using DradeZo.Foundation.Mvc;
    using DradeZo.Modules.Common.Admin.BusinessLogic;
    using DradeZo.Modules.Common.Models;
    using DradeZo.Modules.ContentManage.Models;
    using DradeZo.Modules.ContentManage.Data;
    using Microsoft.AspNetCore.SignalR;
    using System.Net.Http;
    using Newtonsoft.Json;
    using System.Text;

    /// <summary>
    /// 平台数据中心控制器基类
    /// </summary>
    public partial class BasePlatformDataCenterController<TModel, TViewModel, TLogic> : BaseDataCenterController<TModel, TViewModel, TLogic>
        where TModel : class, IContent, new()
        where TViewModel : class, IViewContent, new()
        where TLogic : BaseContentLogic<TModel>
    {
        public async Task UpdateByDataCenter(TModel model, ExternalCategoryRelation externalCategoryRelation)
        {
            ReplaceFullPath(model);
            // When the model has no NodeId, the node is taken from the stored content whose
            // ContentId equals the model's SourceId.
            var nodeId = model.NodeId ?? Logic.GetEntity(c => c.ContentId == model.SourceId).NodeId;
            var node = nodeLogic.GetEntity(nodeId!.Value);
            // The mold type becomes the controller segment of the remote route.
            var moldType = contentMoldLogic.GetEntity((int)node.MoldId!).MoldType;
            var webApiHelper = this.webApiHelper;
            var siteInterfaceLogic = SiteInterfaceLogic;
            var siteInterface = siteInterfaceLogic.GetEntity(externalCategoryRelation.SiteInterfaceId.GetValueOrDefault());
            // The external site id is set before serialization, so it is carried in the posted
            // JSON body.
            model.ExternalSiteId = siteInterface.TargetDataExchangeInterfaceId;
            string? token;
            var url = new Uri(siteInterface.TargetInterfaceDomain).AbsoluteUri;
            var externalSiteId = siteInterface.TargetDataExchangeInterfaceId.ToString();
            var secretKey = siteInterface.SecretKey;
            token = await webApiHelper.GetApiToken(externalSiteId, secretKey, siteInterface.TargetInterfaceDomain!);
            var body = JsonConvert.SerializeObject(model);
            // The serialized bytes are kept so that the retry posts the same payload.
            var byteArray = Encoding.UTF8.GetBytes(body);
            var content = new ByteArrayContent(byteArray);
            content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
            HttpResponseMessage httpResponseMessage = await webApiHelper.PostRequest(token!, url!, $"/ContentManage/{moldType}/UpdateByDataCenter?categoryId={externalCategoryRelation.ExternalCategoryId}&externalSiteId={siteInterface.TargetDataExchangeInterfaceId}", content);

            // Any status other than 200, including other success codes, triggers the retry.
            if (httpResponseMessage.StatusCode != System.Net.HttpStatusCode.OK)
            {
                // The cache key is built from the external site id and secret key.
                powerCache.Remove($"{externalSiteId}_{secretKey}_AccessToken");
                token = await webApiHelper.GetApiToken(externalSiteId, secretKey, siteInterface.TargetInterfaceDomain!);

                // A fresh ByteArrayContent is built instead of reusing the one already sent.
                content = new ByteArrayContent(byteArray);
                content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                // The retry's response is not checked, so a second failure is not retried.
                await webApiHelper.PostRequest(token!, url!, $"/ContentManage/{moldType}/UpdateByDataCenter?categoryId={externalCategoryRelation.ExternalCategoryId}&externalSiteId={siteInterface.TargetDataExchangeInterfaceId}", content);
            }
        }
    }
}
