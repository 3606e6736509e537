/*
 * Pushes content deletions and status changes from this site to a paired external site over its
 * web API, and hands audit-record upkeep to the logic object for the content's mold type. The
 * external-site methods load a data-exchange interface record and turn its target domain into an
 * absolute base URL. They get a token using the interface's target id and secret key, then POST a
 * query-string URL. On a non-OK response they drop the cached token, fetch a new one and POST
 * exactly once more. The audit-record methods all load the content's node, then the node's mold,
 * and switch on its MoldType across six per-type logic fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic where T : class, IContent, new()
    {
        #region 内外网同步测删
        /// <summary>
        /// Removes the content on the external site and then deletes it locally. This happens only
        /// for content that has an ExternalSiteId but neither a SourceSiteId nor a SiteInterfaceId.
        /// Task.Run(...).Wait() blocks until the remote call ends, so the local Delete always runs
        /// after it. Any exception inside the try, including the local Delete, is caught and
        /// discarded, and the caller is not told.
        /// </summary>
        public void SyncExternalSiteRevoke(T model)
        {
            //如果是外网，并且对接站点不为空时，内网站点才需要做操作
            if (model.ExternalSiteId.HasValue && !model.SourceSiteId.HasValue && !model.SiteInterfaceId.HasValue)
            {
                // The interface is looked up by model.ExternalSiteId. If nothing matches, the
                // method does nothing at all, not even the local delete.
                var externalSite = dataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == model.ExternalSiteId);
                if (externalSite != null)
                {
                    try
                    {
                        Task.Run(async () =>
                        {
                            // A domain that is not a valid absolute URI makes new Uri throw.
                            // Wait() rethrows that as an AggregateException, which the empty catch
                            // absorbs.
                            var url = new Uri(externalSite.TargetInterfaceDomain).AbsoluteUri;
                            var clientId = externalSite.TargetDataExchangeInterfaceId.ToString();
                            var clientsecret = externalSite.SecretKey;
                            string token = await webApiHelper.GetApiToken(clientId, clientsecret, url + "/token/");
                            // The remote delete is addressed by the content's NodeId, the
                            // interface's target id and model.SourceId. SourceId is the content's
                            // id on the other side, not the local ContentId.
                            var data = await webApiHelper.PostRequest(token, url ?? "", "/ContentManage/Article/Delete?targetNodeId=" + model.NodeId + "&externalSiteId=" + externalSite.TargetDataExchangeInterfaceId + "&contentId=" + model.SourceId);
                            // There is one retry with a fresh token. The second response is not
                            // examined, and the local delete goes ahead whatever it returns.
                            if (data.StatusCode != HttpStatusCode.OK)
                            {
                                //调接口之前，把token缓存中的token清空，确保token是正确的
                                powerCache.Remove(clientId + "_" + clientsecret + "_AccessToken");
                                token = await webApiHelper.GetApiToken(clientId, clientsecret, url + "/token/");
                                data = await webApiHelper.PostRequest(token, url ?? "", "/ContentManage/Article/Delete?targetNodeId=" + model.NodeId + "&externalSiteId=" + externalSite.TargetDataExchangeInterfaceId + "&contentId=" + model.SourceId);
                            }
                        }).Wait();

                        //删除内网测文章数据
                        Delete(model.ContentId);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// 同步外部网站状态
        /// </summary>
        public async Task SendSyncExternalSiteStatusByUrl(int siteGroupId, T model, string method, IContentNotApproveOpinion iContentNotApproveOpinion = null)
        {
            // The remote path needs a mold type. It comes from SourceMoldType, or, when that is
            // null, it is resolved in the steps below.
            var moldType = model.SourceMoldType;
            if (moldType == null)
            {
                // These assignments change the caller's model. Any unset interface target node and
                // interface id are filled from the external-source fields before the lookup call.
                model.SiteInterfaceTargetNodeId = model.SiteInterfaceTargetNodeId ?? model.ExternalSourceNodeId;
                model.SiteInterfaceId = model.SiteInterfaceId ?? model.ExternalSiteId;
                var contentIdMoldTypesResult = GetExternalSiteContentsMoldType(new List<T> { model });
                // The async lookup is waited on synchronously here rather than awaited.
                contentIdMoldTypesResult.Wait();
                var contentIdMoldTypesStr = contentIdMoldTypesResult.Result;
                if (!string.IsNullOrEmpty(contentIdMoldTypesStr))
                {
                    // The lookup result is read as JSON mapping content id to MoldType. Only the
                    // first entry's value is used, since a single model was passed.
                    var contentIdMoldTypes = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<int, MoldType>>(contentIdMoldTypesStr);
                    if (contentIdMoldTypes != null && contentIdMoldTypes.Any())
                        moldType = contentIdMoldTypes.FirstOrDefault().Value;
                }
                // The last fallback treats T's class name as a MoldType member name. For example,
                // T named Photo gives MoldType.Photo. A name with no matching member makes
                // Enum.Parse throw ArgumentException.
                moldType = moldType ?? (MoldType)Enum.Parse(typeof(MoldType), typeof(T).Name);

            }
            // The interface is found by the siteGroupId argument, not by the model's own
            // ExternalSiteId. If nothing matches, externalSite is null and the next line throws.
            var externalSite = dataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == siteGroupId);
            var url = new Uri(externalSite.TargetInterfaceDomain).AbsoluteUri;
            var clientId = externalSite.TargetDataExchangeInterfaceId.ToString();
            var clientsecret = externalSite.SecretKey;
            string token = await webApiHelper.GetApiToken(clientId, clientsecret, url + "/token/");

            string pushUrl = string.Empty;
            // A not-approved opinion adds three escaped values to the URL. These are the opinion
            // text, its time (or now if unset), and an admin name. The name is the opinion's
            // administrator, falling back to the currently signed-in admin.
            if (iContentNotApproveOpinion != null)
                pushUrl = $"/ContentManage/{moldType.ToString()}/{method}?contentId={model.SourceId}&externalSiteId={externalSite.TargetDataExchangeInterfaceId}&strNotApproveOpinion={Uri.EscapeDataString(iContentNotApproveOpinion?.NotApproveOpinion ?? string.Empty)}&updateTime={Uri.EscapeDataString((iContentNotApproveOpinion?.NotApproveTime ?? DateTime.Now).ToString())}&strNotApproveOpinionAdmin={Uri.EscapeDataString(iContentNotApproveOpinion?.Administrator?.AdministratorName ?? SiteContext.Current.Admin.AdministratorName ?? string.Empty)}";
            else
            {
                // auditTime is sent empty when the content has no StatusUpdateTime.
                string statusUpdateTime = string.Empty;
                if (model.StatusUpdateTime != null)
                    statusUpdateTime = ((DateTime)model.StatusUpdateTime).ToString("yyyy-MM-dd HH:mm:ss");
                // The mold type becomes the controller segment and method becomes the action. For
                // example, Photo with method "X" gives "/ContentManage/Photo/X?contentId=...".
                pushUrl = $"/ContentManage/{moldType.ToString()}/{method}?contentId={model.SourceId}&externalSiteId={externalSite.TargetDataExchangeInterfaceId}&auditTime={statusUpdateTime}";
            }
            var data = await webApiHelper.PostRequest(token, url ?? "", pushUrl);
            // As with the delete, a non-OK reply clears the cached token under
            // clientId_secret_AccessToken and retries once. The retry's result is not checked, and
            // no error reaches the caller.
            if (data.StatusCode != HttpStatusCode.OK)
            {
                //调接口之前，把token缓存中的token清空，确保token是正确的
                powerCache.Remove(clientId + "_" + clientsecret + "_AccessToken");
                token = await webApiHelper.GetApiToken(clientId, clientsecret, url + "/token/");
                data = await webApiHelper.PostRequest(token, url ?? "", pushUrl);
            }
        }
        #endregion
        #region 内外网节点同步处理

        /// <summary>
        /// Only awaits an already-completed task, so calling it has no effect.
        /// </summary>
        public async Task SyncExternalSiteNodeData(T model)
        {
            await Task.CompletedTask;
        }

        #endregion


        /// <summary>
        /// All four audit-record methods that follow require the node, its MoldId and the mold to
        /// exist. Any missing one throws. Here model.NodeId and oldNodeId must also be non-null, or
        /// .Value throws InvalidOperationException. A mold type outside the six cases falls through
        /// and nothing is updated.
        /// </summary>
        public void UpdateAuditRecord(T model, int? oldNodeId)
        {
            var node = contentNodeLogic.GetEntity(x => x.NodeId == model.NodeId.Value);
            switch (contentMoldLogicHelper.GetEntity(x => x.MoldId == node.MoldId.Value).MoldType)
            {
                case MoldType.Article:
                    articleAuditRecordLogic.UpdateAuditRecord(model, oldNodeId.Value);
                    break;
                case MoldType.Photo:
                    photoAuditRecordLogic.UpdateAuditRecord(model, oldNodeId.Value);
                    break;
                case MoldType.Video:
                    videoAuditRecordLogic.UpdateAuditRecord(model, oldNodeId.Value);
                    break;
                case MoldType.Content:
                    contentAuditRecordLogic.UpdateAuditRecord(model, oldNodeId.Value);
                    break;
                case MoldType.PublicInformation:
                    publicInformationAuditRecordLogic.UpdateAuditRecord(model, oldNodeId.Value);
                    break;
                case MoldType.Archive:
                    archiveAuditRecordLogic.UpdateAuditRecord(model, oldNodeId.Value);
                    break;
            }
        }

        /// <summary>
        /// Same dispatch as UpdateAuditRecord. newNodeId is passed on still nullable, while
        /// oldNodeId is unwrapped and must have a value.
        /// </summary>
        public void DeleteOtherAuditRecord(T model,int? newNodeId, int? oldNodeId)
        {
            var node = contentNodeLogic.GetEntity(x => x.NodeId == model.NodeId.Value);
            switch (contentMoldLogicHelper.GetEntity(x => x.MoldId == node.MoldId.Value).MoldType)
            {
                case MoldType.Article:
                    articleAuditRecordLogic.DeleteOtherAuditRecord(model, newNodeId, oldNodeId.Value);
                    break;
                case MoldType.Photo:
                    photoAuditRecordLogic.DeleteOtherAuditRecord(model, newNodeId, oldNodeId.Value);
                    break;
                case MoldType.Video:
                    videoAuditRecordLogic.DeleteOtherAuditRecord(model, newNodeId, oldNodeId.Value);
                    break;
                case MoldType.Content:
                    contentAuditRecordLogic.DeleteOtherAuditRecord(model, newNodeId, oldNodeId.Value);
                    break;
                case MoldType.PublicInformation:
                    publicInformationAuditRecordLogic.DeleteOtherAuditRecord(model, newNodeId, oldNodeId.Value);
                    break;
                case MoldType.Archive:
                    archiveAuditRecordLogic.DeleteOtherAuditRecord(model, newNodeId, oldNodeId.Value);
                    break;
            }
        }

        /// <summary>
        /// This is the only dispatcher that returns quietly when the model, its NodeId or the node
        /// is missing. oldNodeId is still unwrapped and must be non-null.
        /// </summary>
        public void DeleteAllAuditRecord(T model, int? oldNodeId)
        {
            if (model == null || model.NodeId == null)
                return;
            var node = contentNodeLogic.GetEntity(x => x.NodeId == model.NodeId.Value);
            // The model checks repeat the early return above, so only a missing node changes the
            // outcome here.
            if (model != null && model.NodeId != null && node != null)
            {
                switch (contentMoldLogicHelper.GetEntity(x => x.MoldId == node.MoldId.Value).MoldType)
                {
                    case MoldType.Article:
                        articleAuditRecordLogic.DeleteAllAuditRecord(model, oldNodeId.Value);
                        break;
                    case MoldType.Photo:
                        photoAuditRecordLogic.DeleteAllAuditRecord(model, oldNodeId.Value);
                        break;
                    case MoldType.Video:
                        videoAuditRecordLogic.DeleteAllAuditRecord(model, oldNodeId.Value);
                        break;
                    case MoldType.Content:
                        contentAuditRecordLogic.DeleteAllAuditRecord(model, oldNodeId.Value);
                        break;
                    case MoldType.PublicInformation:
                        publicInformationAuditRecordLogic.DeleteAllAuditRecord(model, oldNodeId.Value);
                        break;
                    case MoldType.Archive:
                        archiveAuditRecordLogic.DeleteAllAuditRecord(model, oldNodeId.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// The two step numbers are passed unchanged to the per-type logic, which decides how they
        /// bound the deletion.
        /// </summary>
        public void DeleteAuditRecordByStep(T model, int? oldNodeId, int step1, int step2)
        {
            var node = contentNodeLogic.GetEntity(x => x.NodeId == model.NodeId.Value);
            switch (contentMoldLogicHelper.GetEntity(x => x.MoldId == node.MoldId.Value).MoldType)
            {
                case MoldType.Article:
                    articleAuditRecordLogic.DeleteAuditRecordByStep(model, oldNodeId.Value, step1, step2);
                    break;
                case MoldType.Photo:
                    photoAuditRecordLogic.DeleteAuditRecordByStep(model, oldNodeId.Value, step1, step2);
                    break;
                case MoldType.Video:
                    videoAuditRecordLogic.DeleteAuditRecordByStep(model, oldNodeId.Value, step1, step2);
                    break;
                case MoldType.Content:
                    contentAuditRecordLogic.DeleteAuditRecordByStep(model, oldNodeId.Value, step1, step2);
                    break;
                case MoldType.PublicInformation:
                    publicInformationAuditRecordLogic.DeleteAuditRecordByStep(model, oldNodeId.Value, step1, step2);
                    break;
                case MoldType.Archive:
                    archiveAuditRecordLogic.DeleteAuditRecordByStep(model, oldNodeId.Value, step1, step2);
                    break;
            }
        }

        /// <summary>
        /// The content's node must exist and content.NodeId must have a value. The label comes from
        /// the audit-process step only when the node has an audit process and the status is not
        /// NotApprove, Deleted or Draft. Otherwise it is the display name of the Status enum
        /// member.
        /// </summary>
        public string GetStatusDisplayText(T content)
        {
            var node = contentNodeLogic.GetEntity(x => x.NodeId == content.NodeId.Value);
            if (node.AuditProcessId.HasValue && content.Status != Status.NotApprove && content.Status != Status.Deleted && content.Status != Status.Draft)
                return auditProcessStepLogic.GetAuditProcessStepStatusDisplayText(node.AuditProcessId.Value, content.Status, content.AuditProcessStepStatus, content.IsNotApprove);
            else
                return content.Status.GetType().GetDisplayName(content.Status.ToString());
        }


    }
}
