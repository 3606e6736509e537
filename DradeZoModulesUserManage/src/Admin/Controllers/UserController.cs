/*
 * Admin MVC controller for member (User) records. It lists members with site, department and group
 * filters, creates and edits them, changes or randomises passwords, locks and unlocks them,
 * manages their site and group membership, and imports and exports Excel. Most actions read
 * context from the query string (webSiteId, treeDepartmentId, userGroupId) and put it back into
 * Url.AdminAction redirects, so the Manage page reopens on the same filter. The Create and
 * ModifyPassword GET actions store random field names in session. Their POST actions read
 * RSA-encrypted values posted under those names and decrypt them with a private key also kept in
 * session, so the GET must run first in the same session. Site and group changes go through
 * UserSiteRelationLogic and each site's SiteUserConfig default group, then are saved through
 * Logic.UpdateUserRelationUserGroup.
 */
using AutoMapper;
using Microsoft.AspNet.Identity;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Cryptography;
using System.Web.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.UserManage.Admin.BusinessLogic;
using DradeZo.Modules.UserManage.Admin.ViewModels;
using DradeZo.Modules.UserManage.Services;
using DradeZo.Modules.UserManage.ViewModels;

namespace DradeZo.Modules.UserManage.Admin.Controllers
{
    /// <summary>
    /// Logic here is the UserLogic given as the second generic argument. User is the entity type
    /// the inherited grid, export and delete actions work on.
    /// </summary>
    [Area("UserManage")]

    public class
    UserController : Foundation.Mvc.AdminController<User, Admin.BusinessLogic.UserLogic>
    {
        /// <summary>
        /// Builds the member grid page. Query values that filter the grid are echoed into ViewBag,
        /// and a department or group id adds its display name.
        /// </summary>
        [HttpGet]
        public override ActionResult Manage()
        {
            string module = GetModelDisplayName(typeof(User));
            ViewBag.ModelDisplayName = module;

            // Convert.ToInt32 turns a missing (null) value into 0, so an absent departmentId or
            // userGroupId skips the lookups below. A non-numeric value throws FormatException.
            int departmentId = Convert.ToInt32(Request.Query("departmentId"));
            ViewBag.DepartmentId = departmentId;
            int userGroupId = Convert.ToInt32(Request.Query("userGroupId"));
            ViewBag.UserGroupId = userGroupId;

            // These three are stored as raw query strings, unparsed and unchecked.
            ViewBag.SiteId = Request.Query("webSiteId");
            ViewBag.NotUserGroup = Request.Query("notUserGroup");
            ViewBag.GroupCount = Request.Query("GroupCount");

            // Only fills the title when nothing earlier in the request has set one.
            if (ViewBag.PageTitle == null)
            {
                ViewBag.PageTitle = GetManagePageTitle();
            }

            // For a positive department id the page gets that department's name and its child
            // departments.
            if (departmentId > 0)
            {
                string name = DepartmentManager.GetDepartmentNameById(departmentId);
                var childs = DepartmentManager.GetChildsDepartment(departmentId);
                ViewBag.DepartmentName = name;
                ViewBag.DepartmentList = childs;
            }

            if (userGroupId > 0)
            {
                // A positive group id that matches no group ends the request with an error result
                // instead of the manage view.
                var userGroup = new UserGroupLogic().GetEntity(x => x.UserGroupId == userGroupId);
                if (null == userGroup)
                    return Error("该会员组不存在！");
                ViewBag.UserGroupName = userGroup.UserGroupName;
            }

            var refreshNavigation = Request.Query("refreshNavigation");
            if (!string.IsNullOrWhiteSpace(refreshNavigation))
                ViewBag.RefreshNavigation = refreshNavigation;

            // OnManageExecuting injects the grid's data sources and column metadata into ViewBag
            // and HttpContext.Items; it runs before View so those entries exist while the view
            // renders.
            OnManageExecuting();
            return View(new UserManageViewModel());
        }

        /// <summary>
        /// Shows the shared OperationUsersToUserGroup view in append mode; MoveUsersToUserGroup
        /// shows the same view with the flag set to false.
        /// </summary>
        [HttpGet]
        public virtual ActionResult AppendsUsersToUserGroup()
        {
            ViewBag.IsUserAppendToUserGroup = true;
            ViewBag.isPlatForm = true;
            return View("OperationUsersToUserGroup");
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public virtual ActionResult
            AppendsUsersToUserGroup(UserGroupRelationViewModel userGroupRelation)
        {
            // Zero ids are dropped first, so a posted 0 counts as no group. If no group id
            // remains, or no user id is given, an error is returned before anything is updated.
            userGroupRelation.UserGroupIds = userGroupRelation.UserGroupIds
                .Where(pi => pi != 0).ToList();
            if (!userGroupRelation.UserGroupIds.Any() || !userGroupRelation.UserIds.Any())
            {
                return ErrorMessage("请选择" + DynamicSettingModelProperty.ModuleDisplayName("UserManage", "会员") + "或" + DynamicSettingModelProperty.ModuleDisplayName("UserManage", "会员") + "组!");
            }
            // Request's combined collection is used here. A missing webSiteId means site 0, and a
            // non-numeric one throws.
            int siteId = int.Parse(Request["webSiteId"] ?? "0");
            // Called with three arguments; the move action calls the same method with an extra
            // true as its fourth argument.
            Logic.UpdateUserRelationUserGroup(userGroupRelation.UserIds, userGroupRelation.UserGroupIds, siteId);

            return SuccessMessage(DynamicSettingModelProperty.ModuleDisplayName("UserManage", "会员") + "成功添加到" + DynamicSettingModelProperty.ModuleDisplayName("UserManage", "会员") + "组!");
        }

        [HttpGet]
        public virtual ActionResult MoveUsersToUserGroup()
        {
            ViewBag.IsUserAppendToUserGroup = false;
            ViewBag.isPlatForm = true;
            return View("OperationUsersToUserGroup");
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public virtual ActionResult
            MoveUsersToUserGroup(UserGroupRelationViewModel userGroupRelation)
        {
            userGroupRelation.UserGroupIds = userGroupRelation.UserGroupIds
                .Where(pi => pi != 0).ToList();
            // Here the site id is parsed before the selection check, so a non-numeric webSiteId
            // throws even when nothing was selected.
            int siteId = int.Parse(Request["webSiteId"] ?? "0");
            if (!userGroupRelation.UserGroupIds.Any() || !userGroupRelation.UserIds.Any())
                return ErrorMessage("请选择" + DynamicSettingModelProperty.ModuleDisplayName("UserManage", "会员") + "或" + DynamicSettingModelProperty.ModuleDisplayName("UserManage", "会员") + "组!");
            Logic.UpdateUserRelationUserGroup(userGroupRelation.UserIds, userGroupRelation.UserGroupIds, siteId, true);
            return SuccessMessage(DynamicSettingModelProperty.ModuleDisplayName("UserManage", "会员") + "成功移动到" + DynamicSettingModelProperty.ModuleDisplayName("UserManage", "会员") + "组");
        }

        /// <summary>
        /// Same flow as Details below, except that the entity is loaded with GetEntity rather than
        /// GetEntityAsNoTracking.
        /// </summary>
        [HttpGet]
        public ActionResult SiteUserDetails(int id = 0)
        {
            ViewBag.ModelId = id;
            var model = Logic.GetEntity(id);
            if (model == null)
            {
                return NotFound();
            }
            if (ViewBag.PageTitle == null)
            {
                ViewBag.PageTitle = GetDetailsPageTitle();
            }
            OnDetailsExecuting(model);
            return View(model);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult GetList(PageSearchParameters searchParameters)
        {
            // Builds one expression predicate from the grid's DepartmentId and UserGroupId rules
            // and the query-string filters, then runs it paged or unpaged. Each filter joins the
            // predicate with And unless noted.
            GridResult result = new GridResult();
            var predicate = PredicateBuilder.True<User>();
            // Filter rules for one field are chained: the first with And, the rest with Or.
            // Department rules 1 and 2 give (true && d==1) || d==2. User group rules g1 and g2
            // are joined the same way and added with And: (…) && (g1 || g2).
            var shiftDepartmentRules = searchParameters.ShiftWhereRules("DepartmentId");
            if (shiftDepartmentRules != null)
            {
                bool start = true;
                foreach (ConstraintRule departmentRule in shiftDepartmentRules)
                {
                    // int.Parse throws on non-numeric rule data. The variable is declared inside
                    // the loop, so each lambda captures its own id.
                    var departmentIdRule = int.Parse(departmentRule.Data);
                    predicate = start
                        ? predicate.And(x => x.DepartmentId == departmentIdRule)
                        : predicate.Or(x => x.DepartmentId == departmentIdRule);
                    start = false;
                }
            }
            var shiftUserGroupRules = searchParameters.ShiftWhereRules("UserGroupId");
            if (shiftUserGroupRules != null)
            {
                bool start = true;
                var userGroupPredicate = PredicateBuilder.True<User>();
                foreach (ConstraintRule userGroupRule in shiftUserGroupRules)
                {
                    // Each rule's id gets its own loop-scoped variable, so every Or term tests its
                    // own group rather than the last one.
                    var userGroupId = int.Parse(userGroupRule.Data);
                    userGroupPredicate = start
                        ? userGroupPredicate.And(x => x.UserGroups.Select(g => g.UserGroupId).Contains(userGroupId))
                        : userGroupPredicate.Or(x => x.UserGroups.Select(g => g.UserGroupId).Contains(userGroupId));
                    start = false;
                }
                predicate = predicate.And(userGroupPredicate);
            }

            // The department filter includes what DepartmentManager.GetDepartmentIds returns for
            // the chosen id. If that list is empty, no department condition is added at all.
            var departmentId = Convert.ToInt32(Request.Query("departmentId"));
            if (departmentId > 0)
            {
                var departmentIds = DepartmentManager.GetDepartmentIds(departmentId).ToList();
                if (departmentIds.Any())
                    predicate = predicate.And(x => departmentIds.Contains(x.DepartmentId.Value));
            }
            // Any non-blank value turns this on, whatever its text, and keeps only users with no
            // group at all.
            var notUserGroup = Request.Query("notUserGroup");
            if (!string.IsNullOrWhiteSpace(notUserGroup))
                predicate = predicate.And(x => x.UserGroups.Count == 0);
            // Unlike Manage, which needs a positive id, any nonzero id here (negative too) adds
            // the group condition.
            var groupId = Convert.ToInt32( Request.Query("userGroupId"));
            if(groupId != 0)
            predicate = predicate.And(x => x.UserGroups.Select(g => g.UserGroupId).Contains(groupId));
            // A numeric, nonzero webSiteId keeps users with a relation to that site; blank, "0" or
            // non-numeric values add no site condition.
            var webSiteId = Request.Query("webSiteId");
            if (!string.IsNullOrWhiteSpace(webSiteId))
            {
                int siteId;
                if (int.TryParse(webSiteId, out siteId) && siteId != 0)
                {
                    predicate =
                        predicate.And(x =>
                            x.UserSiteRelations.Any(pi => pi.SiteId == siteId));
                }
            }

            // GroupCount splits on the site. With no site (blank or "0"), it keeps users who have
            // no site relation with a positive UserGroupCount, or no relations at all. With a
            // site, it keeps users whose relation to that site has UserGroupCount 0.
            var groupCount = Request.Query("GroupCount");
            if (!string.IsNullOrEmpty(groupCount) && (string.IsNullOrWhiteSpace(webSiteId) || webSiteId == "0"))
            {
                predicate =
                    predicate.And(
                        pi =>
                            !pi.UserSiteRelations.Any(x => x.UserGroupCount > 0) ||
                            !pi.UserSiteRelations.Any());
            }
            else if (!string.IsNullOrEmpty(groupCount))
            {
                int siteId;
                // A non-numeric webSiteId such as "abc" skips the first branch. TryParse then
                // leaves siteId at 0, so this matches relations whose SiteId is 0.
                int.TryParse(webSiteId, out siteId);
                predicate =
                    predicate.And(
                        pi =>
                            pi.UserSiteRelations.Any(
                                x => x.UserGroupCount == 0 && x.SiteId == siteId));
            }

            // The unpaged list is not passed through SetUserInfo, so its rows keep all their
            // groups. The paged list has each row's groups cut down to the selected site.
            if (searchParameters.NotPage)
            {
                var userModels = Logic.ConvertToViewModelList(Logic.GetList(searchParameters, predicate));
                result.SetDataSource(userModels);
                // The total is counted from the converted view models, since an unpaged result has
                // no pager to report it.
                result.TotalItemCount = userModels.Count();
            }
            else
            {
                var userModels = Logic.GetPagedList(searchParameters, predicate);
                result.SetDataSource(SetUserInfo(Logic.ConvertToViewModelList(userModels), webSiteId));
                result.PageCount = userModels.PageCount;
                result.PageIndex = userModels.PageIndex;
                result.TotalItemCount = userModels.TotalItemCount;
            }

            return result;
        }

        [HttpGet]
        public override ActionResult Create()
        {
            // Three random names become the form field names for user name, password and
            // confirmation. The first visit stores them in session, and later visits reuse the
            // stored set and drop the fresh one. The names therefore stay fixed for the session
            // and match what HandleCreateUserModel looks up.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            string username = RsaHelper.GetRandomName();
            string password = RsaHelper.GetRandomName();
            string confirmPsd = RsaHelper.GetRandomName();
            dic.Add("username", username);
            dic.Add("password", password);
            dic.Add("confirmPassword", confirmPsd);
            ViewBag.InfoDictionary = dic;

            if (HttpContext.Session["CreateUserModel"] == null)
            {
                HttpContext.Session["CreateUserModel"] = dic;
            }
            else
            {
                ViewBag.InfoDictionary = (Dictionary<string, string>)HttpContext.Session["CreateUserModel"];
            }

            ViewBag.EditState = EditState.Create;
            User model = new User();
            // Both hooks run in this order; each calls GetDepartmentIdAndUserGroupIdData, and
            // OnEditExecuting also injects the user type and department lists.
            OnEditExecuting(model);
            OnCreateExecuting(model);
            if (ViewBag.PageTitle == null)
            {
                ViewBag.PageTitle = GetCreatePageTitle();
            }
            // Each select item gets a SelectListGroup named after its group's SiteId, so the
            // options are grouped by site. When no group's id text matches the item value, the
            // nullable result's ToString gives an empty group name.
            var normalUserGroup = new UserGroupLogic().GetAll();
            var userGroups = new UserGroupLogic().GetSelectListItems().ToList();
            foreach (var userGroup in userGroups)
            {
                var groupName =
                    normalUserGroup.FirstOrDefault(x => x.UserGroupId.ToString() == userGroup.Value)?.SiteId;
                userGroup.Group = new SelectListGroup { Name = groupName.ToString() };
            }
            ViewBag.UserGroups = userGroups;
            // The form model starts with the site from a positive webSiteId. TryParse leaves id at
            // 0 otherwise, and that 0 is what ViewBag.SiteId gets.
            var createUserModel = new CreateUserViewModel { Sites = new List<Site>() };
            var siteId = Request.Query("webSiteId");
            int id;
            if (int.TryParse(siteId, out id) && id > 0)
            {
                createUserModel.Sites.Add(new Site { SiteId = id });
            }
            var webSiteDisplay = Request.Query("userGroupId");
            ViewBag.SiteId = id;
            if (!string.IsNullOrWhiteSpace(webSiteDisplay))
            {
                createUserModel.UserGroups = new List<UserGroup>();
                // A non-blank userGroupId preselects that group; int.Parse throws if the value is
                // not numeric.
                createUserModel.UserGroups.Add(new UserGroupLogic().GetEntity(int.Parse(webSiteDisplay)));
            }

            return View(createUserModel);

        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult CreateUser(CreateUserViewModel model)
        {
            // The session dictionary written by the Create GET must still exist, or the field
            // names cannot be resolved and the post is refused.
            if (HttpContext.Session["CreateUserModel"] == null)
            {
                return new ErrorResult("界面打开太久，请刷新。");
            }
            try
            {
                // Any exception while decrypting the posted fields, or finding them, becomes one
                // generic input error.
                model = HandleCreateUserModel(model);
            }
            catch
            {
                return new ErrorResult("输入有误，请重新输入。");
            }
            // With a positive webSiteId, posted groups that do not belong to that site are
            // dropped. Without one, all posted groups are kept.
            if (model.UserGroups != null)
            {
                int siteId;
                if (int.TryParse(Request.Query("webSiteId"), out siteId) && siteId > 0)
                {
                    var allSiteUserGroupIds = new UserGroupLogic().GetMany(x => x.SiteId == siteId).Select(x => x.UserGroupId).ToList();
                    model.UserGroups = model.UserGroups.Where(x => allSiteUserGroupIds.Contains(x.UserGroupId)).ToList();
                }
            }

            // A mapper is built per request and copies CreateUserViewModel members onto a new
            // User, including the status and group list checked below.
            IMapper iMapper = new MapperConfiguration(cfg => cfg.CreateMap<CreateUserViewModel, User>()).CreateMapper();
            var user = iMapper.Map<CreateUserViewModel, User>(model, new User());

            // A new member may not start in the TemporaryLocked status.
            if (user.Status == UserStatus.TemporaryLocked)
                return ErrorMessage("无法创建临时锁定状态下的会员！");

            string msg = string.Empty;
            // Strength is checked on the trimmed password, while Logic.Add below receives
            // model.Password as posted.
            if (!IsStrongPassword(model.Password, ref msg))
                return ErrorMessage("密码强度不够！", msg);
            // With no id, CheckUser compares the name, phone and email against every existing
            // user.
            bool pass = CheckUser(model.UserName, model.NickName, model.PhoneNumber, model.Email, ref msg);
            if (!pass)
                return ErrorMessage(msg);
            // Groups are taken off the user before Add, so the user row is inserted without group
            // links. They are put back after the site relations exist and saved by
            // UpdateUserRelationUserGroup.
            var group = user.UserGroups;
            user.UserGroups = null;

            // Read before the insert, for the redirect back to Manage.
            var departmentId = GetTreeDepartmentId();
            var userGroupDisplay = GetUserGroupId();
            var tempLogic = new UserGroupLogic();
            // Everything below runs only when Logic.Add reports success; otherwise a failure
            // message is returned and no site relations are written.
            if (Logic.Add(user, model.Password))
            {
                var userSitelogic = new UserSiteRelationLogic();
                if (model.Sites != null)
                {
                    // Each chosen site gets a relation row. If the site's config names a default
                    // group that exists, that group joins the user's list and the relation's
                    // UserGroupCount goes up by 1.
                    foreach (var site in model.Sites)
                    {
                        var userSite = new UserSiteRelation { UserId = user.Id, SiteId = site.SiteId, Locked = false };
                        var siteUserConfig = new SiteUserConfigLogic().GetEntity(r => r.SiteId == site.SiteId);
                        if (siteUserConfig != null && siteUserConfig.DefaultUserGroupId != 0)
                        {
                            if (tempLogic.Exists(x =>
                                x.UserGroupId == siteUserConfig.DefaultUserGroupId))
                            {
                                group.Add(new UserGroup
                                {
                                    UserGroupId =
                                        siteUserConfig.DefaultUserGroupId
                                });
                                userSite.UserGroupCount += 1;
                            }
                        }
                        userSitelogic.Add(userSite);
                    }
                }
                // The group from the page context is added only when all of these hold. It must
                // parse and be nonzero, differ from the default group of the selectedSiteId site,
                // and belong to one of the chosen sites. For example, with site 3 chosen and group
                // 9 of site 3, the site 3 relation's count goes from 1 to 2.
                int groupId;
                var userGroupIdBool = int.TryParse(userGroupDisplay, out groupId);
                int selectedSiteId;
                int.TryParse(Request["selectedSiteId"], out selectedSiteId);
                var userConfig = new SiteUserConfigLogic().GetEntity(r => r.SiteId == selectedSiteId);
                if (userGroupIdBool && groupId != 0 && (userConfig == null || groupId != userConfig.DefaultUserGroupId))
                {
                    var userGroupSiteId = new UserGroupLogic().GetEntity(r => r.UserGroupId == groupId).SiteId;
                    if (model.Sites != null && model.Sites.Exists(n => n.SiteId == userGroupSiteId))
                    {
                        group.Add(new UserGroup
                        {
                            UserGroupId =
                            groupId
                        });
                        // The relation for the group's site was added in the loop above, because
                        // the group's site is one of the chosen sites.
                        var userSiteRelation = userSitelogic.GetEntity(r => r.SiteId == userGroupSiteId && r.UserId == user.Id);
                        userSiteRelation.UserGroupCount += 1;
                        userSitelogic.Modify(userSiteRelation);
                    }
                }
                // The collected groups are attached and saved in one call after all relation rows
                // are written.
                user.UserGroups = group;
                Logic.UpdateUserRelationUserGroup(user);
                // The redirect keeps the selected site, department and group so Manage reopens on
                // the same view.
                return CreateSuccessMessage(GetModelDisplayName(typeof(User)),
                    Url.AdminAction("Manage",
                        new { selectedSiteId = selectedSiteId, treeDepartmentId = departmentId, userGroupId = userGroupDisplay }, true));
            }
            return ErrorMessage("创建会员失败！");
        }

        /// <summary>
        /// Loads the user untracked and maps it to the edit model. PasswordHash is ignored, so the
        /// hash never reaches the form.
        /// </summary>
        [HttpGet]
        public override ActionResult Modify(int id)
        {
            ViewBag.EditState = EditState.Modify;
            User modifyUser = Logic.GetEntityAsNoTracking(id);
            OnModifyExecuting(modifyUser);
            OnEditExecuting(modifyUser);
            if (ViewBag.PageTitle == null)
            {
                ViewBag.PageTitle = GetModifyPageTitle();
            }
            IMapper iMapper = new MapperConfiguration(cfg => cfg.CreateMap<User, ModifyUserViewModel>().ForMember(m => m.PasswordHash, o => o.Ignore())).CreateMapper();
            var user = iMapper.Map<User, ModifyUserViewModel>(modifyUser, new ModifyUserViewModel());
            // Same site-grouped group list as in Create.
            var normalUserGroup = new UserGroupLogic().GetAll();
            var userGroups = new UserGroupLogic().GetSelectListItems().ToList();
            foreach (var userGroup in userGroups)
            {
                var groupName = normalUserGroup
                    .FirstOrDefault(
                        x => x.UserGroupId.ToString() == userGroup.Value)?.SiteId;
                userGroup.Group = new SelectListGroup { Name = groupName.ToString() };
            }
            ViewBag.UserGroups = userGroups;
            ViewBag.SiteId = Request.Query("webSiteId");
            // The user's current sites, each as a Site carrying only SiteId.
            List<Site> list =
                new UserSiteRelationLogic().GetMany(pi => pi.UserId == user.Id)
                .Select(v => new Site() { SiteId = v.SiteId })
                .ToList();
            user.Sites = list;
            return View(user);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult ModifyUser(ModifyUserViewModel model)
        {
            // A DepartmentId of 0 or less, such as the -1 placeholder added in OnEditExecuting, is
            // stored as no department.
            if (model.DepartmentId <= 0)
                model.DepartmentId = null;
            User oldUser = Logic.GetEntityAsNoTracking(model.Id);
            // A change is refused when exactly one of the old and new statuses is TemporaryLocked.
            // Normal to TemporaryLocked is refused, TemporaryLocked to Normal is refused, and
            // TemporaryLocked kept as TemporaryLocked passes.
            if ((oldUser.Status == UserStatus.TemporaryLocked || model.Status == UserStatus.TemporaryLocked) &&
                (!(oldUser.Status == UserStatus.TemporaryLocked &&
                   model.Status == UserStatus.TemporaryLocked)))
                return ErrorMessage("管理员无法操作临时锁定状态！");
            string msg = string.Empty;
            // Passing model.Id leaves this user out of the duplicate checks, so keeping an
            // unchanged name or email passes.
            bool pass = CheckUser(model.UserName, model.NickName, model.PhoneNumber, model.Email, ref msg, model.Id);
            if (!pass)
                return ErrorMessage(msg);
            // The lunar date is derived from the birthday only for the lunar birthday type;
            // otherwise any stored lunar date is cleared.
            if (model.Birthday != null && model.BirthdayType == BirthdayType.Lunar)
                model.LunarBirthday = Logic.ConvertToLunarCalendar((DateTime)model.Birthday);
            else
                model.LunarBirthday = null;
            // AutoMapper writes the model into oldUser itself and returns it. PasswordHash is
            // ignored so the stored hash is kept.
            IMapper iMapper = new MapperConfiguration(cfg => cfg.CreateMap<ModifyUserViewModel, User>().ForMember(u => u.PasswordHash, o => o.Ignore())).CreateMapper();
            var user = iMapper.Map(model, oldUser);
            var userGroup = user.UserGroups;
            if (model.Sites != null && model.Sites.Any())
            {
                var userSiteLogic = new UserSiteRelationLogic();
                // The old and new site id sets are compared. Sites only in the old set are
                // deleted, and sites only in the new set are added.
                var siteIds = model.Sites.Select(pi => pi.SiteId);
                var oldSiteIds = userSiteLogic.GetMany(pi => pi.UserId == model.Id).Select(v => v.SiteId);
                // deleteSiteIds is fixed with ToList before BatchDelete runs, so the loop below
                // still sees every removed site.
                var deleteSiteIds = oldSiteIds.Where(pi => !siteIds.Contains(pi)).ToList();
                var adds = siteIds.Where(pi => !oldSiteIds.Contains(pi));
                if (deleteSiteIds.Any())
                {
                    userSiteLogic.BatchDelete(pi => pi.UserId == model.Id && deleteSiteIds.Contains(pi.SiteId));
                    foreach (var siteId in deleteSiteIds)
                    {
                        // Groups that belong to a removed site are dropped. For example, sites
                        // {1,2} becoming {2} removes the site 1 relation and every site 1 group.
                        userGroup = userGroup.Where(pi => pi.SiteId != siteId).ToList();
                    }
                }

                if (adds.Any())
                {
                    foreach (var id in adds)
                    {
                        // Ids of 0 or less are skipped.
                        if (id > 0)
                        {
                            var add = new UserSiteRelation() { Locked = false, SiteId = id, UserId = model.Id };
                            var userConfig = new SiteUserConfigLogic().GetEntity(r => r.SiteId == id);
                            // A new site with a default group adds that group, and the relation
                            // starts with a count of 1.
                            if (userConfig != null && userConfig.DefaultUserGroupId != 0)
                            {
                                userGroup.Add(new UserGroup
                                {
                                    UserGroupId =
                                        userConfig.DefaultUserGroupId
                                });
                                add.UserGroupCount = 1;
                            }
                            userSiteLogic.Add(add);
                        }
                    }
                }

            }
            else
            {
                // An empty site selection removes every site relation and clears every group of
                // the user.
                new UserSiteRelationLogic().BatchDelete(pi => pi.UserId == model.Id);
                userGroup.Clear();
            }

            user.UserGroups = userGroup;
            // The group list built above replaces the user's group links in one call.
            Logic.UpdateUserRelationUserGroup(user);
            var departmentId = GetTreeDepartmentId();
            var userGroupDisplay = GetUserGroupId();
            // The same raw webSiteId goes into ViewBag and into the redirect as siteId.
            object siteid = ViewBag.SiteId = Request.Query("webSiteId");
            return ModifySuccessMessage(GetModelDisplayName(typeof(User)),
                Url.AdminAction("Manage",
                    new { treeDepartmentId = departmentId, userGroupId = userGroupDisplay,siteId = siteid }, true));
        }

        /// <summary>
        /// Loads without tracking; a missing id gives NotFound before any title or hook runs.
        /// </summary>
        [HttpGet]
        public override ActionResult Details(int id = 0)
        {
            ViewBag.ModelId = id;
            var model = Logic.GetEntityAsNoTracking(id);
            if (model == null)
            {
                return NotFound();
            }
            if (ViewBag.PageTitle == null)
            {
                ViewBag.PageTitle = GetDetailsPageTitle();
            }
            OnDetailsExecuting(model);
            return View(model);
        }

        [DataChanged]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult Delete(int id)
        {
            var model = Logic.GetEntity(id);
            Manager.GetAdministrator(model.UserName);
            return base.Delete(id);
        }

        [HttpGet]
        public virtual ActionResult ModifyPassword(int id)
        {
            // Same random-field-name scheme as Create, under its own session key, so a pending
            // create and a password change do not share names.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            string psd = RsaHelper.GetRandomName();
            string confirmPsd = RsaHelper.GetRandomName();
            dic.Add("password", psd);
            dic.Add("confirmPassword", confirmPsd);
            ViewBag.ModifyUserPassword = dic;
            if (HttpContext.Session["ModifyUserPassword"] == null)
            {
                HttpContext.Session["ModifyUserPassword"] = dic;
            }
            else
            {
                ViewBag.ModifyUserPassword = (Dictionary<string, string>)HttpContext.Session["ModifyUserPassword"];
            }

            // The title names the user only when found; the form is still returned for an unknown
            // id.
            var user = Logic.GetEntity(id);
            if (user != null)
            {
                ViewBag.PageTitle = GetModifyPageTitle("会员密码 " + user.UserName);
            }
            GetDepartmentIdAndUserGroupIdData();

            ViewBag.SiteId = Request.Query("webSiteId");
            return View(new ModifyUserPasswordViewModel { UserId = id });
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public virtual ActionResult ModifyPassword(ModifyUserPasswordViewModel user)
        {
            // Checks run in order: the session names exist, the fields decrypt, the password is
            // strong, and it differs per CheckPassword. Only then is ModifyPassword called.
            if (HttpContext.Session["ModifyUserPassword"] == null)
            {
                return new ErrorResult("界面打开太久，请刷新。");
            }
            try
            {
                user = HandleModifyUserModel(user);
            }
            catch
            {
                return new ErrorResult("输入有误，请重新输入。");
            }
            var msg = string.Empty;
            var departmentId = GetTreeDepartmentId();
            var userGroupDisplay = GetUserGroupId();
            if (!IsStrongPassword(user.Password, ref msg))
                return ErrorMessage("修改密码失败！",
                    msg,
                    Url.AdminAction("Manage",
                        new { treeDepartmentId = departmentId, userGroupId = userGroupDisplay }, true));
            // Logic.CheckPassword returning true refuses the change with its own message.
            if (Logic.CheckPassword(user))
                return ErrorMessage("修改密码失败！",
                    "新密码不能与原密码一致。",
                    Url.AdminAction("Manage",
                        new { treeDepartmentId = departmentId, userGroupId = userGroupDisplay }, true));
            var result = Logic.ModifyPassword(user);
            var siteId = Request.Query("webSiteId");
            // Identity errors are joined with no separator. Only the success redirect carries
            // siteId.
            return result.Succeeded
                ? ModifySuccessMessage("密码",
                    Url.AdminAction("Manage",
                        new { treeDepartmentId = departmentId, userGroupId = userGroupDisplay,siteId=siteId }, true))
                : ErrorMessage("修改密码失败！",
                    string.Join(string.Empty, result.Errors),
                    Url.AdminAction("Manage",
                        new { treeDepartmentId = departmentId, userGroupId = userGroupDisplay }, true));
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult AssignRandomPasswords(int id)
        {
            // The new password is set first. Then a fresh RSA key pair is made, the password is
            // encrypted with the public key for the redirect URL, and the private key XML is kept
            // in session for RandomPasswordConfirm. A second assignment in the same session
            // replaces xmlKeys, so an earlier link's ciphertext no longer matches the stored key.
            var newKey = RandomPasswords();
            var user = new ModifyUserPasswordViewModel { UserId = id, Password = newKey };
            var result = Logic.ModifyPassword(user);
            var departmentId = GetTreeDepartmentId();
            var userGroupDisplay = GetUserGroupId();

            var sRsa = new RSACryptoServiceProvider();
            string xmlKey = sRsa.ToXmlString(true);
            string xmlPublicKey = sRsa.ToXmlString(false);
            newKey = RsaHelper.RSAEncrypt(xmlPublicKey, newKey);
            HttpContext.Session["xmlKeys"] = xmlKey;

            // The RandomPasswordViewModel object is used as route values, so UserId and the
            // encrypted Password become query parameters.
            return result.Succeeded
                ? SuccessMessage("分配随机成功！",
                    Url.AdminAction("RandomPasswordConfirm",
                        new RandomPasswordViewModel { UserId = id, Password = newKey }, true))
                : ErrorMessage("分配随机密码失败！",
                    string.Join(string.Empty, result.Errors),
                    Url.AdminAction("Manage",
                        new { treeDepartmentId = departmentId, userGroupId = userGroupDisplay }, true));
        }

        [HttpGet]
        public ActionResult RandomPasswordConfirm(RandomPasswordViewModel model)
        {
            var user = Logic.GetEntity(model.UserId);
            // Without xmlKeys in session, an empty key string is passed to the decryption.
            var keys = "";
            if (HttpContext.Session["xmlKeys"] != null)
            {
                keys = HttpContext.Session["xmlKeys"].ToString();
            }
            var newModel = RsaHelper.RSADecrypt(keys, model.Password);

            // The decrypted password and the user's email go to the view, and SendPassword
            // receives them back from the form.
            ViewBag.Password = newModel;
            GetDepartmentIdAndUserGroupIdData();
            return
                View(new RandomPasswordViewModel
                {
                    UserId = model.UserId,
                    Password = newModel,
                    Email = user.Email
                });
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult SendPassword(RandomPasswordViewModel model)
        {
            // A model without email returns a warning instead of sending. Otherwise
            // AccountService.SendEmail's bool result picks the message.
            if (string.IsNullOrEmpty(model.Email))
            {
                return WarningMessage("邮件发送失败，该会员没有邮件地址！");
            }
            string sbody = "您的随机密码已生成：" + model.Password;
            bool pass = new AccountService().SendEmail(model.Email, "新密码", sbody);
            if (!pass)
            {
                return WarningMessage("邮件发送失败！");
            }
            else
                return SuccessMessage("邮件发送成功！");
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public virtual
            ActionResult Lock(int id)
        {
            // Locking sets only the status. UnLock also clears the failure count, lockout flag,
            // lockout end and last error time, so the user can log in again at once.
            User model = Logic.GetEntity(id);
            model.Status = UserStatus.Locked;
            Logic.Update(model);
            var departmentId = GetTreeDepartmentId();
            var userGroupDisplay = GetUserGroupId();
            object siteId = ViewBag.SiteId = Request.Query("webSiteId");
            return SuccessMessage("会员锁定成功！",
                Url.AdminAction("Manage",
                    new { treeDepartmentId = departmentId, userGroupId = userGroupDisplay,siteId=siteId }, true));
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public virtual ActionResult UnLock(int id)
        {
            User model = Logic.GetEntity(id);
            model.AccessFailedCount = 0;
            model.LockoutEnabled = false;
            model.LockoutEndDateUtc = null;
            model.LastLoginErrorTime = null;
            model.Status = UserStatus.Normal;
            Logic.Update(model);
            var departmentId = GetTreeDepartmentId();
            var userGroupDisplay = GetUserGroupId();
            object siteId = ViewBag.SiteId = Request.Query("webSiteId");
            return SuccessMessage("会员解锁成功！",
                Url.AdminAction("Manage",
                    new { treeDepartmentId = departmentId, userGroupId = userGroupDisplay,siteId=siteId }, true));
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public virtual ActionResult BatchLock(ICollection<int> ids)
        {
            // BatchUpdate takes a filter and a member-init expression listing the fields to set on
            // every matching user.
            return BatchUpdate(u => ids.Contains(u.Id),
                m => new User { Status = UserStatus.Locked },
                "批量锁定成功！", "", false);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public virtual ActionResult BatchUnlock(ICollection<int> ids)
        {
            // Sets the same fields as UnLock, for all given ids at once.
            return BatchUpdate(u => ids.Contains(u.Id),
                m => new User
                {
                    AccessFailedCount = 0,
                    LockoutEnabled = false,
                    LockoutEndDateUtc = null,
                    LastLoginErrorTime = null,
                    Status = UserStatus.Normal
                },
                "批量解锁成功！", "", false);
        }

        [HttpGet]
        public ActionResult Move(int id)
        {
            // Relative redirect that reuses MoveUser with a single id in the ids parameter.
            return Redirect("MoveUser?ids=" + id);
        }

        [HttpGet]
        public ActionResult MoveUser(ICollection<int> ids)
        {
            ViewBag.PageTitle = "移动会员";
            // The chosen users and all groups as select lists for the move form.
            ViewData["user"] = Logic.GetSelectListItemsByIds(ids);
            ViewData["userGroup"] = new UserGroupLogic().GetSelectListItems();
            return View();
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult MoveUser(UserGroup moveUsers)
        {
            List<int> userIdList = new List<int>();
            moveUsers.Users.ToList().ForEach(u => userIdList.Add(u.Id));
            return MoveSuccessMessage();
        }

        [Foundation.Mvc.ActionLog("导出用户数据到Excel")]
        [HttpGet]
        public ActionResult ExportFilterUser(PageSearchParameters searchParameters)
        {
            // Exports users filtered by SiteId and UserGroupId grid rules. Site rules are joined
            // with Or, and the group rules are then added with And.
            GridResult result = new GridResult();
            IEnumerable<User> users;

            var siteRules = searchParameters.ShiftWhereRules("SiteId");
            Expression<Func<User, bool>> predicate = null;
            if (siteRules != null)
            {
                // Each nonzero site adds the ids of that site's users. For example, rules 5 and 8
                // give (ids of 5) || (ids of 8).
                foreach (ConstraintRule siteRule in siteRules)
                {
                    // A site rule whose value is 0 or empty adds no condition. Any other value must
                    // parse as an integer or the export throws.
                    if (string.IsNullOrWhiteSpace(siteRule.Data) || int.Parse(siteRule.Data) == 0)
                    {
                        if (predicate == null)
                        {
                            predicate = PredicateBuilder.True<User>();
                        }
                    }
                    else
                    {
                        var siteId = int.Parse(siteRule.Data);
                        var siteUserIds = new UserSiteRelationLogic().GetUserIdsBySiteId(siteId);
                        predicate = (predicate == null)
                            ? predicate = x => siteUserIds.Contains(x.Id)
                            : predicate.Or(x => siteUserIds.Contains(x.Id));
                    }
                }
            }

            // With no site rules at all, the predicate starts as True.
            if (predicate == null)
            {
                predicate = PredicateBuilder.True<User>();
            }

            var filterUserGroupRules = searchParameters.ShiftWhereRules("UserGroupId");
            if (filterUserGroupRules != null)
            {
                bool start = true;
                var userGroupPredicate = PredicateBuilder.True<User>();
                foreach (ConstraintRule filterUserGroupRule in filterUserGroupRules)
                {
                    // User group rules are joined like GetList's: on their own, then added with And.
                    var userGroupId = int.Parse(filterUserGroupRule.Data);
                    userGroupPredicate = start
                        ? userGroupPredicate.And(x => x.UserGroups.Select(g => g.UserGroupId).Contains(userGroupId))
                        : userGroupPredicate.Or(x => x.UserGroups.Select(g => g.UserGroupId).Contains(userGroupId));
                    start = false;
                }
                predicate = predicate.And(userGroupPredicate);
            }

            {
                // The rest of the filtering is done by GetListByComplexFilter with the search
                // parameters and this predicate.
                users = Logic.GetListByComplexFilter(searchParameters, predicate);
            }

            // The export uses the same view-model conversion as the grid list.
            return ExportHelper.ToExcel(MetadataProvider, Logic.ConvertToViewModelList(users), GetModelDisplayName());
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public JsonResult GetDepartmentsBySite(int? siteId)
        {
            // A null siteId is passed on to DepartmentManager unchanged.
            var list = DepartmentManager.GetUserDepartments(siteId);
            return Json(list);
        }

        [AdminAuthorize("Manage")]
        [HttpGet]
        public virtual ActionResult Navigation()
        {
            // Counts for the navigation panel: all users, and users with no group.
            var userCount = Logic.Count();
            ViewBag.UserCount = userCount;
            var notUserGroup = Logic.Count(x => x.UserGroups.Count == 0);
            ViewBag.NotGroupCount = notUserGroup;
            ViewBag.SiteId = Request.Query("webSiteId");
            ViewBag.UserGroupId = Request.Query("userGroupId");
            return View();
        }

        [AdminAuthorize("Manage")]
        [DisableValidateAntiForgeryToken]
        public virtual ActionResult GetUserGroupsBySiteId(int? webSiteId)
        {
            // Returns the groups of one site as id/name pairs for client-side lists.
            var userGroups =
                new UserGroupLogic().GetMany(x => x.SiteId == webSiteId)
                    .Select(
                        pi => new { id = pi.UserGroupId, name = pi.UserGroupName });
            return Json(userGroups);
        }

        [DisableValidateAntiForgeryToken]
        public virtual JsonResult GetDepartmentTree()
        {
            // The full department tree, read untracked straight from the DbContext, with name and
            // id as node text and key.
            IEnumerable<TreeParentNode> treeParentNodes = Logic.Repository.DbContext.GlobalDepartments.AsNoTracking().BuildTreeParentList(dp => dp.DepartmentName, dp => dp.DepartmentId);
            return Json(treeParentNodes);
        }

        [DisableValidateAntiForgeryToken]
        public virtual JsonResult GetSiteDepartmentTree(int? webSiteId)
        {
            // Site-scoped tree; unlike GetDepartmentTree it goes through DepartmentManager.
            IEnumerable<TreeParentNode> treeParentNodes = DepartmentManager.GetUserDepartments(webSiteId);
            return Json(treeParentNodes);
        }

        [DataChanged]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult DeleteAndBackToManage(int id)
        {
            // The tree department is read before deletion for the redirect, which carries only
            // that value.
            string departmentId = GetTreeDepartmentId();
            var model = Logic.GetEntity(id);
            Manager.GetAdministrator(model.UserName);
            Logic.Delete(id);
            return
                SuccessMessage("删除" + GetModelDisplayName() + "成功！",
                    Url.AdminAction("Manage", new { treeDepartmentId = departmentId }, true));
        }

        [HttpGet]
        public ActionResult BatchSetUserSite()
        {
            return View(new UserSiteRelationViewModel());
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult BatchSetUserSite(UserSiteRelationViewModel userSiteRelationViewModel)
        {
            // Zero ids are filtered out here. The outer loop below walks the filtered user ids.
            var userIds = userSiteRelationViewModel.UserIds.Where(pi => pi != 0).ToList();
            // Site ids are filtered the same way, and nothing happens unless both lists keep at
            // least one id.
            var siteIds = userSiteRelationViewModel.SiteIds.Where(pi => pi != 0).ToList();
            UserSiteRelationLogic userSiteLogic = new UserSiteRelationLogic();
            if (siteIds.Any() && userIds.Any())
            {
                foreach (var userId in userIds)
                {

                    // A new UserLogic per user loads the user untracked and later saves that
                    // user's groups.
                    var userLogic = new UserLogic();
                    var user = userLogic.GetEntityAsNoTracking(userId);
                    foreach (var siteId in siteIds)
                    {
                        // Only positive ids pass, and an existing relation is skipped, so running
                        // the same batch twice adds no duplicate rows or groups.
                        if (siteId > 0)
                        {
                            if (!userSiteLogic.Exists(pi => pi.SiteId == siteId && pi.UserId == userId))
                            {
                                var addModel = new UserSiteRelation { SiteId = siteId, UserId = userId, Locked = false };
                                var siteUserConfig = new SiteUserConfigLogic().GetEntity(r => r.SiteId == siteId);
                                // A new relation with a default group adds that group to the user,
                                // and the relation starts with a count of 1.
                                if (siteUserConfig != null && siteUserConfig.DefaultUserGroupId != 0)
                                {
                                    user.UserGroups.Add(new UserGroup
                                    {
                                        UserGroupId =
                                            siteUserConfig.DefaultUserGroupId
                                    });
                                    addModel.UserGroupCount = 1;
                                }
                                userSiteLogic.Add(addModel);
                            }
                        }
                    }
                    // Saved once per user, after all of that user's sites are handled.
                    userLogic.UpdateUserRelationUserGroup(user);
                }
            }
            return SuccessMessage("批量加入站点成功！", "");
        }

        [HttpGet]
        public ActionResult SetUserSite(int id)
        {
            // Builds the form model from the user's current site relations, each as a Site with
            // only SiteId set.
            var userSiteRelations = new UserSiteRelationLogic().GetMany(pi => pi.UserId == id).ToList();
            UserSiteRelationViewModel userSiteRelationViewModel = new UserSiteRelationViewModel
            {
                Sites = new List<Site>()
            };
            var allsiteUserRelations = userSiteRelations.Select(pi => new Site { SiteId = pi.SiteId });
            userSiteRelationViewModel.Sites.AddRange(allsiteUserRelations);

            return View(userSiteRelationViewModel);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult SetUserSite(UserSiteRelationViewModel userSiteRelationViewModel)
        {
            // Same old/new comparison as ModifyUser. For example, old {1,2} and posted {2,3}
            // delete site 1 with its groups, then add site 3 with its default group. An empty
            // posted list removes every old site.
            var tempSiteIds = userSiteRelationViewModel.SiteIds;
            int userId = userSiteRelationViewModel.Id;
            UserSiteRelationLogic userSiteLogic = new UserSiteRelationLogic();
            var oldSiteIds = userSiteLogic.GetMany(pi => pi.UserId == userId).Select(v => v.SiteId);

            var deleteSiteIds = oldSiteIds.Where(pi => !tempSiteIds.Contains(pi)).ToList();
            var adds = tempSiteIds.Where(pi => !oldSiteIds.Contains(pi));

            var user = Logic.GetEntityAsNoTracking(userSiteRelationViewModel.Id);

            // Ensures a list exists before the Where and Add calls below.
            if (user.UserGroups == null)
            {
                user.UserGroups = new List<UserGroup>();
            }

            if (deleteSiteIds.Any())
            {
                userSiteLogic.BatchDelete(pi => pi.UserId == userId && deleteSiteIds.Contains(pi.SiteId));
                foreach (var siteId in deleteSiteIds)
                {
                    user.UserGroups =
                        user.UserGroups.Where(pi => pi.SiteId != siteId).ToList();
                }
            }

            if (adds.Any())
            {
                foreach (var id in adds)
                {
                    // Ids of 0 or less in the posted list are skipped here, since this list is not
                    // filtered beforehand.
                    if (id > 0)
                    {
                        var add = new UserSiteRelation { Locked = false, SiteId = id, UserId = userId };
                        var userConfig = new SiteUserConfigLogic().GetEntity(r => r.SiteId == id);
                        if (userConfig != null && userConfig.DefaultUserGroupId != 0)
                        {

                            user.UserGroups.Add(new UserGroup
                            {
                                UserGroupId =
                                    userConfig.DefaultUserGroupId
                            });
                            add.UserGroupCount = 1;
                        }
                        userSiteLogic.Add(add);
                    }
                }
            }
            Logic.UpdateUserRelationUserGroup(user);
            return SuccessMessage("加入站点成功！", "");
        }

        [HttpGet]
        public JsonResult CheckNickName(string nickName, int id)
        {
            // CheckUser treats a true CheckNickName as taken, so the negated value means free.
            // AllowGet is needed for MVC's Json to answer a GET.
            bool result = Logic.CheckNickName(nickName, id);
            return Json(!result, JsonRequestBehavior.AllowGet);
        }

        [HttpGet]
        public override ActionResult ExportExcel()
        {
            // Birthdays before 1900-01-01 are raised to that date on the loaded entities before
            // conversion. No Update call is made here.
            IQueryable<User> contents = Logic.GetAll(false);
            foreach (User u in contents)
            {
                var emptyTime = new DateTime(1900, 1, 1);
                if (u.Birthday != null && u.Birthday < emptyTime)
                {
                    u.Birthday = emptyTime;
                }
            }

            return
                ExportHelper.ToExcel(MetadataProvider, Logic.ConvertToViewModelList(contents.ToList()), GetModelDisplayName());
        }

        /// <summary>
        /// The department list starts with a placeholder node whose id is -1; ModifyUser turns any
        /// id of 0 or less into no department.
        /// </summary>
        protected override void OnEditExecuting(User user)
        {
            InjectDataSource(x => x.UserTypeId, new UserTypeLogic().GetSelectListItems());
            GetDepartmentIdAndUserGroupIdData();
            var list = new List<TreeParentNode>();
            list.Add(new TreeParentNode() { TreeParentNodeId = -1, ParentId = 0, Name = "请选择", Enable = true });
            list.AddRange(
                DepartmentManager.GetUserDepartments(null)
                    .ToList());
            InjectDataSource(pi => pi.DepartmentId, list);

        }

        /// <summary>
        /// Import check for one row. The first failing test sets errorMsg and returns false. Name
        /// checks use the trimmed user name, and the nickname duplicate check passes id 0 so all
        /// users are compared. Phone and email are checked only when given.
        /// </summary>
        protected override bool ImportIsValid(User user, out Exception errorMsg)
        {
            errorMsg = new Exception();
            if (Logic.CheckForbidUserName(user.UserName.Trim()))
            {
                errorMsg = new Exception("会员名" + user.UserName + "存在非法值。语句终止。");
                return false;
            }
            if (Logic.CheckForbidUserNickName(user.NickName.Trim()))
            {
                errorMsg = new Exception("会员" + user.UserName + "的昵称存在非法值。语句终止。");
                return false;
            }
            if (Logic.Exists(a => a.UserName == user.UserName.Trim()))
            {
                errorMsg = new Exception("会员名" + user.UserName + "存在重复值。语句终止。");
                return false;
            }
            if (Logic.CheckNickName(user.NickName, 0))
            {
                errorMsg = new Exception("会员" + user.UserName + "的昵称存在重复值。语句终止。");
                return false;
            }
            if (!string.IsNullOrWhiteSpace(user.PhoneNumber) && Logic.Exists(a => a.PhoneNumber == user.PhoneNumber))
            {
                errorMsg = new Exception("会员" + user.UserName + "的联系电话存在重复值。语句终止。");
                return false;
            }
            if (!string.IsNullOrWhiteSpace(user.Email) && Logic.Exists(a => a.Email == user.Email))
            {
                errorMsg = new Exception("会员" + user.UserName + "的电子邮件存在重复值。语句终止。");
                return false;
            }
            return true;
        }

        protected override void OnManageExecuting()
        {
            // Data sources for the grid's department, group and user type columns.
            InjectDataSource(x => x.DepartmentId, Foundation.Web.DepartmentManager.GetAllTreeListItems(null));
            InjectDataSource(t => t.UserGroupId, new UserGroupLogic().GetSelectListItems());
            ViewBag.RefreshNavigation = Request.Get("RefreshNavigation");

            InjectDataSource(x => x.UserTypeId, new UserTypeLogic().GetSelectListItems());
            var siteLogic = new Common.Admin.BusinessLogic.SiteLogic();
            var allSites = siteLogic.GetAll();
            // SiteInfo is a JSON object mapping SiteId to SiteName; ToDictionary throws if two
            // sites share an id.
            string countryInfo = JsonConvert.SerializeObject(allSites.ToDictionary((Site x) => x.SiteId, (Site x) => x.SiteName));
            ViewBag.SiteInfo = countryInfo;
            // Without a site, the user type column and filter are hidden. With one, the site
            // relations column is hidden instead.
            var siteId = Request.Get("webSiteId");
            if (string.IsNullOrEmpty(siteId))
            {
                InjectPropertyDynamicMetadata<UserManageViewModel, UserType>(x => x.UserType,
                    new DynamicPropertySetting().AdditionalValue("Hidden", true)
                        .AdditionalValue("GridColumn.Hidden", true)
                        .AdditionalValue("GridColumn.IsGridColumn", false)
                        .AdditionalValue("GridFilter.IsGridFilter", false));
                InjectPropertyDynamicMetadata<UserManageViewModel, int?>(x => x.UserTypeId,
                    new DynamicPropertySetting().AdditionalValue("Hidden", true)
                        .AdditionalValue("GridColumn.Hidden", true)
                        .AdditionalValue("GridColumn.IsGridColumn", false)
                        .AdditionalValue("GridFilter.IsGridFilter", false));
            }
            else
            {
                InjectPropertyDynamicMetadata<UserManageViewModel, ICollection<UserSiteRelation>>(x => x.UserSiteRelations,
                    new DynamicPropertySetting().AdditionalValue("Hidden", true)
                        .AdditionalValue("GridColumn.Hidden", true)
                        .AdditionalValue("GridColumn.IsGridColumn", false)
                        .AdditionalValue("GridFilter.IsGridFilter", false));
            }
        }

        protected override void OnDetailsExecuting(User model)
        {
            InjectDataSource(x => x.UserTypeId, new UserTypeLogic().GetSelectListItems());
            GetDepartmentIdAndUserGroupIdData();
        }

        protected override void OnCreateExecuting(User model)
        {
            GetDepartmentIdAndUserGroupIdData();
        }

        /// <summary>
        /// Copies treeDepartmentId and userGroupId from the query into ViewBag as strings, null
        /// when absent.
        /// </summary>
        protected void GetDepartmentIdAndUserGroupIdData()
        {
            string treeDepartmentId = Request.Query("treeDepartmentId");
            ViewBag.TreeDepartmentId = treeDepartmentId;
            string userGroupId = Request.Query("userGroupId");
            ViewBag.UserGroupId = userGroupId;
        }

        /// <summary>
        /// Query first, then the posted form; null when neither has a value.
        /// </summary>
        protected string GetTreeDepartmentId()
        {
            string departmentId = Request.Query("treeDepartmentId");
            if (string.IsNullOrEmpty(departmentId))
            {
                departmentId = Request.Form["treeDepartmentId"];
            }
            return departmentId;
        }

        /// <summary>
        /// Same lookup order as GetTreeDepartmentId, for userGroupId.
        /// </summary>
        protected string GetUserGroupId()
        {
            string userGroupId = Request.Query("userGroupId");
            if (string.IsNullOrEmpty(userGroupId))
            {
                userGroupId = Request.Form["userGroupId"];
            }
            return userGroupId;
        }

        /// <summary>
        /// Runs on imported rows before saving. Blank identity numbers become null. A non-blank
        /// PasswordHash column is treated as plain text and hashed with ASP.NET Identity's
        /// PasswordHasher. Every user gets a new SecurityStamp.
        /// </summary>
        protected override void OnImportExecuting(IEnumerable<User> models)
        {
            foreach (User user in models)
            {
                if (string.IsNullOrWhiteSpace(user.IdentityNumber))
                {
                    user.IdentityNumber = null;
                }
                if (!string.IsNullOrWhiteSpace(user.PasswordHash))
                {
                    IPasswordHasher hasher = new PasswordHasher();
                    user.PasswordHash = hasher.HashPassword(user.PasswordHash);
                }
                user.SecurityStamp = Guid.NewGuid().ToString();
            }
        }

        /// <summary>
        /// Stores the setting in HttpContext.Items under the property's metadata key, so it lasts
        /// only for the current request.
        /// </summary>
        protected void InjectPropertyDynamicMetadata<TModel, TProperty>(Expression<Func<TModel, TProperty>> expression, DynamicPropertySetting dynamicPropertySetting)
        {
            string key = DynamicMetadataHelper.GetMetadataKeyForProperty(expression);
            HttpContext.Items[key] = dynamicPropertySetting;
        }

        /// <summary>
        /// Draws 8 random characters and calls itself again until StrongPasswordValidator reports
        /// no errors.
        /// </summary>
        private string RandomPasswords()
        {
            string str = RandomHelper.GetRandomString(8);
            DradeZo.Foundation.Utilities.StrongPasswordValidator spv =
                new DradeZo.Foundation.Utilities.StrongPasswordValidator();
            var list = spv.Validate(str);
            if (list.Any())
                return RandomPasswords();
            return str;
        }

        /// <summary>
        /// Validates the trimmed password. All validator messages are joined with no separator into
        /// msg, and true means none.
        /// </summary>
        private bool IsStrongPassword(string password, ref string msg)
        {
            List<string> errors = new StrongPasswordValidator().Validate(password.Trim());
            msg = string.Join(string.Empty, errors.ToArray());
            return !errors.Any();
        }

        /// <summary>
        /// Replaces user name, password and confirmation with values posted under the session's
        /// random field names, each RSA-decrypted with the key stored under RsaEncrypt_PrivateKey.
        /// Only non-empty posted values replace the bound ones. Without the key or the dictionary,
        /// the model is returned unchanged.
        /// </summary>
        private CreateUserViewModel HandleCreateUserModel(CreateUserViewModel createUserViewModel)
        {
            string privateKey = string.Empty;
            if (HttpContext.Session["RsaEncrypt_PrivateKey"] != null)
            {
                privateKey = HttpContext.Session["RsaEncrypt_PrivateKey"].ToString();
            }
            if (HttpContext.Session["CreateUserModel"] != null && !string.IsNullOrEmpty(privateKey))
            {
                var dic = (Dictionary<string, string>)HttpContext.Session["CreateUserModel"];
                string userName = Request.Get(dic["username"]);
                if (!string.IsNullOrEmpty(userName))
                {
                    createUserViewModel.UserName = RsaHelper.DecryptRSA(userName, privateKey);
                }
                string password = Request.Get(dic["password"]);
                if (!string.IsNullOrEmpty(password))
                {
                    createUserViewModel.Password = RsaHelper.DecryptRSA(password, privateKey);
                }
                string confirmPassword = Request.Get(dic["confirmPassword"]);
                if (!string.IsNullOrEmpty(confirmPassword))
                {
                    createUserViewModel.ConfirmPassword = RsaHelper.DecryptRSA(confirmPassword, privateKey);
                }
            }
            return createUserViewModel;
        }

        /// <summary>
        /// Same decryption as HandleCreateUserModel, for the password pair under the
        /// ModifyUserPassword names.
        /// </summary>
        private ModifyUserPasswordViewModel HandleModifyUserModel(ModifyUserPasswordViewModel modifyUserViewModel)
        {
            string privateKey = string.Empty;
            if (HttpContext.Session["RsaEncrypt_PrivateKey"] != null)
            {
                privateKey = HttpContext.Session["RsaEncrypt_PrivateKey"].ToString();
            }
            if (HttpContext.Session["ModifyUserPassword"] != null && !string.IsNullOrEmpty(privateKey))
            {
                var dic = (Dictionary<string, string>)HttpContext.Session["ModifyUserPassword"];
                string password = Request.Get(dic["password"]);
                if (!string.IsNullOrEmpty(password))
                {
                    modifyUserViewModel.Password = RsaHelper.DecryptRSA(password, privateKey);
                }
                string confirmPassword = Request.Get(dic["confirmPassword"]);
                if (!string.IsNullOrEmpty(confirmPassword))
                {
                    modifyUserViewModel.ConfirmPassword = RsaHelper.DecryptRSA(confirmPassword, privateKey);
                }
            }
            return modifyUserViewModel;
        }

        /// <summary>
        /// With a numeric nonzero site id, each row's groups are cut to that site. Rows are changed
        /// in place and collected into a new list. For example, groups on sites 1 and 2 with "2"
        /// keep only the site 2 groups. Otherwise the rows are returned untouched.
        /// </summary>
        private IEnumerable<UserManageViewModel> SetUserInfo(IEnumerable<UserManageViewModel> models, string siteIdStr)
        {
            if (!string.IsNullOrWhiteSpace(siteIdStr))
            {
                int siteId;
                if (int.TryParse(siteIdStr, out siteId) && siteId != 0)
                {
                    var list = new List<UserManageViewModel>();
                    foreach (var model in models)
                    {
                        model.UserGroups = model.UserGroups.Where(pi => pi.SiteId == siteId).ToList();
                        list.Add(model);
                    }
                    return list;
                }
            }
            return models;
        }

        /// <summary>
        /// Returns false at the first failed check and sets msg to that check's message. A nonzero
        /// id excludes that user from the existence checks. And builds a new expression, so the
        /// base predicate is reused unchanged for each query.
        /// </summary>
        private bool CheckUser(string userName, string nickName, string phoneNumber, string email, ref string msg, int id = 0)
        {
            var predicate = PredicateBuilder.True<User>();
            if (id != 0)
            {
                predicate = predicate.And(r => r.Id != id);
            }
            if (Logic.Exists(predicate.And(r => r.UserName == userName)))
            {
                msg = "该用户名已存在，请重新输入。";
                return false;
            }
            // Forbidden-name and forbidden-nickname checks use Logic's lists and do not depend on
            // id.
            if (Logic.CheckForbidUserName(userName))
            {
                msg = "该会员用户名禁止创建。";
                return false;
            }
            if (Logic.CheckForbidUserNickName(nickName))
            {
                msg = "该会员昵称禁止创建。";
                return false;
            }
            if (Logic.CheckNickName(nickName, id))
            {
                msg = "该会员昵称已被创建，请重新输入。";
                return false;
            }
            // The phone number and email are each checked only when given.
            if (!string.IsNullOrEmpty(phoneNumber) && Logic.Exists(predicate.And(u => u.PhoneNumber == phoneNumber)))
            {
                msg = "该手机号码已被创建，请重新输入。";
                return false;
            }
            if (!string.IsNullOrEmpty(email) && Logic.Exists(predicate.And(u => u.Email == email)))
            {
                msg = "该邮箱已被创建，请重新输入。";
                return false;
            }
            return true;
        }
    }
}
