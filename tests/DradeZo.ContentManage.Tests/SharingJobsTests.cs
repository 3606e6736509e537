using System.Linq;
using System.Threading;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.Controllers;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace DradeZo.ContentManage.Tests
{
    /// <summary>
    /// Sharing between the sites of the group: an article pushed from the seeded site to a second site, and used there.
    /// </summary>
    [Collection(nameof(ContentManageHost))]
    public class SharingJobsTests
    {
        private const int SecondSite = 910, SecondNode = 910;
        private readonly ContentManageHost host;

        public SharingJobsTests(ContentManageHost host)
        {
            this.host = host;
        }

        /// <summary>
        /// A second site with an article node "分站新闻" (its own nested tree)
        /// </summary>
        private void SeedSecondSite()
        {
            using var scope = host.Request();
            var common = scope.ServiceProvider.GetRequiredService<CommonDbContext>();
            if (common.Sites.Any(s => s.SiteId == SecondSite))
            {
                return;
            }
            common.Sites.Add(new Site { SiteId = SecondSite, SiteName = "分站", SiteTitle = "分站", Identifier = "branch", Enable = true, FrontEnable = true, Order = 9, AdministratorId = 1 });
            common.AdministratorSiteRelations.Add(new AdministratorSiteRelation { AdministratorId = 1, SiteId = SecondSite });
            common.SaveChanges();
            var content = scope.ServiceProvider.GetRequiredService<ContentManageDbContext>();
            var news = content.Nodes.AsNoTracking().Single(n => n.NodeId == 1);
            content.Nodes.Add(new Node { NodeId = SecondNode, SiteId = SecondSite, NodeName = "分站新闻", Identifier = "branch-news", MoldId = news.MoldId, Left = 1, Right = 2, Depth = 0, ShowOnMenu = true,
                ListPageRouteRule = news.ListPageRouteRule, ContentPageRouteRule = news.ContentPageRouteRule });
            content.SaveChanges();
            scope.ServiceProvider.GetRequiredService<CachedTreeSubordinateLogic<Node, NodeRepository>>().ClearCache();
        }

        private int CreateArticle(string title)
        {
            using var scope = host.Request(query: "?superordinateId=1");
            var message = Assert.IsAssignableFrom<MessageResult>(scope.Controller<ArticleController>("Create").Create(new Article { Title = title, NodeId = 1, Status = Status.Approve, Content = "<p>" + title + "</p>" }));
            Assert.True(message.MessageType == MessageType.Success, message.Message);
            return scope.ServiceProvider.GetRequiredService<ContentManageDbContext>().Set<Article>().Where(a => a.Title == title).Select(a => a.ContentId).Single();
        }

        private Article CopyIn(int node, int sourceId)
        {
            using var scope = host.Request();
            return scope.ServiceProvider.GetRequiredService<ContentManageDbContext>().Set<Article>().AsNoTracking().SingleOrDefault(a => a.NodeId == node && a.SourceId == sourceId);
        }

        [Fact]
        public void ArticlePushedToASecondSiteArrivesThereForAudit()
        {
            SeedSecondSite();
            var id = CreateArticle("推送稿");

            using (var scope = host.Request())
            {
                var model = new Article { ContentId = id, NodeId = 1, Title = "推送稿", Content = "<p>推送稿</p>", Status = Status.PendingAudit, SourceType = SourceType.Push };
                var result = scope.Controller<ArticlePushController>("Push").Push(model, new PushViewModel { PushSiteNodeList = $"0_{SecondSite}_{SecondNode}", SentToTargetNodeDirectorys = "分站 >> 分站新闻" });
                Assert.Equal(MessageType.Success, Assert.IsAssignableFrom<MessageResult>(result).MessageType);
            }
            for (var i = 0; i < 100 && CopyIn(SecondNode, id) == null; i++)
            {
                Thread.Sleep(100);
            }

            var copy = CopyIn(SecondNode, id);
            Assert.NotNull(copy);
            Assert.Equal(("推送稿", Status.PendingAudit, SourceType.Push), (copy.Title, copy.Status, copy.SourceType));
            Assert.Equal(1, copy.SourceSiteId);
        }
    
        [Fact]
        public void SecondSiteUsesAnApprovedArticleOnceIntoItsNode()
        {
            SeedSecondSite();
            var id = CreateArticle("采用稿");
            MessageResult Use()
            {
                using var scope = host.Request(query: $"?targetNodeIds={SecondNode}");
                // The second site's back office (the host's middleware takes the site from the request's domain)
                SiteContext.Current.SiteId = SecondSite;
                return Assert.IsAssignableFrom<MessageResult>(scope.Controller<ArticleUseController>("BatchUse").BatchUse(new[] { id }, (int)Status.Approve));
            }

            var used = Use();

            Assert.True(used.MessageType == MessageType.Success, used.Message + used.DetailsMessage);
            var copy = CopyIn(SecondNode, id);
            Assert.Equal(("采用稿", Status.Approve), (copy.Title, copy.Status));
            var again = Use();
            Assert.NotEqual(MessageType.Success, again.MessageType);
            Assert.Contains("不可重复采用", again.DetailsMessage);
        }
    }
}
