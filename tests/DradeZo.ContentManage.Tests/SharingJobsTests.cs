using System.Collections.Generic;
using System.Linq;
using System.Threading;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Upload;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.DataCenter.Data;
using DradeZo.Modules.DataCenter.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.Controllers;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.ViewModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Mvc;
using Xunit;

namespace DradeZo.ContentManage.Tests
{
    /// <summary>
    /// Sharing between the sites of the group: an article pushed from one site to a second site and published through its
    /// information centre, and one used there (two sites
    /// of their own, so that the seeded site's lists and statistics stay as the other tests expect them).
    /// </summary>
    [Collection(nameof(ContentManageHost))]
    public class SharingJobsTests
    {
        internal const int SecondSite = 910, SecondNode = 910, SourceSite = 920, SourceNode = 920;
        private readonly ContentManageHost host;

        public SharingJobsTests(ContentManageHost host)
        {
            this.host = host;
        }

        /// <summary>
        /// The sending site "总站" and the second site "分站", each with an article node of its own nested tree
        /// </summary>
        internal static void SeedSites(ContentManageHost host)
        {
            using var scope = host.Request();
            var common = scope.ServiceProvider.GetRequiredService<CommonDbContext>();
            if (common.Sites.Any(s => s.SiteId == SecondSite))
            {
                return;
            }
            var content = scope.ServiceProvider.GetRequiredService<ContentManageDbContext>();
            var news = content.Nodes.AsNoTracking().Single(n => n.NodeId == 1);
            foreach (var (id, name) in new[] { (SecondSite, "分站"), (SourceSite, "总站") })
            {
                AddSite(common, id, name);
                content.Nodes.Add(new Node { NodeId = id, SiteId = id, NodeName = name + "新闻", Identifier = "news" + id, MoldId = news.MoldId, Left = 1, Right = 2, Depth = 0, ShowOnMenu = true,
                    ListPageRouteRule = news.ListPageRouteRule, ContentPageRouteRule = news.ContentPageRouteRule });
            }
            common.SaveChanges();
            content.SaveChanges();
            scope.ServiceProvider.GetRequiredService<CachedTreeSubordinateLogic<Node, NodeRepository>>().ClearCache();
            scope.ServiceProvider.GetRequiredService<SiteLogic>().ClearCache();
        }

        /// <summary>
        /// A site of a test class's own, which the seeded administrator manages
        /// </summary>
        internal static void AddSite(CommonDbContext common, int id, string name)
        {
            common.Sites.Add(new Site { SiteId = id, SiteName = name, SiteTitle = name, Identifier = "site" + id, Enable = true, FrontEnable = true, Order = 9, AdministratorId = 1 });
            common.AdministratorSiteRelations.Add(new AdministratorSiteRelation { AdministratorId = 1, SiteId = id });
        }

        /// <summary>
        /// A request of the back office of the site given (the host's middleware takes the site from the request's domain)
        /// </summary>
        internal static IServiceScope Request(ContentManageHost host, int siteId, string query = null)
        {
            var scope = host.Request(query: query);
            SiteContext.Current.SiteId = siteId;
            return scope;
        }

        private int CreateArticle(string title)
        {
            using var scope = Request(host, SourceSite, $"?superordinateId={SourceNode}");
            var message = Assert.IsAssignableFrom<MessageResult>(scope.Controller<ArticleController>("Create").Create(new Article { Title = title, NodeId = SourceNode, Status = Status.Approve, Content = "<p>" + title + "</p>" }));
            Assert.True(message.MessageType == MessageType.Success, message.Message);
            return scope.ServiceProvider.GetRequiredService<ContentManageDbContext>().Set<Article>().Where(a => a.Title == title).Select(a => a.ContentId).Single();
        }

        private Article CopyIn(int node, int sourceId)
        {
            using var scope = host.Request();
            return scope.ServiceProvider.GetRequiredService<ContentManageDbContext>().Set<Article>().AsNoTracking().SingleOrDefault(a => a.NodeId == node && a.SourceId == sourceId);
        }

        [Fact]
        public void ArticlePushedToASecondSiteIsPublishedThereThroughItsInformationCentreAndIndexed()
        {
            SeedSites(host);
            var id = CreateArticle("推送稿");

            using (var scope = Request(host, SourceSite))
            {
                var model = new Article { ContentId = id, NodeId = SourceNode, Title = "推送稿", Content = "<p>推送稿</p>", Status = Status.PendingAudit, SourceType = SourceType.Push };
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
            Assert.Equal(SourceSite, copy.SourceSiteId);

            // The tree for pushing the copy again leaves the copies as they are
            using (var scope = Request(host, SourceSite))
            {
                scope.Controller<ArticlePushController>("GetExternalNodeTreeAsync").GetExternalNodeTreeAsync("Article", 0, copy.ContentId, 0, true).GetAwaiter().GetResult();
            }
            Assert.NotNull(CopyIn(SecondNode, id));

            using (var scope = Request(host, SecondSite))
            {
                var approved = scope.Controller<InformationCenterArticleController>("Approve").Approve(copy.ContentId, Status.Approve);
                Assert.Equal(MessageType.Success, Assert.IsAssignableFrom<MessageResult>(approved).MessageType);
                var provider = scope.ServiceProvider.GetRequiredService<ArticleLogic>().GetIndexContentProviderName();
                Assert.True(scope.ServiceProvider.GetRequiredService<IndexManage>().ExistsIndex(provider, copy.ContentId));
            }
            Assert.Equal(Status.Approve, CopyIn(SecondNode, id).Status);
        }
    
        [Fact]
        public void SubmissionToANodeOfAMoldTypeThatIsNotConvertedFails()
        {
            SeedSites(host);
            var id = CreateArticle("跨模型稿");
            using (var scope = Request(host, SourceSite))
            {
                var provider = scope.ServiceProvider;
                var db = provider.GetRequiredService<ContentManageDbContext>();
                var news = db.Nodes.AsNoTracking().Single(n => n.NodeId == SourceNode);
                var photoMold = db.Nodes.AsNoTracking().Single(n => n.NodeId == 2).MoldId;
                db.Nodes.Add(new Node { NodeId = SecondNode + 1, SiteId = SecondSite, NodeName = "分站图片", Identifier = "photos" + SecondSite, MoldId = photoMold, Left = 3, Right = 4, Depth = 0,
                    ListPageRouteRule = news.ListPageRouteRule, ContentPageRouteRule = news.ContentPageRouteRule });
                db.SaveChanges();
                provider.GetRequiredService<CachedTreeSubordinateLogic<Node, NodeRepository>>().ClearCache();
                // The article mold may be pushed to the photo mold, which no conversion serves
                var molds = provider.GetRequiredService<ContentMoldLogic>();
                var articleMold = molds.GetEntity(news.MoldId.Value);
                articleMold.AllowCrossMoldPush = true;
                molds.Modify(articleMold);
                provider.GetRequiredService<AllowCrossMoldPushTargetContentMoldLogic>().Add(new AllowCrossMoldPushTargetContentMold { CurrentMoldId = articleMold.MoldId, MoldId = photoMold.Value });
                var target = new PushTargetInfoModel.PushTargetInfoItemModel { SiteId = SecondSite, NodeId = SecondNode + 1, IsAutoPush = true, NodeDirectory = "分站 >> 分站图片" };
                provider.GetRequiredService<BaseContentPushLogicHelper>().SubmitContentForAutoPush(provider.GetRequiredService<ArticleLogic>().GetEntity(id),
                    new PushTargetInfoModel { TargetIntos = new List<PushTargetInfoModel.PushTargetInfoItemModel> { target } }, null, 1, "admin", SourceSite, SourceType.Submit, false);
                articleMold.AllowCrossMoldPush = false;
                molds.Modify(articleMold);
            }
            using var read = host.Request();
            Assert.Equal(PushState.Fail, read.ServiceProvider.GetRequiredService<ContentManageDbContext>().Set<Article>().AsNoTracking().Single(a => a.ContentId == id).PushState);
        }

        [Fact]
        public void SecondSiteUsesAnApprovedArticleOnceIntoItsNode()
        {
            SeedSites(host);
            var id = CreateArticle("采用稿");
            MessageResult Use()
            {
                using var scope = Request(host, SecondSite, $"?targetNodeIds={SecondNode}");
                return Assert.IsAssignableFrom<MessageResult>(scope.Controller<ArticleUseController>("BatchUse").BatchUse(new[] { id }, (int)Status.Approve));
            }

            // The super administrator's node tree for using is the tree of the interface asked for
            List<ExternalTreeParentNode> Tree(int dataExchangeInterfaceId)
            {
                using var scope = Request(host, SecondSite);
                var result = scope.Controller<ArticleUseController>("GetSiteNodeTreeAsyncUse").GetSiteNodeTreeAsyncUse("Article", dataExchangeInterfaceId);
                return Assert.IsAssignableFrom<List<ExternalTreeParentNode>>(result.Value);
            }
            Assert.All(Tree(0), n => Assert.Equal(0, n.DataExchangeInterfaceId));
            Assert.All(Tree(1), n => Assert.Equal(1, n.DataExchangeInterfaceId));

            var used = Use();

            Assert.True(used.MessageType == MessageType.Success, used.Message + used.DetailsMessage);
            var copy = CopyIn(SecondNode, id);
            Assert.Equal(("采用稿", Status.Approve), (copy.Title, copy.Status));
            var again = Use();
            Assert.NotEqual(MessageType.Success, again.MessageType);
            Assert.Contains("不可重复采用", again.DetailsMessage);
        }
    
        [Fact]
        public void InformationCentreShowsACopyWhoseRealArticleIsGone()
        {
            SeedSites(host);
            var id = CreateArticle("失源稿");
            host.Scalar("UPDATE \"PE_ContentManage_Article\" SET \"ActualContentId\" = @gone WHERE \"ContentId\" = @id", ("gone", int.MaxValue), ("id", id));
            using var scope = Request(host, SourceSite);
            var view = Assert.IsType<ViewResult>(scope.Controller<InformationCenterArticleController>("Details").Details(id));
            Assert.Equal("textRed", Assert.Single((Dictionary<string, string>)view.ViewData["NodeNameList"]).Value);
        }

        [Fact]
        public void PushedGalleryKeepsItsPhotosThatHaveAbsoluteAddresses()
        {
            using var scope = host.Request();
            var photo = new Photo { Photos = Newtonsoft.Json.JsonConvert.SerializeObject(new[] { new PhotoParameters { PhotoUrl = "upload/a.jpg" }, new PhotoParameters { PhotoUrl = "http://example.org/b.jpg" } }) };
            var pushed = Assert.IsType<Photo>(scope.ServiceProvider.GetRequiredService<BaseContentLogicHelper>().SetContentByMoldType(photo, MoldType.Photo));
            Assert.Equal(2, pushed.PhotosListFullUrl.Count);
            Assert.StartsWith("http", pushed.PhotosListFullUrl[0].PhotoUrl);
            Assert.EndsWith("upload/a.jpg", pushed.PhotosListFullUrl[0].PhotoUrl);
            Assert.Equal("http://example.org/b.jpg", pushed.PhotosListFullUrl[1].PhotoUrl);
        }

        /// <summary>
        /// Shares a new article of the sending site in a data-centre category of its own, open or closed to adoption by the
        /// second site, and posts its adoption into the second site's node
        /// </summary>
        private (int Id, MessageResult Result) Adopt(string title, bool allowed)
        {
            SeedSites(host);
            var id = CreateArticle(title);
            int category, shared;
            using (var scope = host.Request())
            {
                var dataCenter = scope.ServiceProvider.GetRequiredService<DataCenterDbContext>();
                var row = new Category { CategoryName = title, ModuleName = "ContentManage", ModuleMoldId = (int)host.Scalar("SELECT \"MoldId\" FROM \"PE_ContentManage_Node\" WHERE \"NodeId\" = 1") };
                dataCenter.Categories.Add(row);
                dataCenter.SaveChanges();
                category = row.CategoryId;
                dataCenter.CategorySites.Add(new CategorySite { CategoryId = category, SiteId = SecondSite, Enable = true, AllowedAdopt = allowed });
                var data = new SharedData { CategoryId = category, SiteId = SourceSite, DataId = id, AuditStatus = AuditStatus.Audited };
                dataCenter.SharedDataSet.Add(data);
                dataCenter.SaveChanges();
                shared = data.Id;
            }
            var moldId = (int)host.Scalar("SELECT \"MoldId\" FROM \"PE_ContentManage_Node\" WHERE \"NodeId\" = @node", ("node", SecondNode));
            using var request = Request(host, SecondSite);
            return (id, Assert.IsAssignableFrom<MessageResult>(request.Controller<SiteDataCenterArticleController>("Collection")
                .Collection(new[] { shared }, SecondNode, moldId, "true", null, category, true)));
        }

        [Fact]
        public void SecondSiteAdoptsSharedDataOfAnOpenCategoryOnceIntoItsNode()
        {
            var (id, adopted) = Adopt("数据中心稿", true);

            Assert.True(adopted.MessageType == MessageType.Success, adopted.Message + adopted.DetailsMessage);
            var copy = CopyIn(SecondNode, id);
            Assert.Equal(("数据中心稿", Status.Approve, SecondSite), (copy.Title, copy.Status, copy.BelongSiteId));
            Assert.NotEqual(id, copy.ContentId);
            Assert.Equal(SourceNode, host.Scalar("SELECT \"NodeId\" FROM \"PE_ContentManage_Article\" WHERE \"ContentId\" = @id", ("id", id)));
            Assert.Equal(1L, host.Scalar("SELECT count(*) FROM \"PE_ContentManage_Node\" WHERE \"NodeId\" = @node", ("node", SecondNode)));
        }

        [Fact]
        public void SecondSiteMayNotAdoptSharedDataOfACategoryClosedToIt()
        {
            var (id, refused) = Adopt("共享稿", false);

            Assert.Equal((MessageType.Warning, "此站点下，该分类不允许被采用！"), (refused.MessageType, refused.Message));
            Assert.Null(CopyIn(SecondNode, id));
        }

        [Fact]
        public void SecondSiteShowsAdoptedSharedDataThatHasNoSyncTime()
        {
            var (id, _) = Adopt("未同步稿", true);

            using var request = Request(host, SecondSite);
            var shared = request.ServiceProvider.GetRequiredService<DataCenterDbContext>().SharedDataSet.Single(s => s.DataId == id).Id;
            var details = Assert.IsType<ViewResult>(request.Controller<SiteDataCenterArticleController>("Details").Details(shared));

            Assert.True(Assert.IsType<ShareArticleViewModel>(details.Model).AlreadyCollection);
        }
    }
}
