using DradeZo.Foundation.Mvc;
using DradeZo.Modules.ContentManage.Models;
using Microsoft.AspNetCore.Mvc;
using Xunit;
using ArticleController = DradeZo.Modules.ContentManage.Admin.Controllers.ArticleController;
using FrontArticleController = DradeZo.Modules.ContentManage.Controllers.ArticleController;
using AdminSpecialController = DradeZo.Modules.ContentManage.Admin.Controllers.SpecialController;
using FrontSpecialController = DradeZo.Modules.ContentManage.Controllers.SpecialController;

namespace DradeZo.ContentManage.Tests
{
    /// <summary>
    /// The front pages behind the licence: a special created and disabled in the back office, an article's content page;
    /// each gives its model and template.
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
    }
}
