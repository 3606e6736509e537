using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Mvc;
using DradeZo.Modules.ContentManage.Admin.Controllers;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace DradeZo.ContentManage.Tests
{
    /// <summary>
    /// Content molds behind the licence: the cross-mold push targets a new mold may have, and deleting a mold in use.
    /// </summary>
    [Collection(nameof(ContentManageHost))]
    public class MoldJobsTests
    {
        private readonly ContentManageHost host;

        public MoldJobsTests(ContentManageHost host)
        {
            this.host = host;
        }

        private int MoldOf(MoldType type)
        {
            return (int)host.Scalar("SELECT min(\"MoldId\") FROM \"PE_ContentManage_ContentMold\" WHERE \"MoldType\" = @type", ("type", (int)type));
        }

        private MessageResult Delete(int id)
        {
            using var request = host.Request();
            return Assert.IsAssignableFrom<MessageResult>(request.Controller<ContentMoldController>("Delete").Delete(id));
        }

        [Fact]
        public void ArticleMoldKeepsOnlyArticleOrContentPushTargetsAndAMoldInUseIsNotDeleted()
        {
            var mold = new ContentMold
            {
                MoldName = "专稿", MoldType = MoldType.Article,
                AllowCrossMoldPushTargetContentMolds = new List<AllowCrossMoldPushTargetContentMold>
                {
                    new AllowCrossMoldPushTargetContentMold { MoldId = MoldOf(MoldType.Content) },
                    new AllowCrossMoldPushTargetContentMold { MoldId = MoldOf(MoldType.Photo) }
                }
            };
            using (var request = host.Request())
            {
                Assert.Equal(MessageType.Success, Assert.IsAssignableFrom<MessageResult>(request.Controller<ContentMoldController>("Create").Create(mold)).MessageType);
            }
            using (var request = host.Request())
            {
                var targets = request.ServiceProvider.GetRequiredService<ContentManageDbContext>().Set<AllowCrossMoldPushTargetContentMold>().AsNoTracking()
                    .Where(r => r.CurrentMoldId == mold.MoldId).Select(r => r.MoldId).ToList();
                Assert.Equal(new[] { MoldOf(MoldType.Content) }, targets);
            }

            // The seeded node "news" uses the article mold.
            var articleMold = (int)host.Scalar("SELECT \"MoldId\" FROM \"PE_ContentManage_Node\" WHERE \"NodeId\" = 1");
            var refused = Delete(articleMold);
            Assert.Equal(MessageType.Warning, refused.MessageType);
            Assert.Contains("相关联的节点", refused.DetailsMessage + refused.Message);

            Assert.Equal(MessageType.Success, Delete(mold.MoldId).MessageType);
            Assert.Equal(0L, host.Scalar("SELECT count(*) FROM \"PE_ContentManage_ContentMold\" WHERE \"MoldId\" = @id", ("id", mold.MoldId)));
            Assert.Equal(0L, host.Scalar("SELECT count(*) FROM \"PE_ContentManage_AllowCrossMoldPushTargetContentMold\" WHERE \"CurrentMoldId\" = @id", ("id", mold.MoldId)));
        }
    }
}
