/*
 * Turns a query of PublicInformation records into an in-memory list of new PublicInformation
 * objects that carry a fixed set of members. ConvertToSimpleModelList overrides the base service's
 * version and works in two stages. First it projects the query onto an anonymous shape that holds
 * only the named scalar members, and enumerates it. Then it builds one new PublicInformation per
 * row, copies every projected member back, and attaches the row's Node through a nodeService
 * lookup.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Services;

/// <summary>
/// 公共信息模型业务处理 
/// </summary>
public partial class PublicInformationService : ContentBaseService<PublicInformation>
{
   /// <summary>
   /// 转换为简单模型的列表 
   /// </summary>
   public override IEnumerable<PublicInformation> ConvertToSimpleModelList(IQueryable<PublicInformation> list)
   {
       // The anonymous projection limits what is read from the source to the members named here.
       // Any entity member not listed is not copied from the source, so callers of the result must
       // not rely on it being filled. ToList runs the query once at this point, before any node
       // lookups, so the per-row work below uses an in-memory list rather than the IQueryable. An
       // empty query yields an empty list, and the method then returns an empty list without
       // calling nodeService at all.
       var items = list.Select(n => new
       {
               n.ContentId , 
               n.SourceId , 
               n.BelongSiteId , 
               n.SourceSiteId , 
               n.Title , 
               n.Subheading , 
               n.TitleIntact , 
               n.Status , 
               n.Archived , 
               n.PublishTime , 
               n.Priority , 
               n.ArchivedTime , 
               n.ThemeCategoryId , 
               n.CustomerCategoryId , 
               n.GroupCategoryId , 
               n.Identifier , 
               n.CreateTime , 
               n.UpdateTime , 
               n.Date , 
               n.EffectDate , 
               n.AbolitionDate , 
               n.Publisher , 
               n.DocumentNumber , 
               n.Format , 
               n.Language , 
               n.Inputter , 
               n.HistoryId , 
               n.MetadataDate , 
               n.AutoSync , 
               n.ExternalSiteId , 
               n.IsExternalSite , 
               n.PublicInformationRouteUrl , 
               n.Author , 
               n.ContentSource , 
               n.LinkUrl , 
               n.ActualContentId , 
               n.NodeId , 
               n.PublicationForm , 
               n.SecretMatters , 
               n.Department , 
               n.DepartmentId , 
               n.SiteInterfaceId , 
               n.ExternalSourceSiteId , 
               n.SourceType , 
               n.TitleColor , 
               n.TitleFontStyle , 
               n.Keyword , 
               n.FeaturedImage , 
               n.Hits , 
               n.PcHits , 
               n.PadHits , 
               n.PhoneHits , 
               n.WeiXinHits , 
               n.IPLimit , 
               n.PushToWeibo , 
               n.IsPushed , 
               n.IsSubmited , 
               n.RelationCount , 
               n.StatusUpdateTime , 
               n.TopPriorityDate , 
               n.PhotoQuantity , 
               n.AudioQuantity , 
               n.MultimediaQuantity , 
               n.WordQuantity , 
               n.ContentViewPath , 
               n.AuditProcessStepStatus , 
               n.IsNotApprove , 
               n.ContentRouteUrl , 
               n.UserId , 
               n.SubmissionTime , 
               n.TimedPublishTime , 
               n.SentToTargetNodeDirectory , 
               n.SourceNodeDirectory , 
               n.SiteInterfaceTargetSiteId , 
               n.SiteInterfaceTargetSiteName , 
               n.SiteInterfaceTargetNodeId , 
               n.SiteInterfaceTargetNodeName , 
               n.SiteInterfaceTargetContentId , 
               n.ExternalSourceNodeId , 
               n.ExternalSourceContentId , 
               n.ExternalSyncStatus , 
               n.ExtendContent , 
               n.IsCloseSensitiveInformationFiltering , 
       }).ToList();

       // Each row becomes a fresh PublicInformation whose members are copied one-for-one from the
       // projection, so the member lists here and above must stay in step. A member missing above
       // but used here fails to compile, while one present above but missing here is quietly left
       // unset. Node is filled by a separate nodeService.GetEntity call per row, matched on that
       // row's NodeId. For example, three rows with NodeIds 5, 5 and 8 make three calls, two of
       // them with the same predicate, since nothing here caches the results. The final ToList
       // returns a concrete List in source order.
       return items.Select(n => new PublicInformation
       {
               Node = nodeService.GetEntity(l => l.NodeId == n.NodeId) , 
               ContentId = n.ContentId , 
               SourceId = n.SourceId , 
               BelongSiteId = n.BelongSiteId , 
               SourceSiteId = n.SourceSiteId , 
               Title = n.Title , 
               Subheading = n.Subheading , 
               TitleIntact = n.TitleIntact , 
               Status = n.Status , 
               Archived = n.Archived , 
               PublishTime = n.PublishTime , 
               Priority = n.Priority , 
               ArchivedTime = n.ArchivedTime , 
               ThemeCategoryId = n.ThemeCategoryId , 
               CustomerCategoryId = n.CustomerCategoryId , 
               GroupCategoryId = n.GroupCategoryId , 
               Identifier = n.Identifier , 
               CreateTime = n.CreateTime , 
               UpdateTime = n.UpdateTime , 
               Date = n.Date , 
               EffectDate = n.EffectDate , 
               AbolitionDate = n.AbolitionDate , 
               Publisher = n.Publisher , 
               DocumentNumber = n.DocumentNumber , 
               Format = n.Format , 
               Language = n.Language , 
               Inputter = n.Inputter , 
               HistoryId = n.HistoryId , 
               MetadataDate = n.MetadataDate , 
               AutoSync = n.AutoSync , 
               ExternalSiteId = n.ExternalSiteId , 
               IsExternalSite = n.IsExternalSite , 
               PublicInformationRouteUrl = n.PublicInformationRouteUrl , 
               Author = n.Author , 
               ContentSource = n.ContentSource , 
               LinkUrl = n.LinkUrl , 
               ActualContentId = n.ActualContentId , 
               NodeId = n.NodeId , 
               PublicationForm = n.PublicationForm , 
               SecretMatters = n.SecretMatters , 
               Department = n.Department , 
               DepartmentId = n.DepartmentId , 
               SiteInterfaceId = n.SiteInterfaceId , 
               ExternalSourceSiteId = n.ExternalSourceSiteId , 
               SourceType = n.SourceType , 
               TitleColor = n.TitleColor , 
               TitleFontStyle = n.TitleFontStyle , 
               Keyword = n.Keyword , 
               FeaturedImage = n.FeaturedImage , 
               Hits = n.Hits , 
               PcHits = n.PcHits , 
               PadHits = n.PadHits , 
               PhoneHits = n.PhoneHits , 
               WeiXinHits = n.WeiXinHits , 
               IPLimit = n.IPLimit , 
               PushToWeibo = n.PushToWeibo , 
               IsPushed = n.IsPushed , 
               IsSubmited = n.IsSubmited , 
               RelationCount = n.RelationCount , 
               StatusUpdateTime = n.StatusUpdateTime , 
               TopPriorityDate = n.TopPriorityDate , 
               PhotoQuantity = n.PhotoQuantity , 
               AudioQuantity = n.AudioQuantity , 
               MultimediaQuantity = n.MultimediaQuantity , 
               WordQuantity = n.WordQuantity , 
               ContentViewPath = n.ContentViewPath , 
               AuditProcessStepStatus = n.AuditProcessStepStatus , 
               IsNotApprove = n.IsNotApprove , 
               ContentRouteUrl = n.ContentRouteUrl , 
               UserId = n.UserId , 
               SubmissionTime = n.SubmissionTime , 
               TimedPublishTime = n.TimedPublishTime , 
               SentToTargetNodeDirectory = n.SentToTargetNodeDirectory , 
               SourceNodeDirectory = n.SourceNodeDirectory , 
               SiteInterfaceTargetSiteId = n.SiteInterfaceTargetSiteId , 
               SiteInterfaceTargetSiteName = n.SiteInterfaceTargetSiteName , 
               SiteInterfaceTargetNodeId = n.SiteInterfaceTargetNodeId , 
               SiteInterfaceTargetNodeName = n.SiteInterfaceTargetNodeName , 
               SiteInterfaceTargetContentId = n.SiteInterfaceTargetContentId , 
               ExternalSourceNodeId = n.ExternalSourceNodeId , 
               ExternalSourceContentId = n.ExternalSourceContentId , 
               ExternalSyncStatus = n.ExternalSyncStatus , 
               ExtendContent = n.ExtendContent , 
               IsCloseSensitiveInformationFiltering = n.IsCloseSensitiveInformationFiltering , 
       }).ToList();
   }
}
