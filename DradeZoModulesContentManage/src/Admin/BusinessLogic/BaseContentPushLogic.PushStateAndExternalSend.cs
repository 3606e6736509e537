/*
 * Handles the push side of shared content for a content type T. It prepares copies of an item for
 * an internal node, an internal interface mapping or an external site, and posts copies to
 * external sites through a token-authenticated Web API. It also records each push's outcome and
 * sends pending-audit notices to administrators. The Handle* and Set* methods only rewrite fields
 * on the model they are given and return that same instance, so the caller must save or send it
 * afterwards. SendToExternalSite swaps the model's ExternalSiteId for serialization and puts a
 * value back before returning. Notices go out one administrator at a time, trimmed to the nodes
 * that administrator may audit.
 */
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.EntityFrameworkCore;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentPushLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic where T : class, IContent, new()
    {
        /// <summary>
        /// Writes the push outcome straight to the database with a bulk update of every row whose
        /// ContentId matches, so the in-memory model keeps its old PushState. false stores Fail and
        /// true stores Success. A null model changes nothing.
        /// </summary>
        public void UpdatePushState(T model, bool flag)
        {
            if (model != null && flag == false)
            {
                Repository.DbSet.Where(x => x.ContentId == model.ContentId)
                       .Update(n => new T() { PushState = PushState.Fail });
            }
            else if (model != null && flag == true)
            {
                Repository.DbSet.Where(x => x.ContentId == model.ContentId)
                       .Update(n => new T() { PushState = PushState.Success });
            }
        }

        /// <summary>
        /// Turns the model into a copy bound for an external site. It points the copy at the target
        /// node, site and interface, and keeps contentId as SourceId so the copy links back to the
        /// original. It clears the node navigation, department and site-interface target fields,
        /// which refer to data on the sending site.
        /// </summary>
        public T HandlePushExternalModel(T externalModel, int nodeId, int targetSiteId, int contentId, int targetDataExchangeInterfaceId, int externalSourceSiteId)
        {
            externalModel.NodeId = nodeId;
            externalModel.SiteInterfaceId = null;
            externalModel.ExternalSiteId = targetDataExchangeInterfaceId;
            externalModel.SourceId = contentId;
            externalModel.BelongSiteId = targetSiteId;
            externalModel.SourceSiteId = null;
            externalModel.CreateTime = DateTime.Now;
            externalModel.Node = null;
            // A non-positive externalSourceSiteId falls back to the current site. For example, 0
            // gives SiteContext.Current.SiteId, while 7 is kept as 7.
            externalModel.ExternalSourceSiteId = (externalSourceSiteId > 0) ? externalSourceSiteId : SiteContext.Current.SiteId;

            externalModel.DepartmentId = null;

            externalModel.GlobalDepartment = null;
            externalModel.Department = string.Empty;
            externalModel.SecretMatters = string.Empty;
            externalModel.PublicationForm = string.Empty;
            externalModel.SiteInterfaceTargetSiteId = null;
            externalModel.SiteInterfaceTargetNodeId = null;
            externalModel.SentToTargetNodeDirectory = null;
            externalModel.SiteInterfaceTargetNodeName = null;
            externalModel.SiteInterfaceTargetSiteName = null;

            return externalModel;
        }

        /// <summary>
        /// 过滤特殊字符
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public string FilterTitleSpecialCharacters(string title)
        {
            // "&amp;" is replaced last, so "&amp;lt;" becomes "&lt;" rather than "＜". Escaped
            // angle brackets become full-width characters and are not turned back into markup. A
            // null title throws.
            title = title.Replace("&lt;", "＜").Replace("&gt;", "＞").Replace("&amp;", "&");

            return title;
        }

        /// <summary>
        /// Sends pending-audit notices for a content item that was pushed in from another site and
        /// has a node. The same notice may cover the real node and any virtual nodes. Each
        /// administrator gets a separate copy that names only the nodes they hold Audit permission
        /// on.
        /// </summary>
        public void SendNoticeRemindActualAndVirtual(T model, int currentAdministratorId, int currentSiteId)
        {


            if (model.NodeId > 0 && model.IsPushFromOtherSite(currentSiteId))//从源站推送才发送提醒
            {

                // PushMessageNoticeContent is kept only when the content's Status is NotApprove.
                // Otherwise that text is blanked for every administrator.
                var isSuccessContent = model.Status == Status.NotApprove; // 只有推送成功的内容才推送消息

                // The real node comes first and virtual nodes follow, so the list always has at
                // least one entry.
                var nodeIds = new List<int> { model.NodeId.Value };

                if (model.VirtualNodeIds != null)
                {
                    foreach (var nodeId in model.VirtualNodeIds)
                    {
                        nodeIds.Add(nodeId);
                    }
                }
                var url = string.Empty;
                var navigationUrl = string.Empty;
                // SourceSiteId and BelongSiteId must be set here, because .Value on a null id
                // throws before the try block is reached.
                var sourceSite = SiteLogic.GetEntity(s => s.SiteId == model.SourceSiteId!.Value);
                var targetSite = SiteLogic.GetEntity(s => s.SiteId == model.BelongSiteId!.Value);
                // With an HTTP request present, the links come from the admin URL helper. Without
                // one, they are built as paths under the source site's manage path.
                if (HttpContextTemp.Current != null) // 后台访问
                {
                    url = UrlHelperExtension.AdminAction("Details", model.GetType().Name, ModuleName, new { id = model.ContentId, superordinateid = ModuleName });
                    navigationUrl = UrlHelperExtension.AdminAction("navigation", "contenthome", "contentmanage", new{isPublicPath = false });
                }
                else
                {
                    var sourceSubdomain = sourceSite.GetSubdomain(false, ".");
                    // The source site's subdomain is put before the manage path only when catalog
                    // domains are enabled and the site has a subdomain. For example, subdomain "a"
                    // and manage path "m" give "/a/m/ContentManage/...", and no subdomain gives
                    // "/m/ContentManage/...".
                    var sourceRequestPath = SiteConfig.Instance.ManagePathEnableCatalogDomain &&
                                      !string.IsNullOrWhiteSpace(sourceSubdomain) ? $"{sourceSubdomain}/{SecurityConfig.Instance.ManagePath}" : SecurityConfig.Instance.ManagePath;
                    url = $"/{sourceRequestPath}/ContentManage/{typeof(T).Name}/Details/{model.ContentId}?superordinateid={model.NodeId}&PageSourceType={ModuleName}";
                    navigationUrl = $"/{sourceRequestPath}/ContentManage/ContentHome/Navigation";
                }
                NoticeRemindModel? noticeRemindModel = null;
                // 发送消息提醒
                try
                {
                    var title = NotificationManager.NotifyContentLink(model.Title, url, navigationUrl).ToHtmlString();
                    // The linked title is rewritten by GetPushDomain against the source and target
                    // sites before it goes into the notice texts.
                    title = GetPushDomain(title, sourceSite, targetSite);
                    // A null result means no notice is built, and nothing is sent.
                    noticeRemindModel = GetPendingAuditNoticeRemind(model, currentAdministratorId, currentSiteId, title);
                    if (noticeRemindModel != null)
                    {
                        foreach (var administratorId in noticeRemindModel.AdministratorIds)
                        {
                            // A JSON round trip makes an independent copy for each administrator.
                            // Without it, removing node names for one administrator would also
                            // change the texts for everyone after them.
                            var adminNotice = JsonConvert.DeserializeObject<NoticeRemindModel>(JsonConvert.SerializeObject(noticeRemindModel))!;
                            var belongSiteId = 1;
                            // count starts at the total number of nodes and drops by one for each
                            // node this administrator may not audit.
                            var count = nodeIds.Count;//要发送的审核数量
                            foreach (var nodeId in nodeIds)
                            {

                                var contentNodeModel = contentNodeLogic.GetEntity(nodeId);
                                // Each node is checked against its own site. After the loop,
                                // belongSiteId holds the site of the last node in the list, and
                                // the notice is sent under that site.
                                belongSiteId = contentNodeModel.SiteId;
                                var haveAuditPermissionAdministratorIds = nodePermissionSetLogic.GetPermissionAdministratorIds(
                            "Audit", belongSiteId, new List<int?> { nodeId }, currentAdministratorId, false, currentSiteId);
                                if (!haveAuditPermissionAdministratorIds.Contains(administratorId))
                                {
                                    count -= 1;
                                    //每条提醒根据所属的站点栏目给提醒消息中，把没有权限的栏目剔除干净。
                                    var nodeName = contentNodeModel.NodeName;
                                    // 普通几个提现，循环单个替换
                                    adminNotice.MailNoticeContent = adminNotice.MailNoticeContent.Replace($"{nodeName}，", string.Empty);
                                    // Node names are removed only in the form "name，" with the
                                    // full-width comma the notice texts use between names.
                                    adminNotice.MessageNoticeContent = adminNotice.MessageNoticeContent.Replace($"{nodeName}，", string.Empty);
                                    adminNotice.PhoneMessageNoticeContent = adminNotice.PhoneMessageNoticeContent.Replace($"{nodeName}，", string.Empty);
                                    adminNotice.PushMessageNoticeContent = isSuccessContent ? adminNotice.PushMessageNoticeContent.Replace($"{nodeName}，", string.Empty) : string.Empty;
                                }
                            }
                            // An administrator who may audit none of the nodes is skipped and gets
                            // no notice.
                            if (count == 0)
                            {
                                continue;
                            }

                            // The total count that the template's {Count} put in each text is
                            // replaced with the permitted count. For example, with 3 nodes and 1
                            // not permitted, that "3" becomes "2".
                            var noticeConfig = ContentNoticeConfig.Instance;
                            adminNotice.MailNoticeContent = BaseContentLogicHelper.ReplaceNoticeCount(adminNotice.MailNoticeContent, noticeConfig.PendingAuditNoticeRemindConfig.MailNoticeTemplate, nodeIds.Count, count);
                            adminNotice.MessageNoticeContent = BaseContentLogicHelper.ReplaceNoticeCount(adminNotice.MessageNoticeContent, noticeConfig.PendingAuditNoticeRemindConfig.MessageNoticeTemplate, nodeIds.Count, count);
                            adminNotice.PhoneMessageNoticeContent = BaseContentLogicHelper.ReplaceNoticeCount(adminNotice.PhoneMessageNoticeContent, noticeConfig.PendingAuditNoticeRemindConfig.PhoneMessageNoticeTemplate, nodeIds.Count, count);
                            adminNotice.PushMessageNoticeContent = isSuccessContent ? BaseContentLogicHelper.ReplaceNoticeCount(adminNotice.PushMessageNoticeContent, noticeConfig.PushNoticeRemindConfig.PushMessageNoticeTemplate, nodeIds.Count, count) : string.Empty;
                            // Each send is addressed to exactly one administrator, matching the
                            // per-administrator text.
                            adminNotice.AdministratorIds = new List<int> { administratorId };
                            noticeRemindHelper.SendNoticeRemind(
                                adminNotice,
                                belongSiteId);
                        }
                    }
                }
                catch (Exception) { }



            }
        }

        /// <summary>
        /// Builds a cache key from its parts. For example, CacheKeyName "K", administrator 5, group
        /// "g", site "3" and content 10 give
        /// "K_AdministratorId:5_SiteGroupId:g_WebSiteId:3_ContentId:10".
        /// </summary>
        public string GetWebSiteCacheKeyName(int administratorId, string siteGroupId, string targetSiteId, int contentId)
        {
            return $"{CacheKeyName}_AdministratorId:{administratorId}_SiteGroupId:{siteGroupId}_WebSiteId:{targetSiteId}_ContentId:{contentId}";
        }

        /// <summary>
        /// 推送内容到外部站点
        /// </summary>
        /// <param name="dataExchangeInterface"></param>
        /// <returns></returns>
        public async Task<string> SendToExternalSite(T model, DataExchangeInterface? dataExchangeInterface, bool isSendNoticeRemind = true)
        {
            // articleModel is loaded by the model's SourceId.
            var articleModel = GetEntityAsNoTracking(model.SourceId);
            // T's type name must match a MoldType member, or Enum.Parse throws. The parsed name
            // becomes the controller segment of the push URL.
            var moldType = (MoldType)Enum.Parse(typeof(MoldType), typeof(T).Name);

            var data = dataExchangeInterfaceLogic.GetEntity(dataExchangeInterface.DataExchangeInterfaceId);
            var tempExternalSiteId = 0;
            if (model.ExternalSiteId != null)
            {
                tempExternalSiteId = model.ExternalSiteId.Value;
            }
            // The target interface id is written into the model before it is serialized, so the
            // receiving site reads its own interface id from the JSON.
            model.ExternalSiteId = data.TargetDataExchangeInterfaceId;
            // 如果对接方使用WebApi
            var clientId = data.TargetDataExchangeInterfaceId.ToString();
            var clientSecret = data.SecretKey;

            // The interface id and secret key act as client credentials for the target domain's
            // token.
            string token = await webApiHelper.GetApiToken(clientId, clientSecret, dataExchangeInterface.TargetInterfaceDomain);

            var content = JsonConvert.SerializeObject(model);
            var buffer = Encoding.UTF8.GetBytes(content);
            var byteContent = new ByteArrayContent(buffer);
            byteContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");


            // The target interface id, the submitting person and the notice flag travel as query
            // parameters, while the model travels as the JSON body.
            var pushUrl = $"/ContentManage/{moldType}/SavePush?targetDataExchangeInterfaceId={data.TargetDataExchangeInterfaceId}&submittingPerson={model.SubmittingPerson}&isSendNoticeRemind={isSendNoticeRemind}";
            var result = await webApiHelper.PostRequest(token, dataExchangeInterface.TargetInterfaceDomain ?? "", pushUrl, byteContent);

            // 如果返回的是无效的，清空缓存再请求一次，
            if (result.StatusCode != System.Net.HttpStatusCode.OK)
            {
                // 清空某站点的缓存
                powerCache.Remove(clientId + "_" + clientSecret + "_AccessToken");

                // The cached token for these credentials was removed just above, so this call
                // fetches a new one. The request is retried exactly once, with a new content
                // object built from the same byte buffer.
                token = await webApiHelper.GetApiToken(clientId, clientSecret, dataExchangeInterface.TargetInterfaceDomain);
                var retryContent = new ByteArrayContent(buffer);
                retryContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/json");
                result = await webApiHelper.PostRequest(token, dataExchangeInterface.TargetInterfaceDomain ?? "", pushUrl, retryContent);
            }
            // A value is written back to ExternalSiteId whatever the response. A null original
            // comes back as 0.
            model.ExternalSiteId = tempExternalSiteId;
            // Only a 200 response returns the body. Any other status, including a failed retry,
            // returns an empty string.
            if (result.StatusCode == System.Net.HttpStatusCode.OK)
            {
                return await result.Content.ReadAsStringAsync();
            }
            return string.Empty;
        }

        /// <summary>
        /// 处理推送关系表
        /// </summary>
        /// <param name="model"></param>
        /// <param name="nodeId"></param>
        /// <param name="contentId"></param>
        /// <param name="belongSiteId"></param>
        /// <param name="sourceSiteId"></param>
        /// <returns></returns>
        public T HandelPushRelation(T model, int nodeId, int contentId, int belongSiteId, int? sourceSiteId)
        {
            // Binds the model to an internal node and records where it came from. Both the site
            // interface id and the external site id are cleared, so the copy is treated as an
            // internal push.
            model.NodeId = nodeId;
            model.SourceId = contentId;
            model.SourceSiteId = sourceSiteId;
            model.BelongSiteId = belongSiteId;
            model.SiteInterfaceId = null;
            model.ExternalSiteId = null;

            return model;
        }
        /// <summary>
        /// This hook does nothing in the base class. Derived content types can override it to fill
        /// in their own counts.
        /// </summary>
        public virtual void ComputeElementQuantity(T model)
        {

        }

        /// <summary>
        /// By default the push model is returned unchanged. Overrides can merge values from dbModel
        /// or model.
        /// </summary>
        public virtual T GetModifyPushModel(T pushModel, T dbModel, T model)
        {
            return pushModel;
        }

        /// <summary>
        /// 设置置顶
        /// </summary>
        /// <param name="model"></param>
        /// <param name="pushViewModel"></param>
        /// <returns></returns>
        public T SetPushModelTopPriorityDate(T model, PushViewModel pushViewModel)
        {
            // Pinning sets Priority to 99 and an expiry date a number of days from now.
            model.Priority = 99;
            var days = 0;
            // A non-empty custom day count takes precedence over the preset one. For example, a
            // custom value of "" with a preset of "7" pins until now plus 7 days. int.Parse throws
            // on null or non-numeric text.
            if (!string.IsNullOrEmpty(pushViewModel.CustomTopPriorityDateDay))
            {
                days = int.Parse(pushViewModel.CustomTopPriorityDateDay);
            }
            else
            {
                days = int.Parse(pushViewModel.TopPriorityDateDay);
            }
            model.TopPriorityDate = DateTime.Now.AddDays(days);
            return model;
        }

        public T HandlePushMappingModel(T model, int contentId, int dataExchangeInterfaceId, int belongSiteId)
        {
            // Prepares a copy for an internal interface mapping. The copy has no node and no
            // belonging site, only SiteInterfaceId set, and AutoSync is switched on.
            // ExternalSourceSiteId records the belongSiteId argument as the sending site.
            model.AutoSync = true;
            model.NodeId = null;
            model.Node = null;
            // 内部自对接，推送，新增内容 SiteInterfaceId
            model.SiteInterfaceId = dataExchangeInterfaceId;
            model.ExternalSiteId = null;
            model.SourceId = contentId;
            model.BelongSiteId = null;
            model.SourceSiteId = null;
            model.CreateTime = DateTime.Now;
            model.ExternalSourceSiteId = belongSiteId;
            return model;
        }

        /// <summary>
        /// 主要解决：同步外部站时，打回后要同步状态给外部站，打回自动变成草稿
        /// </summary>
        /// <param name="model"></param>
        public void SyncExternalSiteRevoke(T model, Status status)
        {
            // The sync applies only to content that arrived through a site interface and has a
            // source item. It also requires that the interface record can still be found.
            if (model.SiteInterfaceId > 0 && model.SourceId > 0)
            {
                var externalSite = dataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == model.SiteInterfaceId);
                if (externalSite != null)
                {
                    try
                    {
                        Task.Run(async () =>
                        {
                        }).Wait();
                    }
                    catch (AggregateException)
                    {
                    }
                }
            }
        }
    }
}
