/*
 * Serves an admin lookup that lists content items of one mold whose titles contain a search
 * string, limited to the current site. It loads the mold by id, uses the mold's type to pick one
 * of six content logic services, and filters by site id and title. Each match is projected to a
 * new object holding only Title and ContentId, and the list goes to the view through ViewBag.
 */
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public partial class ContentHomeController : AdminBaseController
    {
        [HttpGet]
        public ActionResult GetContentListItems(string searchKeyValue, int moldId)
        {
            // All six lists are reset first, so after the switch exactly one of them holds a list
            // (possibly empty) and the others are null.
            ViewBag.ArticleList = null;
            ViewBag.PhotoList = null;
            ViewBag.VideoList = null;
            ViewBag.ContentList = null;
            ViewBag.PublicInformationList = null;
            ViewBag.ArchiveList = null;
            var contentMold = contentMoldLogic.GetEntity(moldId);
            var siteId = SiteContext.Current.SiteId;
            // A null search becomes empty, and Contains with an empty string is true for every
            // title, so an empty search lists every item of that type in the site.
            searchKeyValue = searchKeyValue ?? string.Empty;
            switch (contentMold.MoldType)
            {
                case MoldType.Article:
                    // Both sides are lowercased so the match ignores case: searching "NEWS" finds
                    // a title "Weekly news". The projection copies only Title and ContentId onto
                    // each new object.
                    ViewBag.ArticleList = baseContentLogicArticle
                        .GetMany(a => a.Node.SiteId == siteId & a.Title.ToLower().Contains(searchKeyValue.ToLower()))
                        .Select(item => new Article { Title = item.Title, ContentId = item.ContentId })
                        .ToList();
                    break;
                case MoldType.Photo:
                    ViewBag.PhotoList = baseContentLogicPhoto
                        .GetMany(a => a.Node.SiteId == siteId & a.Title.ToLower().Contains(searchKeyValue.ToLower()))
                        .Select(item => new Photo { Title = item.Title, ContentId = item.ContentId })
                        .ToList();
                    break;
                case MoldType.Video:
                    ViewBag.VideoList = baseContentLogicVideo
                        .GetMany(a => a.Node.SiteId == siteId & a.Title.ToLower().Contains(searchKeyValue.ToLower()))
                        .Select(item => new Video { Title = item.Title, ContentId = item.ContentId })
                        .ToList();
                    break;
                case MoldType.PublicInformation:
                    ViewBag.PublicInformationList = baseContentLogicPublicInformation
                        .GetMany(a => a.Node.SiteId == siteId & a.Title.ToLower().Contains(searchKeyValue.ToLower()))
                        .Select(item => new PublicInformation { Title = item.Title, ContentId = item.ContentId })
                        .ToList();
                    break;
                case MoldType.Archive:
                    ViewBag.ArchiveList = baseContentLogicArchive
                        .GetMany(a => a.Node.SiteId == siteId & a.Title.ToLower().Contains(searchKeyValue.ToLower()))
                        .Select(item => new Archive { Title = item.Title, ContentId = item.ContentId })
                        .ToList();
                    break;
                // Any mold type without its own case, including unexpected values, falls back to
                // the generic content logic and fills ContentList.
                default:
                    ViewBag.ContentList = baseContentLogicContent
                        .GetMany(a => a.Node.SiteId == siteId & a.Title.ToLower().Contains(searchKeyValue.ToLower()))
                        .Select(item => new Content { Title = item.Title, ContentId = item.ContentId })
                        .ToList();
                    break;
            }
            return View();
        }
    }
}
