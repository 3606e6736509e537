/*
 * Handles admin management of user groups, with every action scoped to the site in
 * SiteContext.Current.SiteId. Listing filters pages by that site. Create, modify and import stamp
 * it onto the group, and modify and delete refuse groups that belong to another site. Merging
 * combines the members of the selected groups into one target group, then removes the other groups
 * and their node permissions. The edit and manage hooks adjust field metadata and supply the
 * site's users as choices, and GetTreeDepartmentId carries the department tree position back to
 * the manage page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.Common.Models;
using DradeZo.Foundation.Provider;
using DradeZo.Modules.UserManage.Admin.BusinessLogic;

namespace DradeZo.Modules.UserManage.Admin.Controllers
{
    [Area("UserManage")]
    [AdminAuthorize("SiteUser", "Manage")]
    public class SiteUserGroupController : UserGroupController
    {
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult GetList(PageSearchParameters searchParameters)
        {
            var gridresult = new GridResult();
            // The site predicate is applied inside the paged query, so the page count, page index
            // and total copied below all describe only this site's groups.
            var dataSource =Logic.GetPagedList(searchParameters,a=>a.SiteId==SiteContext.Current.SiteId);
            gridresult.SetDataSource(dataSource);
            gridresult.PageCount = dataSource.PageCount;
            gridresult.PageIndex = dataSource.PageIndex;
            gridresult.TotalItemCount = dataSource.TotalItemCount;

            return gridresult;
        }

        [HttpPost]
        [DataChanged]
        [ValidateAntiForgeryToken]
        public override ActionResult Create([ModelBinder(typeof(CreateStateModelBinder))]UserGroup model)
        {
            // The site is always taken from the current context, whatever SiteId the form posted.
            model.SiteId = SiteContext.Current.SiteId;
            if (ModelState.IsValid == false)
            {
                return ValidationErrorResult();
            }
            // SetOrder runs only on create; Modify goes straight to BeforeModelSave.
            SetOrder(model);
            BeforeModelSave(model);
            Logic.Add(model);
            var url = Url.AdminAction("Manage", "SiteUser",new { @return = true });
            return CreateSuccessMessage(GetModelDisplayName(), url);
        }

        [HttpPost]
        [DataChanged]
        [ValidateAntiForgeryToken]
        public override ActionResult Modify([ModelBinder(typeof(ModifyStateModelBinder))]UserGroup model)
        {       

            // Only Verify the Fields in Form.
            if (ModelState.IsValid == false)
            {
                return ValidationErrorResult();
            }
            // Comparing the stored group's site with the current one makes an id from another site
            // return 404 instead of being overwritten.
            model.SiteId = SiteContext.Current.SiteId;
            var existing = Logic.GetEntity(model.UserGroupId);
            if (existing == null || existing.SiteId != model.SiteId)
            {
                return HttpNotFound();
            }
            BeforeModelSave(model);
            Logic.Modify(model);
            var url = Url.AdminAction("Manage", "SiteUser", new { @return = true });
            return ModifySuccessMessage(GetModelDisplayName(), url);
        }

        [HttpGet]
        public ActionResult MergeUserGroup(ICollection<int> ids)
        {
            ViewBag.ids = ids;
            ViewBag.departmentId = GetTreeDepartmentId();
            return View();
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult MergeUserGroup(int userGroupId, List<int> ids)
        {

            // The target id comes first, and ids may also contain it, so the target's own members
            // are included in the union.
            var allUserGroup = new List<int>() {userGroupId};
            allUserGroup.AddRange(ids);

            var siteId = SiteContext.Current.SiteId;
            var userGroups = Logic.GetMany(x => allUserGroup.Contains(x.UserGroupId) && x.SiteId == siteId).ToList();
            // Ids that are the target or were not found for this site are dropped, so only groups
            // actually merged get deleted. With target 5 and ids [5, 7, 9], where 9 belongs to
            // another site, ids becomes [7].
            ids = ids.Where(i => i != userGroupId && userGroups.Any(g => g.UserGroupId == i)).ToList();

            var userList = new List<User>();

            // The first group's users are copied directly. Later groups are merged with Union,
            // which skips users the default equality comparer of User already finds in the list.
            foreach (var userGroup in userGroups)
            {
                if (userList.Count>0)
                {
                    userList = userList.Union(userGroup.Users).ToList();
                }
                else
                {
                    userList.AddRange(userGroup.Users);
                }
                
            }

            var departmentId = GetTreeDepartmentId();

            // Nothing has been written before this check, so a missing or foreign target leaves
            // every group untouched.
            var userGroupModel = Logic.GetEntity(x => x.UserGroupId == userGroupId && x.SiteId == siteId);
            if (userGroupModel == null)
            {
                return HttpNotFound();
            }
            userGroupModel.Users = userList;
            userGroupModel.SiteId = SiteContext.Current.SiteId;
            BeforeModelSave(userGroupModel);
            Logic.Modify(userGroupModel);
            // The surviving target is saved first. The node permissions of the absorbed groups are
            // then removed before the groups themselves are deleted.
            GlobalNodeProvider.Current.DeleteNodeUserGroupPurview(ids);
            Logic.BatchDelete(ids);

            // Department and group ids are passed so the manage page reopens at the same tree
            // position and on the merged group.
            var url = Url.AdminAction("manage", "SiteUser", new {departmentId = departmentId, userGroupId = userGroupId, @return = true });

            return SuccessMessage("合并到"+DynamicSettingModelProperty.ModuleDisplayName("UserManage","会员")+"组成功！", url);
        }


        [HttpPost]
        [DataChanged]
        [ValidateAntiForgeryToken]
        public override ActionResult Delete(int id)
        {

            //检查删除的是否是当前站点默认会员组
            var userConfigLogic = new SiteUserConfigLogic();
            // The site's configured default group cannot be deleted. This check comes before the
            // existence check.
            var userConfigInfo = userConfigLogic.GetEntity(r => r.SiteId == SiteContext.Current.SiteId);
            if (userConfigInfo != null && userConfigInfo.DefaultUserGroupId == id)
            {
                return JsonNet(new
                {
                    success = false,
                    message = "默认会员组无法删除！"
                });
            }
            var userGroup = Logic.GetEntity(id);
            // A group from another site gets the same reply as one that does not exist.
            if (userGroup == null || userGroup.SiteId != SiteContext.Current.SiteId)
            {
                return JsonNet(new
                {
                    success = false,
                    message = "会员组不存在！"
                });
            }
            Logic.Delete(id);
            return JsonNet(new { success = true });
        }
        protected override void OnEditExecuting(UserGroup model)
        {
            var userLogic = new UserSiteRelationLogic();
            // The Users field is offered this site's users as choices, labelled by NickName with
            // Id as the value.
            var users = userLogic.GetUserBySiteId(SiteContext.Current.SiteId).BuildList(pi => pi.NickName, v => v.Id);
            InjectPropertyDynamicMetadata(x => x.SiteId, new DynamicPropertySetting() { ReadOnly = false});
            InjectDataSource(t => t.Users, users);
        }

        protected override void OnManageExecuting()
        {
            // On the manage grid, SiteId is marked as not being a grid filter.
            InjectPropertyDynamicMetadata(x => x.SiteId,
                new DynamicPropertySetting().AdditionalValue("GridFilter.IsGridFilter", false));
        }
        protected override void OnImportExecuting(IEnumerable<UserGroup> models)
        {
            // Imported groups are all placed in the current site, whatever site value they
            // carried.
            foreach (var model in models)
            {
                model.SiteId = SiteContext.Current.SiteId;
            }
        }
        protected string GetTreeDepartmentId()
        {
            // The query string is checked first and the posted form second. If neither holds a
            // value, the result is null or empty.
            var treeDepartmentId = Request.Query("treeDepartmentId");
            if (string.IsNullOrEmpty(treeDepartmentId))
            {
                treeDepartmentId = Request.Form["treeDepartmentId"];
            }
            return treeDepartmentId;
        }

    }
}
