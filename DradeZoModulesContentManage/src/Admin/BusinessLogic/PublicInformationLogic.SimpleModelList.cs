/*
 * Turns a query of public-information entries into a materialized list of new PublicInformation
 * objects that carry only a chosen set of columns plus their related node and department. The
 * query is first narrowed to an anonymous projection, run once with ToList, and each row is copied
 * into a fresh entity. A second pass over the built list then looks up the content node and the
 * global department for each entry through contentNodeLogic and globalDepartmentLogic. Members not
 * named in the projection keep their default values on the returned objects, so callers should
 * only rely on the copied columns and the two attached lookups.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class PublicInformationLogic : BaseContentLogic<PublicInformation>
    {
        #region 重写方法
        /*重写方法*/
        /// <summary>
        /// 将Public实体集合转换为简单模型集合
        /// </summary>
        public override IEnumerable<PublicInformation> ConvertToSimpleModelList(IQueryable<PublicInformation> list)
        {
            // The projection is still deferred at this point, so nothing is read from the source
            // until ToList runs below. Because the provider only has to produce the members listed
            // here, a column added to PublicInformation will not reach the returned models unless
            // it is added both here and in the copy block further down.
            var q = from n in list
                    select new
                    {
                        // The anonymous members take the entity's property names, which lets the
                        // copy block below map each one by the same name; the order of this list
                        // does not matter.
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
                        n.ThemeCategoryId,
                        n.CustomerCategoryId,
                        n.GroupCategoryId,
                        n.Identifier,
                        n.CreateTime,
                        n.UpdateTime,
                        n.Date,
                        n.EffectDate,
                        n.AbolitionDate,
                        n.Publisher,
                        n.DocumentNumber,
                        n.Format,
                        n.Language,
                        n.Inputter,
                        n.HistoryId,
                        n.MetadataDate,
                        n.AutoSync,
                        n.ExternalSiteId,
                        n.IsExternalSite,
                        n.PublicInformationRouteUrl,
                        n.Author,
                        n.ContentSource,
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
                    };
            // Returns a concrete List rather than the deferred query, so callers get rows that are
            // already read and can enumerate them more than once without querying the source
            // again.
            List<PublicInformation> result = new List<PublicInformation>();
            // ToList executes the projected query a single time; the loop then works on plain
            // in-memory rows, and the GetEntity calls inside it are separate lookups issued for
            // each row.
            foreach (var item in q.ToList())
            {
                // Node is looked up here with item.NodeId.Value, which assumes each row has a node
                // id, and it is assigned again in the second loop, so the value set there is the
                // one the caller receives.
                var model = new PublicInformation
                {
                    Node = contentNodeLogic.GetEntity(a => a.NodeId == item.NodeId.Value),
                    ContentId = item.ContentId,
                    SourceId = item.SourceId,
                    BelongSiteId = item.BelongSiteId,
                    SourceSiteId = item.SourceSiteId,
                    Title = item.Title,
                    Subheading = item.Subheading,
                    TitleIntact = item.TitleIntact,
                    Status = item.Status,
                    Archived = item.Archived,
                    PublishTime = item.PublishTime,
                    Priority = item.Priority,
                    ArchivedTime = item.ArchivedTime,
                    ThemeCategoryId = item.ThemeCategoryId,
                    CustomerCategoryId = item.CustomerCategoryId,
                    GroupCategoryId = item.GroupCategoryId,
                    Identifier = item.Identifier,
                    CreateTime = item.CreateTime,
                    UpdateTime = item.UpdateTime,
                    Date = item.Date,
                    EffectDate = item.EffectDate,
                    AbolitionDate = item.AbolitionDate,
                    Publisher = item.Publisher,
                    DocumentNumber = item.DocumentNumber,
                    Format = item.Format,
                    Language = item.Language,
                    Inputter = item.Inputter,
                    HistoryId = item.HistoryId,
                    MetadataDate = item.MetadataDate,
                    AutoSync = item.AutoSync,
                    ExternalSiteId = item.ExternalSiteId,
                    IsExternalSite = item.IsExternalSite,
                    PublicInformationRouteUrl = item.PublicInformationRouteUrl,
                    Author = item.Author,
                    ContentSource = item.ContentSource,
                    LinkUrl = item.LinkUrl,
                    ActualContentId = item.ActualContentId,
                    NodeId = item.NodeId,
                    PublicationForm = item.PublicationForm,
                    SecretMatters = item.SecretMatters,
                    Department = item.Department,
                    DepartmentId = item.DepartmentId,
                    SiteInterfaceId = item.SiteInterfaceId,
                    ExternalSourceSiteId = item.ExternalSourceSiteId,
                    SourceType = item.SourceType,
                    TitleColor = item.TitleColor,
                    TitleFontStyle = item.TitleFontStyle,
                    Keyword = item.Keyword,
                    FeaturedImage = item.FeaturedImage,
                    Hits = item.Hits,
                    PcHits = item.PcHits,
                    PadHits = item.PadHits,
                    PhoneHits = item.PhoneHits,
                    WeiXinHits = item.WeiXinHits,
                    IPLimit = item.IPLimit,
                    PushToWeibo = item.PushToWeibo,
                    IsPushed = item.IsPushed,
                    IsSubmited = item.IsSubmited,
                    RelationCount = item.RelationCount,
                    StatusUpdateTime = item.StatusUpdateTime,
                    TopPriorityDate = item.TopPriorityDate,
                    PhotoQuantity = item.PhotoQuantity,
                    AudioQuantity = item.AudioQuantity,
                    MultimediaQuantity = item.MultimediaQuantity,
                    WordQuantity = item.WordQuantity,
                    ContentViewPath = item.ContentViewPath,
                    AuditProcessStepStatus = item.AuditProcessStepStatus,
                    IsNotApprove = item.IsNotApprove,
                    ContentRouteUrl = item.ContentRouteUrl,
                    UserId = item.UserId,
                    SubmissionTime = item.SubmissionTime,
                    TimedPublishTime = item.TimedPublishTime,
                    TimedApproveWaitTime = item.TimedApproveWaitTime,
                    SentToTargetNodeDirectory = item.SentToTargetNodeDirectory,
                    SourceNodeDirectory = item.SourceNodeDirectory,
                    SiteInterfaceTargetSiteId = item.SiteInterfaceTargetSiteId,
                    SiteInterfaceTargetSiteName = item.SiteInterfaceTargetSiteName,
                    SiteInterfaceTargetNodeId = item.SiteInterfaceTargetNodeId,
                    SiteInterfaceTargetNodeName = item.SiteInterfaceTargetNodeName,
                    SiteInterfaceTargetContentId = item.SiteInterfaceTargetContentId,
                    ExternalSourceNodeId = item.ExternalSourceNodeId,
                    ExternalSourceContentId = item.ExternalSourceContentId,
                    ExternalSyncStatus = item.ExternalSyncStatus,
                    ExtendContent = item.ExtendContent,
                    IsCloseSensitiveInformationFiltering = item.IsCloseSensitiveInformationFiltering
                };
                // Entries are added in the order the source query returns them, so any ordering
                // applied to the incoming query carries through to the result.
                result.Add(model);
            }
            // With empty input the list stays empty, this block is skipped, and the method returns
            // an empty list rather than null.
            if (result.Any())
            {
                // This loop runs over the built models, not the projected rows, so the navigation
                // properties set here land on the same objects that are returned.
                foreach (var item in result)
                {
                    // For each entry this assigns the node whose NodeId equals the entry's own; as
                    // an example, an entry with NodeId 12 gets whatever contentNodeLogic.GetEntity
                    // returns for node 12.
                    item.Node = contentNodeLogic.GetEntity(x => x.NodeId == item.NodeId.Value);
                    // The cast lifts the department's key to int? so it can be compared with the
                    // entry's DepartmentId; this is one lookup per entry, so a list of 20 entries
                    // makes 20 department lookups on top of the node lookups.
                    item.GlobalDepartment = globalDepartmentLogic.GetEntity(x => (int?)x.DepartmentId == item.DepartmentId);
                }
            }
            // The returned list contains one model for each row the input query produced, each
            // with its copied scalar columns and its Node and GlobalDepartment set by the loop
            // above.
            return result;
        }
        #endregion
    }
}
