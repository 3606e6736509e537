/*
 * Sends content to external sites through their remote web API. SyncToSiteApi pushes a batch of
 * content to a target interface, and SynchronousAuditTask posts an audited copy of externally
 * sourced content back to the site it came from. Both methods load a data exchange interface
 * record to get the domain, key and secret. They fetch a token with webApiHelper and post a UTF-8
 * JSON body. On any non-OK status they remove the powerCache entry named key_secret_AccessToken,
 * fetch a new token and post once more, ignoring the second result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using AutoMapper;
using HtmlAgilityPack;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic
        where T : class, IContent, new()
    {
        /// <summary>
        /// Every model must have SiteInterfaceTargetNodeId set, since .Value throws on null.
        /// ContentIds must be distinct, because ToDictionary throws on a duplicate. The interface
        /// comes from the first model, so an empty list fails with a null dereference.
        /// </summary>
        public async Task SyncToSiteApi(List<T> models, MoldType moldType)
        {
            Dictionary<int, int> contentIdNodeIdsDict = null;
            // For example, ContentId 5 on node 12 and ContentId 7 on node 3 serialize to
            // {"5":12,"7":3} in the query string.
            contentIdNodeIdsDict = models.ToDictionary(key => key.ContentId, value => value.SiteInterfaceTargetNodeId.Value);
            var dataExchangeInterface = dataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == models.FirstOrDefault().SiteInterfaceId);
            // "/api" is appended here, so the token endpoint becomes
            // {TargetInterfaceDomain}/api/token/.
            var domain = new Uri($"{dataExchangeInterface.TargetInterfaceDomain}/api").AbsoluteUri;
            var key = dataExchangeInterface.TargetDataExchangeInterfaceId.ToString();
            var secret = dataExchangeInterface.SecretKey;
            var apiToken = await webApiHelper.GetApiToken(key, secret, $"{domain}/token/");
            var scope = serviceScopeFactory.CreateScope();
            var provider = scope.ServiceProvider;
            var contentHelper = provider.GetService<BaseContentLogicHelper>();
            // Only the first model is shaped into the body, according to moldType. The other
            // models reach the remote side only through the id-to-node map in the URL.
            var content = contentHelper.SetContentByMoldType<T>(models.FirstOrDefault(), moldType);
            var body = JsonConvert.SerializeObject(content);
            var bodyBytes = Encoding.UTF8.GetBytes(body);
            var bodyContent = new ByteArrayContent(bodyBytes);
            bodyContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            // The path segment is the enum member name of moldType, and siteInterfaceId is the
            // interface id as known on the remote side.
            var url = $"ContentManage/{moldType.ToString()}/SendToExternalSiteNodeData?siteInterfaceId={dataExchangeInterface.TargetDataExchangeInterfaceId}&contentIdNodeIdsStr={JsonConvert.SerializeObject(contentIdNodeIdsDict)}";
            var result = await webApiHelper.PostRequest(apiToken, domain, url, bodyContent);

            if (result.StatusCode != HttpStatusCode.OK)
            {
                powerCache.Remove(key + "_" + secret + "_AccessToken");
                apiToken = await webApiHelper.GetApiToken(key, secret, $"{domain}/token/");
                // The retry builds a new content object from the same bytes instead of sending the
                // first one again.
                var retryContent = new ByteArrayContent(bodyBytes);
                retryContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                await webApiHelper.PostRequest(apiToken, domain, url, retryContent);
            }
        }

        /// <summary>
        /// Acts only on content that came from an external site: ExternalSiteId is set while
        /// SourceSiteId and SiteInterfaceId are both null. In any other case, or when no matching
        /// interface exists, nothing is sent.
        /// </summary>
        public async Task SynchronousAuditTask(T model)
        {
            if (model.ExternalSiteId != null && model.SourceSiteId == null &&
                model.SiteInterfaceId == null)
            {
                var dataExchangeInterface =
                    dataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == model.ExternalSiteId);
                if (dataExchangeInterface != null)
                {
                    var node = contentNodeLogic.GetEntity(x => x.NodeId == model.NodeId);                        
                    model.SiteInterfaceTargetNodeName = node?.NodeName;
                    var nodeDirectories =
                        contentNodeLogic.GetNodeLevelDirectory(node).Select(x => x.NodeName);
                    // Joins the node levels in the order GetNodeLevelDirectory returns them.
                    // Levels Root, News and Local give "Root >> News >> Local", which is then
                    // prefixed with the interface name and the site name.
                    var nodeDirectory = string.Join(" >> ", nodeDirectories);
                    var siteName = siteLogic.GetSiteName(node.SiteId);
                    model.SentToTargetNodeDirectory = $"{dataExchangeInterface.DataExchangeInterfaceName} >> {siteName} >> {nodeDirectory}";
                    #region
                    // The copy is what gets serialized. Clearing Node and GlobalDepartment on it
                    // keeps those navigation objects out of the JSON and leaves the model itself
                    // untouched.
                    var auditData = AutoMapperHelper.AutoMapTo<T, T>(model);
                    auditData.Node = null;
                    auditData.GlobalDepartment = null;
                    auditData.SiteInterfaceTargetNodeName = node?.NodeName;
                    auditData.SentToTargetNodeDirectory =$"{dataExchangeInterface.DataExchangeInterfaceName} >> {siteName} >> {nodeDirectory}";
                    #endregion
                    try
                    {
                        var moldType = model.SourceMoldType;
                        if (!moldType.HasValue)
                        {
                            // These assignments change the caller's model, filling the interface
                            // fields from the external ones so that
                            // GetExternalSiteContentsMoldType can resolve the mold type.
                            model.SiteInterfaceTargetNodeId = model.SiteInterfaceTargetNodeId ?? model.ExternalSourceNodeId;
                            model.SiteInterfaceId = model.SiteInterfaceId ?? model.ExternalSiteId;
                            var externalMoldType = GetExternalSiteContentsMoldType(new List<T>()
                            {
                                model
                            });
                            // Blocking on the task wraps its failures in an AggregateException,
                            // which the catch below logs.
                            externalMoldType.Wait();
                            var moldTypes = externalMoldType.Result;
                            if (!string.IsNullOrEmpty(moldTypes))
                            {
                                var moldTypesDict  = JsonConvert.DeserializeObject<Dictionary<int, MoldType>>(moldTypes);
                                if (moldTypesDict != null && moldTypesDict.Any())
                                {
                                    // Takes the value of the first entry in the returned
                                    // id-to-MoldType map.
                                    moldType = moldTypesDict.FirstOrDefault().Value;
                                }
                            }

                            // If nothing was found, the generic type name must match a MoldType
                            // member. Otherwise Enum.Parse throws an ArgumentException, which the
                            // catch does not handle.
                            moldType = moldType ?? (MoldType) Enum.Parse(typeof(MoldType), typeof(T).Name);
                        }

                        // Unlike SyncToSiteApi, no "/api" suffix is added to the domain.
                        var domain = new Uri(dataExchangeInterface.TargetInterfaceDomain).AbsoluteUri;
                        var key = dataExchangeInterface.TargetDataExchangeInterfaceId.ToString();
                        var secret = dataExchangeInterface.SecretKey;
                        var apiToken = await webApiHelper.GetApiToken(key, secret, $"{domain}/token/");
                    
                        var body = JsonConvert.SerializeObject(auditData);
                        var bodyBytes = Encoding.UTF8.GetBytes(body);
                        var bodyContent = new ByteArrayContent(bodyBytes);
                        bodyContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                        var statusUpdateTime = string.Empty;
                        if (model.StatusUpdateTime != null)
                        {
                            // Formatted as year-month-day and 24-hour time to the second. When
                            // StatusUpdateTime is null, auditTime stays empty in the URL.
                            statusUpdateTime = model.StatusUpdateTime.Value.ToString("yyyy-MM-dd HH:mm:ss");
                        }
                        // contentId carries SourceId, the content's id on the originating site.
                        var url =
                            $"/ContentManage/{moldType.ToString()}/SyncExternalSiteNodeData?contentId={model.SourceId}&externalSiteId={dataExchangeInterface.TargetDataExchangeInterfaceId}&auditTime={statusUpdateTime}";

                        var result = await webApiHelper.PostRequest(apiToken, domain, url, bodyContent);
                        if (result.StatusCode != HttpStatusCode.OK)
                        {
                            powerCache.Remove(key + "_" + secret + "_AccessToken");
                            apiToken = await webApiHelper.GetApiToken(key, secret, $"{domain}/token/");
                            var retryContent = new ByteArrayContent(bodyBytes);
                            retryContent.Headers.ContentType = new MediaTypeHeaderValue("application/json");
                            await webApiHelper.PostRequest(apiToken, domain, url, retryContent);
                        }
                    }
                    catch (AggregateException aggregateException)
                    {
                        logger.AddFileLogByAsync(aggregateException);
                    }
                }
            }
        }
    }
}
