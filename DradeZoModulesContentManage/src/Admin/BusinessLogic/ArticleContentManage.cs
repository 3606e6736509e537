using System;
using System.Net;
using System.Threading.Tasks;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Web;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 外站群接口上的文章：由本站群送到接口的稿件在对方的处理。
    /// 创建时取当前请求的服务，之后在自己的服务作用域中工作，可在请求之外的后台任务中使用。
    /// </summary>
    public class ArticleContentManage
    {
        private readonly IServiceScopeFactory serviceScopeFactory;

        public ArticleContentManage()
        {
            serviceScopeFactory = HttpContextTemp.Current?.RequestServices.GetService<IServiceScopeFactory>()
                ?? throw new InvalidOperationException("ArticleContentManage 须在请求中创建。");
        }

        /// <summary>
        /// 请接口 siteInterfaceId 的对方清除由本站稿件 contentId 送去的文章（对方的 CleanTargetContent）；只用两个编号，不读本站的稿件
        /// </summary>
        public async Task DeleteContent(int contentId, int? siteInterfaceId)
        {
            using var scope = serviceScopeFactory.CreateScope();
            var dataExchangeInterface = scope.ServiceProvider.GetRequiredService<DataExchangeInterfaceLogic>().GetEntity(siteInterfaceId.GetValueOrDefault());
            if (dataExchangeInterface == null)
            {
                return;
            }
            var webApiHelper = scope.ServiceProvider.GetRequiredService<WebApiHelper>();
            var url = new Uri(dataExchangeInterface.TargetInterfaceDomain + "/api").AbsoluteUri;
            var clientId = dataExchangeInterface.TargetDataExchangeInterfaceId.ToString();
            var clientsecret = dataExchangeInterface.SecretKey;
            var pushUrl = $"/ContentManage/Article/CleanTargetContent?siteInterfaceId={dataExchangeInterface.TargetDataExchangeInterfaceId}&contentId={contentId}";
            var token = await webApiHelper.GetApiToken(clientId, clientsecret, url + "/token/");
            var data = await webApiHelper.PostRequest(token, url, pushUrl);
            if (data.StatusCode != HttpStatusCode.OK)
            {
                // A stale cached token is dropped and the call made once more.
                scope.ServiceProvider.GetRequiredService<IPowerCache>().Remove(clientId + "_" + clientsecret + "_AccessToken");
                token = await webApiHelper.GetApiToken(clientId, clientsecret, url + "/token/");
                await webApiHelper.PostRequest(token, url, pushUrl);
            }
        }
    }
}
