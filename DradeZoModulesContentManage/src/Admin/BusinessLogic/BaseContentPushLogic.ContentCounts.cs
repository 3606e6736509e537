/*
 * Computes status counts and pending-approval flags for content that reached the current site by
 * push or submission. GetContentNavigationSum runs four counts over T with one shared
 * source-and-site filter and returns them as a JSON string. GetContentGroupList rebuilds the same
 * filter for each content model, queries that model's own logic object, and returns a list of view
 * models. Both read the site from SiteContext.Current, so they need a current site for the
 * request.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentPushLogic<T> : Foundation.Web.BaseLogic<T, GenericRepository<T, ContentManageDbContext>>,IContentLogic
        where T : class,Models.IContent, new()
    {
        /// <summary>
        /// 获取导航上合计内容条数
        /// </summary>
        /// <returns></returns>
        public string GetContentNavigationSum(int moldId)
        {
            // Base condition: source type is Push or Submit and SourceId is positive.
            Expression<Func<T, bool>> pushedFilter = x =>( x.SourceType == SourceType.Push || x.SourceType == SourceType.Submit )&& x.SourceId > 0;

            // Because && binds tighter than ||, this means (SourceSiteId is this site, no
            // SiteInterfaceId, NodeId > 0) OR (ExternalSourceSiteId is this site, SiteInterfaceId
            // > 0, NodeId null), and that whole OR is ANDed onto the base condition.
            pushedFilter = PredicateBuilder.And(pushedFilter, x => x.SourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId == null && x.NodeId > 0 || x.ExternalSourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId> 0 && x.NodeId == null);
            
            // Each count ANDs one status condition onto the shared filter and runs its own Count
            // query, so one call issues four queries.
            int all = Count(PredicateBuilder.And(pushedFilter, x => x.Status == Status.NotApprove || x.Status == Status.Approve));
            int del = Count(PredicateBuilder.And(pushedFilter, x => x.Status == Status.Deleted || x.Status == Status.Deleted));
            int dr = Count(PredicateBuilder.And(pushedFilter, x => x.Status == Status.Draft));
            int ud = Count(PredicateBuilder.And(pushedFilter, x => x.Status == Status.NotApprove));

            // The four counts are added as they stand; for example all 5, del 1, dr 2 and ud 3
            // give sum 11.
            int sum = all + del + dr + ud;

            ContentCountViewModel mm = new ContentCountViewModel();
            // The anonymous property names become the JSON keys; renaming them changes what
            // callers receive. moldId is echoed back and plays no part in the filter.
            var counts = new { moldId = moldId, sum = sum, all = all, del = del, dr = dr, ud = ud };
            string retstr = Newtonsoft.Json.JsonConvert.SerializeObject(counts);

            return retstr;
        }

        /// <summary>
        /// Builds one entry per content model, each with a flag telling whether any pending item
        /// exists for the current site.
        /// </summary>
        public List<ContentCountViewModel> GetContentGroupList()
        {
            List<ContentCountViewModel> list = new List<ContentCountViewModel>();

            Expression<Func<Article, bool>> articleFilter = x => (x.SourceType == SourceType.Push || x.SourceType == SourceType.Submit) && x.SourceId > 0;
            articleFilter = PredicateBuilder.And(articleFilter, x => x.SourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId == null && x.NodeId > 0 || x.ExternalSourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId > 0&& x.NodeId==null);
            // Exists only tests presence, so o is true when at least one matching NotApprove
            // article exists; it carries no count.
            bool articleHasNotApproved = ArticleLogic.Exists(PredicateBuilder.And(articleFilter, x => x.Status == Status.NotApprove));
            var articleEntry = new {moldid=1,name="文章",moldtype= MoldType.Article,o = articleHasNotApproved };
            string retstr = Newtonsoft.Json.JsonConvert.SerializeObject(articleEntry);
            // Serializing the anonymous object and deserializing it maps its fields onto
            // ContentCountViewModel by property name; a field with no matching property is dropped
            // by default rather than raising an error.
            ContentCountViewModel articleCount = Newtonsoft.Json.JsonConvert.DeserializeObject<ContentCountViewModel>(retstr);

            list.Add(articleCount);


            // Same filter as above, rebuilt for Photo because each expression is typed to its own
            // model.
            Expression<Func<Photo, bool>> photoFilter = x => (x.SourceType == SourceType.Push || x.SourceType == SourceType.Submit) && x.SourceId > 0;
            photoFilter = PredicateBuilder.And(photoFilter, x => x.SourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId == null && x.NodeId > 0 || x.ExternalSourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId > 0 && x.NodeId == null);
            bool photoHasNotApproved = photoLogic.Exists(PredicateBuilder.And(photoFilter, x => x.Status == Status.NotApprove));
            var photoEntry = new { moldid = 2, name = "图片", moldtype = MoldType.Photo, o = photoHasNotApproved };
            retstr = Newtonsoft.Json.JsonConvert.SerializeObject(photoEntry);
            ContentCountViewModel photoCount = Newtonsoft.Json.JsonConvert.DeserializeObject<ContentCountViewModel>(retstr);
            list.Add(photoCount);

            // Content has moldid 0 but is added third, so list order does not follow moldid.
            Expression<Func<Content, bool>> contentFilter = x => (x.SourceType == SourceType.Push || x.SourceType == SourceType.Submit )&& x.SourceId > 0;
            contentFilter = PredicateBuilder.And(contentFilter, x => x.SourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId == null && x.NodeId > 0 || x.ExternalSourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId > 0 && x.NodeId == null);
            bool contentHasNotApproved = contentLogic.Exists(PredicateBuilder.And(contentFilter, x => x.Status == Status.NotApprove));
            var contentEntry = new { moldid = 0, name = "内容", moldtype = MoldType.Content, o = contentHasNotApproved };
            retstr = Newtonsoft.Json.JsonConvert.SerializeObject(contentEntry);
            ContentCountViewModel contentCount = Newtonsoft.Json.JsonConvert.DeserializeObject<ContentCountViewModel>(retstr);
            list.Add(contentCount);

            Expression<Func<Video, bool>> videoFilter = x => (x.SourceType == SourceType.Push || x.SourceType == SourceType.Submit )&& x.SourceId > 0;
            videoFilter = PredicateBuilder.And(videoFilter, x => x.SourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId == null && x.NodeId > 0 || x.ExternalSourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId > 0 && x.NodeId == null);
            bool videoHasNotApproved = videoLogic.Exists(PredicateBuilder.And(videoFilter, x => x.Status == Status.NotApprove));
            var videoEntry = new { moldid = 3, name = "视频", moldtype = MoldType.Video, o = videoHasNotApproved };
            retstr = Newtonsoft.Json.JsonConvert.SerializeObject(videoEntry);
            ContentCountViewModel videoCount = Newtonsoft.Json.JsonConvert.DeserializeObject<ContentCountViewModel>(retstr);
            list.Add(videoCount);

            // The public information entry is added only when SystemInfo.ProductName equals this
            // literal; otherwise archive directly follows video.
            if (SystemInfo.ProductName == "Government")
            {

                Expression<Func<PublicInformation, bool>> publicInformationFilter = x => (x.SourceType == SourceType.Push || x.SourceType == SourceType.Submit )&& x.SourceId > 0;
                publicInformationFilter = PredicateBuilder.And(publicInformationFilter, x => x.SourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId == null && x.NodeId > 0 || x.ExternalSourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId > 0 && x.NodeId == null);
                bool publicInformationHasNotApproved = publicInformationLogic.Exists(PredicateBuilder.And(publicInformationFilter, x => x.Status == Status.NotApprove));
                var publicInformationEntry = new { moldid = 4, name = "公开信息", moldtype = MoldType.PublicInformation, o = publicInformationHasNotApproved };
                retstr = Newtonsoft.Json.JsonConvert.SerializeObject(publicInformationEntry);
                ContentCountViewModel publicInformationCount = Newtonsoft.Json.JsonConvert.DeserializeObject<ContentCountViewModel>(retstr);
                list.Add(publicInformationCount);
            }

            // Archive is added after every other entry whichever branch ran above.
            Expression<Func<Archive, bool>> archiveFilter = x => ( x.SourceType == SourceType.Push || x.SourceType == SourceType.Submit )&& x.SourceId > 0;
            archiveFilter = PredicateBuilder.And(archiveFilter, x => x.SourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId == null && x.NodeId > 0 || x.ExternalSourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId > 0 && x.NodeId == null);
            bool archiveHasNotApproved = archiveLogic.Exists(PredicateBuilder.And(archiveFilter, x =>  x.Status == Status.NotApprove));
            var archiveEntry = new { moldid = 5, name = "档案", moldtype = MoldType.Archive, o = archiveHasNotApproved };
            retstr = Newtonsoft.Json.JsonConvert.SerializeObject(archiveEntry);
            ContentCountViewModel archiveCount = Newtonsoft.Json.JsonConvert.DeserializeObject<ContentCountViewModel>(retstr);
            list.Add(archiveCount);

            // The list holds five entries, or six when the public information branch ran, in
            // insertion order: article, photo, content, video, then public information if added,
            // then archive.
            return list;
        }
    }
}
