using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedPublish;
using DradeZo.Modules.ContentManage.Admin.Controllers;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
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
        }

        private int CreateArticle(string title, Status status)
        {
            using var scope = host.Request(query: "?superordinateId=1");
            var result = scope.Controller<ArticleController>("Create").Create(new Article { Title = title, NodeId = 1, Status = status, Content = "<p>" + title + "</p>" });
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
        public void DraftsAreListedAndFoundByTitle()
        {
            CreateArticle("列表稿甲", Status.Draft);
            CreateArticle("列表稿乙", Status.Draft);
            using var scope = host.Request();
            var parameters = new PageSearchParameters { Where = new SearchConstraint() };
            parameters.Where.AddRule("NodeId", 1);
            parameters.Where.AddRule("Title", "列表稿甲", ConditionalOperator.Like);
            var grid = Assert.IsType<GridResult>(scope.Controller<ArticleController>("GetList").GetList(parameters, new string[0]));
            Assert.Equal(new[] { "列表稿甲" }, grid.DataSource.Cast<Article>().Select(a => a.Title));
        }

        [Fact]
        public void DeletedArticleIsRestored()
        {
            var id = CreateArticle("回收稿", Status.Approve);
            using (var scope = host.Request(form: new Dictionary<string, StringValues> { ["status"] = ((int)Status.Approve).ToString() }))
            {
                scope.Controller<ArticleController>("Delete").Delete(id);
            }
            Assert.Equal(Status.Deleted, Read(id).Status);
            using (var scope = host.Request())
            {
                scope.Controller<ArticleController>("Recovery").Recovery(id);
            }
            Assert.Equal(Status.PendingAudit, Read(id).Status);
        }

        [Fact]
        public void TimedPublishPublishesWhenItsTimeComes()
        {
            var id = CreateArticle("定时稿", Status.Approve);
            using (var scope = host.Request())
            {
                scope.Controller<ArticleController>("PublishOnTime").PublishOnTime(id, DateTime.Now.AddSeconds(1).ToString("yyyy-MM-dd HH:mm:ss"), null);
                scope.ServiceProvider.GetRequiredService<TimedPublishLogic>().AutoTimedPublishEntry();
            }
            Assert.NotNull(Read(id).TimedPublishTime);
            System.Threading.Thread.Sleep(1100);
            using (var scope = host.Request())
            {
                scope.ServiceProvider.GetRequiredService<TimedPublishLogic>().AutoTimedPublishEntry();
            }
            var article = Read(id);
            Assert.Null(article.TimedPublishTime);
            Assert.Equal(Status.Approve, article.Status);
        }

        [Fact]
        public void EmptyTitleIsRefusedWithTheValidationMessage()
        {
            using var scope = host.Request(query: "?superordinateId=1");
            var controller = scope.Controller<ArticleController>("Create");
            var article = new Article { NodeId = 1, Status = Status.Draft, Content = "<p>无题</p>" };
            Assert.False(controller.TryValidateModel(article));
            var context = new ActionExecutingContext(controller.ControllerContext, new List<IFilterMetadata>(), new Dictionary<string, object> { ["model"] = article }, controller);
            controller.OnActionExecuting(context);
            var message = Assert.IsType<MessageResult>(context.Result);
            Assert.Equal(MessageType.Error, message.MessageType);
            Assert.Equal("The Title field is required.", message.Message);
        }
    }
}
