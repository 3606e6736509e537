using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 普通模型。
    /// </summary>
    public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic> :
        AdminSubordinateController<TModel, TLogic>,
        ICustomSiteConstraint<TModel>,
        ICustomSourceSiteIdConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BusinessLogic.BaseContentPushLogic<TModel>
        where TBaseContentLogic : BusinessLogic.BaseContentLogic<TModel>
    {
        /// <summary>
        /// 等同于 点击推送菜单。
        /// </summary>
        [HttpGet]
        public virtual ActionResult PushNavigation()
        {
            #region 检查推送来的已推送文档状态

            CheckPush();
            #endregion

            //获取当前管理员在数据中心的权限
            bool isDataCenterAuthorized = purviewHelper.SiteAuthorize("DataCenter", "SiteSharedData", "Collection");

            //获取当前管理员在专题的权限
            bool isSpecialAuthorized = purviewHelper.SiteAuthorize(ModuleName, "Special", "Manage");

            ViewBag.IsDataCenterAuthorized = isDataCenterAuthorized;
            ViewBag.IsSpecialAuthorized = isSpecialAuthorized;

            //系统组
            ViewBag.ContentGroupList = Logic.GetContentGroupList();

            //已推送

            var pushStatus = Request.Get("pushstatus") ?? AllPushed;
            // Only a null result falls back to AllPushed, so an empty pushstatus value reaches the
            // view unchanged.
            ViewBag.PushStatus = pushStatus;
            ViewBag.AllPushed = AllPushed;
            // Enum.Parse is case-sensitive here and needs a MoldType member named exactly like the
            // model class, so each concrete TModel must have a matching MoldType name or this
            // action throws an ArgumentException.
            ViewBag.CurrentMoldType = (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name);

            return View();
        }
    }
}
