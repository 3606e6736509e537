using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.History;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.RequestFiltering;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.Controllers;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using Hangfire;
using Hangfire.Storage;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Microsoft.Extensions.Primitives;
using Xunit;

namespace DradeZo.ContentManage.Tests
{
    /// <summary>
    /// The content jobs of the back office behind the licence: the seeded administrator's requests to the content
    /// controllers as the host creates them, read back from the database.
    /// </summary>
    [Collection(nameof(ContentManageHost))]
    public class ContentJobsTests
    {
        private readonly ContentManageHost host;

        public ContentJobsTests(ContentManageHost host)
        {
            this.host = host;
            ArticleNode = NodeOf<Article>();
        }

        private int CreateArticle(string title, Status status, Dictionary<string, StringValues> form = null)
        {
            using var scope = host.Request(form: form, query: "?superordinateId=" + ArticleNode);
            var result = scope.Controller<ArticleController>("Create").Create(new Article { Title = title, NodeId = ArticleNode, Status = status, Content = "<p>" + title + "</p>" });
            var message = Assert.IsAssignableFrom<MessageResult>(result);
            Assert.True(message.MessageType == MessageType.Success, message.Message);
            return scope.ServiceProvider.GetRequiredService<ContentManageDbContext>().Set<Article>().Where(a => a.Title == title).Select(a => a.ContentId).Single();
        }

        private Article Read(int id)
        {
            using var scope = host.Request();
            return scope.ServiceProvider.GetRequiredService<ContentManageDbContext>().Set<Article>().AsNoTracking().Single(a => a.ContentId == id);
        }

        [Fact]
        public void ArticleGoesFromDraftThroughAuditToPublished()
        {
            var id = CreateArticle("送审稿", Status.Draft);
            Assert.Equal(Status.Draft, Read(id).Status);

            using (var scope = host.Request())
            {
                Assert.Equal(id, Assert.IsAssignableFrom<Article>(Assert.IsType<ViewResult>(scope.Controller<ArticleController>("Modify").Modify(id)).Model).ContentId);
            }
            var model = Read(id);
            model.Title = "送审稿（改）";
            model.Status = Status.ApproveWait;
            using (var scope = host.Request())
            {
                Assert.Equal(MessageType.Success, Assert.IsAssignableFrom<MessageResult>(scope.Controller<ArticleController>("Modify").Modify(model)).MessageType);
            }
            Assert.Equal(Status.ApproveWait, Read(id).Status);

            using (var scope = host.Request())
            {
                scope.Controller<ArticleController>("Approve").Approve(id);
            }
            var article = Read(id);
            Assert.Equal(Status.Approve, article.Status);
            Assert.Equal("送审稿（改）", article.Title);
        }

        [Fact]
        public async Task PublishingAnArticleNotifiesItsSignedInInputterThroughTheNotificationHub()
        {
            // The inputter, an administrator of the site who may see the node's contents
            using (var request = host.Request())
            {
                var common = request.ServiceProvider.GetRequiredService<CommonDbContext>();
                var inputter = new Administrator { AdministratorName = "通知编辑", NickName = "通知编辑", Enable = true, CreateTime = DateTime.Now };
                common.Administrators.Add(inputter);
                common.SaveChanges();
                var set = new NodePermissionSet { NodePermissionSetName = "查看", SiteId = 1, ContentRange = ContentRange.AllInfo };
                set.NodePermissions.Add(new NodePermission { Permission = "Details", DisplayPermission = "查看" });
                request.ServiceProvider.GetRequiredService<NodePermissionSetLogic>().Add(set);
                request.ServiceProvider.GetRequiredService<NodePermissionLogic>().ClearCache();
                request.ServiceProvider.GetRequiredService<NodePermissionSetRelationLogic>().Add(new NodePermissionSetRelation { NodePermissionSetId = set.NodePermissionSetId, NodeId = ArticleNode, AdministratorId = inputter.AdministratorId });
            }
            var cookies = host.Services.GetRequiredService<IOptionsMonitor<CookieAuthenticationOptions>>().Get(CookieAuthenticationDefaults.AuthenticationScheme);
            var ticket = new AuthenticationTicket(new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, "通知编辑") }, "Cookies")), CookieAuthenticationDefaults.AuthenticationScheme);
            await using var hub = new HubConnectionBuilder().WithUrl(new Uri(host.Client.BaseAddress, "/hubs/notification"),
                o => o.Headers["Cookie"] = cookies.Cookie.Name + "=" + cookies.TicketDataFormat.Protect(ticket)).Build();
            var notice = new TaskCompletionSource<string>();
            hub.On<System.Text.Json.JsonElement>("notify", n => notice.TrySetResult(n.GetProperty("content").GetString()));
            await hub.StartAsync();
            var id = CreateArticle("通知稿", Status.Draft);
            host.Scalar("UPDATE \"PE_ContentManage_Article\" SET \"Inputter\" = '通知编辑' WHERE \"ContentId\" = @id", ("id", id));

            using (var scope = host.Request())
            {
                scope.Controller<ArticleController>("Approve").Approve(id);
            }

            Assert.Same(notice.Task, await Task.WhenAny(notice.Task, Task.Delay(TimeSpan.FromSeconds(10))));
            Assert.Contains("通知稿", notice.Task.Result);
        }

        [Fact]
        public async Task PendingNoticeToTheAuditorOfOneOfTwoNodesKeepsTheDigitsOfTheTitle()
        {
            var virtualNode = NodeOf<Content>();
            SeedAuditor("计数审核", ArticleNode);
            var cookies = host.Services.GetRequiredService<IOptionsMonitor<CookieAuthenticationOptions>>().Get(CookieAuthenticationDefaults.AuthenticationScheme);
            var ticket = new AuthenticationTicket(new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, "计数审核") }, "Cookies")), CookieAuthenticationDefaults.AuthenticationScheme);
            await using var hub = new HubConnectionBuilder().WithUrl(new Uri(host.Client.BaseAddress, "/hubs/notification"),
                o => o.Headers["Cookie"] = cookies.Cookie.Name + "=" + cookies.TicketDataFormat.Protect(ticket)).Build();
            var notice = new TaskCompletionSource<string>();
            hub.On<System.Text.Json.JsonElement>("notify", n => notice.TrySetResult(n.GetProperty("content").GetString()));
            await hub.StartAsync();

            // The auditor may audit the article node alone, so the notice drops the other node and its count
            using (var scope = host.Request())
            {
                var article = new Article { Title = "第2期待审稿", NodeId = ArticleNode, VirtualNodeIds = new List<int> { virtualNode }, Status = Status.PendingAudit };
                scope.ServiceProvider.GetRequiredService<ArticleLogic>().SendNoticeRemindActualAndVirtual(article, 1, true);
            }

            Assert.Same(notice.Task, await Task.WhenAny(notice.Task, Task.Delay(TimeSpan.FromSeconds(10))));
            Assert.Contains("第2期待审稿", notice.Task.Result);
        }

        [Fact]
        public void ArticleWhoseIPLimitIsOffStaysOutOfTheIPLimitCache()
        {
            var id = CreateArticle("IP限定稿", Status.Approve);
            using var scope = host.Request();
            var cache = scope.ServiceProvider.GetRequiredService<RequestFilteringCacheHelper<ContentIPLimitCacheModel>>();
            cache.DeleteCache();
            scope.Controller<ArticleController>("SetIPLimit").SetIPLimit(id, new IPLimitViewModel { IPLimitType = IPLimitType.None });
            Assert.DoesNotContain(cache.GetCaches() ?? new List<ContentIPLimitCacheModel>(), c => c.ContentId == id);
            scope.Controller<ArticleController>("SetIPLimit").SetIPLimit(id, new IPLimitViewModel { IPLimitType = IPLimitType.启用 });
            Assert.Contains(cache.GetCaches(), c => c.ContentId == id);
        }

        [Fact]
        public async Task ArchiveUsesItsMoldsExtendFieldAndTheArchiveDictionariesAndTheApiReadsThemBack()
        {
            var nodeId = NodeOf<Archive>();
            var moldId = (int)host.Scalar("SELECT \"MoldId\" FROM \"PE_ContentManage_Node\" WHERE \"NodeId\" = @id", ("id", nodeId));
            var category = new ArchiveCategory { ArchiveCategoryName = "公文" };
            var level = new ConfidentialityLevel { ConfidentialityLevelName = "内部" };
            using (var scope = host.Request(query: "?superordinateId=" + moldId))
            {
                var field = new ContentExtendField { MoldId = moldId, ExtendFieldName = "Donor", ExtendFieldDisplayName = "捐赠人" };
                Assert.Equal(MessageType.Success, Assert.IsAssignableFrom<MessageResult>(scope.Controller<ContentExtendFieldController>("Create").Create(field)).MessageType);
                Assert.Equal(MessageType.Success, Assert.IsAssignableFrom<MessageResult>(scope.Controller<ArchiveCategoryController>("Create").Create(category)).MessageType);
                Assert.Equal(MessageType.Success, Assert.IsAssignableFrom<MessageResult>(scope.Controller<ConfidentialityLevelController>("Create").Create(level)).MessageType);
            }
            int id;
            using (var scope = host.Request(form: new Dictionary<string, StringValues> { ["Donor"] = "张三" }, query: "?superordinateId=" + nodeId))
            {
                var archive = new Archive { Title = "捐赠档案", NodeId = nodeId, Status = Status.Approve, Content = "<p>捐赠</p>", ArchiveCategoryId = category.ArchiveCategoryId,
                    ConfidentialityLevelId = level.ConfidentialityLevelId };
                Assert.Equal(MessageType.Success, Assert.IsAssignableFrom<MessageResult>(scope.Controller<ArchiveController>("Create").Create(archive)).MessageType);
                id = archive.ContentId;
            }

            var read = Newtonsoft.Json.Linq.JObject.Parse(await host.Client.GetStringAsync("/api/ContentManage/Archive/GetArchiveById?contentId=" + id))["resultContent"];
            Assert.Equal(("公文", "内部"), ((string)read["archiveCategoryName"], (string)read["confidentialityLevelName"]));
            Assert.Equal("张三", (string)read["extendContent"]["Donor"]);
        }

        [Fact]
        public void DraftsAreListedAndFoundByTitle()
        {
            CreateArticle("列表稿甲", Status.Draft);
            CreateArticle("列表稿乙", Status.Draft);
            using var scope = host.Request();
            var parameters = new PageSearchParameters { Where = new SearchConstraint() };
            parameters.Where.AddRule("NodeId", ArticleNode);
            parameters.Where.AddRule("Title", "列表稿甲", ConditionalOperator.Like);
            var grid = Assert.IsType<GridResult>(scope.Controller<ArticleController>("GetList").GetList(parameters, new string[0]));
            Assert.Equal(new[] { "列表稿甲" }, grid.DataSource.Cast<Article>().Select(a => a.Title));
        }

        [Fact]
        public void NeighboursOfAnArticleIncludeThePreviousOne()
        {
            var ids = new[] { CreateArticle("邻稿甲", Status.Approve), CreateArticle("邻稿乙", Status.Approve), CreateArticle("邻稿丙", Status.Approve) };
            using var scope = host.Request();
            var parameters = new PageSearchParameters { Where = new SearchConstraint(), SortColumn = "ContentId", SortOrder = "Asc" };
            parameters.Where.AddRule("Title", "邻稿", ConditionalOperator.Like);
            var neighbours = scope.Controller<ArticleController>("GetPrevAndNextList").GetPrevAndNextList(parameters, ids[1], ArticleNode, null);
            Assert.Equal(ids, neighbours.OrderBy(n => n.Order).Select(n => n.ContentId));
        }

        [Fact]
        public void DeletedArticleIsRestored()
        {
            var id = CreateArticle("回收稿", Status.Approve);
            var userId = host.Scalar("INSERT INTO \"PE_Common_User\" (\"UserName\", \"NickName\", \"Status\", \"RegisterTime\") VALUES ('recycled-reader', 'recycled-reader', 0, now()) RETURNING \"UserId\"");
            host.Scalar("INSERT INTO \"PE_ContentManage_ArticleComment\" (\"SourceId\", \"SiteId\", \"UserId\", \"Content\", \"Status\", \"ReplyIds\", \"ReplyCount\", \"RecommendedLevel\", \"CreateTime\") " +
                        "VALUES (@source, 1, @user, '待审核的评论', 0, '/', 0, 0, now())", ("source", id), ("user", userId));
            using (var scope = host.Request(form: new Dictionary<string, StringValues> { ["status"] = ((int)Status.Approve).ToString() }))
            {
                scope.Controller<ArticleController>("Delete").Delete(id);
            }
            Assert.Equal(Status.Deleted, Read(id).Status);
            using (var scope = host.Request())
            {
                scope.Controller<ArticleController>("Recovery").Recovery(id);
            }
            var article = Read(id);
            Assert.Equal(Status.PendingAudit, article.Status);
            // Its comment awaiting review is flagged again
            Assert.True(article.AnyPendingAuditComment);

            // Emptying the recycle bin of a node that has no mold deletes its contents too
            var emptied = CreateArticle("清空稿", Status.Approve);
            using (var scope = host.Request(form: new Dictionary<string, StringValues> { ["status"] = ((int)Status.Approve).ToString() }))
            {
                scope.Controller<ArticleController>("Delete").Delete(emptied);
            }
            using (var scope = host.Request())
            {
                var db = scope.ServiceProvider.GetRequiredService<ContentManageDbContext>();
                var right = db.Set<Node>().Max(n => n.Right);
                var channel = new Node { SiteId = 1, NodeName = "无模型栏目", Identifier = "jobs-nomold", Left = right + 1, Right = right + 2, ListPageRouteRule = "{NestedIdentifier}" };
                scope.ServiceProvider.GetRequiredService<NodeLogic>().Add(channel);
                host.Scalar("UPDATE \"PE_ContentManage_Article\" SET \"NodeId\" = @node WHERE \"ContentId\" = @id", ("node", channel.NodeId), ("id", emptied));
                Assert.Equal(MessageType.Success, Assert.IsAssignableFrom<MessageResult>(scope.Controller<ArticleController>("Empty").Empty(Status.Deleted, channel.NodeId)).MessageType);
                Assert.False(db.Set<Article>().AsNoTracking().Any(a => a.ContentId == emptied));
            }
        }

        [Fact]
        public void BatchRestoredArticlesLeaveTheArchiveAndTheirNodesViewCaches()
        {
            var id = CreateArticle("归档恢复稿", Status.Approve);
            using (var scope = host.Request())
            {
                Assert.Equal(MessageType.Success, Assert.IsAssignableFrom<MessageResult>(scope.Controller<ArticleController>("Filing").Filing(id)).MessageType);
            }
            Assert.True(Read(id).Archived);

            using (var scope = host.Request())
            {
                // A front list of the node, cached by the request's view cache manager
                var manager = scope.ServiceProvider.GetRequiredService<ContentManageViewCacheManager>();
                var builds = 0;
                void List() => manager.GetCacheByParams<Article>("GetList", new List<Node> { new Node { NodeId = ArticleNode } }, 10, false, false, "ContentId desc", null, true,
                    (nodes, count, children, extend, order, where, simple) => { builds++; return new List<Article>(); });
                List();
                List();
                Assert.Equal(1, builds);

                Assert.Equal(MessageType.Success, Assert.IsAssignableFrom<MessageResult>(scope.Controller<ArticleController>("BatchCancelFiling").BatchCancelFiling(new[] { id })).MessageType);
                List();
                Assert.Equal(2, builds);
            }
            Assert.False(Read(id).Archived);
        }

        [Fact]
        public void EmptyTitleIsRefusedWithTheValidationMessage()
        {
            using var scope = host.Request(query: "?superordinateId=" + ArticleNode);
            var controller = scope.Controller<ArticleController>("Create");
            var article = new Article { NodeId = ArticleNode, Status = Status.Draft, Content = "<p>无题</p>" };
            Assert.False(controller.TryValidateModel(article));
            var context = new ActionExecutingContext(controller.ControllerContext, new List<IFilterMetadata>(), new Dictionary<string, object> { ["model"] = article }, controller);
            controller.OnActionExecuting(context);
            var message = Assert.IsType<MessageResult>(context.Result);
            Assert.Equal(MessageType.Error, message.MessageType);
            Assert.Equal("The Title field is required.", message.Message);
        }

        /// <summary>
        /// A node of the type's mold for these tests (named after the type, or the name given), made by the node logic on first use
        /// </summary>
        private int NodeOf<TModel>(string name = null)
        {
            using var scope = host.Request();
            var db = scope.ServiceProvider.GetRequiredService<ContentManageDbContext>();
            var identifier = "jobs-" + (name ?? typeof(TModel).Name.ToLowerInvariant());
            var node = db.Set<Node>().AsNoTracking().FirstOrDefault(n => n.Identifier == identifier);
            if (node == null)
            {
                var mold = db.ContentMolds.Single(m => m.MoldType == Enum.Parse<MoldType>(typeof(TModel).Name));
                var right = db.Set<Node>().Max(n => n.Right);
                node = new Node { SiteId = 1, NodeName = typeof(TModel).Name, Identifier = identifier, MoldId = mold.MoldId, Left = right + 1, Right = right + 2, ListPageRouteRule = "{NestedIdentifier}", ContentPageRouteRule = "{NestedIdentifier}/content_{id}" };
                scope.ServiceProvider.GetRequiredService<NodeLogic>().Add(node);
            }
            return node.NodeId;
        }

        /// <summary>
        /// The article node of these tests (the seed's nodes are other tests')
        /// </summary>
        private int ArticleNode { get; }

        private void CreateModifyDetailsAndDelete<TModel, TLogic, THistory, THistoryLogic, TController>(Action<TModel> fill = null)
            where TModel : class, IContent, new()
            where TLogic : BaseContentLogic<TModel>
            where THistory : BaseHistory, new()
            where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
            where TController : BaseContentController<TModel, TLogic, THistory, THistoryLogic>
        {
            var nodeId = NodeOf<TModel>();
            var title = typeof(TModel).Name + "稿";
            int id;
            using (var scope = host.Request(query: "?superordinateId=" + nodeId))
            {
                var created = new TModel { Title = title, NodeId = nodeId, Status = Status.Approve };
                fill?.Invoke(created);
                var message = Assert.IsAssignableFrom<MessageResult>(scope.Controller<TController>("Create").Create(created));
                Assert.True(message.MessageType == MessageType.Success, typeof(TModel).Name + ": " + message.Message);
                id = scope.ServiceProvider.GetRequiredService<ContentManageDbContext>().Set<TModel>().Single(c => c.Title == title).ContentId;
            }
            TModel model;
            using (var scope = host.Request())
            {
                model = scope.ServiceProvider.GetRequiredService<ContentManageDbContext>().Set<TModel>().AsNoTracking().Single(c => c.ContentId == id);
            }
            model.Title = title + "（改）";
            using (var scope = host.Request(query: "?superordinateId=" + nodeId))
            {
                var message = Assert.IsAssignableFrom<MessageResult>(scope.Controller<TController>("Modify").Modify(model));
                Assert.True(message.MessageType == MessageType.Success, typeof(TModel).Name + ": " + message.Message);
            }
            using (var scope = host.Request())
            {
                var db = scope.ServiceProvider.GetRequiredService<ContentManageDbContext>();
                Assert.Equal(title + "（改）", db.Set<TModel>().AsNoTracking().Single(c => c.ContentId == id).Title);
                Assert.Contains(db.Set<THistory>().Where(h => h.SourceId == id).Select(h => h.Details).ToList(), d => d.Contains(title + "（改）"));
                Assert.Equal(id, Assert.IsAssignableFrom<TModel>(Assert.IsType<ViewResult>(scope.Controller<TController>("Details").Details(id)).Model).ContentId);
            }
            using (var scope = host.Request(form: new Dictionary<string, StringValues> { ["status"] = ((int)Status.Approve).ToString() }))
            {
                scope.Controller<TController>("Delete").Delete(id);
                Assert.Equal(Status.Deleted, scope.ServiceProvider.GetRequiredService<ContentManageDbContext>().Set<TModel>().AsNoTracking().Single(c => c.ContentId == id).Status);
            }
        }

        [Fact]
        public void EachTypeIsCreatedModifiedWithItsHistoryShownAndDeleted()
        {
            CreateModifyDetailsAndDelete<Photo, PhotoLogic, PhotoHistory, PhotoHistoryLogic, PhotoController>();
            CreateModifyDetailsAndDelete<Video, VideoLogic, VideoHistory, VideoHistoryLogic, VideoController>();
            CreateModifyDetailsAndDelete<Content, ContentLogic, ContentHistory, ContentHistoryLogic, ContentController>();
            CreateModifyDetailsAndDelete<PublicInformation, PublicInformationLogic, PublicInformationHistory, PublicInformationHistoryLogic, PublicInformationController>(p => p.EffectDate = DateTime.Today);
            CreateModifyDetailsAndDelete<Archive, ArchiveLogic, ArchiveHistory, ArchiveHistoryLogic, ArchiveController>();
        }

        [Fact]
        public void BatchReplacementRewritesTheTitlesOfTheNode()
        {
            var id = CreateArticle("替换前的标题", Status.Approve);
            using (var scope = host.Request())
            {
                var moldId = scope.ServiceProvider.GetRequiredService<ContentManageDbContext>().ContentMolds.Single(m => m.MoldType == MoldType.Article).MoldId;
                var viewModel = new BatchReplacementViewModel { SiteId = 1, NodeId = ArticleNode.ToString(), MoldId = moldId, Field = "Title", OldValue = "替换前", NewValue = "替换后" };
                var controller = scope.Controller<BatchReplacementController>("Index");
                Assert.Equal(MessageType.Success, Assert.IsAssignableFrom<MessageResult>(controller.Index(viewModel)).MessageType);
                // A second request right after it is turned away while the first runs
                Assert.Equal(MessageType.Warning, Assert.IsAssignableFrom<MessageResult>(controller.Index(viewModel)).MessageType);
            }
            for (var i = 0; i < 100 && Read(id).Title != "替换后的标题"; i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            Assert.Equal("替换后的标题", Read(id).Title);
        }

        [Fact]
        public void ScoreIsGivenToAnArticleOfTheSite()
        {
            var id = CreateArticle("评分稿", Status.Approve);
            using var scope = host.Request();
            var controller = scope.Controller<ArticleScoreController>("Create");
            var message = Assert.IsAssignableFrom<MessageResult>(controller.Create(new ArticleScore { ContentId = id, SiteId = 1, ContentScore = 8, PhotoScore = 2, Scored = true, ScoreTime = DateTime.Now }));
            Assert.True(message.MessageType == MessageType.Success, message.Message);
            Assert.Equal(8, scope.ServiceProvider.GetRequiredService<ContentManageDbContext>().Set<ArticleScore>().Single(s => s.ContentId == id).ContentScore);
            Assert.Equal(MessageType.Error, Assert.IsAssignableFrom<MessageResult>(controller.Create(new ArticleScore { ContentId = -1, SiteId = 1 })).MessageType);
        }

        [Fact]
        public void ScoreOfAuditorsGivesAReviewerOfReportedArticlesOnlyTheirSiteReportRow_AlsoFromAStartDateAlone()
        {
            var id = CreateArticle("报送审核稿", Status.Approve);
            host.Scalar("UPDATE \"PE_ContentManage_Article\" SET \"SourceSiteId\" = 1 WHERE \"ContentId\" = @id", ("id", id));
            using var scope = host.Request();
            var common = scope.ServiceProvider.GetRequiredService<CommonDbContext>();
            var reviewer = new Administrator { AdministratorName = "报送审核员", NickName = "报送审核员", Enable = true, CreateTime = DateTime.Now };
            common.Administrators.Add(reviewer);
            common.SaveChanges();
            var db = scope.ServiceProvider.GetRequiredService<ContentManageDbContext>();
            db.Set<ArticleAuditRecord>().Add(new ArticleAuditRecord { ContentId = id, NodeId = ArticleNode, AdministratorId = reviewer.AdministratorId, AuditTime = DateTime.Now });
            db.SaveChanges();

            var rows = scope.ServiceProvider.GetRequiredService<ArticleScoreLogic>().GetScoreOfAuditors(new PageSearchParameters(), true);

            var row = Assert.Single(rows, r => r.AdministratorId == reviewer.AdministratorId);
            Assert.Equal("站点报送", row.Source);
            Assert.Equal(1, row.TotalScore);

            // A start date with the end left empty bounds the audits from that date on.
            var since = new SearchConstraint();
            since.AddRule("PublishTime", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"));
            since.AddRule("PublishTime", "");
            rows = scope.ServiceProvider.GetRequiredService<ArticleScoreLogic>().GetScoreOfAuditors(new PageSearchParameters { Where = new SearchConstraint { Groups = { since } } }, true);
            Assert.Equal(1, Assert.Single(rows, r => r.AdministratorId == reviewer.AdministratorId).TotalScore);
        }

        [Fact]
        public void ArticlesAreChosenAsStudyMaterial()
        {
            var id = CreateArticle("学习资料稿", Status.Approve);
            using (var scope = host.Request(form: new Dictionary<string, StringValues> { ["setDefaultMaterialTime"] = "30" }))
            {
                scope.Controller<StudyMaterialController>("RelatedStudyMaterial").RelatedStudyMaterial(ArticleNode, id.ToString());
            }
            var article = Read(id);
            Assert.True(article.IsStudyMaterial);
            Assert.Equal(30, article.StudyMaterialTime);
        }

        [Fact]
        public void ReturnedArticleKeepsItsNotApproveOpinion()
        {
            var id = CreateArticle("退稿稿", Status.ApproveWait);
            using (var scope = host.Request())
            {
                scope.Controller<ArticleController>("Audit").Audit(id, Status.NotApprove);
                var controller = scope.Controller<ArticleNotApproveOpinionController>("CreateNotApproveOpinion");
                Assert.Equal("error", Assert.IsType<ContentResult>(controller.CreateNotApproveOpinion(new ArticleNotApproveOpinion { ContentId = id, NotApproveOpinion = "  " })).Content);
                Assert.Equal("success", Assert.IsType<ContentResult>(controller.CreateNotApproveOpinion(new ArticleNotApproveOpinion { ContentId = id, NotApproveOpinion = " 请注明来源 " })).Content);
                Assert.Equal(new[] { "请注明来源" }, scope.ServiceProvider.GetRequiredService<ContentManageDbContext>().Set<ArticleNotApproveOpinion>().Where(o => o.ContentId == id).Select(o => o.NotApproveOpinion));
            }
            Assert.Equal(Status.NotApprove, Read(id).Status);
        }

        [Fact]
        public void SigninUsersGivenToAnArticleLeaveThoseOfAnother()
        {
            var first = CreateArticle("签收稿甲", Status.Approve);
            var second = CreateArticle("签收稿乙", Status.Approve);
            foreach (var (article, name) in new[] { (first, "signer-a"), (second, "signer-b") })
            {
                var userId = host.Scalar("INSERT INTO \"PE_Common_User\" (\"UserName\", \"NickName\", \"Status\", \"RegisterTime\") VALUES (@name, @name, 0, now()) RETURNING \"UserId\"", ("name", name));
                using var scope = host.Request();
                // No Guid is posted for a saved article
                scope.Controller<SigninLogController>("AddSigninLog").AddSigninLog(userId.ToString(), null, article);
            }
            using (var scope = host.Request())
            {
                var logs = scope.ServiceProvider.GetRequiredService<ContentManageDbContext>().SigninLogs.AsNoTracking();
                Assert.Equal((1, 1), (logs.Count(l => l.ContentId == first), logs.Count(l => l.ContentId == second)));
            }
        }

        [Fact]
        public void BatchActionsApproveAndDeleteTheChosenArticles()
        {
            var ids = new List<int> { CreateArticle("批量稿甲", Status.ApproveWait), CreateArticle("批量稿乙", Status.ApproveWait) };
            var other = CreateArticle("批量稿丙", Status.ApproveWait);
            using (var scope = host.Request())
            {
                scope.Controller<ArticleController>("BatchApprove").BatchApprove(ids);
            }
            Assert.All(ids, id => Assert.Equal(Status.Approve, Read(id).Status));
            Assert.Equal(Status.ApproveWait, Read(other).Status);

            // Drafts with a copy in another node: the batch hands the copy the draft's previous status, as approving one does
            var copyNode = NodeOf<Article>("copies");
            int CopiedDraft(string title)
            {
                var id = CreateArticle(title, Status.Draft);
                using var scope = host.Request();
                var db = scope.ServiceProvider.GetRequiredService<ContentManageDbContext>();
                var copy = db.Set<Article>().AsNoTracking().Single(a => a.ContentId == id);
                (copy.ContentId, copy.ActualContentId, copy.NodeId) = (0, id, copyNode);
                scope.ServiceProvider.GetRequiredService<ArticleLogic>().Add(copy);
                return id;
            }
            var single = CopiedDraft("单审稿");
            var batched = CopiedDraft("批审稿");
            using (var scope = host.Request())
            {
                scope.Controller<ArticleController>("Audit").Audit(single, Status.Approve);
            }
            using (var scope = host.Request())
            {
                scope.Controller<ArticleController>("BatchApprove").BatchApprove(new List<int> { batched });
            }
            using (var scope = host.Request())
            {
                var copies = scope.ServiceProvider.GetRequiredService<ContentManageDbContext>().Set<Article>().AsNoTracking();
                Assert.Equal(Status.Approve, Read(batched).Status);
                Assert.Equal(copies.Single(a => a.ActualContentId == single).Status, copies.Single(a => a.ActualContentId == batched).Status);
            }
            using (var scope = host.Request(form: new Dictionary<string, StringValues> { ["status"] = ((int)Status.All).ToString() }))
            {
                scope.Controller<ArticleController>("BatchDelete").BatchDelete(ids);
            }
            Assert.All(ids, id => Assert.Equal(Status.Deleted, Read(id).Status));
            // The delete's steps that check no node right are not actions an administrator can post to
            var actions = host.Services.GetRequiredService<Microsoft.AspNetCore.Mvc.Infrastructure.IActionDescriptorCollectionProvider>().ActionDescriptors.Items
                .OfType<Microsoft.AspNetCore.Mvc.Controllers.ControllerActionDescriptor>().Where(a => a.ControllerName == "Article").Select(a => a.ActionName).ToList();
            Assert.Contains("BatchDelete", actions);
            Assert.DoesNotContain("CommonBatchDelete", actions);
            Assert.DoesNotContain("BatchDeleteNoAuthorize", actions);
        }

        [Fact]
        public void HistoryListShowsTheVersionsOfAnArticle()
        {
            var id = CreateArticle("版本稿", Status.Approve);
            var model = Read(id);
            model.Title = "版本稿二";
            using (var scope = host.Request())
            {
                scope.Controller<ArticleController>("Modify").Modify(model);
            }
            using (var scope = host.Request())
            {
                var view = Assert.IsType<ViewResult>(scope.Controller<ArticleHistoryController>("HistoryList").HistoryList(id));
                Assert.Contains(Assert.IsAssignableFrom<System.Collections.IEnumerable>(view.Model).Cast<ArticleHistory>(), h => h.Details.Contains("版本稿二"));
            }
        }

        /// <summary>
        /// Runs a recurring job now through the host's Hangfire server and waits for its end state
        /// </summary>
        private static string RunRecurringJob(string name)
        {
            var jobId = RecurringJob.TriggerJob(name);
            using var connection = JobStorage.Current.GetConnection();
            string state = null;
            for (var i = 0; i < 300 && state != "Succeeded" && state != "Failed"; i++)
            {
                System.Threading.Thread.Sleep(100);
                state = connection.GetStateData(jobId)?.Name;
            }
            return state;
        }

        [Fact]
        public void SavedSettingsScheduleTheJobsAndATimedPublishPublishesWhenItsTimeComes()
        {
            try
            {
                using (var scope = host.Request())
                {
                    scope.Controller<ContentManageConfigController>("Config").Config(new ContentManageConfig { EnableTimingHiddenNode = true, TimedPublishCycleConfiguration = 5 });
                    scope.Controller<ContentUpdateConfigController>("Config").Config(new ContentUpdateConfig { EnableAutoRemind = true });
                }
                using (var connection = JobStorage.Current.GetConnection())
                {
                    var jobs = connection.GetRecurringJobs().ToDictionary(j => j.Id, j => j.Cron);
                    Assert.Equal("*/5 * * * *", jobs["TimedPublish"]);
                    Assert.Equal(new ContentManageConfig().CronExpressions, jobs["TimingHiddenNode"]);
                    Assert.Equal("0 8 * * *", jobs["ContentUpdateRemind"]);
                }

                // A timed publish waits until its time comes
                var id = CreateArticle("定时稿", Status.Approve);
                var time = DateTime.Now.AddSeconds(5);
                using (var scope = host.Request())
                {
                    scope.Controller<ArticleController>("PublishOnTime").PublishOnTime(id, time.ToString("yyyy-MM-dd HH:mm:ss"), null);
                }
                Assert.Equal("Succeeded", RunRecurringJob("TimedPublish"));
                Assert.NotNull(Read(id).TimedPublishTime);
                System.Threading.Thread.Sleep(TimeSpan.FromTicks(Math.Max(0, (time.AddSeconds(0.1) - DateTime.Now).Ticks)));
                Assert.Equal("Succeeded", RunRecurringJob("TimedPublish"));
                Assert.Null(Read(id).TimedPublishTime);
                Assert.Equal("Succeeded", RunRecurringJob("TimingHiddenNode"));
                Assert.Equal("Succeeded", RunRecurringJob("ContentUpdateRemind"));
            }
            finally
            {
                RecurringJob.RemoveIfExists("TimingHiddenNode");
                RecurringJob.RemoveIfExists("ContentUpdateRemind");
            }
        }

        [Fact]
        public void PendingCommentIsApprovedByTheAdministrator()
        {
            var id = CreateArticle("评论稿", Status.Approve);
            var userId = host.Scalar("INSERT INTO \"PE_Common_User\" (\"UserName\", \"NickName\", \"Status\", \"RegisterTime\") VALUES ('commenter', 'commenter', 0, now()) RETURNING \"UserId\"");
            var commentId = (int)host.Scalar(
                "INSERT INTO \"PE_ContentManage_ArticleComment\" (\"SourceId\", \"SiteId\", \"UserId\", \"Content\", \"Status\", \"ReplyIds\", \"ReplyCount\", \"RecommendedLevel\", \"CreateTime\") " +
                "VALUES (@source, 1, @user, '待审核的评论', 0, '/', 0, 0, now()) RETURNING \"CommentId\"", ("source", id), ("user", userId));
            using var scope = host.Request(query: "?contentId=" + id + "&nodeid=" + ArticleNode);
            scope.Controller<ArticleCommentController>("Approve").Approve(commentId);
            var comment = scope.ServiceProvider.GetRequiredService<ContentManageDbContext>().Set<ArticleComment>().AsNoTracking().Single(c => c.CommentId == commentId);
            Assert.Equal(CommentStatus.Verified, comment.Status);
            Assert.Equal("管理员", comment.AdministratorNickName);
        }

        [Fact]
        public void RejectingAPendingReplyKeepsItsParentsReplyCount()
        {
            var id = CreateArticle("回复稿", Status.Approve);
            var userId = host.Scalar("INSERT INTO \"PE_Common_User\" (\"UserName\", \"NickName\", \"Status\", \"RegisterTime\") VALUES ('replier', 'replier', 0, now()) RETURNING \"UserId\"");
            int Comment(int status, string replyIds, int replyCount) => (int)host.Scalar(
                "INSERT INTO \"PE_ContentManage_ArticleComment\" (\"SourceId\", \"SiteId\", \"UserId\", \"Content\", \"Status\", \"ReplyIds\", \"ReplyCount\", \"RecommendedLevel\", \"CreateTime\") " +
                "VALUES (@source, 1, @user, '评论', @status, @replyIds, @replyCount, 0, now()) RETURNING \"CommentId\"", ("source", id), ("user", userId), ("status", status), ("replyIds", replyIds), ("replyCount", replyCount));
            var parent = Comment(1, "/", 1);
            var pending = Comment(0, $"/{parent}/", 0);
            var batchPending = Comment(0, $"/{parent}/", 0);
            object ReplyCount() => host.Scalar("SELECT \"ReplyCount\" FROM \"PE_ContentManage_ArticleComment\" WHERE \"CommentId\" = @id", ("id", parent));

            using (var scope = host.Request(query: "?contentId=" + id + "&nodeid=" + ArticleNode))
            {
                scope.Controller<ArticleCommentController>("NoPassApprove").NoPassApprove(pending);
            }
            Assert.Equal(1, ReplyCount());
            using (var scope = host.Request())
            {
                scope.Controller<ArticleCommentController>("BatchNoPassApprove").BatchNoPassApprove(new List<int> { batchPending });
            }
            Assert.Equal(1, ReplyCount());
        }

        [Fact]
        public void RelatedContentIsLinkedBothWays()
        {
            var first = CreateArticle("相关稿甲", Status.Approve);
            int moldId;
            using (var scope = host.Request())
            {
                moldId = scope.ServiceProvider.GetRequiredService<ContentManageDbContext>().ContentMolds.Single(m => m.MoldType == MoldType.Article).MoldId;
            }
            var json = $"[{{\"relateLink\":\"null\",\"relateMoldId\":\"{moldId}\",\"relateContentId\":\"{first}\",\"order\":\"1\"}}]";
            var second = CreateArticle("相关稿乙", Status.Approve, new Dictionary<string, StringValues> { ["relatedContentJson"] = json });
            using (var scope = host.Request())
            {
                var relations = scope.ServiceProvider.GetRequiredService<ContentManageDbContext>().Set<RelatedContentRelation>().AsNoTracking()
                    .Where(r => r.ContentId == first || r.ContentId == second).Select(r => new { r.ContentId, r.RelateContentId }).ToList();
                Assert.Equal(2, relations.Count);
                Assert.Contains(relations, r => r.ContentId == second && r.RelateContentId == first);
                Assert.Contains(relations, r => r.ContentId == first && r.RelateContentId == second);
            }
        }

        /// <summary>
        /// An administrator (neither a super administrator nor the site's: no site relation) holding on the node a permission set with the
        /// purview “Audit” and the steps given of the node's audit process, saved as the back office saves them
        /// </summary>
        private void SeedAuditor(string name, int nodeId, params int[] stepIds)
        {
            using var scope = host.Request();
            var provider = scope.ServiceProvider;
            var common = provider.GetRequiredService<CommonDbContext>();
            var administrator = new Administrator { AdministratorName = name, NickName = name, Enable = true, CreateTime = DateTime.Now };
            common.Administrators.Add(administrator);
            common.SaveChanges();
            var set = new NodePermissionSet { NodePermissionSetName = name, SiteId = 1 };
            set.NodePermissions.Add(new NodePermission { Permission = "Audit", DisplayPermission = "审核" });
            provider.GetRequiredService<NodePermissionSetLogic>().Add(set);
            provider.GetRequiredService<NodePermissionLogic>().ClearCache();
            provider.GetRequiredService<NodePermissionSetRelationLogic>().Add(new NodePermissionSetRelation { NodePermissionSetId = set.NodePermissionSetId, NodeId = nodeId, AdministratorId = administrator.AdministratorId });
            foreach (var stepId in stepIds)
            {
                provider.GetRequiredService<NodePermissionSetAuditProcessStepLogic>().Add(new NodePermissionSetAuditProcessStep { NodePermissionSetId = set.NodePermissionSetId, AuditProcessStepId = stepId });
            }
        }

        [Fact]
        public void AuditProcessHoldsAWritersArticleUntilTheAuditorOfItsStepPublishesIt()
        {
            int nodeId, stepId;
            using (var scope = host.Request())
            {
                var process = new AuditProcess { SiteId = 1, AuditProcessName = "一级审核", AuditProcessLevel = 1 };
                scope.ServiceProvider.GetRequiredService<AuditProcessLogic>().Add(process);
                var step = new AuditProcessStep { AuditProcessId = process.AuditProcessId, AuditProcessStepName = "初审", AuditProcessStepStatus = 0 };
                scope.ServiceProvider.GetRequiredService<AuditProcessStepLogic>().Add(step);
                stepId = step.AuditProcessStepId;
                var mold = scope.ServiceProvider.GetRequiredService<ContentManageDbContext>().ContentMolds.Single(m => m.MoldType == MoldType.Article);
                var right = scope.ServiceProvider.GetRequiredService<ContentManageDbContext>().Set<Node>().Max(n => n.Right);
                var node = new Node { SiteId = 1, NodeName = "审核栏目", Identifier = "jobs-audit", MoldId = mold.MoldId, AuditProcessId = process.AuditProcessId, NodeStatus = NodeStatus.Hide, Left = right + 1, Right = right + 2, ListPageRouteRule = "{NestedIdentifier}", ContentPageRouteRule = "{NestedIdentifier}/content_{id}" };
                scope.ServiceProvider.GetRequiredService<NodeLogic>().Add(node);
                nodeId = node.NodeId;
            }
            SeedAuditor("writer", nodeId);
            SeedAuditor("auditor", nodeId, stepId);

            // The writer's publication waits for audit, so the hidden node, where nothing was published yet, stays hidden.
            using (var scope = host.Request("writer", query: "?superordinateId=" + nodeId))
            {
                var message = Assert.IsAssignableFrom<MessageResult>(scope.Controller<ArticleController>("Create").Create(new Article { Title = "隐藏栏目稿", NodeId = nodeId, Status = Status.Approve, PublishTime = DateTime.Now }));
                Assert.True(message.MessageType == MessageType.Success, message.Message);
                var db = scope.ServiceProvider.GetRequiredService<ContentManageDbContext>();
                Assert.Equal(Status.PendingAudit, db.Set<Article>().AsNoTracking().Single(a => a.Title == "隐藏栏目稿").Status);
                Assert.Equal(NodeStatus.Hide, db.Set<Node>().AsNoTracking().Single(n => n.NodeId == nodeId).NodeStatus);
            }

            int id;
            using (var scope = host.Request("writer", query: "?superordinateId=" + nodeId))
            {
                var message = Assert.IsAssignableFrom<MessageResult>(scope.Controller<ArticleController>("Create").Create(new Article { Title = "流程稿", NodeId = nodeId, Status = Status.ApproveWait }));
                Assert.True(message.MessageType == MessageType.Success, message.Message);
                id = scope.ServiceProvider.GetRequiredService<ContentManageDbContext>().Set<Article>().Single(a => a.Title == "流程稿").ContentId;
            }
            Assert.Equal(Status.PendingAudit, Read(id).Status);
            using (var scope = host.Request("writer"))
            {
                Assert.Equal(MessageType.Warning, Assert.IsAssignableFrom<MessageResult>(scope.Controller<ArticleController>("AuditProcessApprove").AuditProcessApprove(id, true)).MessageType);
            }
            Assert.Equal(Status.PendingAudit, Read(id).Status);
            using (var scope = host.Request("auditor"))
            {
                Assert.Equal(MessageType.Success, Assert.IsAssignableFrom<MessageResult>(scope.Controller<ArticleController>("AuditProcessApprove").AuditProcessApprove(id, true)).MessageType);
                var auditor = scope.ServiceProvider.GetRequiredService<CommonDbContext>().Administrators.Single(a => a.AdministratorName == "auditor").AdministratorId;
                Assert.Contains(scope.ServiceProvider.GetRequiredService<ContentManageDbContext>().Set<ArticleAuditRecord>().Where(r => r.ContentId == id).Select(r => r.AdministratorId).ToList(), a => a == auditor);
            }
            Assert.Equal(Status.Approve, Read(id).Status);

            // The auditor's own article passes the last level at once and waits at step 0 for the next review.
            using (var scope = host.Request("auditor", query: "?superordinateId=" + nodeId))
            {
                var message = Assert.IsAssignableFrom<MessageResult>(scope.Controller<ArticleController>("Create").Create(new Article { Title = "终审稿", NodeId = nodeId, Status = Status.ApproveWait }));
                Assert.True(message.MessageType == MessageType.Success, message.Message);
                id = scope.ServiceProvider.GetRequiredService<ContentManageDbContext>().Set<Article>().Single(a => a.Title == "终审稿").ContentId;
            }
            Assert.Equal(Status.ApproveWait, Read(id).Status);
            Assert.Equal(0, Read(id).AuditProcessStepStatus);

            // The writer, who holds no step of the process, saves the hidden node's article as in audit, then as approved:
            // it stays in audit, at the process's first step
            using (var scope = host.Request())
            {
                id = scope.ServiceProvider.GetRequiredService<ContentManageDbContext>().Set<Article>().Single(a => a.Title == "隐藏栏目稿").ContentId;
            }
            foreach (var status in new[] { Status.Audit, Status.ApproveWait })
            {
                var saved = Read(id);
                saved.Status = status;
                using (var scope = host.Request("writer", query: "?superordinateId=" + nodeId))
                {
                    var message = Assert.IsAssignableFrom<MessageResult>(scope.Controller<ArticleController>("Modify").Modify(saved));
                    Assert.True(message.MessageType == MessageType.Success, message.Message);
                }
                Assert.Equal((Status.Audit, 0), (Read(id).Status, Read(id).AuditProcessStepStatus));
            }
        }

        [Fact]
        public void ImportedArticlesLeaveTheirImportHistory()
        {
            var json = "{\"Setting\":{\"FileType\":\"web\",\"AdministratorId\":1},\"Content\":[" +
                       "{\"Title\":\"导入稿\",\"NodeId\":" + ArticleNode + ",\"Content\":\"<p>导入</p>\",\"OriginalId\":7}," +
                       "{\"Title\":\"无节点的导入稿\",\"Content\":\"<p>导入</p>\",\"OriginalId\":8}]}";
            using var scope = host.Request();
            scope.Controller<DradeZo.Modules.ContentManage.Api.ArticleController>("Import").Import(Newtonsoft.Json.Linq.JObject.Parse(json));
            var db = scope.ServiceProvider.GetRequiredService<ContentManageDbContext>();
            var article = db.Set<Article>().AsNoTracking().Single(a => a.Title == "导入稿");
            Assert.Equal(Status.PendingAudit, article.Status);
            Assert.Equal(SourceType.APIImport, article.SourceType);
            var history = db.Set<ArticleImportHistory>().AsNoTracking().Where(h => h.Title == "导入稿").ToList();
            Assert.Equal(ImportStatus.Success, Assert.Single(history).OperationResult);
            Assert.Equal(article.ContentId, history[0].ContentId);
            Assert.False(db.Set<Article>().Any(a => a.Title == "无节点的导入稿"));
        }
    }
}
