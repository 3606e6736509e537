using DradeZo.Foundation.Mvc;
using DradeZo.Modules.ContentManage.Admin.Controllers;
using DradeZo.Modules.ContentManage.Models;
using Xunit;

namespace DradeZo.ContentManage.Tests
{
    public class ContentJobsTests : IClassFixture<ContentJobsHost>
    {
        private readonly ContentJobsHost host;

        public ContentJobsTests(ContentJobsHost host)
        {
            this.host = host;
        }

        [Fact]
        public void ArticleDraftIsCreated()
        {
            using var scope = host.Request();
            var controller = host.Controller<ArticleController>(scope, "Create");
            var result = controller.Create(new Article { Title = "草稿", NodeId = 1, Status = Status.Draft });
            var message = Assert.IsAssignableFrom<MessageResult>(result);
            Assert.Equal(MessageType.Success, message.MessageType);
        }
    }
}
