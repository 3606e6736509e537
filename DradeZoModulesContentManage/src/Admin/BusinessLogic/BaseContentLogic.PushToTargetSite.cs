/*
 * Fetches content from, and pushes content to, a remote site through its API, using connection
 * details stored in a data-exchange interface record. Both methods follow the same pattern: get an
 * access token for the interface's group and secret key, send one request, and on any non-OK
 * status drop the cached token entry, get a token again and resend once.
 * GetExternalSiteContentsMoldType returns the remote JSON, or an empty string if the retry also
 * fails. PushDataToTargetSite serializes the model as JSON and posts it to the target's Save
 * endpoint for the source node's mold type.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Text;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net;
using System.Linq;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure;

using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 负责内容管理模块的业务逻辑处理。
    /// </summary>
    /// <typeparam name="T">泛型标识</typeparam>
    public partial class BaseContentLogic<T> where T : class, IContent, new()
    {

        /// <summary>
        /// 获取供导入的外部站点内容。
        /// </summary>
        /// <param name="models">泛型模型集合。</param>
        /// <returns>返回接口数据json字符串。</returns>
        public async Task<string> GetExternalSiteContentsMoldType(List<T> models)
        {
            // Maps each content id to its target node id, e.g. ids 3 and 5 both bound for node 12
            // become {"3":12,"5":12} in the query string; a duplicate ContentId or a null target
            // node id throws here.
            Dictionary<int, int> contentIdNodeIdsList = models.ToDictionary(key => key.ContentId, value => value.SiteInterfaceTargetNodeId.Value);
            // The first model's interface is used for the whole batch, so an empty list throws on
            // the null returned by FirstOrDefault.
            var dataExchangeInterface = dataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == models.FirstOrDefault().SiteInterfaceId);
            string domain = new Uri(dataExchangeInterface.TargetInterfaceDomain + "/api").AbsoluteUri;//目标站api接口域名
            string apiAccessGroup = dataExchangeInterface.TargetDataExchangeInterfaceId.ToString();//API访问组
            string apiAccessKey = dataExchangeInterface.SecretKey;//API访问密钥
            var httpRequest = webApiHelper;
            var token = await httpRequest.GetApiToken(apiAccessGroup, apiAccessKey, domain + "/token/");//获取token
            // The generic type's class name picks the remote controller, which is why the new()
            // constraint is needed.
            string url = $"ContentManage/{new T().GetType().Name}/GetExternalSiteContentsMoldType?siteInterfaceId={dataExchangeInterface.TargetDataExchangeInterfaceId}&contentIdNodeIdsStr={JsonConvert.SerializeObject(contentIdNodeIdsList)}";
            //获取目标站点数据
            var response = await httpRequest.GetRequest(token, domain ?? "", url);
            //请求访问不成功，刷新token后重试
            if (response.StatusCode != HttpStatusCode.OK)
            {
                //重新获取token更新缓存
                powerCache.Remove($"{apiAccessGroup}_{apiAccessKey}_AccessToken");
                token = await httpRequest.GetApiToken(apiAccessGroup, apiAccessKey, domain + "/token/");
                //获取目标站点数据
                response = await httpRequest.GetRequest(token, domain ?? "", url);
            }
            // An empty string, not null or an exception, signals that both attempts failed.
            string result;
            if (response.StatusCode == HttpStatusCode.OK)
                result = await response.Content.ReadAsStringAsync();
            else
                result = string.Empty;
            return result;
        }

        /// <summary>
        /// 推送内容到目标站。
        /// </summary>
        /// <param name="model">自定模型。</param>
        /// <param name="externalCategoryRelation">外部站栏目关系数据。</param>
        /// <returns></returns>
        public async Task PushDataToTargetSite(T model, ExternalCategoryRelation externalCategoryRelation)
        {
            // Runs before serialization, so whatever it changes in the model is part of the pushed
            // JSON.
            ReplaceFullPath(model);//fck内容进行外链添加域名
            T sourceModel = GetEntityAsNoTracking(model.SourceId);
            var node = contentNodeLogic.GetEntity(x => x.NodeId == sourceModel.NodeId.Value);
            // The mold type of the source content's node, not of T, becomes the controller segment
            // of the Save URL.
            var moldType = contentMoldLogicHelper.GetEntity(x => x.MoldId == node.MoldId.Value).MoldType;//获取内容推送的目标站点可能是自定义栏目，当作内容来处理，栏目需要自定义模型。
            var httpRequest = webApiHelper;
            //获取目标站相关接口信息
            var dataExchangeInterface = dataExchangeInterfaceLogic.GetEntity(externalCategoryRelation.SiteInterfaceId.GetValueOrDefault());
            // Starts at 0, so a model whose ExternalSiteId was null gets 0 back at the end, not
            // null.
            int? externalSiteId = 0;//存储在数据源端的内容ExternalSiteId，临时保存。
            if (model.ExternalSiteId.HasValue)
                externalSiteId = model.ExternalSiteId;
            // Swapped in only so the serialized JSON carries the target's interface id; restored
            // after the push.
            model.ExternalSiteId = dataExchangeInterface.TargetDataExchangeInterfaceId;//当推送到外部站点时，外部站点的内容如果再推送到本地那么ContentItem的数据交换源标识就为目标站点分配的。

            // No "/api" is added here, and the token is requested from the raw
            // TargetInterfaceDomain rather than this normalized form.
            string domain = new Uri(dataExchangeInterface.TargetInterfaceDomain).AbsoluteUri;//目标站api接口域名
            string apiAccessGroup = dataExchangeInterface.TargetDataExchangeInterfaceId.ToString();//API访问组
            string apiAccessKey = dataExchangeInterface.SecretKey;//API访问密钥

            //获取token
            var token = await httpRequest.GetApiToken(apiAccessGroup, apiAccessKey, dataExchangeInterface.TargetInterfaceDomain);
            //内容序列化为json格式
            var contentJsonStr = JsonConvert.SerializeObject(model);
            //组装内容数据以二进制的格式存储
            byte[] contentItemBuffer = Encoding.UTF8.GetBytes(contentJsonStr);
            var byteContent = new ByteArrayContent(contentItemBuffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            //推送消息到目标站
            var response = await httpRequest.PostRequest(token, domain ?? "", $@"/ContentManage/{moldType}/Save?categoryId={externalCategoryRelation.ExternalCategoryId}&externalSiteId={dataExchangeInterface.TargetDataExchangeInterfaceId}&submittingPerson={model.SubmittingPerson}", byteContent);
            //请求访问不成功，刷新token后重试
            if (response.StatusCode != HttpStatusCode.OK)
            {
                //重新获取token更新缓存
                powerCache.Remove($"{apiAccessGroup}_{apiAccessKey}_AccessToken");
                token = await httpRequest.GetApiToken(apiAccessGroup, apiAccessKey, dataExchangeInterface.TargetInterfaceDomain);
                //推送消息到目标站
                byteContent = new ByteArrayContent(contentItemBuffer);
                byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                response = await httpRequest.PostRequest(token, domain ?? "", $@"/ContentManage/{moldType}/Save?categoryId={externalCategoryRelation.ExternalCategoryId}&externalSiteId={dataExchangeInterface.TargetDataExchangeInterfaceId}&submittingPerson={model.SubmittingPerson}", byteContent);
            }
            model.ExternalSiteId = externalSiteId;
        }
    }
}
