/*
 * Copies a content item into the site of the current request and provides helpers used around
 * saving copied items. MoldCopyContentByCrossCopy cleans the title fields and gives the item to
 * the current site. If the target site exists, approved or approve-waiting items go through an
 * "Audit" permission check and may be sent back to first-level audit; all other items are saved
 * directly. Both paths run BeforeModelSave, then AddByCrossCopy, then the after-save,
 * notification, route and cache steps, in that order. Failures are reported through
 * illegalMessage, not exceptions; SetIdentifier and the relation helpers keep identifiers and
 * relation counts up to date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Foundation.Abstractions;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using HttpRequest = Microsoft.AspNetCore.Http.HttpRequest;
using DradeZo.Modules.Administration.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentLogicHelper : IInjectedService
    {
        #region 跨站复制

        /// <summary>
        /// 内容跨站复制
        /// </summary>
        public void MoldCopyContentByCrossCopy<T>(IContent model,
            out string illegalMessage) where T : class, IContent, new()
        {
            // Stays empty when the copy goes through; each failure path sets one message and saves
            // nothing.
            illegalMessage = string.Empty;
            // Looked up once and reused for the identifier, update statistics, the audit-process
            // check and the add call, so later steps that read destinationNode.NodeId or
            // AuditProcessId need this lookup to find a node.
            var destinationNode = contentNodeLogic.GetEntity(c => c.NodeId == model.NodeId);
            // Entities become full-width brackets so the title holds no markup. &amp; is decoded
            // last, so "&amp;lt;" ends as the literal text "&lt;" and not "＜". Title must not be
            // null here, unlike Subheading and TitleIntact.
            model.Title = model.Title.Replace("&lt;", "＜")
                .Replace("&gt;", "＞").Replace("&amp;", "&");
            // Subheading and TitleIntact are optional, so they are only rewritten when present,
            // using the same entity replacement as the title.
            if (model.Subheading != null)
            {
                model.Subheading = model.Subheading.Replace("&lt;", "＜")
                    .Replace("&gt;", "＞").Replace("&amp;", "&");
            }
            if (model.TitleIntact != null)
            {
                model.TitleIntact = model.TitleIntact.Replace("&lt;", "＜")
                    .Replace("&gt;", "＞").Replace("&amp;", "&");
            }
            if (model is Article)
            {
                // Article items alone have their element quantities computed before saving.
                articleLogic.ComputeElementQuantity(model as Article);
            }
            // The copy no longer points to a source site and belongs to the site handling the
            // request.
            model.SourceSiteId = null;
            model.BelongSiteId = SiteContext.Current.SiteId;
            // Site 1 gets a fixed department name; every other site uses its own site name.
            model.Department = SiteContext.Current.SiteId == 1
                ? "电子政务办"
                : siteLogic.CurrentSite().SiteName;
            var contentLogic = GetBaseContentLogic<T>();
            // If the target site check fails, the item is not saved and no later step runs.
            if (!contentLogic.CheckSiteExist(model))
            {
                illegalMessage = "目标站点不存在;";
            }
            else
            {
                // NodeId is only filled from the destination node when the model has none, so an
                // existing NodeId is kept.
                if (!model.NodeId.HasValue && destinationNode != null)
                {
                    model.NodeId = destinationNode.NodeId;
                }
                var currentSite = this.siteLogic.CurrentSite();
                if (model is PublicInformation)
                {
                    publicInformationLogic.SetPublicInformationIdentifier(model, destinationNode, currentSite);
                }
                // Keywords are registered with the full-text provider before the status branch, so
                // this happens for every status, drafts included.
                fulltextSearchProvider.AddFullTextByKeyword(model.Keyword);
                if (model.IsApprove())
                {
                    // Node update-cycle statistics use the item's publish time, and only for
                    // approved items.
                    nodeUpdateCycleStatisticsLogic.UpdateNodeStatus(model.PublishTime, destinationNode.NodeId);
                }
                // Approved and approve-waiting items need final-audit rights on the target node;
                // every other status takes the else branch, which has no permission check.
                if (model.IsApprove() || model.Status == Status.ApproveWait)
                {
                    model.StatusUpdateTime = DateTime.Now;
                    // Requires NodeId to have a value by this point, either from the model or from
                    // the destination node above.
                    var authorize = nodeInformationPermissionHelper.AuthorizeByNodeId(model.NodeId.Value, "Audit");
                    if (!authorize)
                    {
                        illegalMessage = "当前管理员在目标节点无终审权限，不可复制审核通过或已发布的内容;";
                    }
                    else
                    {
                        // The status is only lowered when the admin is neither a site
                        // administrator nor a super admin and the destination node has an audit
                        // process; administrators keep the copied status.
                        if (SiteManager.SiteAuthorize() != SiteUserIdentity.网站管理员 &&
                            !SiteContext.Current.Admin.IsSuperAdmin && destinationNode.AuditProcessId != null)
                        {
                            if (model.Status == Status.ApproveWait)
                            {
                                model.Status = Status.PendingAudit; //复制终审通过的内容到开启审核流程的节点，提交一级审核
                                // Both cases set PendingAudit; the flag tells
                                // AuditProcessByCrossCopy whether the source was approve-waiting
                                // (false) or approved or published (true).
                                AuditProcessByCrossCopy(model, false);
                            }
                            else
                            {
                                model.Status = Status.PendingAudit; //复制已通过或已发布内容到开启审核流程的节点，提交一级审核
                                AuditProcessByCrossCopy(model, true);
                            }
                        }

                        // Defaults and field-permission filtering have to be applied before
                        // AddByCrossCopy writes the item.
                        BeforeModelSave<T>(model);
                        AddByCrossCopy(model, destinationNode, currentSite);

                        // Article is tested first; Article and Content items are reloaded without
                        // tracking after the add, and the reloaded entity goes to the after-save
                        // step, while other types pass the in-memory model.
                        if (model is Article)
                        {
                            var article = articleLogic.GetEntityAsNoTracking(model.ContentId);
                            AfterModelSavedByCrossCopy<T>(article);
                        }
                        else if (model is Content)
                        {
                            var content = this.contentLogic.GetEntityAsNoTracking(model.ContentId);
                            AfterModelSavedByCrossCopy<T>(content);
                        }
                        else
                        {
                            AfterModelSavedByCrossCopy<T>(model);
                        }

                        if (model.Status != Status.Draft)
                        {
                            contentLogic.ContentManageNotifyByCrossCopy(model, true);
                        }
                        SendVirtualContentByCrossCopy<T>(model);
                        UpdateContentRouteUrlByCrossCopy<T>(model);
                        // The node id is captured here so that the view caches for this node and
                        // for the nodes returned by GetAffectedNodes are cleared at the end.
                        var actualNodeId = model.NodeId.Value;
                        contentLogic.AddAuditRecord(model, model.NodeId);

                        // IsApprove is checked again here because the status may have been changed
                        // to PendingAudit above; auto-push, cache deletion and static HTML only
                        // follow this check.
                        if (model.IsApprove())
                        {
                            // Auto-push records the current administrator's id and name.
                            AutoPushContentOnContentReleasedByCrossCopy<T>(model, SiteContext.Current.Admin.AdministratorInfo.AdministratorId, SiteContext.Current.Admin.AdministratorInfo.AdministratorName);
                            DeleteContentCacheByCrossCopy<T>(model);
                            StaticHtmlContentHelperAdd<T>(model);
                        }

                        contentManageViewCacheManager.ClearViewCachesByNodeId(actualNodeId, contentNodeLogic.GetAffectedNodes);
                    }
                }
                else 
                {
                    // This branch skips the status timestamp, the audit record and the view-cache
                    // clearing, but it sends reminder notices; the administrator id is read first
                    // for those notices.
                    var administratorId =
                        SiteContext.Current.Admin.AdministratorInfo.AdministratorId; //获取管理员ID
                    BeforeModelSave<T>(model);
                    AddByCrossCopy(model, destinationNode, currentSite);
                    // Unlike the approved path, the in-memory model is passed directly, without a
                    // reload.
                    AfterModelSavedByCrossCopy<T>(model);
                    if (model.Status != Status.Draft)
                    {
                        contentLogic.ContentManageNotifyByCrossCopy(model, true);
                    }
                    SendVirtualContentByCrossCopy<T>(model);
                    UpdateContentRouteUrlByCrossCopy<T>(model);

                    if (model.IsApprove())
                    {
                        DeleteContentCacheByCrossCopy<T>(model);
                        StaticHtmlContentHelperAdd<T>(model);
                    }
                    // The notice check and the notice itself use the model returned by
                    // GetActualModelByCrossCopy, not the copied model.
                    var acturlModel = GetActualModelByCrossCopy<T>(model);
                    if (acturlModel.Status != Status.Draft)
                    {
                        SendNoticeRemindActualAndVirtualByCrossCopy<T>(acturlModel, administratorId, false);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// 内容实体类重写的BeforeModelSave虚方法的非重写实现
        /// </summary>
        /// <returns></returns>
        public void BeforeModelSave<T>(IContent model) where T : class, IContent, new()
        {
            var contentLogic = this.GetBaseContentLogic<T>();
            // Field-permission filtering applies only when the item has a node; the index
            // instruction applies only to items that already have an id, so new items (ContentId
            // 0) skip it.
            if (model.NodeId.HasValue)
            {
                // 无栏目权限可以越权操作
                contentLogic.FilterModelByFieldPermission(model);
                if (model.ContentId > 0)
                {
                    contentLogic.BeforeSaveIndexInstruction(model.IsApprove(), model.ContentId);
                }
            }

            if (!string.IsNullOrEmpty(model.Keyword))
            {
                // 去除关键词中的空格
                model.Keyword = model.Keyword.Replace(" ", string.Empty);
            }

            // DateTime.MinValue counts as "not set" and is replaced with the current local time.
            if (model.PublishTime == DateTime.MinValue)
            {
                model.PublishTime = DateTime.Now;
            }

            // Null and empty strings both get the default publication form, and later the default
            // secret-matters value.
            if (string.IsNullOrEmpty(model.PublicationForm))
            {
                model.PublicationForm = "互联网公开";
            }

            if (string.IsNullOrEmpty(model.SecretMatters))
            {
                model.SecretMatters = "不涉及";
            }
        }

        /// <summary>
        /// 设置保存稿件的标识符
        /// </summary>
        /// <param name="model">待保存的稿件</param>
        /// <param name="node">稿件所在节点</param>
        /// <returns>处理完标识符的稿件</returns>
        public T SetIdentifier<T>(T model, Node node)
            where T : class, IContent, new()
        {
            var dispatchDepartmentLogic = this.dispatchDepartmentLogic;
            var currentSite = this.siteLogic.CurrentSite();

            // Public-information items use the department serial-number rule; all other types use
            // the general identifier rule.
            if (model is PublicInformation)
            {
                // An identifier is generated only when the public-information rule is configured
                // and the item asks for system generation; manual identifiers are left as they
                // are.
                if (!string.IsNullOrEmpty(BaseConfig<ContentManageConfig>.Instance.PublicInformationIdentifierRule)
                    && model.IdentifierType == IdentifierType.SystemGeneration)
                {
                    // A missing DepartmentId is looked up as department 0.
                    var globalDepartment = dispatchDepartmentLogic.GetEntity(x => x.DepartmentId == model.DepartmentId.GetValueOrDefault(0));
                    var serialNumber = dispatchDepartmentLogic.GenerateNewMaxSerialNumber(model.DepartmentId.GetValueOrDefault(0));
                    // The identifier and the stored serial number are only updated when a serial
                    // number was produced and the department exists.
                    if (!string.IsNullOrWhiteSpace(serialNumber) && globalDepartment != null)
                    {
                        model.Identifier = publicInformationLogic.GeneratePublicInformationIdentifier(node,
                            globalDepartment, serialNumber, currentSite, model);
                        // Expects a serial number with at least one '-' and an integer after the
                        // first '-'.
                        var numberList = serialNumber.Split('-');
                        // When the segment after the first '-' is 100000 or more, only a log entry
                        // is written; the identifier and the stored serial number are still
                        // updated.
                        if (Convert.ToInt32(numberList[1]) >= 100000)
                        {
                            logger.AddFileLogByAsync("部门最大流水号已超过最大值【99999】");
                        }
                        // Stores the serial number just used as the department's maximum, so the
                        // next call generates a new number from it.
                        dispatchDepartmentLogic.UpdateDepartmentMaxSerialNumber(globalDepartment.DepartmentId, serialNumber);
                    }
                }
            }
            else
            {
                var contentLogic = this.GetBaseContentLogic<T>();
                // System generation needs three things: the dynamic setting, a non-empty rule and
                // SystemGeneration type.
                if (DynamicSettingModelProperty.IdentifierRuleValue()
                    && !string.IsNullOrEmpty(BaseConfig<ContentManageConfig>.Instance.IdentifierRule)
                    && model.IdentifierType == IdentifierType.SystemGeneration)
                {
                    contentLogic.FormatIdentifier(model, node, currentSite, true);
                }
                else
                {
                    // If the rule is empty, system-generated items get an empty identifier. If the
                    // rule exists but the dynamic setting is off, the identifier is left
                    // unchanged.
                    if (string.IsNullOrEmpty(BaseConfig<ContentManageConfig>.Instance.IdentifierRule)
                        && model.IdentifierType == IdentifierType.SystemGeneration)
                    {
                        model.Identifier = string.Empty;
                    }
                }
            }
            // Returns the same instance it was given, now changed in place.
            return model;
        }

        /// <summary>
        /// 修改反向列表反向关联文章数
        /// </summary>
        /// <param name="model">被关联内容</param>
        /// <param name="relationCount">被关联次数</param>
        /// <returns></returns>
        public void ModifyReverseListRelationCount(RelatedContentRelation model, int relationCount)
        {
            // Writes only RelationCount, in bulk, to the table of the item's mold type; a MoldId
            // that matches none of the six cases changes nothing.
            switch (model.MoldId)
            {
                case ((int)MoldType.Article):
                    articleLogic.BatchUpdate(m => m.ContentId == model.ContentId,
                        m => new Article() { RelationCount = relationCount });
                    break;
                case ((int)MoldType.Photo):
                    photoLogic.BatchUpdate(m => m.ContentId == model.ContentId,
                        m => new Photo() { RelationCount = relationCount });
                    break;
                case ((int)MoldType.Video):
                    videoLogic.BatchUpdate(m => m.ContentId == model.ContentId,
                        m => new Video() { RelationCount = relationCount });
                    break;
                case ((int)MoldType.Content):
                    this.contentLogic.BatchUpdate(m => m.ContentId == model.ContentId,
                        m => new Content() { RelationCount = relationCount });
                    break;
                case ((int)MoldType.PublicInformation):
                    publicInformationLogic.BatchUpdate(m => m.ContentId == model.ContentId,
                        m => new PublicInformation() { RelationCount = relationCount });
                    break;
                case ((int)MoldType.Archive):
                    archiveLogic.BatchUpdate(m => m.ContentId == model.ContentId,
                        m => new Archive() { RelationCount = relationCount });
                    break;

            }
        }
        /// <summary>
        /// 保存相关文章(跨站复制)
        /// </summary>
        public virtual void SaveRelatedContentByCrossCopy<T>(int nodeId, int contentId, IContent model) where T : class, IContent, new()
        {
            var destinationNode = contentNodeLogic.GetEntity(nodeId);
            // The relation rows store the mold's MoldType enum value, not the mold record's id, so
            // the destination node's mold is resolved to that value first.
            var mold = contentMoldLogic.GetEntity(c => c.MoldId == destinationNode.MoldId);
            var moldId = (int)mold.MoldType;
            //关系list
            var relationEntityList = new List<RelatedContentRelation>();
            //反向关系list
            var reverseRelationContentRelationList = new List<RelatedContentRelation>();

            // Removes every relation in which the copied item is the source, before any new rows
            // are added.
            relatedContentRelationLogic.BatchDelete(n => n.ContentId == contentId && n.MoldId == moldId);
            // Each relation pointing at the copied item is deleted, and the owning item's
            // RelationCount is recounted from the rows left, so other items' counts stay correct.
            var reverseRelationList = relatedContentRelationLogic.GetMany(n => n.RelateMoldId == moldId && n.RelateContentId == contentId).ToList();
            foreach (var item in reverseRelationList)
            {
                var other = relatedContentRelationLogic.GetEntity(n => n.ContentId == item.ContentId && n.MoldId == item.MoldId && n.RelateMoldId == moldId && n.RelateContentId == contentId);
                relatedContentRelationLogic.Delete(other.RelatedContentRelationId);
                var relationCount = relatedContentRelationLogic.Count(n => n.MoldId == item.MoldId && n.ContentId == item.ContentId);
                ModifyReverseListRelationCount(item, relationCount);
            }
            relatedContentRelationLogic.Repository.AddRange(relationEntityList);
            relatedContentRelationLogic.Repository.AddRange(reverseRelationContentRelationList);
            relatedContentRelationLogic.Save();
            var contentLogic = this.GetBaseContentLogic<T>();
            model.RelationCount = relationEntityList.Count;
            // Article and Content items are saved through their own logic objects; any other type
            // goes through the generic logic for T.
            if (model is Article)
            {
                articleLogic.Modify(model as Article);
            }
            else
                if (model is Content)
            {
                this.contentLogic.Modify(model as Content);
            }
            else
            {
                contentLogic.Modify(model as T);
            }
            foreach (var item in reverseRelationContentRelationList)
            {
                var relationCount = relatedContentRelationLogic.Count(n => n.MoldId == item.MoldId && n.ContentId == item.ContentId);
                ModifyReverseListRelationCount(item, relationCount);
            }
        }

    }
}
