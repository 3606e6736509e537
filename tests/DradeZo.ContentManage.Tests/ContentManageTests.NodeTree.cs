using System;
using System.Linq;
using System.Threading.Tasks;
using DradeZo.Foundation.Html;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.Controllers;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Xunit;

namespace DradeZo.ContentManage.Tests
{
    /// <summary>
    /// Logic, node trees and home, behind the licence check: called directly in a scope whose request is the super
    /// administrator's on a second site (it takes nothing from other sites, so the site-group tests do not see it).
    /// </summary>
    public partial class ContentManageTests
    {
        private IServiceScope AdminScope(out Site site)
        {
            var scope = host.Services.CreateScope();
            var services = scope.ServiceProvider;
            services.GetRequiredService<IHttpContextAccessor>().HttpContext = new DefaultHttpContext { RequestServices = services };
            var common = services.GetRequiredService<CommonDbContext>();
            site = common.Sites.FirstOrDefault(s => s.Identifier == "second");
            if (site == null)
            {
                site = new Site { SiteName = "第二站点", SiteTitle = "第二站点", Identifier = "second", Enable = true, FrontEnable = true, Order = 2 };
                common.Sites.Add(site);
                common.SaveChanges();
            }
            SiteContext.Current.SiteId = site.SiteId;
            SiteContext.Current.Admin = new AdminIdentity(common.Administrators.Single(a => a.AdministratorName == "admin"), true);
            return scope;
        }

        private static Node AddNode(IServiceProvider services, Site site, string name, Node parent = null, NodeType type = NodeType.Content)
        {
            var mold = services.GetRequiredService<ContentManageDbContext>().ContentMolds.First(m => m.MoldType == MoldType.Article);
            var identifier = name + Guid.NewGuid().ToString("N").Substring(0, 8);
            var node = new Node { SiteId = site.SiteId, NodeName = name, Identifier = identifier, NodeType = type, MoldId = mold.MoldId };
            var nodeLogic = services.GetRequiredService<NodeLogic>();
            nodeLogic.Add(parent?.NodeId, 0, null, site.SiteId, node);
            // As the node editor does after the insert: the node's address from its route rule, written by SQL and read back
            nodeLogic.UpdateNodeRouteUrl(nodeLogic.GetEntityAsNoTracking(node.NodeId));
            services.GetRequiredService<ContentManageDbContext>().Entry(node).Reload();
            return nodeLogic.GetEntity(node.NodeId);
        }

        private static Article AddArticle(IServiceProvider services, Site site, Node node, string title, int? actualContentId = null)
        {
            var article = new Article
            {
                Title = title, NodeId = node.NodeId, BelongSiteId = site.SiteId, Status = Status.Approve, PublishTime = DateTime.Now, CreateTime = DateTime.Now,
                UpdateTime = DateTime.Now, Inputter = "admin", ContentRouteUrl = "content_" + Guid.NewGuid().ToString("N").Substring(0, 8), ActualContentId = actualContentId
            };
            services.GetRequiredService<ArticleLogic>().Add(article);
            return article;
        }

        [Fact]
        public void NodeTreesListTheSitesNodesWithTheirParents()
        {
            using var scope = AdminScope(out var site);
            var services = scope.ServiceProvider;
            var nodeLogic = services.GetRequiredService<NodeLogic>();
            var root = AddNode(services, site, "频道");
            var first = AddNode(services, site, "子栏目一", root);
            var second = AddNode(services, site, "子栏目二", root);
            var grandchild = AddNode(services, site, "孙栏目", first);

            // The tree grid: the site's whole tree in order, each node under its parent, and the count of what it lists.
            var tree = nodeLogic.GetTreeList(new TreeGridParameters(), site.SiteId).Where(n => n.Left >= root.Left && n.Right <= nodeLogic.GetEntity(root.NodeId).Right).ToList();
            Assert.Equal(new[] { "频道", "子栏目一", "孙栏目", "子栏目二" }, tree.Select(n => n.NodeName));
            Assert.Equal(new int?[] { null, root.NodeId, first.NodeId, root.NodeId }, tree.Select(n => n.ParentId));
            Assert.Equal(nodeLogic.GetTreeList(new TreeGridParameters(), site.SiteId).Count, nodeLogic.GetTotalItemCount(new TreeGridParameters(), site.SiteId));

            // One level down: the children only, without the parent the filter of ancestors would add.
            root = nodeLogic.GetEntity(root.NodeId);
            var children = nodeLogic.GetFilterSubNodeListItems(site.SiteId, null, n => n.Left > root.Left && n.Right < root.Right && n.Depth == root.Depth + 1).ToList();
            Assert.Equal(new[] { first.NodeId, second.NodeId }, children.Select(n => n.TreeParentNodeId));

            // The selector's menu puts each node after its parent whatever order the nodes come in.
            var menu = nodeLogic.BuildTreeNodeMenuNodesList(new[] { grandchild, second, first, root }.Select(n => nodeLogic.GetEntity(n.NodeId)), "Article").ToList();
            Assert.Equal(new[] { root.NodeId, second.NodeId, first.NodeId, grandchild.NodeId }, menu.Select(n => n.TreeParentNodeId));
        }

        [Fact]
        public void ArchivingAContentArchivesItsCopiesAndRecoveringItRecoversThem()
        {
            using var scope = AdminScope(out var site);
            var services = scope.ServiceProvider;
            var articleLogic = services.GetRequiredService<ArticleLogic>();
            var helper = services.GetRequiredService<BaseContentLogicHelper>();
            var article = AddArticle(services, site, AddNode(services, site, "归档源"), "有副本的文章");
            var copy = AddArticle(services, site, AddNode(services, site, "归档副本"), "有副本的文章", article.ContentId);

            var main = articleLogic.GetEntity(article.ContentId);
            main.Archived = true;
            main.VirtualNodeIds = articleLogic.GetVirtualNodeId(main.ContentId);
            articleLogic.Modify(main);
            helper.SendVirtualContent(main, Status.Filing);
            Assert.True(articleLogic.GetEntityAsNoTracking(copy.ContentId).Archived);

            main.Archived = false;
            articleLogic.Modify(main);
            helper.SendVirtualContent(main, Status.Filing);
            Assert.False(articleLogic.GetEntityAsNoTracking(copy.ContentId).Archived);
        }

        [Fact]
        public void SavingAnArticleRecordsOneHistoryEntry()
        {
            using var scope = AdminScope(out var site);
            var services = scope.ServiceProvider;
            var article = AddArticle(services, site, AddNode(services, site, "历史"), "改之前");

            var articleLogic = services.GetRequiredService<ArticleLogic>();
            var entity = articleLogic.GetEntity(article.ContentId);
            entity.Title = "改之后";
            articleLogic.Modify(entity);

            Assert.Equal("改之后", articleLogic.GetEntityAsNoTracking(article.ContentId).Title);
            Assert.Equal(1L, host.Scalar("SELECT count(*) FROM \"PE_ContentManage_ArticleHistory\" WHERE \"SourceId\" = @id", ("id", article.ContentId)));
        }

        [Fact]
        public void RecentUpdatesOfANodeListItsChildNodesContentUnderItsRouteAndASinglePageItself()
        {
            using var scope = AdminScope(out var site);
            var services = scope.ServiceProvider;
            var root = AddNode(services, site, "最近更新");
            var child = AddNode(services, site, "最近更新子栏目", root);
            var article = AddArticle(services, site, child, "子栏目的文章");
            var extend = services.GetRequiredService<NodeServiceExtend>();

            var item = Assert.Single(extend.GetContentByNodeId(root.NodeId, 5));
            Assert.Equal(article.ContentId, item.ContentId);
            Assert.EndsWith("/" + root.NodeRouteUrl + "__" + article.ContentRouteUrl, item.Url);

            var single = AddNode(services, site, "单页", type: NodeType.Single);
            var page = Assert.Single(extend.GetContentByNodeId(single.NodeId, 5));
            Assert.Equal((single.NodeId, "单页", "/" + single.NodeRouteUrl), (page.ContentId, page.Title, page.Url));
        }

        [Fact]
        public async Task AnAddressNamingTheNodeBeforeTheSeparatorReachesTheContentPage()
        {
            string url;
            using (var scope = AdminScope(out _))
            {
                var services = scope.ServiceProvider;
                var news = services.GetRequiredService<NodeLogic>().GetEntity(n => n.SiteId == 1 && n.Identifier == "news");
                // A draft, so the seeded node's lists stay as the other tests expect them
                var article = new Article
                {
                    Title = "节点在前的地址", NodeId = news.NodeId, BelongSiteId = 1, Status = Status.Draft, PublishTime = DateTime.Now, CreateTime = DateTime.Now,
                    UpdateTime = DateTime.Now, Inputter = "admin", ContentRouteUrl = "content_" + Guid.NewGuid().ToString("N").Substring(0, 8)
                };
                services.GetRequiredService<ArticleLogic>().Add(article);
                url = "/" + news.NodeRouteUrl.TrimEnd('/') + "__" + article.ContentRouteUrl;
            }

            // The content page is the licensed one: reaching it means the address was routed to the article
            await AssertRefusedByTheLicence(await host.Client.GetAsync(url));
        }

        [Fact]
        public void StatisticEditorOffersEachContentTypesPublishYearsNewestFirstAndTheNodes()
        {
            using var scope = AdminScope(out var site);
            var services = scope.ServiceProvider;
            var node = AddNode(services, site, "统计年份");
            var older = AddArticle(services, site, node, "往年的文章");
            services.GetRequiredService<ArticleLogic>().BatchUpdate(a => a.ContentId == older.ContentId, a => new Article { PublishTime = new DateTime(2001, 5, 1) });
            AddArticle(services, site, node, "今年的文章");
            var controller = ActivatorUtilities.CreateInstance<ContentManageStatisticController>(services);
            controller.ControllerContext = new ControllerContext(new ActionContext(services.GetRequiredService<IHttpContextAccessor>().HttpContext, new RouteData(), new ControllerActionDescriptor()));

            controller.Create();

            var source = JObject.Parse((string)controller.ViewBag.ArticleSource);
            var years = source["Years"].Select(y => (int)y).ToList();
            Assert.Equal(years.OrderByDescending(y => y), years);
            Assert.Contains(2001, years);
            Assert.Contains(DateTime.Now.Year, years);
            Assert.Contains(source["Nodes"], n => (int)n["Id"] == node.NodeId && (string)n["Name"] == "统计年份");
        }

        [Fact]
        public void WeeklyPublishChartHasABarForThePartWeekThatEndsTheRange()
        {
            using var scope = AdminScope(out var site);
            var services = scope.ServiceProvider;
            var article = AddArticle(services, site, AddNode(services, site, "周统计"), "周中的文章");
            services.GetRequiredService<ArticleLogic>().BatchUpdate(a => a.ContentId == article.ContentId, a => new Article { CreateTime = new DateTime(2003, 3, 12) });

            // Monday 10 March 2003 up to Thursday 13 March (excluded): one week that no Sunday closes.
            var option = services.GetRequiredService<ArticleService>().GetPublishedStatisticsForEchart(site.SiteId, new DateTime(2003, 3, 10), new DateTime(2003, 3, 13), 2);

            Assert.Contains("\"03-10至03-12\"", option);
        }

        [Fact]
        public void MemberCentreListsTheMembersReturnedSubmissionsWithTheirTitleAndLink()
        {
            using var scope = AdminScope(out var site);
            var services = scope.ServiceProvider;
            var userId = (int)host.Scalar("INSERT INTO \"PE_Common_User\" (\"UserName\", \"NickName\", \"Status\", \"RegisterTime\") VALUES (@name, @name, 0, now()) RETURNING \"UserId\"", ("name", "submitter"));
            SiteContext.Current.User = new UserIdentity(services.GetRequiredService<CommonDbContext>().Users.Single(u => u.UserId == userId));
            var node = AddNode(services, site, "投稿");
            var returned = new Article
            {
                Title = "退回的稿件", TitleIntact = "退回的稿件（全称）", TitleFontStyle = FontStyle.Bold, LinkUrl = "/outside/page", NodeId = node.NodeId, BelongSiteId = site.SiteId,
                Status = Status.NotApprove, UserId = userId, PublishTime = DateTime.Now, CreateTime = DateTime.Now, UpdateTime = DateTime.Now, SubmissionTime = DateTime.Now
            };
            services.GetRequiredService<ArticleLogic>().Add(returned);
            AddArticle(services, site, node, "别人的稿件");
            var controller = ActivatorUtilities.CreateInstance<DradeZo.Modules.ContentManage.Controllers.ArticleController>(services);

            var item = Assert.Single(JArray.FromObject(controller.AjaxGetDraftData(1).Value));

            Assert.Equal((returned.ContentId, "退回的稿件（全称）", true, "/outside/page", false),
                ((int)item["Id"], (string)item["PageTitle"], (bool)item["Bold"], (string)item["CustomLink"], (bool)item["Verified"]));
        }

        [Fact]
        public void TitleWithoutAFullTitleIsWrittenAsText()
        {
            Assert.Equal("1 &lt; 2 &amp; 3", new Article { Title = "1 < 2 & 3" }.Title().ToString());
        }

        [Fact]
        public void ImageTitleIsThePngOfTheTitle()
        {
            var image = (Microsoft.AspNetCore.Mvc.Rendering.TagBuilder)new Article { Title = "图片标题" }.ImgTitle(16);

            var src = image.Attributes["src"];
            Assert.StartsWith("data:image/png;base64,", src);
            using var bitmap = SkiaSharp.SKBitmap.Decode(Convert.FromBase64String(src.Substring("data:image/png;base64,".Length)));
            Assert.True(bitmap.Width > 16 && bitmap.Height >= 16);
        }

        [Fact]
        public void RemunerationOfInputtersBoundToOneMemberIsCountedTogether()
        {
            using var scope = AdminScope(out var site);
            var services = scope.ServiceProvider;
            host.Scalar("INSERT INTO \"PE_Common_User\" (\"UserName\", \"NickName\", \"Status\", \"RegisterTime\") VALUES ('reporter', 'reporter', 0, now())");
            var common = services.GetRequiredService<CommonDbContext>();
            common.Administrators.AddRange(
                new Administrator { AdministratorName = "reporter-desk", UserName = "reporter", Enable = true, CreateTime = DateTime.Now },
                new Administrator { AdministratorName = "reporter-field", UserName = "reporter", Enable = true, CreateTime = DateTime.Now });
            common.SaveChanges();
            var node = AddNode(services, site, "稿费");
            var articleLogic = services.GetRequiredService<ArticleLogic>();
            void Add(string inputter, decimal remuneration, RemunerationStatus status)
            {
                var article = AddArticle(services, site, node, "稿费文章");
                articleLogic.BatchUpdate(a => a.ContentId == article.ContentId, a => new Article { Inputter = inputter, Remuneration = remuneration, RemunerationStatus = status, WordQuantity = 100 });
            }
            Add("reporter-desk", 30, RemunerationStatus.Paid);
            Add("reporter-field", 20, RemunerationStatus.UnPaid);
            Add("reporter-field", 10, RemunerationStatus.Paid);

            var entry = Assert.Single(articleLogic.GetAdminRemunerationStatistics(node.NodeId, new PageSearchParameters(), null));

            Assert.Equal(("reporter-desk,reporter-field", true, 3, 300), (entry.Inputter, entry.IsUser, entry.InfoCount, entry.Words));
            Assert.Equal((60m, 40m, 20m), (entry.TotalRemuneration, entry.PaidRemuneration, entry.UnPaidRemuneration));
        }

        [Fact]
        public void HomeCountsTheSitesContentOfAMoldByStatus()
        {
            using var scope = AdminScope(out var site);
            var services = scope.ServiceProvider;
            var node = AddNode(services, site, "统计");
            AddArticle(services, site, node, "已发布的文章");
            var controller = ActivatorUtilities.CreateInstance<ContentHomeController>(services);
            var routeData = new RouteData { Values = { ["area"] = "ContentManage", ["controller"] = "ContentHome", ["action"] = "GetSiteContentCountList" } };
            controller.ControllerContext = new ControllerContext(new ActionContext(services.GetRequiredService<IHttpContextAccessor>().HttpContext, routeData, new ControllerActionDescriptor()));
            controller.Url = new UrlHelper(controller.ControllerContext);

            var counts = JArray.FromObject(controller.GetSiteContentCountList(node.MoldId.Value, true).Data);

            var approved = counts.Single(c => (string)c["Status"] == "Approve");
            Assert.Equal(("Approve", services.GetRequiredService<ArticleLogic>().Count(a => a.Node.SiteId == site.SiteId && a.Status == Status.Approve)), ((string)approved["Status"], (int)approved["Count"]));
            Assert.EndsWith("/Admin/ContentManage/Article/Manage?moldId=" + node.MoldId + "&dataType=Approve&isPhoneRequest=1", (string)approved["Url"]);
        }

        [Fact]
        public void MovingANodeToTheRootOfAnotherSiteOpensItsDescendantsAsItOpensTheNode()
        {
            Site target;
            Node parent, child;
            using (var scope = AdminScope(out var site))
            {
                var common = scope.ServiceProvider.GetRequiredService<CommonDbContext>();
                target = new Site { SiteName = "移入站点", SiteTitle = "移入站点", Identifier = "moved" + Guid.NewGuid().ToString("N").Substring(0, 8), Enable = true, FrontEnable = true, Order = 3 };
                common.Sites.Add(target);
                common.SaveChanges();
                ClearCached<Site>();
                parent = AddNode(scope.ServiceProvider, site, "待移栏目");
                child = AddNode(scope.ServiceProvider, site, "待移子栏目", parent);
            }
            host.Scalar("UPDATE \"PE_ContentManage_Node\" SET \"PurviewType\" = @type WHERE \"NodeId\" IN (@parent, @child)", ("type", (int)PurviewType.Authentication), ("parent", parent.NodeId), ("child", child.NodeId));

            using (var scope = AdminScope(out var site))
            {
                scope.ServiceProvider.GetRequiredService<NodeLogicHelper>().MoveNode(site.SiteId, target.SiteId, parent.NodeId, null);

                var moved = scope.ServiceProvider.GetRequiredService<NodeLogic>().AsNoTracking().Where(n => n.SiteId == target.SiteId).OrderBy(n => n.Left).ToList();
                Assert.Equal(new[] { ("待移栏目", 1, 4, 0, PurviewType.Open), ("待移子栏目", 2, 3, 1, PurviewType.Open) }, moved.Select(n => (n.NodeName, n.Left, n.Right, n.Depth, n.PurviewType)));
            }
        }
    }
}
