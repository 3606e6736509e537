/*
 * Admin controller for user groups: it lists groups in a paged grid with each group's site
 * attached, creates, edits, deletes and exports groups, and supplies site and user drop-down data
 * to the views. List data goes from Logic.GetPagedList through GetUserGroupList, which loads the
 * needed sites in one query and pairs each group with its site. Create and Modify return a link to
 * the User manage page with selection turned on. Deletes clear references before removing groups:
 * Delete resets a site config's default group, and BatchDelete runs each registered relation
 * handler for every id before the base delete.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web.Mvc;
using DradeZo.Foundation;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.UserManage.Admin.BusinessLogic;
using DradeZo.Modules.UserManage.Admin.ViewModels;

#endregion

namespace DradeZo.Modules.UserManage.Admin.Controllers
{
    [AdminAuthorize("User", "Manage")]
    [Area("UserManage")]
    public class UserGroupController : AdminController<UserGroup, UserGroupLogic>
    {
        [HttpGet]
        public override ActionResult Manage()
        {
            ViewBag.ModelDisplayName = GetModelDisplayName();
            // The title is set only when nothing earlier has put one in ViewBag, so a title that
            // is already set is kept.
            if (ViewBag.PageTitle == null)
            {
                ViewBag.PageTitle = GetManagePageTitle();
            }
            // This runs before the view is built so the SiteId drop-down has its site list.
            OnManageExecuting();

            return View(new UserGroupViewModel());
        }

        [AdminAuthorize("UserManage", nameof(UserGroup), "Manage")]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult GetList(PageSearchParameters searchParameters)
        {
            var result = new GridResult();
            // The projection in GetUserGroupList keeps only the rows, so the paging figures are
            // copied from pageList onto the grid result below.
            var pageList = Logic.GetPagedList(searchParameters);
            result.SetDataSource(GetUserGroupList(pageList));
            result.PageCount = pageList.PageCount;
            result.PageIndex = pageList.PageIndex;
            result.TotalItemCount = pageList.TotalItemCount;
            return result;
        }

        [HttpPost]
        [DataChanged]
        [ValidateAntiForgeryToken]
        public override ActionResult Create(
            [ModelBinder(typeof(CreateStateModelBinder))] UserGroup model)
        {
            if (!ModelState.IsValid)
            {
                return ValidationErrorResult();
            }
            // SetOrder and BeforeModelSave run before Logic.Add so any changes they make to the
            // model are part of what gets stored.
            SetOrder(model);
            BeforeModelSave(model);

            Logic.Add(model);
            // The return link uses the site named by the request's webSiteId value, not the
            // model's SiteId.
            string webSiteId = Request.Get("webSiteId");
            string returnUrl = Url.AdminAction("Manage",
                "User", new { siteId = webSiteId, selection = true });
            return CreateSuccessMessage(GetModelDisplayName(), returnUrl);
        }

        [HttpPost]
        [DataChanged]
        [ValidateAntiForgeryToken]
        public override ActionResult Delete(int id)
        {
            var siteUserConfigLogic = new SiteUserConfigLogic();
            // Only the single config that GetEntity returns is reset to 0 before the group is
            // deleted.
            var user = siteUserConfigLogic.GetEntity(s => s.DefaultUserGroupId == id);
            if (user != null)
            {
                user.DefaultUserGroupId = 0;
                siteUserConfigLogic.Modify(user);
            }
            Logic.Delete(id);
            return JsonNet(new { IsSuccess = true });
        }


        [HttpPost]
        [DataChanged]
        [ValidateAntiForgeryToken]
        public override ActionResult BatchDelete(ICollection<int> ids)
        {
            // Handlers run outer and ids inner: with two handlers and ids {5, 7}, the calls go
            // handler1(5), handler1(7), handler2(5), handler2(7), and all of them finish before
            // base.BatchDelete runs.
            foreach (var deleteUserGroupRelation in RelationDeleteManager.UserGroupRelations)
            {
                foreach (var id in ids)
                {
                    deleteUserGroupRelation.Value(id);
                }
            }
            return base.BatchDelete(ids);
        }

        [HttpPost]
        [DataChanged]
        [ValidateAntiForgeryToken]
        public override ActionResult DeleteAndBackToManage(int id)
        {
            // Instead of returning JSON, this shows a success message and a link back to the
            // manage page.
            Logic.Delete(id);
            return SuccessMessage("删除" + GetModelDisplayName() + "成功！",
                Url.AdminAction("Manage"), false);
        }

        [HttpGet]
        [ActionLog("导出用户组数据到Excel")]
        public ActionResult ExportFilterUserGroup(PageSearchParameters searchParameters)
        {
            var result = new GridResult();
            // The SiteId rules returned here become a separate where expression. Each loop pass
            // overwrites where, so only the last rule decides the filter: for example, rules "3"
            // and then "" leave where null.
            var groupRules = searchParameters.ShiftWhereRules("SiteId");
            Expression<Func<UserGroup, bool>> where = null;
            if (groupRules != null)
            {
                foreach (var groupRule in groupRules)
                {
                    // A rule whose value parses to 0 selects groups with SiteId 0. An empty value
                    // applies no site filter; a non-numeric value makes int.Parse throw.
                    if (string.IsNullOrWhiteSpace(groupRule.Data))
                    {
                        where = null;
                    }
                    else if (int.Parse(groupRule.Data) == 0)
                    {
                        where = x => x.SiteId == 0;
                    }
                    else
                    {
                        // The parsed value is held in a local, so the lambda captures a fixed int.
                        int siteId = int.Parse(groupRule.Data);
                        where = x => x.SiteId == siteId;
                    }
                }
            }
            // When where is null, only the remaining search parameters filter the exported rows.
            var userGroups = Logic.GetListByComplexFilter(searchParameters, @where);
            return ExportExcelFromList(userGroups);
        }

        [HttpGet]
        public ActionResult Move(int id)
        {
            // The relative URL resolves against the current path, and the single id is passed as
            // the ids query value.
            return Redirect("MoveUserGroup?ids=" + id);
        }

        [HttpPost]
        [DataChanged]
        [ValidateAntiForgeryToken]
        public override ActionResult Modify(
            [ModelBinder(typeof(ModifyStateModelBinder))] UserGroup model)
        {
            BeforeModelSave(model);

            Logic.Modify(model);
            // The return link uses the model's own SiteId rather than a request value.
            string returnUrl = Url.AdminAction("Manage",
                "User", new { siteId = model.SiteId, selection = true });
            return ModifySuccessMessage(GetModelDisplayName(), returnUrl);
        }

        protected override void OnManageExecuting()
        {
            InjectDataSource(t => t.SiteId, new SiteLogic().GetSelectListItems().ToList());
        }

        protected override void OnEditExecuting(UserGroup model)
        {
            var siteId = HttpContext.Request.QueryString["siteId"];
            // A non-empty siteId query value overrides the model's site, and int.Parse throws if
            // it is not numeric. This runs before the Users source is built, so the user list
            // belongs to that site.
            model.SiteId = !string.IsNullOrWhiteSpace(siteId) ? int.Parse(siteId) : model.SiteId;
            InjectPropertyDynamicMetadata(x => x.SiteId, new DynamicPropertySetting
            {
                ShowForEdit = true,
                ShowForDisplay = true
            });
            InjectDataSource(x => x.SiteId, new SiteLogic().GetSelectListItems());
            InjectDataSource(t => t.Users, new UserSiteRelationLogic()
                .GetUserBySiteId(model.SiteId).BuildList(t => t.NickName, v => v.Id));
        }

        protected override void OnDetailsExecuting(UserGroup model)
        {
            // SiteId is hidden on the details page.
            InjectPropertyDynamicMetadata(n => n.SiteId, new DynamicPropertySetting { ShowForDisplay = false });
        }

        private IEnumerable<UserGroupViewModel> GetUserGroupList(IEnumerable<UserGroup> userGroups)
        {
            // Sites are fetched in one GetMany call filtered by the groups' ids. The ?. guards
            // against a null result, and a group whose site is not found gets Site null. The
            // Select is lazy, so userGroups is enumerated again when the grid reads the result.
            var siteIds = userGroups.Select(x => x.SiteId);
            var sites = new SiteLogic().GetMany(x => siteIds.Contains(x.SiteId));

            var result = userGroups.Select(userGroup => new UserGroupViewModel
            {
                UserGroupId = userGroup.UserGroupId,
                UserGroupName = userGroup.UserGroupName,
                Description = userGroup.Description,
                Users = userGroup.Users,
                CreateTime = userGroup.CreateTime,
                SiteId = userGroup.SiteId,
                Site = sites?.FirstOrDefault(x => x.SiteId == userGroup.SiteId)
            });

            return result;
        }
    }
}
