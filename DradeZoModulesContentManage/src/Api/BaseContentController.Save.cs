/*
 * Takes content pushed from an external site and either sends it down the update path, when a
 * local row with the same SourceId already exists for that site, or stores it as new. A new item
 * gets a SharedData record tying it to the chosen category, with an audit status taken from that
 * category's auto-audit setting. Only audited items are then copied into each node subscribed to
 * the category, and each copy points back to the first stored row.
 */
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;
using System;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;

namespace DradeZo.Modules.ContentManage.Api
{
    public partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : BaseApiController
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// 用于外部站点新建内容并投稿到本站，如果已经同步过去的，则执行修改逻辑
        /// </summary>
        /// <param name="externalSiteId">选择的投稿站，修改时需要这个id去查sharData表的信息</param>
        [WebApiAuthorize, DisableValidateAntiForgeryToken]
        public virtual OkResult Save([FromBody] TModel model,
            [FromQuery] int categoryId,
            [FromQuery] int externalSiteId,
            [FromQuery] string submittingPerson)
        {
            // Content is matched within the same external site by SourceId; an incoming item
            // with no SourceId (zero) takes its own ContentId as SourceId, which is stored with it.
            if (model.SourceId == 0)
            {
                model.SourceId = model.ContentId;
            }
            // The local row found is the one updated, not the row carrying the sender's ContentId.
            var localContentId = Logic.Repository.GetMany(c => c.ExternalSiteId == model.ExternalSiteId
                                                     && model.SourceId != 0
                                                     && c.SourceId == model.SourceId).Select(c => c.ContentId).FirstOrDefault();
            // The lookup yields 0 when nothing matches, so only a positive id means a local copy
            // already exists.
            if (localContentId > 0)
            {
                model.ContentId = localContentId;
                // The external site id and submitting person go to Update so it can find the
                // matching SharedData record.
                return Update(model, categoryId, externalSiteId, submittingPerson);
            }
            else
            {
                // The new row is flagged for auto sync, and its route URL is cleared so it does
                // not keep the sender's route.
                model.AutoSync = true;
                model.ContentRouteUrl = null;
                Logic.Add(model);
                // DataId is read after Add, so it refers to the row just stored; the audit status
                // is Audited only when the external-site category entry has AutoAudit set.
                var sharedData = new SharedData
                {
                    SiteId = model.ExternalSiteId.Value,
                    CategoryId = categoryId,
                    DataId = model.ContentId,
                    IsExternalSite = true,
                    AuditStatus = CategorySiteLogic.GetEntity(c =>
                        c.SiteId == model.ExternalSiteId
                        && c.IsExternalSite
                        && c.CategoryId == categoryId)
                        .AutoAudit
                        ? AuditStatus.Audited
                        : AuditStatus.Unaudited,
                    SyncTime = DateTime.Now,
                    SubmittingPerson = submittingPerson
                };
                SharedDataLogic.Add(sharedData);
                // Unaudited submissions stop after the SharedData record; copies to subscribing
                // nodes are made only once an item is audited.
                if (sharedData.AuditStatus == AuditStatus.Audited)
                {
                    var categoryRelationList = CategoryRelationLogic.GetMany(c =>
                            c.CategoryId == sharedData.CategoryId && c.Subscription)
                        .ToList();
                    // The first row's id is saved before the loop because the same model object is
                    // overwritten on every pass, and each copy stores this id as its SourceId.
                    var masterId = model.ContentId;
                    foreach (var cr in categoryRelationList)

                    {
                        // Each copy is a local item: the external site is cleared, the site comes
                        // from the subscribing node, and the status is Approve or Draft by the
                        // relation's AutoAudit.
                        model.ExternalSiteId = null;
                        model.BelongSiteId = nodeLogic.GetEntity(cr.NodeId).SiteId;
                        model.NodeId = cr.NodeId;
                        model.SourceId = masterId;
                        model.Status = cr.AutoAudit
                            ? Status.Approve
                            : Status.Draft;
                        model.ContentViewPath = null;
                        Logic.Add(model);
                        // The route URL is rebuilt after each Add, because the copy's site and
                        // node have changed.
                        Logic.UpdateContentRouteUrl(model);
                        // Only approved copies are queued for full-text indexing; drafts are
                        // skipped here.
                        if (model.IsApprove())
                        {
                            indexInstructionProvider.AddUpdateInstruction(
                                Logic.GetIndexContentProviderName(),
                                model.ContentId);
                        }
                    }
                }
                return Ok();
            }
        }
    }
}
