using DradeZo.Foundation.Mvc;
using DradeZo.Modules.ContentManage.Models;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Modules.ContentManage.Services;
using Microsoft.Extensions.DependencyInjection;
using Xunit;
using ArticleController = DradeZo.Modules.ContentManage.Admin.Controllers.ArticleController;
using FrontArticleController = DradeZo.Modules.ContentManage.Controllers.ArticleController;
using AjaxController = DradeZo.Modules.ContentManage.Controllers.AjaxController;
using AdminSpecialController = DradeZo.Modules.ContentManage.Admin.Controllers.SpecialController;
using FrontSpecialController = DradeZo.Modules.ContentManage.Controllers.SpecialController;

namespace DradeZo.ContentManage.Tests
{
    /// <summary>
    /// The front pages behind the licence: a special created and disabled in the back office, an article's content page,
    /// each giving its model and template; a member's likes and browse history.
    /// </summary>
    [Collection(nameof(ContentManageHost))]
    public class FrontJobsTests
    {
        private readonly ContentManageHost host;

        public FrontJobsTests(ContentManageHost host)
        {
            this.host = host;
        }

        private IActionResult Front(int id)
        {
            using var request = host.Request("visitor", false);
            return request.Controller<FrontSpecialController>("Index").Index(id);
        }

        [Fact]
        public void SpecialCreatedInTheBackOfficeIsShownWithItsTemplateUntilDisabled()
        {
            using (var request = host.Request(query: "?superordinateId=1"))
            {
                var special = new Special
                {
                    SiteId = 1, SpecialName = "春节专题", Identifier = "spring", SpecialType = SpecialType.Content, Enable = true,
                    SpecialPageRoute = "{Identifier}{?_{pageid}}", SpecialSectionPageRouteRule = "{Identifier}/{SpecialSectionIdentifier}{?_{pageid}}",
                    SpecialViewPath = "ContentManage/Special/专题页.cshtml"
                };
                var created = Assert.IsAssignableFrom<MessageResult>(request.Controller<AdminSpecialController>("Create").Create(special));
                Assert.True(created.MessageType == MessageType.Success, created.Message);
            }
            // (the request's context is still in use: Create updates the special's address in the background)
            var id = (int)host.Scalar("SELECT \"SpecialId\" FROM \"PE_ContentManage_Special\" WHERE \"Identifier\" = 'spring'");

            var view = Assert.IsType<ViewResult>(Front(id));
            Assert.Equal("~/Views/Templates/ContentManage/Special/专题页.cshtml", view.ViewName);
            Assert.Equal("春节专题", Assert.IsAssignableFrom<Special>(view.Model).SpecialName);

            using (var request = host.Request())
            {
                request.Controller<AdminSpecialController>("DisableSpecial").DisableSpecial(id);
            }
            Assert.IsType<NotFoundResult>(Front(id));
        }
    
        [Fact]
        public void ArticleContentPageGivesTheArticleAndItsTemplateOnlyUnderItsOwnNode()
        {
            // In a site of its own (the seeded node's lists stay as the other tests expect them)
            SharingJobsTests.SeedSites(host);
            const int node = SharingJobsTests.SourceNode;
            int id;
            using (var request = SharingJobsTests.Request(host, SharingJobsTests.SourceSite, $"?superordinateId={node}"))
            {
                var article = new Article { Title = "内容页稿", NodeId = node, Status = Status.Approve, Content = "<p>第一页</p>_ueditor_page_break_tag_<p>第二页</p>", ContentViewPath = "ContentManage/Article/内容页-文章.cshtml" };
                Assert.Equal(MessageType.Success, Assert.IsAssignableFrom<MessageResult>(request.Controller<ArticleController>("Create").Create(article)).MessageType);
                id = article.ContentId;
            }
            IActionResult Page(int nodeId, string pageId)
            {
                using var request = host.Request("visitor", false);
                return request.Controller<FrontArticleController>("Index").Index(nodeId, id, null, pageId, null);
            }

            var view = Assert.IsType<ViewResult>(Page(node, "2"));
            Assert.Equal("~/Views/Templates/ContentManage/Article/内容页-文章.cshtml", view.ViewName);
            Assert.Equal("内容页稿", Assert.IsAssignableFrom<Article>(view.Model).Title);
            Assert.IsType<NotFoundResult>(Page(node, "3"));
            Assert.IsType<NotFoundResult>(Page(1, "1"));
        }
    
        [Fact]
        public void ANodeListFilteredByAValueIsCachedForThatValueOnly()
        {
            SharingJobsTests.SeedSites(host);
            const int node = SharingJobsTests.SourceNode;
            using (var request = SharingJobsTests.Request(host, SharingJobsTests.SourceSite, $"?superordinateId={node}"))
            {
                foreach (var title in new[] { "筛选稿甲", "筛选稿乙" })
                {
                    request.Controller<ArticleController>("Create").Create(new Article { Title = title, NodeId = node, Status = Status.Approve, Content = "<p>" + title + "</p>" });
                }
            }
            string List(string title)
            {
                using var request = SharingJobsTests.Request(host, SharingJobsTests.SourceSite);
                return Assert.Single(request.ServiceProvider.GetRequiredService<ArticleService>().GetList("news" + node, 10, where: a => a.Title == title)).Title;
            }

            Assert.Equal("筛选稿甲", List("筛选稿甲"));
            Assert.Equal("筛选稿乙", List("筛选稿乙"));
        }
    
        [Fact]
        public void MemberLikesAnArticleOnceAndTakesTheLikeBack()
        {
            SharingJobsTests.SeedSites(host);
            const int node = SharingJobsTests.SourceNode;
            host.Scalar("INSERT INTO \"PE_Common_User\" (\"UserName\", \"NickName\", \"Status\", \"RegisterTime\") VALUES ('liker', 'liker', 0, now())");
            int id;
            using (var request = SharingJobsTests.Request(host, SharingJobsTests.SourceSite, $"?superordinateId={node}"))
            {
                var article = new Article { Title = "点赞稿", NodeId = node, Status = Status.Approve, Content = "<p>点赞稿</p>" };
                request.Controller<ArticleController>("Create").Create(article);
                id = article.ContentId;
            }
            string Member(System.Func<FrontArticleController, ActionResult> action)
            {
                using var request = host.Request("liker", false);
                return Newtonsoft.Json.JsonConvert.SerializeObject(Assert.IsType<JsonResult>(action(request.Controller<FrontArticleController>("AjaxAddLike"))).Value);
            }
            object Likes() => host.Scalar("SELECT \"Likes\" FROM \"PE_ContentManage_Article\" WHERE \"ContentId\" = @id", ("id", id));

            Assert.Contains("点赞成功", Member(c => c.AjaxAddLike(id)));
            Assert.Contains("您已点赞过这篇内容", Member(c => c.AjaxAddLike(id)));
            Assert.Equal(1, Likes());
            Assert.Contains("\"IsLike\":true", Member(c => c.AjaxGetLikeAndFavorite(id)));

            Assert.Contains("取消点赞成功", Member(c => c.AjaxAddLike(id, true)));
            Assert.Equal(0, Likes());
            Assert.Contains("\"IsLike\":false", Member(c => c.AjaxGetLikeAndFavorite(id)));
        }
    
        [Fact]
        public void ReadingAnArticleCountsItsHitsAndItsNodesTrafficAndKeepsTheMembersBrowseHistory()
        {
            SharingJobsTests.SeedSites(host);
            const int node = SharingJobsTests.SourceNode;
            var reader = (int)host.Scalar("INSERT INTO \"PE_Common_User\" (\"UserName\", \"NickName\", \"Status\", \"RegisterTime\") VALUES ('browser', 'browser', 0, now()) RETURNING \"UserId\"");
            int id;
            using (var request = SharingJobsTests.Request(host, SharingJobsTests.SourceSite, $"?superordinateId={node}"))
            {
                var article = new Article { Title = "浏览稿", NodeId = node, Status = Status.Approve, Content = "<p>浏览稿</p>" };
                request.Controller<ArticleController>("Create").Create(article);
                id = article.ContentId;
            }
            int Read(string userName)
            {
                using var request = host.Request(userName, false);
                var result = Assert.IsType<JsonResult>(request.Controller<AjaxController>("GetAndUpdate").GetAndUpdate("article", id, "true", node));
                return Assert.IsType<DataCallBackObject<int>>(result.Value).Data;
            }

            Assert.Equal(1, Read("browser"));
            Assert.Equal(2, Read("visitor"));

            Assert.Equal(1L, host.Scalar("SELECT count(*) FROM \"PE_ContentManage_UserBrowseRecord\" WHERE \"ContentId\" = @id", ("id", id)));
            Assert.Equal(reader, host.Scalar("SELECT \"UserId\" FROM \"PE_ContentManage_UserBrowseRecord\" WHERE \"ContentId\" = @id", ("id", id)));
            // The node's traffic, counted in memory, is written when the counts are flushed
            using (var request = host.Request())
            {
                request.ServiceProvider.GetRequiredService<NodeTrafficService>().Flush();
            }
            Assert.Equal(2, host.Scalar("SELECT \"PcPvCount\" FROM \"PE_ContentManage_NodeTraffic\" WHERE \"NodeId\" = @node AND \"RecordDate\" = current_date", ("node", node)));
        }
    }
}
