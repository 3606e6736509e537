using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System.Threading.Tasks;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Utilities;
using DradeZo.Host.Providers;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.Controllers;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.Http;
using Hangfire.Storage;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.OutputCaching;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json.Linq;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace DradeZo.ContentManage.Tests
{
    /// <summary>
    /// Nodes behind the licence: node permissions, the front node list, the node cache and its messages, update cycles,
    /// subscriptions and the module's configuration.
    /// </summary>
    [Collection(nameof(ContentManageHost))]
    public class NodeJobsTests
    {
        private readonly ContentManageHost host;

        public NodeJobsTests(ContentManageHost host)
        {
            this.host = host;
        }

        /// <summary>
        /// An administrator of site 1 (not a super administrator) with the permission set "编辑" (Edit) on node "news"
        /// </summary>
        private void SeedEditor(string name)
        {
            using var request = host.Request();
            var common = request.ServiceProvider.GetRequiredService<CommonDbContext>();
            if (common.Administrators.Any(a => a.AdministratorName == name))
            {
                return;
            }
            var editor = new Administrator { AdministratorName = name, NickName = name, Enable = true, CreateTime = DateTime.Now };
            common.Administrators.Add(editor);
            common.SaveChanges();
            common.AdministratorSiteRelations.Add(new AdministratorSiteRelation { AdministratorId = editor.AdministratorId, SiteId = 1 });
            common.SaveChanges();
            // As the back office saves them: through the cached logics
            var set = new NodePermissionSet { NodePermissionSetName = "编辑", SiteId = 1 };
            set.NodePermissions.Add(new NodePermission { Permission = "Edit", DisplayPermission = "编辑" });
            request.ServiceProvider.GetRequiredService<NodePermissionSetLogic>().Add(set);
            request.ServiceProvider.GetRequiredService<NodePermissionLogic>().ClearCache();
            request.ServiceProvider.GetRequiredService<NodePermissionSetRelationLogic>().Add(new NodePermissionSetRelation { NodePermissionSetId = set.NodePermissionSetId, NodeId = 1, AdministratorId = editor.AdministratorId });
        }

        /// <summary>
        /// The authorization filter an action carries, run on the request: its result (null when it lets the request pass)
        /// </summary>
        private static IActionResult Authorize<TFilter>(IServiceScope request, Type controller, string action) where TFilter : Attribute, IAuthorizationFilter
        {
            var filter = controller.GetMethods().Where(m => m.Name == action).Select(m => m.GetCustomAttribute<TFilter>()).First(f => f != null);
            var routeData = new RouteData();
            routeData.Values["controller"] = controller.Name.Replace("Controller", string.Empty);
            var http = request.ServiceProvider.GetRequiredService<IHttpContextAccessor>().HttpContext;
            var context = new AuthorizationFilterContext(new ActionContext(http, routeData, new ActionDescriptor()), new List<IFilterMetadata> { filter });
            filter.OnAuthorization(context);
            return context.Result;
        }

        [Fact]
        public void NodePermissionRefusesAnAdministratorWithoutItOnThatNode()
        {
            SeedEditor("editor");

            using (var request = host.Request("editor", query: "?nodeId=2"))
            {
                var refused = Assert.IsType<ErrorResult>(Authorize<NodePermissionSetPermissionAttribute>(request, typeof(ContentHomeController), nameof(ContentHomeController.ModifySingleNode)));
                Assert.Equal(RoleActionPermissionAttribute.UnauthorizedMessage, refused.Message);
            }
            using (var request = host.Request("editor", query: "?nodeId=1"))
            {
                Assert.Null(Authorize<NodePermissionSetPermissionAttribute>(request, typeof(ContentHomeController), nameof(ContentHomeController.ModifySingleNode)));
                var view = Assert.IsType<ViewResult>(request.Controller<ContentHomeController>("ModifySingleNode").ModifySingleNode(1));
                Assert.Equal("news", Assert.IsAssignableFrom<Node>(view.Model).Identifier);
            }
        }
    
        [Fact]
        public void FrontNodeListGivesTheNodeAndItsListTemplate()
        {
            host.Scalar("UPDATE \"PE_ContentManage_Node\" SET \"ListViewPath\" = @path WHERE \"NodeId\" = 2", ("path", "ContentManage/Node/节点列表页-图片.cshtml"));
            using var request = host.Request("visitor", false);
            request.ServiceProvider.GetRequiredService<CachedTreeSubordinateLogic<Node, NodeRepository>>().ClearCache();

            var view = Assert.IsType<ViewResult>(request.Controller<Modules.ContentManage.Controllers.NodeController>("Index").Index(2));

            Assert.Equal("~/Views/Templates/ContentManage/Node/节点列表页-图片.cshtml", view.ViewName);
            Assert.Equal("photos", Assert.IsAssignableFrom<Node>(view.Model).Identifier);
            Assert.Equal(2, request.ServiceProvider.GetRequiredService<IHttpContextAccessor>().HttpContext.Items["OutputCache::NodeId"]);
        }

        [Fact]
        public async Task NodeDataCacheMessageRefreshesTheSitesCachedNodes()
        {
            using var request = host.Request();
            var nodes = request.ServiceProvider.GetRequiredService<CachedTreeSubordinateLogic<Node, NodeRepository>>();
            var name = nodes.GetEntity(2).NodeName;
            host.Scalar("UPDATE \"PE_ContentManage_Node\" SET \"NodeName\" = @name WHERE \"NodeId\" = 2", ("name", name + "（新）"));
            Assert.Equal(name, nodes.GetEntity(2).NodeName);

            request.ServiceProvider.GetRequiredService<RabbitMQHelper>().Send("NodeDataCache", "1&Update");

            for (var i = 0; i < 50 && nodes.GetEntity(2).NodeName == name; i++)
            {
                await Task.Delay(100);
            }
            Assert.Equal(name + "（新）", nodes.GetEntity(2).NodeName);
            host.Scalar("UPDATE \"PE_ContentManage_Node\" SET \"NodeName\" = @name WHERE \"NodeId\" = 2", ("name", name));
            request.ServiceProvider.GetRequiredService<RabbitMQHelper>().Send("NodeDataCache", "1&Update");

            // Page requests read the node list while queued updates rebuild the site's nodes in it
            var watch = System.Diagnostics.Stopwatch.StartNew();
            var sent = 0;
            while (watch.ElapsedMilliseconds < 3000)
            {
                if (watch.ElapsedMilliseconds / 30 >= sent)
                {
                    request.ServiceProvider.GetRequiredService<RabbitMQHelper>().Send("NodeDataCache", "1&Update");
                    sent++;
                }
                nodes.GetAll().ToList();
            }
            await Task.Delay(1000);
        }
    
        [Fact]
        public void UpdateCycleStatisticsCountTheNodesContentPublishedWithinItsCycle()
        {
            using var request = host.Request("visitor", false);
            var content = request.ServiceProvider.GetRequiredService<ContentManageDbContext>();
            var cycle = new NodeUpdateCycle { NodeUpdateCycleName = "每周", CycleDays = 7 };
            content.Set<NodeUpdateCycle>().Add(cycle);
            content.SaveChanges();
            content.Nodes.Single(n => n.NodeId == 2).NodeUpdateCycleId = cycle.NodeUpdateCycleId;
            foreach (var days in new[] { 0, 6, 7 })
            {
                content.Photos.Add(new Photo { ContentId = 9100 + days, Title = "图" + days, NodeId = 2, Status = Status.Approve, PublishTime = DateTime.Today.AddDays(-days).AddHours(23), CreateTime = DateTime.Now });
            }
            content.SaveChanges();

            var sites = JObject.Parse(request.Controller<Modules.ContentManage.Controllers.NodeController>("GetSites").GetSites());

            Assert.True((bool)sites["Succeed"], (string)sites["Message"]);
            var node = sites["Data"][0]["Nodes"].Single(n => (int)n["NodeId"] == 2);
            Assert.Equal(7, (int)node["CycleDays"]);
            Assert.Equal(2, (int)node["RecentUpdateCount"]);
            Assert.Equal(DateTime.Today.AddHours(23), (DateTime)node["LastDate"]);
        }
    
        [Fact]
        public async Task NodeViewCacheMessageClearsTheSitesCachedNodePages()
        {
            using var request = host.Request();
            request.ServiceProvider.GetRequiredService<CachedTreeSubordinateLogic<Node, NodeRepository>>().ClearCache();
            // A page of site 1 as the host's front page cache stores it
            var store = request.ServiceProvider.GetRequiredService<IOutputCacheStore>();
            async Task Store(string path, PageLevel? level = null)
            {
                var page = new DefaultHttpContext();
                page.Request.Path = path;
                page.Items["OutputCache::SiteId"] = 1;
                if (level != null)
                {
                    page.Items["OutputCache::PageLevel"] = level.Value;
                }
                page.Response.StatusCode = 200;
                var cached = new OutputCacheContext { HttpContext = page };
                await new FrontPageCache.Policy().ServeResponseAsync(cached, default);
                await store.SetAsync("page:" + path, new byte[] { 1 }, cached.Tags.ToArray(), TimeSpan.FromMinutes(1), default);
            }
            // The node's list page "/photos"
            await Store("/photos");

            request.ServiceProvider.GetRequiredService<RabbitMQHelper>().Send("NodeViewCache", "All_1");

            for (var i = 0; i < 50 && await store.GetAsync("page:/photos", default) != null; i++)
            {
                await Task.Delay(100);
            }
            Assert.Null(await store.GetAsync("page:/photos", default));

            // A clear without a node clears the current site's index pages, and its other form the site's node pages
            await Store("/", PageLevel.Index);
            await Store("/news", PageLevel.Node);
            var helper = request.ServiceProvider.GetRequiredService<NodeLogicHelper>();
            helper.DeleteNodeCacheHandle(null, true);
            Assert.Null(await store.GetAsync("page:/", default));
            helper.DeleteNodeCacheHandle(null);
            Assert.Null(await store.GetAsync("page:/news", default));
        }

        [Fact]
        public void TakingOneInterfaceOffANodeKeepsTheInterfaceMirrorsOfTheOthers()
        {
            int nodeId;
            using (var request = host.Request())
            {
                var db = request.ServiceProvider.GetRequiredService<ContentManageDbContext>();
                var right = db.Set<Node>().Max(n => n.Right);
                var node = new Node { SiteId = 1, NodeName = "报送栏目", Identifier = "jobs-send", MoldId = db.Set<Node>().AsNoTracking().Single(n => n.NodeId == 1).MoldId, Left = right + 1, Right = right + 2,
                    ListPageRouteRule = "{NestedIdentifier}", ContentPageRouteRule = "{NestedIdentifier}/content_{id}" };
                request.ServiceProvider.GetRequiredService<NodeLogic>().Add(node);
                nodeId = node.NodeId;
            }
            // As the batch setting of the nodes' sending permission passes them: the requested links, and the node with its stored ones
            List<int> Link(params int[] interfaceIds)
            {
                using var request = host.Request();
                var stored = request.ServiceProvider.GetRequiredService<ContentManageDbContext>().NodeAllowDesignatedSiteRelations.AsNoTracking().Where(r => r.NodeId == nodeId).ToList();
                var links = interfaceIds.Select(i => new NodeAllowDesignatedSiteRelation { DesignatedSiteIdValue = i + "|" + (int)PushedFilter.SiteInterface }).ToList();
                request.ServiceProvider.GetRequiredService<NodeLogic>().UpdateNodeInterfaceRealtons(new Node { NodeId = nodeId, SendPermissionType = SendPermissionType.AllowDesignatedSiteSend },
                    links, new Node { NodeId = nodeId, NodeAllowDesignatedSiteRelations = stored });
                return request.ServiceProvider.GetRequiredService<DataCenterDbContext>().InterfaceAllowDesignatedSiteRelations.AsNoTracking()
                    .Where(r => r.DesignatedSiteId == nodeId && !r.IsSiteOrNode).Select(r => r.DataExchangeInterfaceId).OrderBy(i => i).ToList();
            }

            Assert.Equal(new[] { 1, 2 }, Link(1, 2));
            // Interface 1 taken off, 2 kept and 3 added: only the mirror of 1 goes
            Assert.Equal(new[] { 2, 3 }, Link(2, 3));
        }
    
        [Fact]
        public void MemberSubscribesToTheNodesThatAllowItAndReplacesTheChoice()
        {
            host.Scalar("INSERT INTO \"PE_Common_User\" (\"UserName\", \"NickName\", \"Status\", \"RegisterTime\") VALUES (@name, @name, 0, now())", ("name", "subscriber"));
            host.Scalar("UPDATE \"PE_ContentManage_Node\" SET \"EnableSubscribe\" = (\"NodeId\" = 1)");
            object Subscriptions(int node) => host.Scalar("SELECT \"Subscriptions\" FROM \"PE_ContentManage_Node\" WHERE \"NodeId\" = @node", ("node", node));
            var before = (int)Subscriptions(1);
            string Subscribe(string nodeIds)
            {
                using var request = host.Request("subscriber", false);
                request.ServiceProvider.GetRequiredService<CachedTreeSubordinateLogic<Node, NodeRepository>>().ClearCache();
                var controller = request.Controller<Modules.ContentManage.Controllers.HomeController>("AjaxSubscribeManage");
                return Newtonsoft.Json.JsonConvert.SerializeObject(Assert.IsType<JsonResult>(controller.AjaxSubscribeManage(nodeIds, 1)).Value);
            }
            string Subscribed() => host.Scalar("SELECT string_agg(\"NodeId\"::text, ',' ORDER BY \"Order\") FROM \"PE_ContentManage_UserNodeSubscribe\" s JOIN \"PE_Common_User\" u ON u.\"UserId\" = s.\"UserId\" WHERE u.\"UserName\" = 'subscriber'").ToString();

            Assert.Contains("\"status\":0", Subscribe("1|2|"));
            Assert.Equal("1", Subscribed());
            Assert.Equal(before + 1, Subscriptions(1));

            Subscribe("");
            Assert.Equal("", Subscribed());
            Assert.Equal(before, Subscriptions(1));

            using var page = host.Request("subscriber", false);
            var view = Assert.IsType<ViewResult>(page.Controller<Modules.ContentManage.Controllers.HomeController>("SubscribeManage").SubscribeManage());
            Assert.Equal("~/Views/Templates/_Common/ContentManage/Home/订阅栏目管理.cshtml", view.ViewName);
        }

        [Fact]
        public void ConfigurationWithAnInvalidCronExpressionIsRefusedUnsavedAndUnscheduled()
        {
            var config = Newtonsoft.Json.JsonConvert.DeserializeObject<ContentManageConfig>(Newtonsoft.Json.JsonConvert.SerializeObject(ContentManageConfig.Instance));
            var cron = config.CronExpressions;
            config.EnableTimingHiddenNode = true;
            config.CronExpressions = "每天三点";
            using var request = host.Request();

            var refused = Assert.IsAssignableFrom<MessageResult>(request.Controller<ContentManageConfigController>("Config").Config(config));

            Assert.Equal(MessageType.Warning, refused.MessageType);
            Assert.Equal(cron, ContentManageConfig.Instance.CronExpressions);
            Assert.DoesNotContain(Hangfire.JobStorage.Current.GetConnection().GetRecurringJobs(), j => j.Id == "TimingHiddenNode");
        }

        [Fact]
        public async Task PlatformNodeRouteRefreshCountsTheSitesDownToTheHubsPlatformGroup()
        {
            await using var hub = new HubConnectionBuilder().WithUrl(new Uri(host.Client.BaseAddress, "/hubs/contentmanage")).Build();
            var counts = new List<string>();
            var done = new TaskCompletionSource<bool>();
            hub.On<string>("Refresh", count =>
            {
                lock (counts)
                {
                    counts.Add(count);
                }
                if (count == "0")
                {
                    done.TrySetResult(true);
                }
            });
            await hub.StartAsync();
            await hub.InvokeAsync("ContentManageOnConnected");
            var sites = host.Scalar("SELECT count(*) FROM \"PE_Common_Site\" WHERE \"Enable\"");

            using (var request = host.Request())
            {
                var started = Assert.IsAssignableFrom<MessageResult>(request.Controller<NodeController>("PlatformUpdateNodeRouteUrlToManage").PlatformUpdateNodeRouteUrlToManage());
                Assert.StartsWith("正在更新中", started.Message);
                Assert.Same(done.Task, await Task.WhenAny(done.Task, Task.Delay(TimeSpan.FromSeconds(20))));
            }

            Assert.Equal(Enumerable.Range(0, (int)(long)sites).Reverse().Select(c => c.ToString()), counts);
        }

        [Fact]
        public void ClosingANodeTakesItsPublishedArticlesOutOfTheSearchIndex()
        {
            var node = new Node { SiteId = 1, NodeName = "关闭栏目", Identifier = "jobs-closed", ListPageRouteRule = "{NestedIdentifier}", ContentPageRouteRule = "{NestedIdentifier}/content_{id}" };
            using (var request = host.Request())
            {
                node.MoldId = request.ServiceProvider.GetRequiredService<ContentManageDbContext>().ContentMolds.First(m => m.MoldType == MoldType.Article).MoldId;
                request.ServiceProvider.GetRequiredService<NodeLogic>().Add(null, 0, null, 1, node);
            }
            var article = new Article { Title = "关闭前的稿件", NodeId = node.NodeId, Status = Status.Approve, Content = "<p>关闭前的稿件</p>" };
            using (var request = host.Request(query: "?superordinateId=" + node.NodeId))
            {
                request.Controller<ArticleController>("Create").Create(article);
            }
            bool Indexed()
            {
                using var request = host.Request();
                var provider = request.ServiceProvider.GetRequiredService<ArticleLogic>().GetIndexContentProviderName();
                return request.ServiceProvider.GetRequiredService<IndexManage>().ExistsIndex(provider, article.ContentId);
            }
            Assert.True(Indexed());

            using (var request = host.Request())
            {
                request.Controller<NodeController>("NodeStatusClose").NodeStatusClose(node.NodeId);
            }
            Assert.False(Indexed());
        }

        [Fact]
        public void SiteNodeIdsOfAnAdministratorAreTheNodesItsPermissionSetsAreGivenOn()
        {
            SeedEditor("editor");
            using var request = host.Request();
            var editor = request.ServiceProvider.GetRequiredService<CommonDbContext>().Administrators.Single(a => a.AdministratorName == "editor");

            Assert.Equal(new[] { 1 }, request.ServiceProvider.GetRequiredService<NodeLogic>().GetSiteNodeIds(1, false, editor.AdministratorId));
        }

        [Fact]
        public void NodeSavedFromTheFormIsAddedToTheSitesTree()
        {
            using var request = host.Request(query: "?superordinateId=1");
            var mold = request.ServiceProvider.GetRequiredService<ContentManageDbContext>().ContentMolds.First(m => m.MoldType == MoldType.Article).MoldId;
            var node = new Node { SiteId = 1, NodeName = "表单栏目", Identifier = "form-node", MoldId = mold, ListPageRouteRule = "{NestedIdentifier}{?_{pageid}}", ContentPageRouteRule = "{NestedIdentifier}/content_{id}{?_{pageid}}" };
            // A top-level node: the form posts neither an add type nor a level limit
            var result = Assert.IsAssignableFrom<MessageResult>(request.Controller<NodeController>("SaveNode").SaveNode(node, null, (int)NodeType.Content, null, null));
            Assert.True(result.MessageType == MessageType.Success, result.Message);
            Assert.Equal(1, request.ServiceProvider.GetRequiredService<ContentManageDbContext>().Nodes.AsNoTracking().Single(n => n.Identifier == "form-node").SiteId);
        }
    }
}
