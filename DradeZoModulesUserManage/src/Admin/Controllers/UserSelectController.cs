/*
 * Serves an admin user picker. Select renders the page and puts the given site and department ids
 * in ViewBag. GetSelectUserList returns a filtered page of users for the grid. The JSON actions
 * supply department trees and the site list for the choosers.
 */
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Web;
using System.Web.Mvc;
using DradeZo.Foundation.WebGrid;
using DradeZo.Foundation.Data;
using DradeZo.Modules.UserManage.ViewModels;
using DradeZo.Modules.Common.Models;
using System.Collections.Generic;
using DradeZo.Modules.UserManage.Admin.BusinessLogic;
using System.Linq;
using System.Linq.Expressions;
using AutoMapper;
using System.Web.Mvc.Html;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using System;
using DradeZo.Foundation.Config;

namespace DradeZo.Modules.UserManage.Admin.Controllers
{
    /// <summary>
    /// 选择用户控制器
    /// </summary>
    [AllowAnyRole]
    [Area("UserManage")]
    public class UserSelectController : AdminController<User, UserLogic>
    {

        [HttpGet]
        public ActionResult Select(int? webSiteId, int? departmentId)
        {
            ViewBag.ModelDisplayName = GetModelDisplayName(typeof(UserSelectViewModel));
            ViewBag.SiteId = webSiteId;
            ViewBag.DepartmentId = departmentId;
            OnManageExecuting();
            return View(new UserSelectViewModel());
        }

        /// <summary>
        /// 获取供选择的用户列表
        /// </summary>
        /// <param name="searchParameters">查询参数</param>
        /// <param name="webSiteId">供选的站点</param>
        /// <param name="departmentId">供选的部门</param>
        /// <returns></returns>
        [DisableValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        [HttpPost]
        public ActionResult GetSelectUserList(PageSearchParameters searchParameters, int? webSiteId, int? departmentId)
        {
            // Id > 0 serves as the base condition so the optional filters can be joined onto it
            // with And; with neither id given, it alone decides which users are paged.
            Expression<Func<User, bool>> predicate = x => x.Id > 0; //检索到网站用户
            if (webSiteId.HasValue)
            {
                // The site filter loads the user ids related to the site and keeps users whose Id
                // is in that set; for example, site 3 with relations for users 5 and 9 keeps only
                // those two.
                IEnumerable<int> siteUserIds = new UserSiteRelationLogic().GetUserIdsBySiteId(webSiteId.Value);
                predicate = predicate.And(x => siteUserIds.Contains(x.Id));
            }
            if (departmentId.HasValue)
            {
                predicate = predicate.And(x => x.DepartmentId == departmentId);
            }
            IPagedList<User> models = Logic.GetPagedList(searchParameters, predicate);
            // Each request builds a fresh AutoMapper configuration to project the current page
            // into UserSelectViewModel. The paging counts are copied from the paged list, so
            // totals cover the whole filtered set and not only this page.
            var config = new MapperConfiguration(cfg => cfg.CreateMap<User, UserSelectViewModel>());
            IMapper mapper = config.CreateMapper();
            IQueryable<UserSelectViewModel> coures = mapper.ProjectTo<UserSelectViewModel>(models.AsQueryable());
            GridResult result = new GridResult();
            result.SetDataSource(coures);
            result.PageCount = models.PageCount;
            result.PageIndex = models.PageIndex;
            result.TotalItemCount = models.TotalItemCount;
            return result;
        }
        ///<inheritdoc cref="Controller.Json(object)"/>
        [DisableValidateAntiForgeryToken]
        public virtual JsonResult GetDepartmentTree()
        {
            var model = DepartmentManager.GetAllTreeListItems();
            return Json(model);
        }
        ///<inheritdoc cref="Controller.Json(object)"/>
        [DisableValidateAntiForgeryToken]
        public virtual JsonResult GetSiteDepartmentTree()
        {
            // Returns what DepartmentManager gives for the current request's SiteId, whereas
            // GetDepartmentTree returns all tree items.
            var model = DepartmentManager.GetUserDepartments(SiteContext.Current.SiteId);
            return Json(model);
        }

        /// <summary>
        /// 获取站点列表Json数据
        /// </summary>
        /// <returns></returns>
        [DisableValidateAntiForgeryToken]
        public virtual JsonResult GetSiteList()
        {
            return Json(new SiteLogic().GetSelectListItems());
        }
    }
}
