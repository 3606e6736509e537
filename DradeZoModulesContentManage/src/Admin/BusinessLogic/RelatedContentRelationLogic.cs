/*
 * Builds the related-content list shown for one piece of content. Stored relation rows are turned
 * into view models whose node name and title are looked up from the target content's own table,
 * chosen by mold number. A relation with no target content ID is treated as a manual link: its
 * stored title wins and its node name is a fixed label. Entries whose title cannot be resolved are
 * dropped.
 */
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class RelatedContentRelationLogic
        : BaseLogic<RelatedContentRelation, GenericRepository<RelatedContentRelation, ContentManageDbContext>>
    {
        /// <summary>
        /// Used only to turn a resolved NodeId into its NodeName.
        /// </summary>
        private readonly NodeLogic nodeLogic;
        private readonly GenericRepository<Article, ContentManageDbContext> articleRepository;
        private readonly GenericRepository<PublicInformation, ContentManageDbContext> publicInformationRepository;
        private readonly GenericRepository<Archive, ContentManageDbContext> archiveRepository;
        /// <summary>
        /// Despite the name, this is a repository for the generic Content table; it is queried only
        /// when the mold number is 0.
        /// </summary>
        private readonly GenericRepository<Models.Content, ContentManageDbContext> contentLogic;
        private readonly GenericRepository<Photo, ContentManageDbContext> photoLogic;

        public RelatedContentRelationLogic(GenericRepository<RelatedContentRelation, ContentManageDbContext> repository,
                                           NodeLogic nodeLogic,
                                           GenericRepository<Article, ContentManageDbContext> articleRepository,
                                           GenericRepository<PublicInformation, ContentManageDbContext> publicInformationRepository,
                                           GenericRepository<Archive, ContentManageDbContext> archiveRepository,
                                           GenericRepository<Models.Content, ContentManageDbContext> contentLogic,
                                           GenericRepository<Models.Photo, ContentManageDbContext> photoLogic)
            : base(repository)
        {
            this.nodeLogic = nodeLogic;
            this.articleRepository = articleRepository;
            this.publicInformationRepository = publicInformationRepository;

            this.archiveRepository = archiveRepository;
            this.contentLogic = contentLogic;
            this.photoLogic = photoLogic;
        }

        /// <summary>
        /// Each relation costs several queries: two content lookups (name and title), two relation
        /// lookups, and one node lookup when a NodeId is found.
        /// </summary>
        public List<RelatedContentViewModel> GetRelatedContent(int moldId, int contentId)
        {
            // Both IDs must match, so the result is the relations stored on this content only.
            var relatedContents = GetMany(n => n.MoldId == moldId && n.ContentId == contentId).ToList();
            var rNum = new Random();
            if (relatedContents.Any())
            {
                // Missing related IDs fall back to the relation's own MoldId and ContentId for the
                // lookups. Example: a row with MoldId 1, ContentId 5 and both Relate fields null
                // is resolved against content 5 of mold 1. GetTitle then finds that same row, so
                // its stored Title is used when not empty. An empty Link becomes null.
                var relatedContentViewModels = relatedContents.Select(n => new RelatedContentViewModel
                {
                    RelateMoldId = n.RelateMoldId ?? n.MoldId,
                    RelateContentId = n.RelateContentId ?? rNum.Next(0, 1000),
                    RelateNodeName = GetNodeNameOrContentTitleByContentId(n.RelatedContentRelationId, n.RelateMoldId ?? n.MoldId, n.RelateContentId ?? n.ContentId, true),
                    RelateTitle = GetNodeNameOrContentTitleByContentId(n.RelatedContentRelationId, n.RelateMoldId ?? n.MoldId, n.RelateContentId ?? n.ContentId, false),
                    Order = n.Order,
                    Link = !string.IsNullOrEmpty(n.Link) ? n.Link : null,
                }).ToList();
                // Iterating from the end keeps the remaining indices valid while items are
                // removed. Titles come back empty when the target is missing, Deleted or
                // NotApprove, or its mold number is not handled.
                for (var i = relatedContentViewModels.Count() - 1; i >= 0; i--)
                {
                    if (string.IsNullOrEmpty(relatedContentViewModels[i].RelateTitle))
                    {
                        relatedContentViewModels.Remove(relatedContentViewModels[i]);
                    }
                }
                return relatedContentViewModels;
            }
            return new List<RelatedContentViewModel>();
        }

        /// <summary>
        /// Picks the table by mold number. Every branch applies the same filter, which excludes
        /// Deleted and NotApprove rows. With getNodeName true it returns the node name, otherwise
        /// the title; a null entity flows through as a null NodeId or title.
        /// </summary>
        private string GetNodeNameOrContentTitleByContentId(int relatedContentRelationId, int moldId, int contentId, bool getNodeName)
        {
            if (moldId == (int)MoldType.Article)
            {
                var article = articleRepository.Get(n => n.ContentId == contentId && n.Status != Status.Deleted && n.Status != Status.NotApprove);
                return getNodeName ? GetNodeName(relatedContentRelationId, article?.NodeId) : GetTitle(relatedContentRelationId, contentId, article?.Title);
            }

            if (moldId == (int)MoldType.Photo)
            {
                var photo = photoLogic.Get(n => n.ContentId == contentId && n.Status != Status.Deleted && n.Status != Status.NotApprove);
                return getNodeName ? GetNodeName(relatedContentRelationId, photo?.NodeId) : GetTitle(relatedContentRelationId, contentId, photo?.Title);
            }

            if (moldId == (int)MoldType.Video)
            {
                // Videos are read straight from the DbContext with AsNoTracking rather than
                // through a repository.
                var movie = base.Repository.DbContext.Videos.AsNoTracking().FirstOrDefault(n => n.ContentId == contentId && n.Status != Status.Deleted && n.Status != Status.NotApprove);
                return getNodeName ? GetNodeName(relatedContentRelationId, movie?.NodeId) : GetTitle(relatedContentRelationId, contentId, movie?.Title);
            }

            // Mold number 0 means the generic Content table, not a specific content type.
            if (moldId == 0)
            {
                var sum = contentLogic.Get(n => n.ContentId == contentId && n.Status != Status.Deleted && n.Status != Status.NotApprove);
                return getNodeName ? GetNodeName(relatedContentRelationId, sum?.NodeId) : GetTitle(relatedContentRelationId, contentId, sum?.Title);
            }

            if (moldId == (int)MoldType.PublicInformation)
            {
                var publicInformation = publicInformationRepository.Get(n => n.ContentId == contentId && n.Status != Status.Deleted && n.Status != Status.NotApprove);
                return getNodeName ? GetNodeName(relatedContentRelationId, publicInformation?.NodeId) : GetTitle(relatedContentRelationId, contentId, publicInformation?.Title);
            }

            if (moldId == (int)MoldType.Archive)
            {
                var archive = archiveRepository.Get(n => n.ContentId == contentId && n.Status != Status.Deleted && n.Status != Status.NotApprove);
                return getNodeName ? GetNodeName(relatedContentRelationId, archive?.NodeId) : GetTitle(relatedContentRelationId, contentId, archive?.Title);
            }
            // An unknown mold number yields an empty string, so the caller drops that entry.
            return string.Empty;
        }

        /// <summary>
        /// The stored relation title overrides the content's title only when all three hold: the
        /// relation has no RelateContentId, its ContentId equals the looked-up ID, and its Title is
        /// not empty.
        /// </summary>
        private string GetTitle(int relatedContentRelationId, int contentId, string title)
        {
            // The ContentId condition can only match when the lookup fell back to the relation's
            // own ContentId, which happens exactly when RelateContentId is null.
            var relatedContentRelation = GetEntity(a => a.RelatedContentRelationId == relatedContentRelationId && a.ContentId == contentId && !a.RelateContentId.HasValue);

            if (relatedContentRelation != null)
            {
                if (!string.IsNullOrEmpty(relatedContentRelation.Title))
                {
                    return relatedContentRelation.Title;
                }
            }
            return title;
        }

        /// <summary>
        /// Manual-link relations get the fixed label. All others get the target's node name, or
        /// null when the content or node is not found.
        /// </summary>
        private string GetNodeName(int relatedContentRelationId, int? nodeId)
        {
            // Unlike GetTitle, this lookup does not check ContentId; a missing RelateContentId
            // alone marks the row as a link.
            var relatedContentRelation = GetEntity(a => a.RelatedContentRelationId == relatedContentRelationId && !a.RelateContentId.HasValue);

            if (relatedContentRelation != null)
            {
                return "关联链接";
            }

            // A null nodeId means the content lookup found nothing, so no node query is made.
            return nodeId == null ? null : nodeLogic.GetEntity(x => x.NodeId == nodeId.Value)?.NodeName;
        }
    }
}
