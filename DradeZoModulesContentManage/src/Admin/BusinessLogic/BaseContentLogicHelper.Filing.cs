/*
 * Archives and un-archives batches of content records of any IContent type, and assigns content
 * identifiers, as part of the shared content logic helper. ManageBatchFiling checks the admin's
 * recycle permission and loads the selected records. It clears their cache and bulk-marks them
 * archived. It then either withdraws their search index entries and static pages (release mode) or
 * records static-page additions and sends virtual-content notifications. BatchUnFiling keeps
 * records whose node is not archived and that the admin may touch, writes one history row per
 * archived record, then clears Archived in one bulk update and queues index updates.
 * SetContentIdentifier regenerates or clears a system-generated identifier according to the
 * configured rule.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Newtonsoft.Json;
using DradeZo.Foundation;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.AspNetCore;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Models;
using MediatR;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
	/// <summary>
	/// 基础内容逻辑帮助
	/// </summary>
	public partial class BaseContentLogicHelper : IInjectedService
	{
        #region 批量归档
        /// <summary>
        /// 批量归档
        /// </summary>
        public bool ManageBatchFiling<T>(ICollection<int> ids, out int reviewContentIdsCount, bool isRelease = false, bool isInformationCenter = false) where T : class, IContent, new()
        {
            // Every query, hook and bulk update below goes through this provider for T.
            BaseContentLogic<T> provider = this.GetBaseContentLogic<T>();
            int adminId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
            // The out value is set before any return, so it stays 0 when permission is denied or
            // nothing matches.
            reviewContentIdsCount = 0;

            // Information-center calls, super admins and site administrators skip the check;
            // everyone else needs the "Recycle" node permission on the current site.
            if (!isInformationCenter && !SiteContext.Current.Admin.IsSuperAdmin && siteProvider.SiteAuthorize() != SiteUserIdentity.网站管理员)
            {
                bool isHavePermission = nodePermissionSetAllRelationLogic.CheckNodePermissionSetAllRelation(SiteContext.Current.SiteId, adminId, "Recycle");

                if (!isHavePermission)
                {
                    string logStr = string.Format("当前用户没有权限进行批量归档操作，adminId={0}，siteId={1}", adminId, SiteContext.Current.SiteId);

                    // Only the log text changes in release mode; the result is the same refusal.
                    if (isRelease)
                    {
                        logStr = string.Format("当前用户没有权限进行批量取消发布并归档操作，adminId={0}，siteId={1}", adminId, SiteContext.Current.SiteId);
                    }

                    // 控制器中有授权机制，这里应该是不会执行的
                    logger.AddFileLog(logStr);
                    // The caller cannot tell this false from the one at the end that means nothing
                    // was archived.
                    return false;
                }
            }

            // An empty id collection skips all work and falls through to return false.
            if (ids.Count > 0)
            {
                // The same expression is reused for the bulk update, so the rows updated are
                // selected by the same filter as the rows loaded here.
                Expression<Func<T, bool>> where = c => ids.Contains(c.ContentId);

                // In release mode only ApproveWait records qualify: ids {1,2,3} with only 2 in
                // ApproveWait archives just record 2, and reviewContentIdsCount becomes 1.
                if (isRelease)
                {
                    where = where.And(c => c.Status == Status.ApproveWait);
                }

                var contents = provider.GetMany(where)?.ToList();

                if (contents != null && contents.Any())
                {
                    List<int> updateIndexIds = contents.Select(x => x.ContentId).ToList();

                    // This counts the records actually matched, which can be fewer than ids.Count.
                    reviewContentIdsCount = updateIndexIds.Count;

                    int siteId = SiteContext.Current.SiteId;
                    string modifier = SiteContext.Current.Admin.AdministratorName;

                    // The cache entries for the matched records are dropped before their rows
                    // change.
                    this.DeleteContentCache<T>(updateIndexIds);

                    // A null ActualContentId is compared as 0 here.
                    var virtualContents = provider.GetMany(c => updateIndexIds.Contains(c.ActualContentId ?? 0))?.ToList();

                    if (isRelease)
                    {
                        // The approve-wait hook runs with the matched ids before the bulk update.
                        provider.OnBatchFilingExecutingApproveWaitInternal(updateIndexIds);

                        // One set-based update over the same filter archives the rows, keeps them
                        // in ApproveWait, turns AutoSync off, stamps ArchivedTime and resets
                        // ExternalSyncStatus.
                        provider.BatchUpdate(where,
                            c => new T
                            {
                                Archived = true,
                                Status = Status.ApproveWait,
                                AutoSync = false,
                                ArchivedTime = DateTime.Now,
                                ExternalSyncStatus = ExternalSyncStatus.Normal
                            });

                        // The matched ids get delete instructions for the full-text index under
                        // the provider's index name.
                        indexInstructionProvider.BatchAddDeleteInstructionByNotVerify(provider.GetIndexContentProviderName(), updateIndexIds);

                        // Static pages are removed using the requested ids, not only the matched
                        // ones.
                        staticHtmlContentHelper.BatchDelete<T>(siteId, modifier, ids.ToList(), "批量取消发布并归档{MoldName}", true);

                        // Each record's temp-table cleanup is handed to SiteContext.AddTaskCach as
                        // a delegate rather than being called inline here.
                        contents.ForEach(x =>
                        {
                            //清理静态页有关的所有临时表数据
                            SiteContext.AddTaskCach(() =>
                            {
                                // Each delegate captures its own x, so it clears data for that
                                // record's ContentId only.
                                staticHtmlContentHelper.ClearAllTempData<T>(siteId, modifier, x.ContentId);
                            });
                        });
                    }
                    else
                    {
                        // The plain archive path runs its own hook and leaves Status unchanged in
                        // the update below.
                        provider.OnBatchFilingExecutingInternal(updateIndexIds);
                        provider.BatchUpdate(where,
                            c => new T
                            {
                                Archived = true,
                                AutoSync = false,
                                ArchivedTime = DateTime.Now,
                                ExternalSyncStatus = ExternalSyncStatus.Normal
                            });

                        // Static-page additions are recorded for the requested ids with the
                        // archive message template.
                        staticHtmlContentHelper.BatchAdd<T>(siteId, modifier, ids.ToList(), "批量归档{MoldName}");

                        // Each archived record is sent as virtual content with Status.Filing.
                        contents.ForEach(x => SendVirtualContent<T>(x, Status.Filing));
                    }

                    // True means at least one record matched and was updated.
                    return true;
                }
            }

            // This is reached when ids is empty or no stored record matched the filter.
            return false;
        }
        #endregion

        #region 批量取消归档
        /// <summary>
        /// 批量取消归档
        /// </summary>
        public void BatchUnFiling<T>(IEnumerable<int> contentIds) where T : class, IContent, new()
        {
            // Records whose node is archived are excluded from updateIds, so they stay archived.
            BaseContentLogic<T> provider = this.GetBaseContentLogic<T>();

            //取出要归档的父内容信息
            List<int> updateIds = provider.GetMany(pi => contentIds.Contains(pi.ContentId) && pi.Node.Archived == false).Select(c => c.ContentId).ToList();

            //批量添加历史记录
            List<T> models = provider.GetMany(m => updateIds.Contains(m.ContentId) && m.Archived == true).ToList();
            // Only records still marked Archived get history rows and notifications; already
            // unarchived ids stay in updateIds.
            foreach (T model in models)
            {
                // A record outside the admin's permitted range is removed from updateIds, so it is
                // neither updated nor reindexed.
                if (!provider.IsPermissionContentRange(model))
                {
                    updateIds.Remove(model.ContentId);
                    continue;
                }

                // The history type is chosen by the name of the runtime type's base class. A null
                // or unmatched name writes no history, but the record is still unarchived.
                switch (model.GetType().BaseType?.Name)
                {
                    case nameof(Article):
                        // Details stores the change as JSON, Archived going from true to false,
                        // with the admin, client IP and time.
                        ArticleHistory article = new ArticleHistory()
                        {
                            SourceId = model.ContentId,
                            Details = @"{""NewData"":{""Archived"":false},""OldData"":{""Archived"":true}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        };
                        // Each history row is saved through the provider's matching history logic
                        // before the bulk update runs.
                        provider.ArticleHistoryLogic.Add(article);
                        break;
                    case nameof(Photo):
                        PhotoHistory photo = new PhotoHistory()
                        {
                            SourceId = model.ContentId,
                            Details = @"{""NewData"":{""Archived"":false},""OldData"":{""Archived"":true}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        };
                        provider.PhotoHistoryLogic.Add(photo);

                        break;
                    case nameof(Video):
                        VideoHistory video = new VideoHistory()
                        {
                            SourceId = model.ContentId,
                            Details = @"{""NewData"":{""Archived"":false},""OldData"":{""Archived"":true}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        };
                        provider.VideoHistoryLogic.Add(video);
                        break;
                    case nameof(Content):
                        ContentHistory content = new ContentHistory()
                        {
                            SourceId = model.ContentId,
                            Details = @"{""NewData"":{""Archived"":false},""OldData"":{""Archived"":true}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        };
                        provider.ContentHistoryLogic.Add(content);

                        break;
                    case nameof(PublicInformation):
                        PublicInformationHistory publicInformation = new PublicInformationHistory()
                        {
                            SourceId = model.ContentId,
                            Details = @"{""NewData"":{""Archived"":false},""OldData"":{""Archived"":true}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        };
                        provider.PublicInformationHistoryLogic.Add(publicInformation);
                        break;
                    // Archive-based records follow the same pattern with their own history logic.
                    case nameof(Archive):
                        ArchiveHistory archive = new ArchiveHistory
                        {
                            SourceId = model.ContentId,
                            Details = @"{""NewData"":{""Archived"":false},""OldData"":{""Archived"":true}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        };
                        provider.ArchiveHistoryLogic.Add(archive);

                        break;
                }

                // The in-memory model is updated before sending so the notification carries its
                // virtual nodes and the new Archived value; the database row changes only in the
                // bulk update.
                model.VirtualNodeIds = provider.GetVirtualNodeId(model.ContentId);
                model.Archived = false;
                // Un-archiving sends the same Status.Filing as archiving; the model's Archived
                // flag tells the two apart.
                SendVirtualContent<T>(model, Status.Filing);
            }

            // One bulk update sets Archived false for every id left in updateIds. Ids that were
            // not archived are written unchanged.
            provider.BatchUpdate(pi => updateIds.Contains(pi.ContentId),
                    c => new T
                    {
                        Archived = false
                    });

            // Index update instructions go out for the same id list after the rows are changed.
            indexInstructionProvider.BatchAddUpdateInstruction(provider.GetIndexContentProviderName(), updateIds);
        }
        #endregion

        #region 设置编号
        /// <summary>
        /// 最顶级内容始终启用自动编号，之后的内容依据启用策略处理
        /// </summary>
        public virtual void SetContentIdentifier<T>(T model, Node node, Site site) where T : class, IContent, new()
        {
            // The provider is needed to format the identifier from node and site.
            BaseContentLogic<T> provider = this.GetBaseContentLogic<T>();

            //启用自动编号
            if (DynamicSettingModelProperty.IdentifierRuleValue() && !string.IsNullOrEmpty(BaseConfig<ContentManageConfig>.Instance.IdentifierRule) && model.IdentifierType == IdentifierType.SystemGeneration)
            {
                // This path runs only when the dynamic setting is on, a rule is configured and the
                // identifier is system-generated. If the rule is empty, a system-generated
                // identifier is cleared. If the setting is off but a rule exists, nothing changes;
                // manual identifiers are never touched.
                provider.FormatIdentifier(model, node, site, true);
                // The freshly formatted identifier is then persisted or propagated by
                // BatchUpdateIdentifier.
                BatchUpdateIdentifier(model);
            }
            else if (string.IsNullOrEmpty(BaseConfig<ContentManageConfig>.Instance.IdentifierRule)
                && model.IdentifierType == IdentifierType.SystemGeneration)
            {
                //清空编号(处理从启用到不启用的情况)
                model.Identifier = string.Empty;
            }
        }
        #endregion

    }
}
