/*
 * Builds the list-view form of archive records. An IQueryable of Archive is narrowed by an
 * anonymous-type projection to a fixed set of scalar members, run once with ToList, and each row
 * is copied into a fresh Archive. The copies then get their related node and global department
 * through the contentNodeLogic and globalDepartmentLogic lookups, one call per record. The method
 * overrides the base content logic's conversion hook, so callers that list archives through that
 * hook get these partly filled objects rather than the queried entities. Members left out of the
 * projection keep whatever value a new Archive starts with.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Modules.Common.Models;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 稿件业务模型
    /// </summary>
    public partial class ArchiveLogic : BaseContentLogic<Archive>
    {
        /// <summary>
        /// 查询时转换为简要的Model
        /// </summary>
        /// <param name="list">Model列表</param>
        public override IEnumerable<Archive> ConvertToSimpleModelList(
            IQueryable<Archive> list)
        {
            // Projecting into an anonymous type, rather than selecting Archive itself, lets the
            // query provider fetch only the listed members. ToList then runs the query once and
            // holds every matching row in memory, so any paging or filtering must already be
            // applied to list before this call. Adding a member to the simple model means adding
            // it both here and in the copy loop below, or it stays at its default.
            var tempList = list.Select(n => new
            {
                n.ContentId,
                n.SourceId,
                n.BelongSiteId,
                n.SourceSiteId,
                n.Title,
                n.Subheading,
                n.TitleIntact,
                n.Status,
                n.Archived,
                n.PublishTime,
                n.Priority,
                n.ArchivedTime,
                n.Identifier,
                n.CreateTime,
                n.UpdateTime,
                n.Inputter,
                n.HistoryId,
                n.AutoSync,
                n.ExternalSiteId,
                n.Author,
                n.LinkUrl,
                n.ActualContentId,
                n.NodeId,
                n.PublicationForm,
                n.SecretMatters,
                n.Department,
                n.DepartmentId,
                n.SiteInterfaceId,
                n.ExternalSourceSiteId,
                n.SourceType,
                n.TitleColor,
                n.TitleFontStyle,
                n.Keyword,
                n.FeaturedImage,
                n.Hits,
                n.PcHits,
                n.PadHits,
                n.PhoneHits,
                n.WeiXinHits,
                n.IPLimit,
                n.PushToWeibo,
                n.IsPushed,
                n.IsSubmited,
                n.RelationCount,
                n.StatusUpdateTime,
                n.TopPriorityDate,
                n.PhotoQuantity,
                n.AudioQuantity,
                n.MultimediaQuantity,
                n.WordQuantity,
                n.ContentViewPath,
                n.AuditProcessStepStatus,
                n.IsNotApprove,
                n.ContentRouteUrl,
                n.UserId,
                n.SubmissionTime,
                n.TimedPublishTime,
                n.TimedApproveWaitTime,
                n.SentToTargetNodeDirectory,
                n.SourceNodeDirectory,
                n.SiteInterfaceTargetSiteId,
                n.SiteInterfaceTargetSiteName,
                n.SiteInterfaceTargetNodeId,
                n.SiteInterfaceTargetNodeName,
                n.SiteInterfaceTargetContentId,
                n.ExternalSourceNodeId,
                n.ExternalSourceContentId,
                n.ExternalSyncStatus,
                n.ExtendContent,
                n.IsCloseSensitiveInformationFiltering,
                n.FileNumber,
                n.ReferenceNumber,
                n.WritingDepartment,
                n.WritingDate,
                n.RegistrationDate,
                n.ArchiveCategoryId,
                n.UndertakeOfficeId,
                n.ConfidentialityLevelId,
                n.FileCategoryId,
                n.ConfidentialityPeriodId,
                n.EmergencyLevelId,
                n.ArchiveDate,
                n.TotalPage,
                n.TotalCopies,
                n.FileUrl,
                n.ArchivesRoom,
                n.FileCabinet,
                n.FileBox,
                n.ArchiveType,
                n.ArchiveCategory
            }).ToList();
            // Result list. It grows to exactly one Archive per projected row, in the order the
            // query returned them, so three rows give three archives.
            var archiveList = new List<Archive>();
            // Each anonymous row is turned back into an Archive, because the override must return
            // the entity type that callers work with.
            foreach (var n in tempList)
            {
                // A new instance is built instead of reusing a queried entity, so the result holds
                // only the copied values and is detached from the query.
                var archive = new Archive();
                // Looks up the owning node by NodeId. Reading NodeId.Value assumes every row has a
                // NodeId, because Value on an empty nullable throws InvalidOperationException.
                archive.Node =
                    contentNodeLogic.GetEntity(a => a.NodeId == n.NodeId.Value);
                archive.ContentId = n.ContentId;
                archive.SourceId = n.SourceId;
                archive.BelongSiteId = n.BelongSiteId;
                archive.SourceSiteId = n.SourceSiteId;
                archive.Title = n.Title;
                archive.Subheading = n.Subheading;
                archive.TitleIntact = n.TitleIntact;
                archive.Status = n.Status;
                archive.Archived = n.Archived;
                archive.PublishTime = n.PublishTime;
                archive.Priority = n.Priority;
                archive.ArchivedTime = n.ArchivedTime;
                archive.Identifier = n.Identifier;
                archive.CreateTime = n.CreateTime;
                archive.UpdateTime = n.UpdateTime;
                archive.Inputter = n.Inputter;
                archive.HistoryId = n.HistoryId;
                archive.AutoSync = n.AutoSync;
                archive.ExternalSiteId = n.ExternalSiteId;
                archive.Author = n.Author;
                archive.LinkUrl = n.LinkUrl;
                archive.ActualContentId = n.ActualContentId;
                // NodeId is copied onto the archive, and the second pass below reads it again from
                // there to resolve the node.
                archive.NodeId = n.NodeId;
                archive.PublicationForm = n.PublicationForm;
                archive.SecretMatters = n.SecretMatters;
                archive.Department = n.Department;
                archive.DepartmentId = n.DepartmentId;
                archive.SiteInterfaceId = n.SiteInterfaceId;
                archive.ExternalSourceSiteId = n.ExternalSourceSiteId;
                archive.SourceType = n.SourceType;
                archive.TitleColor = n.TitleColor;
                archive.TitleFontStyle = n.TitleFontStyle;
                archive.Keyword = n.Keyword;
                archive.FeaturedImage = n.FeaturedImage;
                archive.Hits = n.Hits;
                archive.PcHits = n.PcHits;
                archive.PadHits = n.PadHits;
                archive.PhoneHits = n.PhoneHits;
                archive.WeiXinHits = n.WeiXinHits;
                archive.IPLimit = n.IPLimit;
                archive.PushToWeibo = n.PushToWeibo;
                archive.IsPushed = n.IsPushed;
                archive.IsSubmited = n.IsSubmited;
                archive.RelationCount = n.RelationCount;
                archive.StatusUpdateTime = n.StatusUpdateTime;
                archive.TopPriorityDate = n.TopPriorityDate;
                archive.PhotoQuantity = n.PhotoQuantity;
                archive.AudioQuantity = n.AudioQuantity;
                archive.MultimediaQuantity = n.MultimediaQuantity;
                archive.WordQuantity = n.WordQuantity;
                archive.ContentViewPath = n.ContentViewPath;
                archive.AuditProcessStepStatus = n.AuditProcessStepStatus;
                archive.IsNotApprove = n.IsNotApprove;
                archive.ContentRouteUrl = n.ContentRouteUrl;
                archive.UserId = n.UserId;
                archive.SubmissionTime = n.SubmissionTime;
                archive.TimedPublishTime = n.TimedPublishTime;
                archive.TimedApproveWaitTime = n.TimedApproveWaitTime;
                archive.SentToTargetNodeDirectory = n.SentToTargetNodeDirectory;
                archive.SourceNodeDirectory = n.SourceNodeDirectory;
                archive.SiteInterfaceTargetSiteId = n.SiteInterfaceTargetSiteId;
                archive.SiteInterfaceTargetSiteName = n.SiteInterfaceTargetSiteName;
                archive.SiteInterfaceTargetNodeId = n.SiteInterfaceTargetNodeId;
                archive.SiteInterfaceTargetNodeName =
                    n.SiteInterfaceTargetNodeName;
                archive.SiteInterfaceTargetContentId =
                    n.SiteInterfaceTargetContentId;
                archive.ExternalSourceNodeId = n.ExternalSourceNodeId;
                archive.ExternalSourceContentId = n.ExternalSourceContentId;
                archive.ExternalSyncStatus = n.ExternalSyncStatus;
                archive.ExtendContent = n.ExtendContent;
                archive.IsCloseSensitiveInformationFiltering =
                    n.IsCloseSensitiveInformationFiltering;
                archive.FileNumber = n.FileNumber;
                archive.ReferenceNumber = n.ReferenceNumber;
                archive.WritingDepartment = n.WritingDepartment;
                archive.WritingDate = n.WritingDate;
                archive.RegistrationDate = n.RegistrationDate;
                archive.ArchiveCategoryId = n.ArchiveCategoryId;
                archive.UndertakeOfficeId = n.UndertakeOfficeId;
                archive.ConfidentialityLevelId = n.ConfidentialityLevelId;
                archive.FileCategoryId = n.FileCategoryId;
                archive.ConfidentialityPeriodId = n.ConfidentialityPeriodId;
                archive.EmergencyLevelId = n.EmergencyLevelId;
                archive.ArchiveDate = n.ArchiveDate;
                archive.TotalPage = n.TotalPage;
                archive.TotalCopies = n.TotalCopies;
                archive.FileUrl = n.FileUrl;
                archive.ArchivesRoom = n.ArchivesRoom;
                archive.FileCabinet = n.FileCabinet;
                archive.FileBox = n.FileBox;
                archive.ArchiveType = n.ArchiveType;
                archive.ArchiveCategory = n.ArchiveCategory;
                // The archive is added only after all its members are copied, so the list never
                // holds a half-filled record.
                archiveList.Add(archive);
            }

            // When the query matched nothing, the lookups are skipped and the method returns an
            // empty list, never null.
            if (archiveList.Any())
            {
                // Second pass over the finished list. Each archive costs two more GetEntity calls,
                // so the lookups grow with the row count; for example, 20 rows give 40 calls here.
                foreach (var item in archiveList)
                {
                    // Node is resolved again from the archive's own copied NodeId and replaces the
                    // value set in the first loop, so the node assigned here is the one callers
                    // see.
                    item.Node = contentNodeLogic.GetEntity(
                        x => x.NodeId == item.NodeId.Value);
                    // GlobalDepartment is matched by equality on DepartmentId, the same id copied
                    // from the projection above, so records that share a department each get their
                    // own lookup.
                    item.GlobalDepartment = globalDepartmentLogic.GetEntity(
                        x => x.DepartmentId == item.DepartmentId);
                }
            }

            // The result is a concrete List that is already fully materialized, so enumerating it
            // again does not rerun the query or any of the node and department lookups.
            return archiveList;
        }
    }
}
