/*
 * Turns a query of Archive entities into a list of new Archive objects carrying a fixed set of
 * fields plus a looked-up Node. The query is first narrowed to an anonymous projection and
 * enumerated once with ToList, so the later steps work on in-memory rows. Each row becomes a new
 * Archive whose properties are copied one by one. The service's nodeService is called once per row
 * to attach the Node. That field is the only state this code shares with the rest of the partial
 * ArchiveService.
 */
using System.Linq;
using DradeZo.Infrastructure;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.Services
{
    public partial class ArchiveService : ContentBaseService<Archive>
    {
        /// <summary>
        /// Overrides the base content service's conversion for the Archive type. Rows come back in
        /// the order the query yields them. An empty query gives an empty list and makes no node
        /// lookups.
        /// </summary>
        public override IEnumerable<Archive> ConvertToSimpleModelList(IQueryable<Archive> list)
        {
            // The anonymous projection limits what is read to exactly these members, and a member
            // left out here cannot be copied below. Adding a field to the output therefore means
            // adding it both here and to the assignments in the loop. ToList runs the query at
            // this point, before any nodeService call.
            var data = list.Select(n => new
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
                n.FileNumber,
                n.ReferenceNumber,
                n.WritingDepartment,
                n.WritingDate,
                n.ArchiveDate,
                n.RegistrationDate,
                n.ArchiveCategoryId,
                n.ArchiveCategory,
                n.UndertakeOfficeId,
                n.UndertakeOffice,
                n.ConfidentialityLevelId,
                n.ConfidentialityLevel,
                n.FileCategoryId,
                n.FileCategory,
                n.ConfidentialityPeriodId,
                n.ConfidentialityPeriod,
                n.EmergencyLevelId,
                n.EmergencyLevel,
                n.EnableDownload,
                n.FileUrl,
                n.Password,
                n.ArchivesRoom,
                n.FileCabinet,
                n.FileBox,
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
                n.SentToTargetNodeDirectory,
                n.SourceNodeDirectory,
                n.SiteInterfaceTargetSiteId,
                n.SiteInterfaceTargetSiteName,
                n.SiteInterfaceTargetNodeId,
                n.SiteInterfaceTargetNodeName,
                n.SiteInterfaceTargetContentId,
                n.ExternalSourceNodeId,
                n.ExternalSourceContentId,
                n.ExternalSyncStatus, n.ExtendContent,n.IsCloseSensitiveInformationFiltering
            }).ToList();

            // Filled in the same order as data, so the result keeps the query's row order.
            var archives = new List<Archive>();

            // Each pass works on one already materialized row, so the IQueryable is not enumerated
            // again inside the loop.
            foreach (var n in data)
            {
                // A new instance is built per row, so the results are separate objects from those
                // the query describes. Any Archive property not assigned below keeps whatever
                // value new Archive() gives it.
                var model = new Archive();
                // The node is looked up separately for every row by matching NodeId. A page of 20
                // archives therefore makes 20 GetEntity calls, even when they all share one node.
                // The returned value is stored as is, with no check here.
                model.Node = nodeService.GetEntity(l => l.NodeId == n.NodeId);
                // From here on, each assignment copies the projected member of the same name. The
                // set of copied fields must match the projection above, field for field.
                model.ContentId = n.ContentId;
                model.SourceId = n.SourceId;
                model.BelongSiteId = n.BelongSiteId;
                model.SourceSiteId = n.SourceSiteId;
                model.Title = n.Title;
                model.Subheading = n.Subheading;
                model.TitleIntact = n.TitleIntact;
                model.Status = n.Status;
                model.Archived = n.Archived;
                model.PublishTime = n.PublishTime;
                model.Priority = n.Priority;
                model.ArchivedTime = n.ArchivedTime;
                model.FileNumber = n.FileNumber;
                model.ReferenceNumber = n.ReferenceNumber;
                model.WritingDepartment = n.WritingDepartment;
                model.WritingDate = n.WritingDate;
                model.ArchiveDate = n.ArchiveDate;
                model.RegistrationDate = n.RegistrationDate;
                model.ArchiveCategoryId = n.ArchiveCategoryId;
                model.ArchiveCategory = n.ArchiveCategory;
                model.UndertakeOfficeId = n.UndertakeOfficeId;
                model.UndertakeOffice = n.UndertakeOffice;
                model.ConfidentialityLevelId = n.ConfidentialityLevelId;
                model.ConfidentialityLevel = n.ConfidentialityLevel;
                model.FileCategoryId = n.FileCategoryId;
                model.FileCategory = n.FileCategory;
                model.ConfidentialityPeriodId = n.ConfidentialityPeriodId;
                model.ConfidentialityPeriod = n.ConfidentialityPeriod;
                model.EmergencyLevelId = n.EmergencyLevelId;
                model.EmergencyLevel = n.EmergencyLevel;
                model.EnableDownload = n.EnableDownload;
                model.Password = n.Password;
                model.ArchivesRoom = n.ArchivesRoom;
                model.FileCabinet = n.FileCabinet;
                model.FileBox = n.FileBox;
                // FileUrl is assigned in a different position than in the projection. The order
                // has no effect because each assignment targets a distinct property.
                model.FileUrl = n.FileUrl;
                model.Identifier = n.Identifier;
                model.CreateTime = n.CreateTime;
                model.UpdateTime = n.UpdateTime;
                model.Inputter = n.Inputter;
                model.HistoryId = n.HistoryId;
                model.AutoSync = n.AutoSync;
                model.ExternalSiteId = n.ExternalSiteId;
                model.Author = n.Author;
                model.LinkUrl = n.LinkUrl;
                model.ActualContentId = n.ActualContentId;
                // This comes from the same n.NodeId that drove the Node lookup above, so both
                // values are taken from one key per row.
                model.NodeId = n.NodeId;
                model.PublicationForm = n.PublicationForm;
                model.SecretMatters = n.SecretMatters;
                model.Department = n.Department;
                model.DepartmentId = n.DepartmentId;
                model.SiteInterfaceId = n.SiteInterfaceId;
                model.ExternalSourceSiteId = n.ExternalSourceSiteId;
                model.SourceType = n.SourceType;
                model.TitleColor = n.TitleColor;
                model.TitleFontStyle = n.TitleFontStyle;
                model.Keyword = n.Keyword;
                model.FeaturedImage = n.FeaturedImage;
                model.Hits = n.Hits;
                model.PcHits = n.PcHits;
                model.PadHits = n.PadHits;
                model.PhoneHits = n.PhoneHits;
                model.WeiXinHits = n.WeiXinHits;
                model.IPLimit = n.IPLimit;
                model.PushToWeibo = n.PushToWeibo;
                model.IsPushed = n.IsPushed;
                model.IsSubmited = n.IsSubmited;
                model.RelationCount = n.RelationCount;
                model.StatusUpdateTime = n.StatusUpdateTime;
                model.TopPriorityDate = n.TopPriorityDate;
                model.PhotoQuantity = n.PhotoQuantity;
                model.AudioQuantity = n.AudioQuantity;
                model.MultimediaQuantity = n.MultimediaQuantity;
                model.WordQuantity = n.WordQuantity;
                model.ContentViewPath = n.ContentViewPath;
                model.AuditProcessStepStatus = n.AuditProcessStepStatus;
                model.IsNotApprove = n.IsNotApprove;
                model.ContentRouteUrl = n.ContentRouteUrl;
                model.UserId = n.UserId;
                model.SubmissionTime = n.SubmissionTime;
                model.TimedPublishTime = n.TimedPublishTime;
                model.SentToTargetNodeDirectory = n.SentToTargetNodeDirectory;
                model.SourceNodeDirectory = n.SourceNodeDirectory;
                model.SiteInterfaceTargetSiteId = n.SiteInterfaceTargetSiteId;
                model.SiteInterfaceTargetSiteName = n.SiteInterfaceTargetSiteName;
                model.SiteInterfaceTargetNodeId = n.SiteInterfaceTargetNodeId;
                model.SiteInterfaceTargetNodeName = n.SiteInterfaceTargetNodeName;
                model.SiteInterfaceTargetContentId = n.SiteInterfaceTargetContentId;
                model.ExternalSourceNodeId = n.ExternalSourceNodeId;
                model.ExternalSourceContentId = n.ExternalSourceContentId;
                model.ExternalSyncStatus = n.ExternalSyncStatus;
                model.ExtendContent = n.ExtendContent;
                // This is the last copied field. In the projection it shares a line with
                // ExtendContent, so look there when adding or removing trailing members.
                model.IsCloseSensitiveInformationFiltering = n.IsCloseSensitiveInformationFiltering;

                // The object is added only after every field is set, so the list never holds a
                // partly filled object.
                archives.Add(model);
            }

            // The result is returned as a concrete List typed as IEnumerable<Archive>. Enumerating
            // it again repeats neither the query nor the node lookups.
            return archives;
        }
    }
}
