/*
 * Turns an article query into a list of lightweight Article objects and adds sign-in counts, tags,
 * node and department to each. The query runs once, reading only the projected columns, and each
 * row is copied into a new Article. Two grouped counts over the sign-in log give per-article
 * totals. A site-level switch and a global switch decide whether the sign-in schedule is kept. For
 * a non-empty list, the tag relations for all articles come back in one raw SQL statement, and
 * each article's node and department are then looked up one at a time.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using MySql.EntityFrameworkCore.Extensions;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Html;
using HtmlAgilityPack;
using Microsoft.Extensions.Logging;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using Newtonsoft.Json;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class ArticleLogic : BaseContentLogic<Article>, IAutomaticMatchingFilterConstraint<Article>
    {
        /// <summary>
        /// Returns a new list in the order the query yields rows. An empty query gives an empty
        /// list, and the tag, node and department work is skipped.
        /// </summary>
        public override IEnumerable<Article> ConvertToSimpleModelList(IQueryable<Article> list)
        {
            // The anonymous-type projection makes the provider select only these columns instead
            // of the whole entity. ToList runs the query here, so everything below works in memory
            // on these rows and their ids.
            var simpleList = list.Select(n => new
            {
                n.Title
                , n.PublishTime
                , n.NodeId
                , n.Archived
                , n.ActualContentId
                , n.ArchivedTime
                , n.AudioQuantity
                , n.AuditProcessStepStatus
                , n.Author
                , n.AutoSync
                , n.BelongSiteId
                , n.CommentCount
                , n.ContentId
                , n.ContentRouteUrl
                , n.ContentViewPath
                , n.CopyFrom
                , n.CreateTime
                , n.Department
                , n.DepartmentId
                , n.EnabledComment
                , n.ExternalSiteId
                , n.ExternalSourceContentId
                , n.Favorites
                , n.FeaturedImage
                , n.ExternalSourceNodeId
                , n.ExternalSourceSiteId
                , n.ExternalSyncStatus
                , n.Hits
                , n.Inputter
                , n.IPLimit
                , n.Identifier
                , n.UpdateTime
                , n.Keyword
                , n.LinkUrl
                , n.Status
                , n.SourceId
                , n.SourceSiteId
                , n.Subheading
                , n.TitleIntact
                , n.TitleColor
                , n.TitleFontStyle
                , n.ArticleRelatedPhotos
                , n.PublicationForm
                , n.SecretMatters
                , n.PcHits
                , n.PadHits
                , n.PhoneHits
                , n.WeiXinHits
                , n.TopPriorityDate
                , n.Priority
                , n.TimedPublishTime
                , n.TimedApproveWaitTime
                , n.StatusUpdateTime
                , n.SourceType
                , n.PushToWeibo
                , n.IsPushed
                , n.IsSubmited
                , n.SentToTargetNodeDirectory
                , n.SourceNodeDirectory
                , n.SiteInterfaceTargetSiteId
                , n.SiteInterfaceTargetSiteName
                , n.SiteInterfaceTargetNodeId
                , n.SiteInterfaceTargetNodeName
                , n.SiteInterfaceTargetContentId
                , n.SiteInterfaceId
                , n.UserId
                , n.SubmissionTime
                , n.PhotoQuantity
                , n.MultimediaQuantity
                , n.WordQuantity
                , n.HistoryId
                , n.IsNotApprove
                , n.RelationCount
                , n.Likes
                , n.ExtendContent
                , n.IsCloseSensitiveInformationFiltering
                , n.SigninSchedule
                , n.Remuneration
                , n.RemunerationStatus
                , n.PushState
            }).ToList();

            // Filled in the same order as simpleList, and returned as the method's result.
            var articles = new List<Article>();
            var signinLogic = signinLogLogic;
            // These ids feed both count queries through Contains, which EF Core turns into an IN
            // filter. With no rows the list is empty, and both dictionaries come back empty.
            var contentIds = simpleList.Select(v => v.ContentId).ToList();
            // Counts every sign-in log row per article, whatever its state. Example: if article 5
            // has three log rows and article 7 has none, the dictionary holds 5 → 3 and has no key
            // for 7.
            var signinAllCounts = signinLogic.GetAll()
                .Where(pi => contentIds.Contains(pi.ContentId.Value))
                .GroupBy(k => k.ContentId.Value)
                .Select(v => new { key = v.Key, count = v.Count() })
                .ToDictionary(k => k.key, v => v.count);
            // Uses the same grouping, restricted to rows whose IsSignin is false. Continuing the
            // example, if one of article 5's three rows is not signed in, this holds 5 → 1.
            var notSigninCounts = signinLogic.GetAll()
                .Where(pi => contentIds.Contains(pi.ContentId.Value) && !pi.IsSignin)
                .GroupBy(k => k.ContentId.Value)
                .Select(v => new { key = v.Key, count = v.Count() })
                .ToDictionary(k => k.key, v => v.count);

            // Stays false when the current site has no config row, so a site without configuration
            // never shows a sign-in schedule.
            var enableSignin = false;
            var siteConfig = siteContentManageConfigLogic.GetEntity(v => v.SiteId == SiteContext.Current.SiteId);
            if (siteConfig != null)
            {
                // Both the site's setting and the global ContentManageConfig setting must be on;
                // if either is off, the schedule is hidden.
                enableSignin = siteConfig.EnableSignin && ContentManageConfig.Instance.EnableSignin;
            }

            // Builds one Article per projected row, so the result count equals the number of rows
            // the query returned.
            foreach (var item in simpleList)
            {
                // Fields are copied one by one, and any Article property not assigned here keeps
                // its default value. SigninSchedule becomes default when sign-in is off, but the
                // two counts are filled either way. An id missing from a dictionary gives 0, so in
                // the example above article 5 gets 3 and 1, and article 7 gets 0 and 0.
                var article = new Article
                {
                    Title = item.Title,
                    ContentId = item.ContentId,
                    SourceId = item.SourceId,
                    NodeId = item.NodeId,
                    DepartmentId = item.DepartmentId,
                    BelongSiteId = item.BelongSiteId,
                    SourceSiteId = item.SourceSiteId,
                    ActualContentId = item.ActualContentId,
                    Subheading = item.Subheading,
                    TitleIntact = item.TitleIntact,
                    TitleColor = item.TitleColor,
                    TitleFontStyle = item.TitleFontStyle,
                    LinkUrl = item.LinkUrl,
                    Identifier = item.Identifier,
                    ArticleRelatedPhotos = item.ArticleRelatedPhotos,
                    Keyword = item.Keyword,
                    Author = item.Author,
                    CopyFrom = item.CopyFrom,
                    PublicationForm = item.PublicationForm,
                    SecretMatters = item.SecretMatters,
                    Department = item.Department,
                    FeaturedImage = item.FeaturedImage,
                    EnabledComment = item.EnabledComment,
                    Hits = item.Hits,
                    PcHits = item.PcHits,
                    PadHits = item.PadHits,
                    PhoneHits = item.PhoneHits,
                    WeiXinHits = item.WeiXinHits,
                    TopPriorityDate = item.TopPriorityDate,
                    Status = item.Status,
                    Archived = item.Archived,
                    ArchivedTime = item.ArchivedTime,
                    PublishTime = item.PublishTime,
                    Priority = item.Priority,
                    TimedPublishTime = item.TimedPublishTime,
                    TimedApproveWaitTime = item.TimedApproveWaitTime,
                    CreateTime = item.CreateTime,
                    UpdateTime = item.UpdateTime,
                    StatusUpdateTime = item.StatusUpdateTime,
                    SourceType = item.SourceType,
                    PushToWeibo = item.PushToWeibo,
                    IsPushed = item.IsPushed,
                    IsSubmited = item.IsSubmited,
                    SentToTargetNodeDirectory = item.SentToTargetNodeDirectory,
                    SourceNodeDirectory = item.SourceNodeDirectory,
                    SiteInterfaceTargetSiteId = item.SiteInterfaceTargetSiteId,
                    SiteInterfaceTargetSiteName = item.SiteInterfaceTargetSiteName,
                    SiteInterfaceTargetNodeId = item.SiteInterfaceTargetNodeId,
                    SiteInterfaceTargetNodeName = item.SiteInterfaceTargetNodeName,
                    SiteInterfaceTargetContentId = item.SiteInterfaceTargetContentId,
                    SiteInterfaceId = item.SiteInterfaceId,
                    ExternalSiteId = item.ExternalSiteId,
                    ExternalSourceSiteId = item.ExternalSourceSiteId,
                    ExternalSourceNodeId = item.ExternalSourceNodeId,
                    ExternalSourceContentId = item.ExternalSourceContentId,
                    Inputter = item.Inputter,
                    UserId = item.UserId,
                    SubmissionTime = item.SubmissionTime,
                    PhotoQuantity = item.PhotoQuantity,
                    AudioQuantity = item.AudioQuantity,
                    MultimediaQuantity = item.MultimediaQuantity,
                    WordQuantity = item.WordQuantity,
                    HistoryId = item.HistoryId,
                    ContentViewPath = item.ContentViewPath,
                    AutoSync = item.AutoSync,
                    IPLimit = item.IPLimit,
                    AuditProcessStepStatus = item.AuditProcessStepStatus,
                    IsNotApprove = item.IsNotApprove,
                    RelationCount = item.RelationCount,
                    ContentRouteUrl = item.ContentRouteUrl,
                    Likes = item.Likes,
                    Favorites = item.Favorites,
                    CommentCount = item.CommentCount,
                    ExternalSyncStatus = item.ExternalSyncStatus,
                    ExtendContent = item.ExtendContent,
                    IsCloseSensitiveInformationFiltering = item.IsCloseSensitiveInformationFiltering,
                    SigninSchedule = enableSignin ? item.SigninSchedule : default,
                    SigninAllCount = signinAllCounts.ContainsKey(item.ContentId) ? signinAllCounts[item.ContentId] : 0,
                    NotSigninCount = notSigninCounts.ContainsKey(item.ContentId) ? notSigninCounts[item.ContentId] : 0,
                    Remuneration = item.Remuneration,
                    RemunerationStatus = item.RemunerationStatus,
                    PushState = item.PushState
                };

                articles.Add(article);
            }

            // Running this block only for a non-empty list keeps the IN list below from ever being
            // empty.
            if (articles.Any())
            {
                var articleIds = articles.Select(pi => pi.ContentId.ToString()).ToArray();
                // The ids are joined into a comma list placed directly in the statement text. For
                // example, ids 5 and 7 give "5,7", and the query ends with "in (5,7)".
                var idsIn = string.Join(",", articleIds);
                var sql = string.Empty;
                // Every branch builds the same query and differs only in whether the table and
                // column names are double-quoted. SQL Server, MySQL and the fallback leave them
                // bare, while the other providers quote them. In PostgreSQL and Oracle, quoting
                // makes the mixed-case names match exactly as written.
                if (Repository.DbContext.Database.IsSqlServer())
                {
                    sql = $"select * from PE_ContentManage_ArticleTagRelation where ContentId in ({idsIn})";
                }
                else if (Repository.DbContext.Database.IsDm())
                {
                    sql = $"select * from \"PE_ContentManage_ArticleTagRelation\" where \"ContentId\" in ({idsIn})";
                }
                else if (Repository.DbContext.Database.IsMySql())
                {
                    sql = $"select * from PE_ContentManage_ArticleTagRelation where ContentId in ({idsIn})";
                }
                else if (Repository.DbContext.Database.IsKdbndp())
                {
                    sql = $"select * from \"PE_ContentManage_ArticleTagRelation\" where \"ContentId\" in ({idsIn})";
                }
                else if (Repository.DbContext.Database.IsOracle())
                {
                    sql = $"select * from \"PE_ContentManage_ArticleTagRelation\" where \"ContentId\" in ({idsIn})";
                }
                else if (Repository.DbContext.Database.IsNpgsql())
                {
                    sql = $"select * from \"PE_ContentManage_ArticleTagRelation\" where \"ContentId\" in ({idsIn})";
                }
                else
                {
                    sql = $"select * from PE_ContentManage_ArticleTagRelation where ContentId in ({idsIn})";
                }
                // The list stays empty because every value is already written inline in the
                // statement.
                var parms = new List<System.Data.SqlClient.SqlParameter>();
                // One round trip fetches the tag relations for every article in the list. They are
                // matched to articles by ContentId in memory below, not with a query per article.
                var tags = Repository.DbContext.ArticleTagRelations.FromSqlRaw(sql, parms.ToArray()).ToList();
                // Local references to the node and department logic used inside the loop.
                var nodeLogic = contentNodeLogic;
                var departmentLogic = globalDepartmentLogic;
                // For each article, a node query (when it has a node) and a department query run
                // separately, so the number of calls grows with the list length.
                foreach (var item in articles)
                {
                    // Articles without a NodeId keep Node unset and skip the lookup.
                    if (item.NodeId.HasValue)
                    {
                        item.Node = nodeLogic.GetEntity(x => x.NodeId == item.NodeId.Value);
                    }

                    // Unlike the node, this lookup runs for every article without first checking
                    // DepartmentId.
                    item.GlobalDepartment = departmentLogic.GetEntity(x => x.DepartmentId == item.DepartmentId);

                    // Tags that are already present are kept unchanged. Otherwise a new list is
                    // built from the prefetched relations with the same ContentId, and it stays
                    // empty when none match.
                    if (item.Tags == null || item.Tags.Count == 0)
                    {
                        item.Tags = new List<ArticleTagRelation>();
                        var res = tags.Where(x => x.ContentId == item.ContentId);
                        foreach (var t in res)
                        {
                            item.Tags.Add(t);
                        }
                    }
                }
            }

            // An empty list returns unchanged from the block above, with no tag, node or
            // department queries made.
            return articles;
        }
    }
}
