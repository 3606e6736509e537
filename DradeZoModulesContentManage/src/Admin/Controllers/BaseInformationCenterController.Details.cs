/*
 * Loads one content item for the admin details page, answers 404 when the id matches nothing, and
 * fills ViewBag with what the view shows. It also finds copies of the item that were pushed out,
 * as both a flag and a list. The OnDetailsExecuting hook runs between these two parts.
 */
using Microsoft.AspNetCore.Http.Extensions;
using DradeZo.Foundation.Mvc;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 信息中心控制器基类
    /// </summary>
    /// <remarks>
    /// 功能概述：
    /// 信息中心
    /// </remarks>
    /// <typeparam name="TModel">内容类型</typeparam>
    /// <typeparam name="TViewModel">列表展示模型.</typeparam>
    /// <typeparam name="TLogic">逻辑处理类型.</typeparam>
    public partial class BaseInformationCenterController<TModel, TViewModel, TLogic> : AdminController<TModel, TLogic>
        where TModel : class, IContent, new()
        where TViewModel : class,IInformationCenter, new()
        where TLogic : BaseContentLogic<TModel>

    {
        /// <summary>
        /// 详细
        /// </summary>
        [HttpGet]
        public override ActionResult Details(int id = 0)
        {
            var model = Logic.GetEntity(id);
            if (model == null)
            {
                return NotFound();
            }
            // A missing or non-numeric belongSiteId leaves the value at 0.
            int.TryParse(Request.Get("belongSiteId"),out int belongSiteId);
            ViewBag.BelongSiteIdParam = belongSiteId;
            ViewBag.ContentStatus = model.Status;
            ViewBag.SuperordinateId = ModelTypeData.GetSuperordinateIdValue(model);
            // The default title is set only when nothing earlier has already set PageTitle.
            if (ViewBag.PageTitle == null)
            {
                ViewBag.PageTitle = "查看" + GetModelDisplayName(typeof(TModel));
            }
            // The hook sees the ViewBag values set above and can replace them, but it runs before
            // the pushed-copy lookups.
            OnDetailsExecuting(model);
            // Copies made from this item, not counting itself, that sit in a node on a site other
            // than their source site, and whose source is this item's site or the current site.
            var relateItems = Logic.GetMany(c => (c.SourceId == model.ContentId && c.ContentId != model.ContentId)
                                                   && (c.SourceSiteId == model.BelongSiteId || c.SourceSiteId == SiteContext.Current.SiteId) && c.NodeId > 0 && c.BelongSiteId > 0 && c.BelongSiteId != c.SourceSiteId).ToList();
            var relateCount = relateItems?.Count ?? 0;
            // Copies that have no node but do have a site interface id.
            var differFromMovedItems = Logic.GetMany(c => (c.SourceId == model.ContentId && c.ContentId != model.ContentId)
                                                   && c.NodeId == null && c.SiteInterfaceId > 0).ToList();
            var differFromMovedCount = differFromMovedItems?.Count ?? 0;
            var node = model.NodeId.HasValue ? nodeLogic.GetEntity(x => x.NodeId == model.NodeId.Value) : null;
            // The node's mold is used when a node is found; otherwise the runtime type's base
            // class name is parsed as a MoldType, and Enum.Parse throws if that name is not a
            // member.
            var moldId = (int)((MoldType?)node?.MoldId ?? (MoldType)Enum.Parse(typeof(MoldType), model.GetType().BaseType?.Name));
            var contentMold = contentMoldLogic.GetEntity(x => x.MoldId == moldId);
            ViewBag.MoldType = contentMold.MoldType;
            ViewBag.IsPushed = relateCount > 0 || differFromMovedCount > 0;
            //启用稿费、相关图集
            var siteContentManageConfig = siteContentManageConfigLogic.GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId);
            // With no config row for the current site, both flags are false.
            ViewBag.EnabledRemuneration = siteContentManageConfig != null && siteContentManageConfig.EnabledRemuneration;
            ViewBag.EnabledRelatedPhotos = siteContentManageConfig != null && siteContentManageConfig.EnabledRelatedPhotos;
            if (ViewBag.IsPushed)
            {
                // Node copies come first in the list, then the interface copies.
                ViewBag.PushedContents = relateItems.Concat(differFromMovedItems).ToList();
            }
            return View(model);
        }
        
    }

}
