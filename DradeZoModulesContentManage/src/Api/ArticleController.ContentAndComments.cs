/*
 * Serves approved article content and reader comments as JSON for web API and mini-program
 * clients. The two detail endpoints load an approved article, clean its leading text and rewrite
 * upload and editor-icon paths, then project it into an anonymous object. Most comment list
 * endpoints check their ids and pass the order-by text through
 * ContentApiValidationHelper.CheckOrder before querying articleCommentService. Each comment is
 * projected with HTML removed and an absolute avatar URL. Endpoints marked
 * WeixinMiniProgramUserAuthorize take the user id from WeixinMiniProgramContext and compare it
 * with the comment owner's id, or use it to scope the query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Newtonsoft.Json.Linq;
using DradeZo.Infrastructure.Comment;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Mvc;

namespace DradeZo.Modules.ContentManage.Api
{
    /// <summary>
    /// 文章内容控制器WebApi
    /// </summary>
    public partial class ArticleController : BaseContentController<Models.Article, ArticleLogic, ArticleHistory, ArticleHistoryLogic>
    {

        /// <summary>
        /// 文章详情获取
        /// </summary>
        [ApiContentCache("contentId")]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public IActionResult GetArticleById(int contentId)
        {
            // Only approved articles match. A missing or unapproved id gives a success result with
            // an empty object rather than a failure code, so callers must treat an empty object as
            // not found.
            var newContent = Logic.GetEntity(x => x.Status == Status.Approve && x.ContentId == contentId);
            if (newContent == null) return JsonSuccessResult(new { });
            // Leading whitespace is trimmed before TrimStarString runs with the "&nbsp;" entity.
            // The cleaned text is written back to newContent.Content, and every later step works
            // from it.
            newContent.Content = newContent.Content.TrimStart().TrimStarString("&nbsp;",string.Empty);
            // The path-rewritten text is kept separately in replaceStr. Masking and icon rewriting
            // below change only this copy, and it is what the response returns as Content.
            var replaceStr = PathHelper.ReplaceUploadPath(newContent.Content, true);
            // The article must carry a NodeId, because .Value throws on null. The node must also
            // exist, because its MoldId and SiteId are read unguarded below.
            var node = nodeService.GetEntity(newContent.NodeId.Value);
            // The extend field definitions are chosen by the node's mold and then used to populate
            // ExtendContentObject from the raw ExtendContent string.
            var extendContentFieldsList = ContentExtendFieldService.GetMany(x => x.MoldId == node.MoldId.Value);
            newContent.ExtendContentObject.InitExtendContent(extendContentFieldsList, newContent.ExtendContent);
            var oldDomain = siteHelperBusiness.GetSiteUrl(node.SiteId);
            // Editor attachment icon paths are given the site's URL as a prefix, so a path P
            // becomes the site URL followed by P and resolves from clients on another host. The
            // replace is case-sensitive and matches only the capitalised "/Content/_Common/..."
            // form.
            replaceStr = replaceStr.Replace(@"/Content/_Common/Assets/UEditor/dialogs/attachment/fileTypeImages", oldDomain + @"/Content/_Common/Assets/UEditor/dialogs/attachment/fileTypeImages");
            if (SecurityConfig.Instance.SensitiveInformationFiltering)
            {
                // Masking needs three things: the global setting must be on, and both the article
                // and its node must leave their opt-out flags false. If either flag is true, the
                // text is returned unmasked.
                if (newContent.IsCloseSensitiveInformationFiltering == false && node.IsCloseSensitiveInformationFiltering == false)
                {
                    replaceStr = replaceStr.MaskingSensitiveInformation();
                    // Only Content and Intro are masked. A null or empty Intro is passed through
                    // as is, and Title, Keyword and Subheading are returned as stored.
                    newContent.Intro = !string.IsNullOrEmpty(newContent.Intro)
                        ? newContent.Intro.MaskingSensitiveInformation()
                        : newContent.Intro;
                }
            }
            // Whether comments are enabled is decided per article and site, so clients can hide
            // the comment box.
            var isEnableComment = articleCommentService.EnabledComment(contentId, node.SiteId);

            // Identifier here is the node's, while CustomContentId carries the article's own
            // Identifier. An exactly empty ExtendContent becomes an empty JObject. FeaturedImage
            // is null only when the stored value is null.
            var result = new
            {
                newContent.ContentId,
                isEnableComment,
                newContent.NodeId,
                node.Identifier,

                Title = Title(newContent),
                node.NodeName,
                newContent.Hits,
                newContent.PublishTime,
                Content = replaceStr,
                ExtendContent = newContent.ExtendContent == string.Empty ? new JObject() : ConverJson(newContent.ExtendContent),
                FeaturedImage = newContent.FeaturedImage == null ? null : stringExtensionsHelper.ToUrl(newContent.FeaturedImage).GetAbsoluteUrl(),
                node.MoldId,

                newContent.Keyword,
                newContent.Intro,
                newContent.Subheading,
                CustomContentId = newContent.Identifier

            };
            return JsonSuccessResult(result);
        }
        /// <summary>
        /// 获取资讯详情ById
        /// </summary>
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public IActionResult GetContentById(int contentId)
        {
            // The same approval filter as GetArticleById applies, but this action has no
            // ApiContentCache. It reads Node and Node.Mold through navigation properties instead
            // of service lookups, so both must be populated on the loaded entity.
            var content = Logic.GetEntity(x => x.Status == Status.Approve && x.ContentId == contentId);
            if (content == null) return JsonSuccessResult(new { });
            content.Content = content.Content.TrimStart().TrimStarString("&nbsp;",string.Empty);
            var replaceStr = PathHelper.ReplaceUploadPath(content.Content, true);
            // The extend fields come from the article's Node.Mold.ExtendFields rather than from a
            // ContentExtendFieldService query.
            content.ExtendContentObject.InitExtendContent(content.Node.Mold.ExtendFields, content.ExtendContent);
            var oldDomain = siteHelperBusiness.GetSiteUrl(content.Node.SiteId);
            replaceStr = replaceStr.Replace(@"/Content/_Common/Assets/UEditor/dialogs/attachment/fileTypeImages", oldDomain + @"/Content/_Common/Assets/UEditor/dialogs/attachment/fileTypeImages");

            // Unlike GetArticleById, this action applies no sensitive-information masking, so
            // Content and Intro are returned unmasked.
            var isEnableComment = articleCommentService.EnabledComment(contentId, content.Node.SiteId);
            // This projection is wider, including workflow fields such as Status, IsSubmited and
            // IsPushed. LinkUrl and FeaturedImage become null when null or empty, and absolute
            // URLs otherwise. A null NodeId is passed as 0 to GetPushSourceNodeDirectory.
            var result = new
            {
                content.ContentId,
                content.NodeId,
                content.Identifier,
                content.Title,
                content.TitleIntact,
                content.Subheading,
                content.TitleColor,
                content.TitleFontStyle,
                content.Node.NodeName,

                content.Hits,
                content.Inputter,
                content.UserNickName,
                content.SubmissionTime,
                content.StatusUpdateTime,
                content.PublishTime,
                MoldId = content.Node.MoldId,
                content.Intro,
                content.CreateTime,
                content.UpdateTime,
                content.Status,
                content.ContentRouteUrl,
                content.BelongSiteId,
                content.IsSubmited,
                content.IsPushed,
                content.Keyword,
                Content = replaceStr,
                isEnableComment,
                CustomContentId = content.Node.Identifier,
                LinkUrl = string.IsNullOrEmpty(content.LinkUrl) ? null : stringExtensionsHelper.ToUrl(content.LinkUrl).GetAbsoluteUrl(),
                FeaturedImage = string.IsNullOrEmpty(content.FeaturedImage) ? null : stringExtensionsHelper.ToUrl(content.FeaturedImage).GetAbsoluteUrl(),
                PushSourceNodeDirectory = GetPushSourceNodeDirectory(content.NodeId.GetValueOrDefault())
            };
            return JsonSuccessResult(result);
        }
        /// <summary>
        /// 去除编辑器图标
        /// </summary>
        [DisableValidateAntiForgeryToken]
        public string ReplaceImgUploadPath(string body)
        {
            // The regex removes whole img tags whose src or href points into the editor's
            // file-type icon folder. For example, an img tag with that folder's icon in src is
            // replaced by nothing. Matching is case-sensitive, so only the lowercase
            // "/content/_common/..." path matches. A null or empty body is returned unchanged.
            return !string.IsNullOrEmpty(body) ? Regex.Replace(body, @"<img[^>]*?((src|href)\s*=\s*(""|'))/content/_common/assets/ueditor/dialogs/attachment/fileTypeImages/[^>]*?>", string.Empty) : body;
        }

        /// <summary>
        /// 评论分页查询
        /// </summary>
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        public virtual IActionResult GetReplyPageList(int outputCount, int pageId, int sourceId, int replyId, string orderBy = "ReplyCount DESC, CommentId Desc")
        {
            // sourceId must be positive. replyId, outputCount and pageId are passed to the service
            // unchecked.
            if (sourceId <= 0)
                return JsonFailedResult(WebApiStatusCode.ArgumentError);

            // orderBy is client text that reaches the query as an ordering clause, so it is
            // checked before any data access. The default is "ReplyCount DESC, CommentId Desc".
            var validateResult = ContentApiValidationHelper.CheckOrder(orderBy);
            if (validateResult.Result == false)
                return JsonFailedResult(validateResult.StatusCode, validateResult.Message);

            var data = articleCommentService.GetReplyPageList(outputCount, pageId, sourceId, replyId, null, orderBy);
            // Page count and total item count are read from the paged result before projection, so
            // the response carries paging data alongside the items.
            var pageCount = data.PageCount;
            var totalCount = data.TotalItemCount;

            // The projection reads x.User.Avatar, so every returned comment must have its User
            // loaded. Content has its HTML stripped to plain text.
            var letterCommentList = data.Select(x => new
            {
                x.CommentId,
                x.NickName,
                x.ReplyCount,
                x.CreateTime,
                Content = x.Content.RemoveHtml(),
                Avatar = stringExtensionsHelper.ToUrl(x.User.Avatar).GetAbsoluteUrl()
            }).ToList();

            return JsonSuccessPageResult(letterCommentList, pageCount, totalCount);
        }

        /// <summary>
        /// 当前用户的信评论分页查询
        /// </summary>
        [HttpGet]
        [WeixinMiniProgramUserAuthorize]
        public virtual IActionResult GetCurrentUserReplyPageList(int outputCount, int pageId, int replyId, string orderBy = "ReplyCount DESC, CommentId Desc")
        {
            // A replyId of zero is accepted and only negatives are rejected. The query is scoped
            // to the current user's id rather than to a source article.
            if (replyId < 0)
                return JsonFailedResult(WebApiStatusCode.ReplyIdError);

            var validateResult = ContentApiValidationHelper.CheckOrder(orderBy);
            if (validateResult.Result == false)
                return JsonFailedResult(validateResult.StatusCode, validateResult.Message);

            var useid = WeixinMiniProgramContext.Current.User.UserId;
            var data = articleCommentService.GetReplyPageListByUserId(outputCount, pageId, replyId, useid, orderBy);
            // A null result returns a plain empty list, not a page result, so this response has no
            // page or total counts.
            if (data == null)
                return JsonSuccessResult(new List<object>());
            var pageCount = data.PageCount;
            var totalCount = data.TotalItemCount;

            var letterCommentList = data.Select(x => new
            {
                x.CommentId,
                x.NickName,
                x.ReplyCount,
                x.CreateTime,
                Content = x.Content.RemoveHtml(),
                Avatar = stringExtensionsHelper.ToUrl(x.User.Avatar).GetAbsoluteUrl()
            }).ToList();

            return JsonSuccessPageResult(letterCommentList, pageCount, totalCount);
        }

        /// <summary>
        /// 评论回复数据(所有不区分是否登录)查询
        /// </summary>
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        public virtual IActionResult GetLetterCommentReplyList(int outputCount, int sourceId, int replyId, string orderBy = "ReplyCount DESC, CommentId Desc")
        {
            // Both ids are checked. sourceId must be positive, and replyId must be zero or
            // greater.
            if (sourceId <= 0)
                return JsonFailedResult(WebApiStatusCode.ArgumentError);
            if (replyId < 0)
                return JsonFailedResult(WebApiStatusCode.ReplyIdError);

            var validateResult = ContentApiValidationHelper.CheckOrder(orderBy);
            if (validateResult.Result == false)
                return JsonFailedResult(validateResult.StatusCode, validateResult.Message);

            // All matching replies are returned as one plain list, materialised here with ToList,
            // and the response carries no page counts.
            var data = articleCommentService.GetLetterCommentALLReplyList(outputCount, sourceId, replyId, null, orderBy).ToList();
            if (data == null)
                return JsonSuccessResult(new List<object>());


            var letterCommentList = data.Select(x => new
            {
                x.CommentId,
                x.NickName,
                x.ReplyCount,
                x.CreateTime,
                Content = x.Content.RemoveHtml(),
                Avatar = stringExtensionsHelper.ToUrl(x.User.Avatar).GetAbsoluteUrl()
            }).ToList();
            return JsonSuccessResult(letterCommentList);
        }

        /// <summary>
        /// 我的评论列表
        /// </summary>
        [WeixinMiniProgramUserAuthorize]
        [HttpGet]
        [ContentApiValidation]
        public IActionResult MyCommentList(int siteId, int outputCount, int pageId = 1, string orderBy = "CreateTime desc", string title = "")
        {
            // The user id comes from the mini-program context, not from a parameter, so the list
            // is limited to the caller's own comments within siteId. A title filter is also passed
            // to the service.
            var userId = WeixinMiniProgramContext.Current.User.UserId;
            var comments = articleCommentService.GetMyCommentList(outputCount, pageId, userId, siteId, orderBy, title);

            var totalItemCount = comments.TotalItemCount;
            var pageCount = comments.PageCount;
            // The page is materialised with ToArray before projection. Each comment needs Article,
            // Article.Node and User loaded. status is included, so callers see each comment's
            // moderation state.
            var data = comments.ToArray().Select(x => new
            {
                x.CommentId,
                articleId = x.Article.ContentId,
                mold = x.Article.Node.MoldId,
                x.NickName,
                x.ReplyCount,
                x.CreateTime,
                status = x.Status,
                Content = x.Content.RemoveHtml(),
                Avatar = stringExtensionsHelper.ToUrl(x.User.Avatar).GetAbsoluteUrl(),
                x.Article.Title,
                FeaturedImage = x.Article.FeaturedImage == null ? null : stringExtensionsHelper.ToUrl(x.Article.FeaturedImage).GetAbsoluteUrl()
            }).ToList();
            return JsonSuccessPageResult(data, pageCount, totalItemCount);
        }

        /// <summary>
        /// 获取追评
        /// </summary>
        [HttpGet]
        [WeixinMiniProgramUserAuthorize]
        [ContentApiValidation]
        public IActionResult GetChildComment(int commentId)
        {
            // A missing comment gives QueryFailed. Only the comment's author may read its
            // follow-up comments, and anyone else gets CommentPermissionDenied.
            var com = articleCommentService.GetEntity(commentId);
            if (com == null)
                return JsonFailedResult(WebApiStatusCode.QueryFailed);
            if (com.UserId != WeixinMiniProgramContext.Current.User.UserId)
            {
                return this.JsonFailedResult(WebApiStatusCode.CommentPermissionDenied);
            }

            var userId = WeixinMiniProgramContext.Current.User.UserId;
            if (com.ReplyCount > 0)
            {
                // int.MaxValue is passed as the count, so every follow-up under this comment and
                // source is fetched. Enable marks which follow-ups belong to the current user.
                var dataList = articleCommentService.GetReplyList(int.MaxValue, com.SourceId, com.CommentId, userId).ToList().Select(x => new
                {
                    x.CommentId,
                    articleId = x.Article.ContentId,
                    mold = x.Article.Node.MoldId,
                    x.NickName,
                    x.ReplyCount,
                    x.CreateTime,
                    status = x.Status,
                    Content = x.Content.RemoveHtml(),
                    Enable = x.UserId == userId,
                    Avatar = stringExtensionsHelper.ToUrl(x.User.Avatar).GetAbsoluteUrl(),
                    x.Article.Title,
                    FeaturedImage = x.Article.FeaturedImage == null ? null : stringExtensionsHelper.ToUrl(x.Article.FeaturedImage).GetAbsoluteUrl()
                });
                // With replies present, a plain list is returned. With ReplyCount zero, a page
                // result with zero counts is returned instead, so clients must handle both shapes.
                return JsonSuccessResult(dataList);
            }
            else
                return JsonSuccessPageResult(Array.Empty<ArticleComment>(), 0, 0);
        }


        /// <summary>
        /// 删除评论
        /// </summary>
        [HttpGet]
        [WeixinMiniProgramUserAuthorize]
        public IActionResult DeleteComment(int letterCommentId)
        {
            // The id must be positive. A missing comment gives QueryFailed, and a comment owned by
            // someone else gives PermissionDenied.
            if (letterCommentId <= 0)
                return JsonFailedResult(WebApiStatusCode.IdError);

            var letterComment = articleCommentService.GetEntity(letterCommentId);
            if (letterComment == null)
                return JsonFailedResult(WebApiStatusCode.QueryFailed);

            int userid = WeixinMiniProgramContext.Current.User.UserId;
            if (letterComment.UserId != userid)
                return JsonFailedResult(WebApiStatusCode.PermissionDenied);

            // Deletion is soft: the status is set to Deleted and the entity is saved through
            // Modify, so the record stays in the store.
            letterComment.Status = CommentStatus.Deleted;
            articleCommentService.Modify(letterComment);
            return JsonSuccessResult(new { Data = true });
        }

        /// <summary>
        /// 根据标识符获取 图文信息。
        /// </summary>
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public virtual IActionResult GetImageTextList(string identifier, int siteId, int count, bool includeChildNodes = true, bool initExtendContent = false, string keyword = "", string orderBy = "")
        {
            List<Article> list = new List<Article>();
            // This first predicate requires a non-empty FeaturedImage. Together with a count of 1,
            // it picks at most one article that has an image to lead the list.
            Expression<Func<Article, bool>> predicateFeaturedImages = c => c.FeaturedImage.Length > 0;
            list = articleService.GetList(identifier, siteId, 1, includeChildNodes, false, orderBy, false, predicateFeaturedImages)?.ToList(); ;
            List<Article> ls = new List<Article>();
            if (list != null && list.Count > 0)
            {
                // picid is the ContentId of that single image article.
                int picid = list.Select(x => x.ContentId).ToList()[0];
                // The predicate is replaced rather than combined, so the second query only
                // excludes picid and no longer requires an image. With count 5, the list is one
                // image article followed by up to 4 others.
                predicateFeaturedImages = x => x.ContentId != picid;
                ls = articleService.GetList(identifier, siteId, count - 1, includeChildNodes, false, orderBy, false, predicateFeaturedImages).ToList();
            }
            else
            {
                // When no image article is found, GetContentData supplies up to count articles.
                // keyword is only used on this path.
                ls = GetContentData(identifier, count,  true, includeChildNodes, initExtendContent, keyword, orderBy).ToList();
            }
            // A null first query result is replaced with an empty list so that AddRange does not
            // throw.
            if (list == null)
                list = new List<Article>();
            list.AddRange(ls);
            // With initExtendContent, ExtendContent is added as JSON, and an exactly empty string
            // becomes an empty JObject. In both branches Take(count) caps the output, so a count
            // of 0 yields an empty list.
            if (initExtendContent)
            {
                var data = list.Select(x => new
                {
                    x.ContentId,
                    x.NodeId,
                    x.Title,
                    NodeName = x.Node.NodeName,
                    x.LinkUrl,
                    FeaturedImage = x.FeaturedImage == null ? null : stringExtensionsHelper.ToUrl(x.FeaturedImage).GetAbsoluteUrl(),
                    x.Author,
                    x.CopyFrom,
                    x.Hits,
                    x.PublishTime,
                    ExtendContent = x.ExtendContent == string.Empty ? new JObject() : ConverJson(x.ExtendContent)
                }).Take(count).ToList();
                return JsonSuccessResult(data);
            }
            else
            {
                var data = list.Select(x => new
                {
                    x.ContentId,
                    x.NodeId,
                    x.Title,
                    NodeName = x.Node.NodeName,
                    x.LinkUrl,
                    FeaturedImage = x.FeaturedImage == null ? null : stringExtensionsHelper.ToUrl(x.FeaturedImage).GetAbsoluteUrl(),
                    x.Author,
                    x.CopyFrom,
                    x.Hits,
                    x.PublishTime
                })
                    .Take(count).ToList();

                return JsonSuccessResult(data);
            }
        }

        /// <summary>
        /// 获取单篇内容信息的内容
        /// </summary>
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public IActionResult GetSinglePageNodeContent(string nodeIdentifier, int siteId)
        {
            // For a single-page node, the body is the node's Description. An unknown identifier
            // for the site gives a success result with an empty object.
            var data = nodeService.GetNodeByIdentifier(nodeIdentifier, siteId);
            if (data == null) return JsonSuccessResult(new { });
            var replaceStr = PathHelper.ReplaceUploadPath(data.Description, true);
            var result = new
            {
                data.NodeId,
                data.NodeName,
                Content = replaceStr
            };
            return JsonSuccessResult(result);
        }
    }
}
