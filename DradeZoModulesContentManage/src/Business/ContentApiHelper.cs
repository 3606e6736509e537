/*
 * Reads and updates TModel content on a remote system through its web API. Each public method
 * builds a relative URL from TModel's type name and passes it to RequestExternalData. That method
 * looks up the data exchange interface record for the client id, secret and target domain, gets a
 * token from WebApiHelper, and sends a GET or a POST. Each caller blocks on the result, unwraps
 * ResultContent from the WebApiResult envelope and deserializes it. Any exception is logged and
 * becomes a null return, or false for UpdateByUse.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using Newtonsoft.Json;

namespace DradeZo.Modules.ContentManage.Business
{
    /// <summary>
    /// API接口操作内容
    /// </summary>
    /// <typeparam name="TModel"></typeparam>
    public class ContentApiHelper<TModel>:IInjectedService where TModel : class, IContent, new()
    {
        #region 构造函数
        private readonly DataExchangeInterfaceLogic dataExchangeInterfaceLogic; // DataExchangeInterface 存放数据的逻辑类

        private readonly IPowerCache powerCache;// 缓存存储
        private readonly WebApiHelper webApiHelper;// WebApi 操作

        public ContentApiHelper(DataExchangeInterfaceLogic dataExchangeInterfaceLogic, IPowerCache powerCache, WebApiHelper webApiHelper)
        {
            this.dataExchangeInterfaceLogic = dataExchangeInterfaceLogic;
            this.powerCache = powerCache;
            this.webApiHelper = webApiHelper;
        }

        #endregion

        #region 方法

        /// <summary>
        /// 获取站点列表
        /// </summary>
        /// <returns></returns>
        public List<object> GetExternalSiteList(int dataExchangeInterfaceId)
        {
            try
            {
                // For a model type named Article this gives "/ContentManage/Article/GetSiteList".
                var requestUrl = "/ContentManage/" + typeof(TModel).Name + "/GetSiteList";

                // Task.Run(...).Result blocks this thread until the request finishes. If
                // RequestExternalData fails it returns null, deserializing null throws, and the
                // catch below turns that into a null return.
                var dataStr = Task.Run(async () => await RequestExternalData(dataExchangeInterfaceId, requestUrl)).Result;
                var result = JsonConvert.DeserializeObject<WebApiResult>(dataStr);
                // ResultContent comes back from Newtonsoft as a JSON token, so ToString turns it
                // back into JSON text before it is parsed into the target type.
                return JsonConvert.DeserializeObject<List<object>>(result.ResultContent.ToString());
            }
            catch (Exception e)
            {
                Logger.AddFileLog(e);
                return null;
            }
        }

        /// <summary>
        /// 获取栏目列表
        /// </summary>
        /// <returns></returns>
        public List<MenuNodeViewModel> GetExternalSiteNodeList(int dataExchangeInterfaceId,int externalSiteId, int moldType)
        {
            try
            {
                var requestUrl = $"/ContentManage/{typeof(TModel).Name}/GetAllExternalSiteNodeList?siteId={externalSiteId}&moldType={moldType}";

                var dataStr = Task.Run(async () => await RequestExternalData(dataExchangeInterfaceId, requestUrl)).Result;

                var data = JsonConvert.DeserializeObject<WebApiResult>(dataStr);

                var resultContent = data.ResultContent.ToString();

                return JsonConvert.DeserializeObject<List<MenuNodeViewModel>>(resultContent);
            }
            catch (Exception e)
            {
                Logger.AddFileLog(e);
                return null;
            }
        }

        /// <summary>
        /// 获取站点
        /// </summary>
        public object GetExternalSiteInfo(int dataExchangeInterfaceId, int siteId)
        {
            try
            {
                var requestUrl = $"/ContentManage/{typeof(TModel).Name}/GetSiteInfo?SiteId={siteId}";
                var dataStr = Task.Run(async () => await RequestExternalData(dataExchangeInterfaceId, requestUrl)).Result;
                var result = JsonConvert.DeserializeObject<WebApiResult>(dataStr);
                return JsonConvert.DeserializeObject<object>(result.ResultContent.ToString());
            }
            catch (Exception e)
            {
                Logger.AddFileLog(e);
                return null;
            }
        }

        /// <summary>
        /// 获取分页内容
        /// </summary>
        /// <returns></returns>
        public List<object> GetExternalContentList(int dataExchangeInterfaceId,int externalSiteId,out int pageCount,out int totalItemCount,string identifier = "", int pageId = 1, int pageSize = 20,bool includeActualContent = false)
        {
            // The out values are set before the try, so they are 0 when the request or parsing
            // fails.
            totalItemCount = 0;
            pageCount = 0;
            try
            {
                // With the defaults the query ends
                // "identifier=&pageId=1&pageSize=20&includeActualContent=False", because a bool
                // formats as True or False.
                var requestUrl = $"/ContentManage/{typeof(TModel).Name}/GetPageList?siteId={externalSiteId}&identifier={identifier}&pageId={pageId}&pageSize={pageSize}&includeActualContent={includeActualContent}";
                var dataStr = Task.Run(async () => await RequestExternalData(dataExchangeInterfaceId, requestUrl)).Result;

                var result = JsonConvert.DeserializeObject<WebApiPageResult>(dataStr);
                var count = result.PageCount;
                // Going through text means a count that is not an integer leaves 0 rather than
                // throwing. For example, "3" gives 3.
                int.TryParse(count.ToString(), out pageCount);
                count = result.TotalCount;
                int.TryParse(count.ToString(), out totalItemCount);

                return JsonConvert.DeserializeObject<List<object>>(result.ResultContent.ToString());
            }
            catch (Exception e)
            {
                Logger.AddFileLog(e);
                return null;
            }
        }

        /// <summary>
        /// 根据内容Id获取内容
        /// </summary>
        /// <param name="contentId"></param>
        /// <returns></returns>
        public TModel GetExternalContentById(int dataExchangeInterfaceId, int contentId)
        {
            try
            {
                var requestUrl = $"/ContentManage/{typeof(TModel).Name}/GetContentById?ContentId={contentId}";

                var dataStr = Task.Run(async () => await RequestExternalData(dataExchangeInterfaceId, requestUrl)).Result;
                var data = JsonConvert.DeserializeObject<WebApiResult>(dataStr);
                var dataModelStr = data.ResultContent.ToString();

                var con = JsonConvert.DeserializeObject<Dictionary<string, object>>(dataModelStr);

                // A non-null ExtendContent object is turned back into a JSON string, so it reaches
                // TModel as text rather than as a nested object. A null value is left as it is.
                if (con.ContainsKey("ExtendContent"))
                {
                    if (con["ExtendContent"] != null)
                    {
                        con["ExtendContent"] = JsonConvert.SerializeObject(con["ExtendContent"]);
                    }
                }

                // The edited dictionary is serialized again and then deserialized as TModel, so
                // the remaining fields bind by name.
                var content = JsonConvert.SerializeObject(con);

                return JsonConvert.DeserializeObject<TModel>(content);
            }
            catch (Exception e)
            {
                Logger.AddFileLog(e);
                return null;
            }
        }

        /// <summary>
        /// 修改内容使用状态
        /// </summary>
        /// <param name="contentId"></param>
        /// <returns></returns>
        public bool UpdateByUse(int dataExchangeInterfaceId, int contentId, TModel model)
        {
            try
            {
                var dataExchangeInterface = dataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == dataExchangeInterfaceId);

                // The remote side receives the target interface id, not the local one.
                var requestUrl = $"/ContentManage/{typeof(TModel).Name}/UpdateByUse?DataExchangeInterfaceId={dataExchangeInterface.TargetDataExchangeInterfaceId}&ContentId={contentId}";

                // This is not awaited, so true means only that the POST was started. A failed
                // request is logged inside RequestExternalData and does not change the return
                // value.
                Task.Run(async () => await RequestExternalData(dataExchangeInterfaceId, requestUrl, true, model));

                return true;
            }
            catch (Exception e)
            {
                Logger.AddFileLog(e);
                return false;
            }
        }

        /// <summary>
        /// Returns the response body when the first attempt is 200 OK. Otherwise it drops the
        /// cached token entry, gets a fresh token and retries once, returning the second body
        /// whatever its status. Any exception is logged and gives null.
        /// </summary>
        public async Task<string> RequestExternalData(int dataExchangeInterfaceId,string requestUrl, bool isPost = false, TModel model = null)
        {
            try
            {
                var dataExchangeInterface = dataExchangeInterfaceLogic.GetEntity(dataExchangeInterfaceId);
                // The target interface id serves as the OAuth client id, and SecretKey serves as
                // the client secret.
                var clientId = dataExchangeInterface.TargetDataExchangeInterfaceId.ToString();
                var clientSecret = dataExchangeInterface.SecretKey;
                var token = await webApiHelper.GetApiToken(clientId, clientSecret, dataExchangeInterface.TargetInterfaceDomain);

                // Only POST sends the model as a JSON body. GET ignores the model.
                var dataResult = isPost ? 
                    await webApiHelper.PostRequest(token, dataExchangeInterface.TargetInterfaceDomain, requestUrl, GetByteArrayContent(model)) : await webApiHelper.GetRequest(token, dataExchangeInterface.TargetInterfaceDomain, requestUrl);

                if (dataResult.StatusCode == HttpStatusCode.OK)
                {
                    return await dataResult.Content.ReadAsStringAsync();
                }
            
                // The key is built from the client id, the secret and "_AccessToken", and it is
                // removed through the static PowerCache, so the next GetApiToken call cannot
                // return the token that just failed.
                PowerCache.Remove(clientId + "_" + clientSecret + "_AccessToken");
                token = await webApiHelper.GetApiToken(clientId, clientSecret, dataExchangeInterface.TargetInterfaceDomain);

                // The second response's status is not checked, so an error body is returned as
                // text.
                dataResult = isPost ? await webApiHelper.PostRequest(token, dataExchangeInterface.TargetInterfaceDomain, requestUrl, GetByteArrayContent(model)) : await webApiHelper.GetRequest(token, dataExchangeInterface.TargetInterfaceDomain, requestUrl);

                var result = await dataResult.Content.ReadAsStringAsync();

                return result;
            }

            catch (Exception e)
            {
                Logger.AddFileLogByAsync(e);
                return null;
            }
        }

        /// <summary>
        /// Serializes the model to UTF-8 JSON with an application/json content type. A null model
        /// becomes the text "null".
        /// </summary>
        private ByteArrayContent GetByteArrayContent(TModel model)
        {
            var con = JsonConvert.SerializeObject(model);

            var buffer = Encoding.UTF8.GetBytes(con);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            return byteContent;
        }

        #endregion
    }
}
