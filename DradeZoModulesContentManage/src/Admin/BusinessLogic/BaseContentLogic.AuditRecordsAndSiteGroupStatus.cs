/*
 * Holds the audit part of the shared admin content logic. It reads the latest rejection reasons
 * for a content item, writes an audit record whose type depends on the item's column model, and
 * pushes approve, pending or reject status to a linked external site. The reason lookup and the
 * audit record each pick one of six content kinds. The first uses the model's base class name; the
 * second uses the MoldType of the model bound to the item's column. The three sync methods share
 * one guard and one exchange-interface lookup, then block on an asynchronous request that carries
 * this class's full type name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Admin.ViewModels;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 后台公共内容逻辑基类
    /// </summary>
    public partial class BaseContentLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic where T : class, IContent, new()
    {
        /// <summary>
        /// 外部站点处理同步的服务类（当前业务逻辑类的全名）
        /// </summary>
        protected string handleServiceClasssNameSpace => GetType().FullName;

        /// <summary>
        /// 获取内容不通过理由列表，显示最近3条
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public List<ContentNotApproveOpinionViewModel> GetContentNotApproveOpinionList(T model)
        {
            // Stays empty when the kind matches no case, so callers get an empty list rather than
            // null.
            var list = new List<ContentNotApproveOpinionViewModel>();
            // The kind comes from the name of the runtime type's base class, lowercased. For
            // example, a runtime class deriving from Article gives "article"; names outside the
            // six cases fall to default.
            switch (model.GetType().BaseType.Name.ToLower())
            {
                case "article":
                    // Each case filters that kind's rejection reasons by ContentId, sorts newest
                    // NotApproveTime first and keeps at most three. The overload taking this
                    // sequence turns them into view models.
                    var articleOpinions = this.articleNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
                    list = this.GetContentNotApproveOpinionList(articleOpinions);
                    break;
                case "photo":
                    var photoOpinions = this.photoNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
                    list = this.GetContentNotApproveOpinionList(photoOpinions);
                    break;
                case "video":
                    var videoOpinions = this.videoNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
                    list = this.GetContentNotApproveOpinionList(videoOpinions);
                    break;
                case "content":
                    var contentOpinions = this.contentNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
                    list = this.GetContentNotApproveOpinionList(contentOpinions);
                    break;
                case "publicinformation":
                    var publicInformationOpinions = this.publicInformationNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
                    list = this.GetContentNotApproveOpinionList(publicInformationOpinions);
                    break;
                case "archive":
                    var archiveOpinions = this.archiveNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
                    list = this.GetContentNotApproveOpinionList(archiveOpinions);
                    break;
                default:
                    break;
            }
            return list;
        }

        /// <summary>
        /// 记录审核记录
        /// </summary>
        /// <param name="model"></param>
        /// <param name="oldNodeId">变化前的栏目ID</param>
        /// <param name="actualIsApprove">当前是否为审核角色</param>
        public void AddAuditRecord(T model, int? oldNodeId, bool actualIsApprove = false)
        {
            // The cast makes the IContent overload do the work. Without it, overload resolution
            // would pick this T overload again and recurse.
            this.AddAuditRecord((IContent)model, oldNodeId, actualIsApprove);
        }

        /// <summary>
        /// 记录审核记录
        /// </summary>
        /// <param name="model"></param>
        /// <param name="oldNodeId">变化前的栏目ID</param>
        /// <param name="actualIsApprove">当前是否为审核角色</param>
        public void AddAuditRecord(IContent model, int? oldNodeId, bool actualIsApprove = false)
        {
            // model.NodeId must have a value, and the lookup must find a node whose MoldId has a
            // value. NodeId.Value throws on null.
            var node = contentNodeLogic.GetEntity(x => x.NodeId == model.NodeId.Value);
            // The column's model type, not the class of model, picks the audit record type below.
            var moldType = contentMoldLogicHelper.GetEntity(x => x.MoldId == node.MoldId.Value).MoldType;
            //内容审核状态
            switch (moldType)
            {
                case MoldType.Article:
                    // oldNodeId.Value needs a non-null oldNodeId in every handled case. The
                    // generic argument picks the audit record type for this kind.
                    this.contentNodeLogic.AddAuditRecord<ArticleAuditRecord>(model, oldNodeId.Value, actualIsApprove);
                    break;
                case MoldType.Photo:
                    this.contentNodeLogic.AddAuditRecord<PhotoAuditRecord>(model, oldNodeId.Value, actualIsApprove);
                    break;
                case MoldType.Video:
                    this.contentNodeLogic.AddAuditRecord<VideoAuditRecord>(model, oldNodeId.Value, actualIsApprove);
                    break;
                case MoldType.Content:
                    this.contentNodeLogic.AddAuditRecord<ContentAuditRecord>(model, oldNodeId.Value, actualIsApprove);
                    break;
                case MoldType.PublicInformation:
                    this.contentNodeLogic.AddAuditRecord<PublicInformationAuditRecord>(model, oldNodeId.Value, actualIsApprove);
                    break;
                case MoldType.Archive:
                    this.contentNodeLogic.AddAuditRecord<ArchiveAuditRecord>(model, oldNodeId.Value, actualIsApprove);
                    break;
                // Other mold types write no record and raise no error.
                default:
                    break;
            }
        }

        /// <summary>
        /// 同步外部站已生成的审核状态
        /// </summary>
        /// <param name="model"></param>
        public void SyncExternalSiteGroupApproveStatus(T model)
        {
            // Syncs only content that names an external site and has neither a source site nor a
            // site interface; otherwise the method does nothing.
            if (model.ExternalSiteId != null && model.SourceSiteId == null && model.SiteInterfaceId == null)
            {
                // ExternalSiteId is the key of a data exchange interface. That interface supplies
                // the target domain and the token for the request.
                var externalSite = this.dataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == model.ExternalSiteId);
                // Runs the async request on the thread pool and waits, so the caller blocks until
                // it ends. Any exception, including one wrapped by Wait, is caught and dropped, so
                // a failed sync returns normally. handleServiceClasssNameSpace sends the concrete
                // logic class's full name.
                if (externalSite != null)//有外部站
                    try { System.Threading.Tasks.Task.Run(async () => { await DradeZo.Weibo.Api.GenerateSyncWebContentRequest(webBaseUrl: externalSite.TargetInterfaceDomain, interfaceToken: externalSite.SecretKey, contentId: model.ContentId, serviceClasssNameSpace: this.handleServiceClasssNameSpace).SyncStatus(); }).Wait(); } catch { }
            }
        }

        /// <summary>
        /// 同步外部站已生成的待审核状态
        /// </summary>
        /// <param name="model"></param>
        public void SyncExternalSiteGroupPendingAuditStatus(T model)
        {
            // Same guard as the approve sync, so content from another site or an interface is
            // never pushed back.
            if (model.ExternalSiteId != null && model.SourceSiteId == null && model.SiteInterfaceId == null)
            {
                // Same interface lookup; a missing interface skips the request silently.
                var externalSite = this.dataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == model.ExternalSiteId);
                // Sends the pending-audit status; blocking and error handling match the approve
                // sync.
                if (externalSite != null)//有外部站
                    try { System.Threading.Tasks.Task.Run(async () => { await DradeZo.Weibo.Api.GenerateSyncWebContentRequest(webBaseUrl: externalSite.TargetInterfaceDomain, interfaceToken: externalSite.SecretKey, contentId: model.ContentId, serviceClasssNameSpace: this.handleServiceClasssNameSpace).SyncPendingAuditStatus(); }).Wait(); } catch { }
            }
        }

        /// <summary>
        /// 同步外部站已生成的不审核状态
        /// </summary>
        /// <param name="model"></param>
        /// <param name="iContentNotApproveOpinion">不通过理由数据对象</param>
        public void SyncExternalSiteGroupNotApproveStatus(T model, IContentNotApproveOpinion iContentNotApproveOpinion = null)
        {
            // The optional opinion does not affect whether a request is sent; only the guard and
            // the lookup decide that.
            if (model.ExternalSiteId != null && model.SourceSiteId == null && model.SiteInterfaceId == null)
            {
                // Looks up the exchange interface as the other two syncs do.
                var externalSite = this.dataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == model.ExternalSiteId);
                // Passes the rejection reason with the not-approved status. The reason is null
                // when the caller gives none, and failures are dropped as in the approve sync.
                if (externalSite != null)//有外部站
                    try { System.Threading.Tasks.Task.Run(async () => { await DradeZo.Weibo.Api.GenerateSyncWebContentRequest(webBaseUrl: externalSite.TargetInterfaceDomain, interfaceToken: externalSite.SecretKey, contentId: model.ContentId, serviceClasssNameSpace: this.handleServiceClasssNameSpace).SyncNotApproveStatus(iContentNotApproveOpinion); }).Wait(); } catch { }
            }
        }
    }
}
