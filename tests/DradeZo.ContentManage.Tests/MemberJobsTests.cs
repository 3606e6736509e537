/*
 * Tests members' favourites, comments and submissions on the front in site 940. The constructor
 * seeds that site once with node 940, a configuration enabling comments and submissions, and three
 * members. Member opens a front request as a named user and sets SiteContext.Current.SiteId to
 * 940, so each action runs against that site. PublishedArticle creates an approved article there
 * through the back office, and results are read as JSON text or straight from the article table's
 * columns. The comment test turns on the host's captcha stub and switches it off again in finally,
 * so later tests find a failing captcha.
 */
using System;
using System.Linq;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Stubs.Captcha;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using Xunit;
using AdminArticleController = DradeZo.Modules.ContentManage.Admin.Controllers.ArticleController;
using ArticleCommentController = DradeZo.Modules.ContentManage.Admin.Controllers.ArticleCommentController;
using FrontArticleController = DradeZo.Modules.ContentManage.Controllers.ArticleController;
using HomeController = DradeZo.Modules.ContentManage.Controllers.HomeController;

namespace DradeZo.ContentManage.Tests
{
    /// <summary>
    /// A member's favourites, comments and submissions on the front, in a site of its own (940, whose settings allow
    /// comments and submissions) with a node of its own open to every member group.
    /// </summary>
    [Collection(nameof(ContentManageHost))]
    public class MemberJobsTests
    {
        /// <summary>
        /// The site and its node share the id 940, apart from the seeded site 1.
        /// </summary>
        private const int MemberSite = 940, MemberNode = 940;
        private readonly ContentManageHost host;

        public MemberJobsTests(ContentManageHost host)
        {
            this.host = host;
            using var scope = host.Request();
            var common = scope.ServiceProvider.GetRequiredService<CommonDbContext>();
            // Seeding is skipped when site 940 already exists, because the shared database keeps
            // it from the first test class instance.
            if (common.Sites.Any(s => s.SiteId == MemberSite))
            {
                return;
            }
            var content = scope.ServiceProvider.GetRequiredService<ContentManageDbContext>();
            // Node 1 is read without tracking to copy its mold and its list and content route
            // rules onto node 940.
            var news = content.Nodes.AsNoTracking().Single(n => n.NodeId == 1);
            SharingJobsTests.AddSite(common, MemberSite, "会员站");
            // Left 1, Right 2 and Depth 0 make node 940 a lone root of its tree. It allows
            // comments and contributions from every user group.
            content.Nodes.Add(new Node { NodeId = MemberNode, SiteId = MemberSite, NodeName = "会员投稿", Identifier = "member" + MemberNode, MoldId = news.MoldId, Left = 1, Right = 2, Depth = 0, ShowOnMenu = true,
                EnabledComment = true, UserGroupContributePurviewType = UserGroupContributePurviewType.All, ListPageRouteRule = news.ListPageRouteRule, ContentPageRouteRule = news.ContentPageRouteRule });
            content.Set<SiteContentManageConfig>().Add(new SiteContentManageConfig { SiteId = MemberSite, EnabledComment = true, EnableUserContribute = true });
            foreach (var name in new[] { "site940collector", "site940commenter", "site940contributor" })
            {
                // The three members go straight into the user table with Status 0.
                host.Scalar("INSERT INTO \"PE_Common_User\" (\"UserName\", \"NickName\", \"Status\", \"RegisterTime\") VALUES (@name, @name, 0, now())", ("name", name));
            }
            // Both contexts are saved, and then the node, site and site-configuration caches are
            // cleared so later requests read the new rows.
            common.SaveChanges();
            content.SaveChanges();
            scope.ServiceProvider.GetRequiredService<CachedTreeSubordinateLogic<Node, NodeRepository>>().ClearCache();
            scope.ServiceProvider.GetRequiredService<SiteLogic>().ClearCache();
            scope.ServiceProvider.GetRequiredService<GenericCachedRepository<SiteContentManageConfig, ContentManageDbContext>>().ClearCache();
        }

        /// <summary>
        /// Creates an approved article with comments enabled in node 940 through the back office
        /// and returns the ContentId that Create filled in.
        /// </summary>
        private int PublishedArticle(string title)
        {
            using var request = SharingJobsTests.Request(host, MemberSite, $"?superordinateId={MemberNode}");
            var article = new Article { Title = title, NodeId = MemberNode, Status = Status.Approve, EnabledComment = true, Content = "<p>" + title + "</p>" };
            Assert.Equal(MessageType.Success, Assert.IsAssignableFrom<MessageResult>(request.Controller<AdminArticleController>("Create").Create(article)).MessageType);
            return article.ContentId;
        }

        /// <summary>
        /// A front request of the member on the site 940
        /// </summary>
        private IServiceScope Member(string userName)
        {
            // The site is set on SiteContext.Current after the scope opens, so that this request
            // runs on site 940. The caller disposes the scope.
            var scope = host.Request(userName, false);
            SiteContext.Current.SiteId = MemberSite;
            return scope;
        }

        /// <summary>
        /// Asserts a JsonResult and serializes its value to text for Contains checks.
        /// </summary>
        private static string Json(IActionResult result) => JsonConvert.SerializeObject(Assert.IsType<JsonResult>(result).Value);

        /// <summary>
        /// The column name is interpolated into the SQL, so callers pass only fixed column names.
        /// </summary>
        private object Column(string column, int id) => host.Scalar($"SELECT \"{column}\" FROM \"PE_ContentManage_Article\" WHERE \"ContentId\" = @id", ("id", id));

        [Fact]
        public void MemberFavouritesAnArticleOnceAndRemovesTheFavourite()
        {
            var id = PublishedArticle("会员站收藏稿");
            string Favorite(string isFavorite)
            {
                using var request = Member("site940collector");
                return Json(request.Controller<FrontArticleController>("AjaxAddFavorite").AjaxAddFavorite(id, isFavorite));
            }
            string State()
            {
                using var request = Member("site940collector");
                return Json(request.Controller<FrontArticleController>("AjaxGetLikeAndFavorite").AjaxGetLikeAndFavorite(id));
            }

            Assert.Contains("收藏成功", Favorite(null));
            // A null isFavorite adds a favourite. A second add is refused, and Favorites stays at
            // 1.
            Assert.Contains("您已收藏过这篇内容", Favorite(null));
            Assert.Equal(1, Column("Favorites", id));
            Assert.Contains("\"IsFavorite\":true", State());
            using (var request = Member("site940collector"))
            {
                Assert.Equal("会员中心收藏列表", Assert.IsType<ViewResult>(request.Controller<HomeController>("MyFavoriteList").MyFavoriteList()).ViewName);
            }

            // "true" removes the favourite. A second removal is refused, and the count goes back
            // to 0.
            Assert.Contains("取消收藏成功", Favorite("true"));
            Assert.Contains("您没有收藏过这篇内容", Favorite("true"));
            Assert.Equal(0, Column("Favorites", id));
            Assert.Contains("\"IsFavorite\":false", State());
            using (var request = Member("site940collector"))
            {
                // Id -1 matches no published content, so favouriting it is refused.
                Assert.Contains("该内容未发布，无法收藏", Json(request.Controller<FrontArticleController>("AjaxAddFavorite").AjaxAddFavorite(-1, null)));
            }
        }

        [Fact]
        public void MembersCommentWaitsForReviewAndIsListedOnceApproved()
        {
            var id = PublishedArticle("会员站评论稿");
            // The host's ICaptchaClient is the stub. It is cast to reach its Passes flag, which is
            // false until set.
            var captcha = (UnavailableCaptchaClient)host.Services.GetRequiredService<ICaptchaClient>();
            string Post(string text)
            {
                using var request = Member("site940commenter");
                // AjaxAddComment is asynchronous, so the synchronous helper blocks on it with
                // GetAwaiter().GetResult().
                return Json(request.Controller<FrontArticleController>("AjaxAddComment").AjaxAddComment(new ArticleComment { SourceId = id, Content = text }, 0).GetAwaiter().GetResult());
            }
            string[] Listed()
            {
                using var request = host.Request("visitor", false);
                SiteContext.Current.SiteId = MemberSite;
                // Lists the article's comments as visitor on site 940 and keeps only their text.
                return request.ServiceProvider.GetRequiredService<ArticleCommentService>().GetReplyList(10, id, 0, 0).Select(c => c.Content).ToArray();
            }

            // While Passes is false, the first post fails the captcha check.
            Assert.Contains("输入的验证码和系统产生的不一致", Post("好文章"));
            captcha.Passes = true;
            try
            {
                // Content made only of whitespace is refused as empty.
                Assert.Contains("评论内容不能为空", Post("  "));
                // {"Code":0} is the whole reply for an accepted comment.
                Assert.Equal("{\"Code\":0}", Post("好文章"));
                // A comment posted right after an accepted one is refused as too frequent.
                Assert.Contains("评论过于频繁", Post("再评一次"));
            }
            finally
            {
                captcha.Passes = false;
            }
            // The accepted comment awaits review: the article's flag is set and nothing is listed
            // yet.
            Assert.True((bool)Column("AnyPendingAuditComment", id));
            Assert.Empty(Listed());

            // Status 0 picks out the pending comment on this article so that it can be approved.
            var commentId = (int)host.Scalar("SELECT \"CommentId\" FROM \"PE_ContentManage_ArticleComment\" WHERE \"SourceId\" = @id AND \"Status\" = 0", ("id", id));
            using (var request = SharingJobsTests.Request(host, MemberSite))
            {
                request.Controller<ArticleCommentController>("Approve").Approve(commentId);
            }
            // After approval, only the accepted text is listed.
            Assert.Equal(new[] { "好文章" }, Listed());
            using (var request = Member("visitor"))
            {
                // The comment page uses the shared _Common template, not a site template.
                var page = Assert.IsType<ViewResult>(request.Controller<FrontArticleController>("Comment").Comment(id));
                Assert.Equal("~/Views/Templates/_Common/ContentManage/Article/文章评论列表页.cshtml", page.ViewName);
            }
        }

        [Fact]
        public void MembersSubmissionLandsPendingAudit()
        {
            using (var request = Member("site940contributor"))
            {
                // Without a NodeId the submission is refused with an ErrorResult before anything
                // is stored.
                var noNode = request.Controller<FrontArticleController>("OnlineSubmission").OnlineSubmission(new Article { Title = "无节点投稿", Content = "<p>投稿</p>" });
                Assert.Equal("请先选择节点！", Assert.IsType<ErrorResult>(noNode).Message);

                // The request passes Status.Approve, yet the stored article must be PendingAudit,
                // with source UserSubmit and the member as its owner. Success redirects to
                // MySubmissionList.
                var result = request.Controller<FrontArticleController>("OnlineSubmission").OnlineSubmission(new Article { Title = "会员投稿", NodeId = MemberNode, Status = Status.Approve, Content = "<p>投稿</p>" });
                Assert.Equal("MySubmissionList", Assert.IsType<RedirectToActionResult>(result).ActionName);
            }
            using var scope = host.Request();
            var article = scope.ServiceProvider.GetRequiredService<ContentManageDbContext>().Set<Article>().AsNoTracking().Single(a => a.Title == "会员投稿");
            Assert.Equal(Status.PendingAudit, article.Status);
            Assert.Equal(SourceType.UserSubmit, article.SourceType);
            var contributor = (int)host.Scalar("SELECT \"UserId\" FROM \"PE_Common_User\" WHERE \"UserName\" = 'site940contributor'");
            Assert.Equal(contributor, article.UserId);
        }
    }
}
