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
            // Only pushed or submitted copies with a positive SourceId count; content created
            // directly on this site is excluded.
            Expression<Func<T, bool>> where1 = x =>( x.SourceType == SourceType.Push || x.SourceType == SourceType.Submit )&& x.SourceId > 0;

            // && binds tighter than ||, so this is two alternatives: pushed in from this site into
            // a local node (no interface, NodeId > 0), or received through a site interface from
            // an external site (no node). Both are ANDed with the push/submit filter above.
            where1 = PredicateBuilder.And(where1, x => x.SourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId == null && x.NodeId > 0 || x.ExternalSourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId> 0 && x.NodeId == null);
            
            // Each status bucket is a separate Count query against the same base filter. "all"
            // covers NotApprove and IsEnabled together; Delete and Recycle share one bucket.
            int all = Count(PredicateBuilder.And(where1, x => x.Status == Status.NotApprove || x.Status == Status.Approve));
            int del = Count(PredicateBuilder.And(where1, x => x.Status == Status.Deleted || x.Status == Status.Deleted));
            int dr = Count(PredicateBuilder.And(where1, x => x.Status == Status.Draft));
            int ud = Count(PredicateBuilder.And(where1, x => x.Status == Status.NotApprove));

            // Statuses outside the four buckets are not counted, so sum can be lower than the
            // total number of matching rows. Example: all=3, del=1, dr=0, ud=2 gives sum=6.
            int sum = all + del + dr + ud;

            ContentCountViewModel mm = new ContentCountViewModel();
            // The lowercase property names become the JSON keys the caller reads; renaming them
            // changes the output.
            var aa = new { moldId = moldId, sum = sum, all = all, del = del, dr = dr, ud = ud };
            string retstr = Newtonsoft.Json.JsonConvert.SerializeObject(aa);

            return retstr;
        }

        /// <summary>
        /// Builds one entry per content type with o=true when at least one matching item has status
        /// NotApprove. The order in the list is Article, Photo, Content, Video, PublicInformation,
        /// Archive.
        /// </summary>
        public List<ContentCountViewModel> GetContentGroupList()
        {
            List<ContentCountViewModel> list = new List<ContentCountViewModel>();

            // Each type repeats the same site filter as GetContentNavigationSum but builds it
            // against its own entity type, so a change to the filter must be made in every copy.
            Expression<Func<Article, bool>> isOne = x => (x.SourceType == SourceType.Push || x.SourceType == SourceType.Submit) && x.SourceId > 0;
            isOne = PredicateBuilder.And(isOne, x => x.SourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId == null && x.NodeId > 0 || x.ExternalSourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId > 0&& x.NodeId==null);
            bool flag = ArticleLogic.Exists(PredicateBuilder.And(isOne, x => x.Status == Status.NotApprove));
            var aa = new {moldid=1,name="文章",moldtype= MoldType.Article,o = flag };
            string retstr = Newtonsoft.Json.JsonConvert.SerializeObject(aa);
            // The anonymous object is round-tripped through JSON to fill ContentCountViewModel, so
            // its property names must match the view model's names as Newtonsoft maps them, or
            // those fields stay at their defaults.
            ContentCountViewModel mm = Newtonsoft.Json.JsonConvert.DeserializeObject<ContentCountViewModel>(retstr);

            list.Add(mm);


            Expression<Func<Photo, bool>> isOne1 = x => (x.SourceType == SourceType.Push || x.SourceType == SourceType.Submit) && x.SourceId > 0;
            isOne1 = PredicateBuilder.And(isOne1, x => x.SourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId == null && x.NodeId > 0 || x.ExternalSourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId > 0 && x.NodeId == null);
            bool flag1 = photoLogic.Exists(PredicateBuilder.And(isOne1, x => x.Status == Status.NotApprove));
            var aa1 = new { moldid = 2, name = "图片", moldtype = MoldType.Photo, o = flag1 };
            retstr = Newtonsoft.Json.JsonConvert.SerializeObject(aa1);
            ContentCountViewModel mm1 = Newtonsoft.Json.JsonConvert.DeserializeObject<ContentCountViewModel>(retstr);
            list.Add(mm1);

            Expression<Func<Content, bool>> isOne2 = x => (x.SourceType == SourceType.Push || x.SourceType == SourceType.Submit )&& x.SourceId > 0;
            isOne2 = PredicateBuilder.And(isOne2, x => x.SourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId == null && x.NodeId > 0 || x.ExternalSourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId > 0 && x.NodeId == null);
            bool flag2 = contentLogic.Exists(PredicateBuilder.And(isOne2, x => x.Status == Status.NotApprove));
            // Content uses moldid 0 although it is the third entry; the moldid values are not list
            // positions.
            var aa2 = new { moldid = 0, name = "内容", moldtype = MoldType.Content, o = flag2 };
            retstr = Newtonsoft.Json.JsonConvert.SerializeObject(aa2);
            ContentCountViewModel mm2 = Newtonsoft.Json.JsonConvert.DeserializeObject<ContentCountViewModel>(retstr);
            list.Add(mm2);

            Expression<Func<Video, bool>> isOne3 = x => (x.SourceType == SourceType.Push || x.SourceType == SourceType.Submit )&& x.SourceId > 0;
            isOne3 = PredicateBuilder.And(isOne3, x => x.SourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId == null && x.NodeId > 0 || x.ExternalSourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId > 0 && x.NodeId == null);
            bool flag3 = videoLogic.Exists(PredicateBuilder.And(isOne3, x => x.Status == Status.NotApprove));
            var aa3 = new { moldid = 3, name = "视频", moldtype = MoldType.Video, o = flag3 };
            retstr = Newtonsoft.Json.JsonConvert.SerializeObject(aa3);
            ContentCountViewModel mm3 = Newtonsoft.Json.JsonConvert.DeserializeObject<ContentCountViewModel>(retstr);
            list.Add(mm3);

            // The public-information entry is added only when the product name is exactly
            // "Government", so the list has five entries otherwise and six in that edition.
            if (SystemInfo.ProductName == "Government")
            {

                Expression<Func<PublicInformation, bool>> isOne4 = x => (x.SourceType == SourceType.Push || x.SourceType == SourceType.Submit )&& x.SourceId > 0;
                isOne4 = PredicateBuilder.And(isOne4, x => x.SourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId == null && x.NodeId > 0 || x.ExternalSourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId > 0 && x.NodeId == null);
                bool flag4 = publicInformationLogic.Exists(PredicateBuilder.And(isOne4, x => x.Status == Status.NotApprove));
                var aa4 = new { moldid = 4, name = "公开信息", moldtype = MoldType.PublicInformation, o = flag4 };
                retstr = Newtonsoft.Json.JsonConvert.SerializeObject(aa4);
                ContentCountViewModel mm4 = Newtonsoft.Json.JsonConvert.DeserializeObject<ContentCountViewModel>(retstr);
                list.Add(mm4);
            }

            Expression<Func<Archive, bool>> isOne5 = x => ( x.SourceType == SourceType.Push || x.SourceType == SourceType.Submit )&& x.SourceId > 0;
            isOne5 = PredicateBuilder.And(isOne5, x => x.SourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId == null && x.NodeId > 0 || x.ExternalSourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId > 0 && x.NodeId == null);
            bool flag5 = archiveLogic.Exists(PredicateBuilder.And(isOne5, x =>  x.Status == Status.NotApprove));
            var aa5 = new { moldid = 5, name = "档案", moldtype = MoldType.Archive, o = flag5 };
            retstr = Newtonsoft.Json.JsonConvert.SerializeObject(aa5);
            ContentCountViewModel mm5 = Newtonsoft.Json.JsonConvert.DeserializeObject<ContentCountViewModel>(retstr);
            list.Add(mm5);

            return list;
        }
    }
}
