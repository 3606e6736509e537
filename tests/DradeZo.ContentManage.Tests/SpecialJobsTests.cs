using DradeZo.Foundation.Mvc;
using DradeZo.Modules.ContentManage.Models;
using Microsoft.AspNetCore.Mvc;
using Xunit;
using AdminSpecialController = DradeZo.Modules.ContentManage.Admin.Controllers.SpecialController;
using FrontSpecialController = DradeZo.Modules.ContentManage.Controllers.SpecialController;

namespace DradeZo.ContentManage.Tests
{
    /// <summary>
    /// Specials behind the licence: created and disabled in the back office, shown by the front page with their template.
    /// </summary>
    [Collection(nameof(ContentManageHost))]
    public class SpecialJobsTests
    {
        private readonly ContentManageHost host;

        public SpecialJobsTests(ContentManageHost host)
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
    }
}
