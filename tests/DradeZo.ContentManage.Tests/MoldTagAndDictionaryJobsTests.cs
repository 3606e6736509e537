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
    /// Molds, tags and dictionaries behind the licence: the cross-mold push targets a new mold may have, deleting a mold in
    /// use; an article's tags; a theme category.
    /// </summary>
    [Collection(nameof(ContentManageHost))]
    public class MoldTagAndDictionaryJobsTests
    {
        private readonly ContentManageHost host;

        public MoldTagAndDictionaryJobsTests(ContentManageHost host)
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
    
        [Fact]
        public void ArticleIsTaggedAndUntaggedButAnArchivedOneIsNotTagged()
        {
            SharingJobsTests.SeedSites(host);
            const int site = SharingJobsTests.SourceSite, node = SharingJobsTests.SourceNode;
            var tag = new ArticleTag { TagName = "头条", SiteId = site };
            var ids = new List<int>();
            foreach (var title in new[] { "标记稿", "归档稿" })
            {
                using var request = SharingJobsTests.Request(host, site, $"?superordinateId={node}");
                var article = new Article { Title = title, NodeId = node, Status = Status.Approve, Content = "<p>" + title + "</p>" };
                request.Controller<ArticleController>("Create").Create(article);
                ids.Add(article.ContentId);
            }
            host.Scalar("UPDATE \"PE_ContentManage_Article\" SET \"Archived\" = true WHERE \"ContentId\" = @id", ("id", ids[1]));
            object Tagged(int id) => host.Scalar("SELECT count(*) FROM \"PE_ContentManage_ArticleTagRelation\" WHERE \"ContentId\" = @id AND \"TagId\" = @tag", ("id", id), ("tag", tag.TagId));
            MessageResult Tags(System.Func<ArticleTagController, object> action)
            {
                using var request = SharingJobsTests.Request(host, site, $"?superordinateId={site}");
                return Assert.IsAssignableFrom<MessageResult>(action(request.Controller<ArticleTagController>("Tag")));
            }

            Assert.Equal(MessageType.Success, Tags(c => c.Create(tag)).MessageType);
            Assert.Equal(MessageType.Success, Tags(c => c.SetTag(ids[0], tag.TagId)).MessageType);
            Assert.Equal(1L, Tagged(ids[0]));
            var refused = Tags(c => c.BatchSetTag(new[] { ids[1] }, tag.TagId));
            Assert.Equal(("您无权限执行此操作！", 0L), (refused.Message, Tagged(ids[1])));

            Tags(c => c.RemoveTag(ids[0], tag.TagId));
            Assert.Equal(0L, Tagged(ids[0]));
        }

        [Fact]
        public void SpecialIsTaggedOnceAndUntagged()
        {
            var special = new Special { SpecialName = "标记专题", Identifier = "tagged-special", SiteId = 1 };
            var tag = new SpecialTag { TagName = "专题头条", SiteId = 1 };
            using (var request = host.Request())
            {
                var content = request.ServiceProvider.GetRequiredService<ContentManageDbContext>();
                content.Specials.Add(special);
                content.Set<SpecialTag>().Add(tag);
                content.SaveChanges();
            }
            object Tagged() => host.Scalar("SELECT count(*) FROM \"PE_ContentManage_SpecialTagRelation\" WHERE \"SpecialId\" = @id AND \"TagId\" = @tag", ("id", special.SpecialId), ("tag", tag.TagId));
            void Tags(System.Action<SpecialTagController> action)
            {
                using var request = host.Request();
                action(request.Controller<SpecialTagController>("Tag"));
            }

            Tags(c => c.SetTag(special.SpecialId, tag.TagId));
            Assert.Equal(1L, Tagged());
            Tags(c => c.SetTag(special.SpecialId, tag.TagId));
            Tags(c => c.BatchSetTag(new[] { special.SpecialId }, tag.TagId));
            Assert.Equal(1L, Tagged());
            Tags(c => c.RemoveTag(special.SpecialId, tag.TagId));
            Assert.Equal(0L, Tagged());
        }
    
        [Fact]
        public void ThemeCategoryIsCreatedAndDeletedAndAnUnknownOneIsNotDeleted()
        {
            MessageResult Themes(System.Func<ThemeCategoryController, object> action)
            {
                using var request = host.Request();
                return Assert.IsAssignableFrom<MessageResult>(action(request.Controller<ThemeCategoryController>("Theme")));
            }
            var theme = new ThemeCategory { ThemeCategoryName = "教育", ThemeCategoryCode = "JY" };

            Assert.Equal(MessageType.Success, Themes(c => c.Create(theme)).MessageType);
            Assert.Equal("教育", host.Scalar("SELECT \"ThemeCategoryName\" FROM \"PE_ContentManage_ThemeCategory\" WHERE \"ThemeCategoryId\" = @id", ("id", theme.ThemeCategoryId)));

            Assert.Equal(MessageType.Success, Themes(c => c.Delete(theme.ThemeCategoryId)).MessageType);
            Assert.Equal(0L, host.Scalar("SELECT count(*) FROM \"PE_ContentManage_ThemeCategory\" WHERE \"ThemeCategoryId\" = @id", ("id", theme.ThemeCategoryId)));
            var again = Themes(c => c.Delete(theme.ThemeCategoryId));
            Assert.Equal(("该内容不存在！", MessageType.Warning), (again.Message, again.MessageType));
        }
    }
}
