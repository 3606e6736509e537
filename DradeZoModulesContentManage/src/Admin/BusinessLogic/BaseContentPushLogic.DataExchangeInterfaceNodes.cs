/*
 * Counts pushed and submitted content for the current site and queries a remote data exchange
 * interface about its nodes, mold types and push permission. GetContentCountGroupList queries the
 * local repository of one content kind once per status group and returns a single summary row. The
 * three remote methods share one sequence: load the DataExchangeInterface row by id, get a token
 * from the target domain's /token/ endpoint, and send a GET under /ContentManage/{name of T}/. On
 * any non-OK reply they drop the cached token and retry exactly once. When the retry also fails
 * they return an empty string, null or false.
 */
using MediatR;
using Microsoft.Extensions.Configuration;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentPushLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic where T : class, IContent, new()
    {
        /// <summary>
        /// Returns a list with at most one ContentCountViewModel, for the requested moldType only.
        /// Mold types not listed in the switch yield an empty list, and so does PublicInformation
        /// when the product is not Government.
        /// </summary>
        public List<ContentCountViewModel> GetContentCountGroupList(MoldType moldType)
        {
            var result = new List<ContentCountViewModel>();
            switch (moldType)
            {
                case MoldType.Article:
                    var articleLogic = ArticleLogic;
                    // Base filter: only items that arrived by push or submit and still carry a
                    // positive SourceId are counted.
                    Expression<Func<Article, bool>> predicate = x => (x.SourceType == SourceType.Push || x.SourceType == SourceType.Submit) && x.SourceId > 0;//获取内容

                    // Because && binds tighter than ||, this reads as (sent from this site to a
                    // local node, with no interface) OR (received into this site through an
                    // interface, with no node yet). The whole disjunction is then added to the
                    // base filter with And.
                    predicate = predicate.And(x => x.SourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId == null && x.NodeId > 0 || x.ExternalSourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId > 0 && x.NodeId == null);
                    // Each status group is a separate Count query built on the shared predicate.
                    // Audit is grouped with PendingAudit, and Approve with ApproveWait.
                    var pendingAudit = articleLogic.Count(predicate.And(x => x.Status == Status.PendingAudit || x.Status == Status.Audit));
                    var approveWait = articleLogic.Count(predicate.And(x => x.Status == Status.ApproveWait || x.Status == Status.Approve));
                    var draft = articleLogic.Count(predicate.And(x => x.Status == Status.Draft));
                    var notApprove = articleLogic.Count(predicate.And(x => x.Status == Status.NotApprove));
                    // Count is the sum of the four groups, so items in any other status are left
                    // out. Example: 3 pending, 2 awaiting approval, 1 draft and 0 rejected give
                    // Count = 6.
                    var count = pendingAudit + approveWait + draft + notApprove;

                    // The anonymous object is serialized and read back so Newtonsoft maps its
                    // properties onto ContentCountViewModel by name. Properties with no matching
                    // name are dropped without error. ModelId and ModelName are fixed per branch,
                    // and this branch uses 1.
                    string articleJson = JsonConvert.SerializeObject(new { ModelId = 1, ModelName="文章", MoldType = MoldType.Article, Count=count, PendingAudit=pendingAudit, ApproveWait=approveWait, Draft=draft, NotApprove=notApprove });
                    var articleInfo = JsonConvert.DeserializeObject<ContentCountViewModel>(articleJson);
                    result.Add(articleInfo);
                    break;
                case MoldType.Photo:
                    var photoLogic = this.photoLogic;
                    Expression<Func<Photo, bool>> photoPredicate = x => (x.SourceType == SourceType.Push || x.SourceType == SourceType.Submit) && x.SourceId > 0;//获取内容

                    photoPredicate = photoPredicate.And(x => x.SourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId == null && x.NodeId > 0 || x.ExternalSourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId > 0 && x.NodeId == null);
                    var photoPendingAudit = photoLogic.Count(photoPredicate.And(x => x.Status == Status.PendingAudit || x.Status == Status.Audit));
                    var photoApproveWait = photoLogic.Count(photoPredicate.And(x => x.Status == Status.ApproveWait || x.Status == Status.Approve));
                    var photoDraft = photoLogic.Count(photoPredicate.And(x => x.Status == Status.Draft));
                    var photoNotApprove = photoLogic.Count(photoPredicate.And(x => x.Status == Status.NotApprove));
                    var photoCount = photoPendingAudit + photoApproveWait + photoDraft + photoNotApprove;
                    
                    // Same steps as the article branch, run against the photo repository with
                    // ModelId 2.
                    string photoJson = JsonConvert.SerializeObject(new { ModelId = 2, ModelName = "图片", MoldType = MoldType.Photo, Count = photoCount, PendingAudit = photoPendingAudit, ApproveWait = photoApproveWait, Draft = photoDraft, NotApprove = photoNotApprove });
                    var photoInfo = JsonConvert.DeserializeObject<ContentCountViewModel>(photoJson);
                    result.Add(photoInfo);
                    break;
                case MoldType.Content:
                    var contentLogic = this.contentLogic;
                    Expression<Func<Content, bool>> contentPredicate = x => (x.SourceType == SourceType.Push || x.SourceType == SourceType.Submit) && x.SourceId > 0;//获取内容

                    contentPredicate = contentPredicate.And(x => x.SourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId == null && x.NodeId > 0 || x.ExternalSourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId > 0 && x.NodeId == null);
                    var contentPendingAudit = contentLogic.Count(contentPredicate.And(x => x.Status == Status.PendingAudit || x.Status == Status.Audit));
                    var contentApproveWait = contentLogic.Count(contentPredicate.And(x => x.Status == Status.ApproveWait || x.Status == Status.Approve));
                    var contentDraft = contentLogic.Count(contentPredicate.And(x => x.Status == Status.Draft));
                    var contentNotApprove = contentLogic.Count(contentPredicate.And(x => x.Status == Status.NotApprove));
                    var contentCount = contentPendingAudit + contentApproveWait + contentDraft + contentNotApprove;
                    
                    // The generic content branch uses ModelId 0, so 0 is a real id here and does
                    // not mean "none".
                    string contentJson = JsonConvert.SerializeObject(new { ModelId = 0, ModelName = "内容", MoldType = MoldType.Content, Count = contentCount, PendingAudit = contentPendingAudit, ApproveWait = contentApproveWait, Draft = contentDraft, NotApprove = contentNotApprove });
                    var contentInfo = JsonConvert.DeserializeObject<ContentCountViewModel>(contentJson);
                    result.Add(contentInfo);
                    break;
                case MoldType.Video:
                    var videoLogic = this.videoLogic;
                    Expression<Func<Video, bool>> videoPredicate = x => (x.SourceType == SourceType.Push || x.SourceType == SourceType.Submit) && x.SourceId > 0;//获取内容

                    videoPredicate = videoPredicate.And(x => x.SourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId == null && x.NodeId > 0 || x.ExternalSourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId > 0 && x.NodeId == null);
                    var videoPendingAudit = videoLogic.Count(videoPredicate.And(x => x.Status == Status.PendingAudit || x.Status == Status.Audit));
                    var videoApproveWait = videoLogic.Count(videoPredicate.And(x => x.Status == Status.ApproveWait || x.Status == Status.Approve));
                    var videoDraft = videoLogic.Count(videoPredicate.And(x => x.Status == Status.Draft));
                    var videoNotApprove = videoLogic.Count(videoPredicate.And(x => x.Status == Status.NotApprove));
                    var videoCount = videoPendingAudit + videoApproveWait + videoDraft + videoNotApprove;
                    
                    // The video branch uses ModelId 3.
                    string videoJson = JsonConvert.SerializeObject(new { ModelId = 3, ModelName = "视频", MoldType = MoldType.Video, Count = videoCount, PendingAudit = videoPendingAudit, ApproveWait = videoApproveWait, Draft = videoDraft, NotApprove = videoNotApprove });
                    var videoInfo = JsonConvert.DeserializeObject<ContentCountViewModel>(videoJson);
                    result.Add(videoInfo);
                    break;
                case MoldType.PublicInformation:
                    // Public information is counted only when the product name is exactly
                    // "Government". Otherwise this case adds nothing and the method returns an
                    // empty list.
                    if (SystemInfo.ProductName == "Government")
                    {
                        var publicInformationLogic = this.publicInformationLogic;
                        Expression<Func<PublicInformation, bool>> publicInformationPredicate = x => (x.SourceType == SourceType.Push || x.SourceType == SourceType.Submit) && x.SourceId > 0;//获取内容

                        publicInformationPredicate = publicInformationPredicate.And(x => x.SourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId == null && x.NodeId > 0 || x.ExternalSourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId > 0 && x.NodeId == null);
                        var publicInformationPendingAudit = publicInformationLogic.Count(publicInformationPredicate.And(x => x.Status == Status.PendingAudit || x.Status == Status.Audit));
                        var publicInformationApproveWait = publicInformationLogic.Count(publicInformationPredicate.And(x => x.Status == Status.ApproveWait || x.Status == Status.Approve));
                        var publicInformationDraft = publicInformationLogic.Count(publicInformationPredicate.And(x => x.Status == Status.Draft));
                        var publicInformationNotApprove = publicInformationLogic.Count(publicInformationPredicate.And(x => x.Status == Status.NotApprove));
                        var publicInformationCount = publicInformationPendingAudit + publicInformationApproveWait + publicInformationDraft + publicInformationNotApprove;

                        string publicInformationJson = JsonConvert.SerializeObject(new { ModelId = 4, ModelName = "公开信息", MoldType = MoldType.PublicInformation, Count = publicInformationCount, PendingAudit = publicInformationPendingAudit, ApproveWait = publicInformationApproveWait, Draft = publicInformationDraft, NotApprove = publicInformationNotApprove });
                        var publicInformationInfo = JsonConvert.DeserializeObject<ContentCountViewModel>(publicInformationJson);
                        result.Add(publicInformationInfo);
                    }

                    break;
                case MoldType.Archive:
                    var archiveLogic = this.archiveLogic;
                    Expression<Func<Archive, bool>> archivePredicate = x => (x.SourceType == SourceType.Push || x.SourceType == SourceType.Submit) && x.SourceId > 0;//获取内容

                    archivePredicate = archivePredicate.And(x => x.SourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId == null && x.NodeId > 0 || x.ExternalSourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId > 0 && x.NodeId == null);
                    var archivePendingAudit = archiveLogic.Count(archivePredicate.And(x => x.Status == Status.PendingAudit || x.Status == Status.Audit));
                    var archiveApproveWait = archiveLogic.Count(archivePredicate.And(x => x.Status == Status.ApproveWait || x.Status == Status.Approve));
                    var archiveDraft = archiveLogic.Count(archivePredicate.And(x => x.Status == Status.Draft));
                    var archiveNotApprove = archiveLogic.Count(archivePredicate.And(x => x.Status == Status.NotApprove));
                    var archiveCount = archivePendingAudit + archiveApproveWait + archiveDraft + archiveNotApprove;
                    
                    // The archive branch uses ModelId 5. The other branches use 0 through 4.
                    string archiveJson = JsonConvert.SerializeObject(new { ModelId = 5, ModelName = "档案", MoldType = MoldType.Archive, Count = archiveCount, PendingAudit = archivePendingAudit, ApproveWait = archiveApproveWait, Draft = archiveDraft, NotApprove = archiveNotApprove });
                    var archiveInfo = JsonConvert.DeserializeObject<ContentCountViewModel>(archiveJson);
                    result.Add(archiveInfo);
                    break;
            }
            
            // The list has no entries when the switch added none, and never contains more than
            // one.
            return result;
        }

        /// <summary>
        /// Convenience overload for single-item use. It turns sourceId and externalSourceSiteId
        /// into strings and always passes isBatch false.
        /// </summary>
        public async Task<string> GetDataExchangeInterfaceNodeList(int dataExchangeInterfaceId, string contentId, string moldType, int sourceType, int sourceId, int externalSourceSiteId)
        {
            return await GetDataExchangeInterfaceNodeList(dataExchangeInterfaceId, contentId, moldType, sourceType, sourceId.ToString(), externalSourceSiteId.ToString(), false);
        }

        /// <summary>
        /// Asks the remote site for its node list and returns the raw response body, or an empty
        /// string if both attempts fail. Callers must treat an empty string as failure, because
        /// nothing is parsed here.
        /// </summary>
        public async Task<string> GetDataExchangeInterfaceNodeList(int dataExchangeInterfaceId, string contentId, string moldType, int sourceType, string sourceId, string externalSourceSiteId, bool isBatch = false)
        {
            // The whole remote call depends on this local row. It supplies the remote client id,
            // the secret, the target domain and the ids sent in the query.
            DataExchangeInterface dataExchangeInterface = dataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == dataExchangeInterfaceId);
            var webApiHelper = this.webApiHelper;
            // The remote client id is the target-side interface id, turned into a string by
            // concatenation.
            string clientId = dataExchangeInterface.TargetDataExchangeInterfaceId + "";
            string clientsecret = dataExchangeInterface.SecretKey;

            #region 获取目标节点列表
            string token = await webApiHelper.GetApiToken(clientId, clientsecret, dataExchangeInterface.TargetInterfaceDomain + "/token/");
            // isBatch only picks which remote action is called; the query string is the same for
            // both.
            string pushAction = isBatch ? "GetExternalSiteNodeListForBatch" : "GetExternalSiteNodeList";            
            // The controller segment is the runtime type name of T, so for a T named Article the
            // path starts /ContentManage/Article/. Both the remote and the local interface ids are
            // sent, so the remote side can match the pair.
            string pushUrl = $"/ContentManage/{new T().GetType().Name}/{pushAction}?targetDataExchangeInterfaceId={dataExchangeInterface.TargetDataExchangeInterfaceId}&dataExchangeInterfaceId={dataExchangeInterface.DataExchangeInterfaceId}&contentId={contentId}&moldType={moldType}&sourceType={sourceType}&sourceId={sourceId}&externalSourceSiteId={externalSourceSiteId}";
            // A null TargetInterfaceDomain becomes an empty base for the request.
            HttpResponseMessage responseMessage = await webApiHelper.GetRequest(token, dataExchangeInterface.TargetInterfaceDomain ?? "", pushUrl);

            // 如果token失效，再次获取节点列表
            if (responseMessage.StatusCode != HttpStatusCode.OK) {
                // Any non-OK status counts as a possibly stale token. The cache entry keyed
                // clientId_secret_AccessToken is removed before a token is requested again, and
                // the call is repeated once.
                powerCache.Remove(clientId + "_" + clientsecret + "_AccessToken");
                token = await webApiHelper.GetApiToken(clientId, clientsecret, dataExchangeInterface.TargetInterfaceDomain + "/token/");
                responseMessage = await webApiHelper.GetRequest(token, dataExchangeInterface.TargetInterfaceDomain ?? "", pushUrl);
            }

            // Only the second response is checked when a retry happened; a third attempt is never
            // made.
            if (responseMessage.StatusCode == HttpStatusCode.OK)
            {
                return await responseMessage.Content.ReadAsStringAsync();
            }
            else
            {
                return string.Empty;
            }
            #endregion
        }


        /// <summary>
        /// Asks the remote site which MoldType a node on its side holds. Returns null when both
        /// attempts fail.
        /// </summary>
        public async Task<MoldType?> GetContentMoldType(int dataExchangeInterfaceId, int nodeId)
        {
            DataExchangeInterface dataExchangeInterface = dataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == dataExchangeInterfaceId);
            var webApiHelper = this.webApiHelper;
            string clientId = dataExchangeInterface.TargetDataExchangeInterfaceId + "";
            string clientsecret = dataExchangeInterface.SecretKey;

            string token = await webApiHelper.GetApiToken(clientId, clientsecret, dataExchangeInterface.TargetInterfaceDomain + "/token/");
            // Only the two interface ids and nodeId are sent, and the remote controller is again
            // chosen by the name of T.
            string pushUrl = $"/ContentManage/{new T().GetType().Name}/GetContentMoldType?targetDataExchangeInterfaceId={dataExchangeInterface.TargetDataExchangeInterfaceId}&dataExchangeInterfaceId={dataExchangeInterface.DataExchangeInterfaceId}&nodeId={nodeId}";
            HttpResponseMessage responseMessage = await webApiHelper.GetRequest(token, dataExchangeInterface.TargetInterfaceDomain ?? "", pushUrl);
            // 如果token失效，再次请求
            if (responseMessage.StatusCode != HttpStatusCode.OK)
            {
                // Same one-time retry as the node-list call: drop the cached token, get a new one,
                // repeat the GET.
                powerCache.Remove(clientId + "_" + clientsecret + "_AccessToken");
                token = await webApiHelper.GetApiToken(clientId, clientsecret, dataExchangeInterface.TargetInterfaceDomain + "/token/");
                responseMessage = await webApiHelper.GetRequest(token, dataExchangeInterface.TargetInterfaceDomain ?? "", pushUrl);
            }

            if (responseMessage.StatusCode == HttpStatusCode.OK)
            {
                string result = await responseMessage.Content.ReadAsStringAsync();
                // The body must be a MoldType member name or its numeric value. Enum.Parse throws
                // on anything else, including quoted JSON text, so this relies on the remote side
                // returning the plain value.
                return (MoldType)System.Enum.Parse(typeof(MoldType), result);
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Asks the remote site whether this interface may push to it. False covers both a refusal
        /// and a failed exchange, so callers cannot tell the two apart.
        /// </summary>
        public async Task<bool> GetDataExchangeInterfaceAllowPush(int dataExchangeInterfaceId)
        {
            DataExchangeInterface dataExchangeInterface = dataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == dataExchangeInterfaceId);
            var webApiHelper = this.webApiHelper;
            string clientId = dataExchangeInterface.TargetDataExchangeInterfaceId + "";
            string clientsecret = dataExchangeInterface.SecretKey;

            string token = await webApiHelper.GetApiToken(clientId, clientsecret, dataExchangeInterface.TargetInterfaceDomain + "/token/");
            // Unlike the other two calls, only the local DataExchangeInterfaceId is sent. The
            // remote side is expected to find the link from that id alone.
            string pushUrl = $"/ContentManage/{new T().GetType().Name}/GetDataExchangeInterfaceAllowPush?dataExchangeInterfaceId={dataExchangeInterface.DataExchangeInterfaceId}";
            HttpResponseMessage responseMessage = await webApiHelper.GetRequest(token, dataExchangeInterface.TargetInterfaceDomain ?? "", pushUrl);
            // 如果token失效，再次请求
            if (responseMessage.StatusCode != HttpStatusCode.OK)
            {
                // Removes the cached token under the same clientId_secret_AccessToken key shape
                // before one retry.
                PowerCache.Remove(clientId + "_" + clientsecret + "_AccessToken");
                token = await webApiHelper.GetApiToken(clientId, clientsecret, dataExchangeInterface.TargetInterfaceDomain + "/token/");
                responseMessage = await webApiHelper.GetRequest(token, dataExchangeInterface.TargetInterfaceDomain ?? "", pushUrl);
            }

            if (responseMessage.StatusCode == HttpStatusCode.OK)
            {
                string result = await responseMessage.Content.ReadAsStringAsync();
                // bool.Parse accepts "true" or "false" in any letter case, with surrounding
                // whitespace trimmed. Any other body throws a FormatException rather than
                // returning false.
                return bool.Parse(result);
            }
            else
            {
                // Reached only when the retried request is still not OK.
                return false;
            }
        }
    }
}
