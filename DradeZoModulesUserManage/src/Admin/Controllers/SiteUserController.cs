/*
 * Serves the admin pages and actions that manage users for the current site only, where membership
 * in a site is a UserSiteRelation row for SiteContext.Current.SiteId. Listing, lookups, group
 * changes and batch operations first narrow user and group ids to that site, and locking or
 * deleting changes only the site relation and group links. Creating a user is a two-step flow:
 * Create stores a map of random form-field names in the session under "SiteCreateUser", then
 * SiteCreateUser reads RSA-encrypted values posted under those names and decrypts them with the
 * private key kept in the session. The Create page must therefore be opened in the same session
 * before the post. Override hooks fill dropdown sources, and they replace group lists and status
 * with values for this site.
 */
using AutoMapper;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.UserManage.Admin.BusinessLogic;
using DradeZo.Modules.UserManage.Admin.ViewModels;
using DradeZo.Modules.UserManage.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web.Mvc;
using DradeZo.Foundation.WebGrid;
using System.Data.Entity;

namespace DradeZo.Modules.UserManage.Admin.Controllers
{
    /// <summary>
    /// 平台控制器类
    /// </summary>
    [Area("UserManage")]
    public class SiteUserController : UserController
    {
        /// <summary>
        /// 会员模块名称，如无特殊定义，则为“会员”
        /// </summary>
        private readonly string moduleDisplayName = DynamicSettingModelProperty.ModuleDisplayName("UserManage", "会员");

        #region 管理页面

        /// <summary>
        /// 会员管理操作
        /// </summary>
        /// <returns>ActionResult</returns>
        [HttpGet]
        public override ActionResult Manage()
        {
            // Assuming Request.Query returns the raw string, Convert.ToInt32 turns a missing value
            // into 0 and throws FormatException on non-numeric text.
            ViewBag.ModelDisplayName = GetModelDisplayName(typeof(User));
            ViewBag.DepartmentId = Convert.ToInt32(Request.Query("departmentId"));
            ViewBag.UserGroupId = Convert.ToInt32(Request.Query("userGroupId"));
            ViewBag.NotUserGroup = Request.Query("notUserGroup");
            ViewBag.GroupCount = Request.Query("GroupCount");

            // Only a value that bool.TryParse reads as true, such as "true" or "True", sets
            // UserGroupId to -1 so the view can mark the no-group selection; "1" or "yes" leave
            // the parsed group id as it is.
            bool notUserGroup = false;
            if (bool.TryParse(ViewBag.NotUserGroup, out notUserGroup))
            {
                if (notUserGroup)
                {
                    ViewBag.UserGroupId = -1;
                }
            }

            #region 设置页面标题

            // A title already set earlier in the request, for example by a derived controller, is
            // kept; the default manage title is only a fallback.
            if (ViewBag.PageTitle == null)
            {
                ViewBag.PageTitle = GetManagePageTitle();
            }

            #endregion 设置页面标题

            #region 公共头部

            // Header data for the department tree: the name and the child departments are loaded
            // only for a positive id, so 0 from a missing query value skips both lookups.
            var departmentId = Convert.ToInt32(Request.Query("departmentId"));

            if (departmentId > 0)
            {
                var departmentName = DepartmentManager.GetDepartmentNameById(departmentId);

                var departmentList = DepartmentManager.GetChildsDepartment(departmentId);

                ViewBag.DepartmentName = departmentName;
                ViewBag.DepartmentList = departmentList;
            }

            var userGroupId = Convert.ToInt32(Request.Query("userGroupId"));
            // A positive group id that matches no row ends the request with an error page before
            // the view is built, so the header never shows a group name for a group that does not
            // exist.
            if (userGroupId > 0)
            {
                var userGroup = new UserGroupLogic().GetEntity(x => x.UserGroupId == userGroupId);
                if (userGroup == null)
                {
                    return Error("该会员组不存在！");
                }
                var userGroupName = userGroup.UserGroupName;
                ViewBag.UserGroupName = userGroupName;
            }

            // Passed through only when it is not blank, so the view can tell "not requested" apart
            // from a value.
            var refreshNavigation = Request.Query("refreshNavigation");
            if (!string.IsNullOrWhiteSpace(refreshNavigation))
            {
                ViewBag.RefreshNavigation = refreshNavigation;
            }

            #endregion 公共头部

            // Injects the dropdown data sources for the search form; it has to run before View so
            // the view model can find them.
            OnManageExecuting();

            return View(new SiteUserManageViewModel());
        }

        #endregion 管理页面

        #region 会员列表

        /// <summary>
        /// 获取会员列表数据
        /// </summary>
        /// <param name="searchParameters">检索对象</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult GetList(PageSearchParameters searchParameters)
        {
            #region 向检索条件中注入隐性条件

            // Builds one expression tree that Entity Framework turns into SQL. It starts from the
            // list of user ids linked to this site (the captured list's Contains becomes an IN
            // clause), and every later filter is ANDed onto it, so no rule can widen the result
            // beyond this site's users.
            var result = new GridResult();

            //只获取该网站所拥有的会员
            var siteUserIds = new UserSiteRelationLogic().GetUserIdsBySiteId(SiteContext.Current.SiteId);

            //最终的查询条件
            System.Linq.Expressions.Expression<Func<User, bool>> finalWhere = x => siteUserIds.Contains(x.Id);

            //部门查询
            var shiftWhereRulesByDepatrment = searchParameters.ShiftWhereRules("DepartmentId");
            // Several DepartmentId rules are ORed, then ANDed onto the site filter. Example: rules
            // with Data "3" and "7" give DepartmentId == 3 || DepartmentId == 7. With an empty
            // rule collection, isFirst stays true and nothing is added, which avoids ANDing a null
            // expression. int.Parse throws on non-numeric rule data.
            if (shiftWhereRulesByDepatrment != null)
            {
                bool isFirst = true;
                System.Linq.Expressions.Expression<Func<User, bool>> departmentWhere = null;
                foreach (var item in shiftWhereRulesByDepatrment)
                {
                    // A new local on each pass, so every lambda captures its own id rather than
                    // the last one in the loop.
                    var departmentIdRule = int.Parse(item.Data);
                    if (isFirst)
                    {
                        departmentWhere = x => x.DepartmentId == departmentIdRule;
                    }
                    else
                    {
                        departmentWhere = departmentWhere.Or(x => x.DepartmentId == departmentIdRule);
                    }
                    isFirst = false;
                }
                if (!isFirst)
                {
                    finalWhere = finalWhere.And(departmentWhere);
                }
            }

            //用户组范围
            var shiftWhereRulesByUserGroupds = searchParameters.ShiftWhereRules("UserGroupId");
            // Same OR-then-AND pattern as departments: a user matches if any of its group links
            // has one of the chosen ids. Example: rules 4 and 9 keep users in group 4, group 9 or
            // both.
            if (shiftWhereRulesByUserGroupds != null)
            {
                var isFirst = true;
                System.Linq.Expressions.Expression<Func<User, bool>> userGroupWhere = null;
                foreach (var item in shiftWhereRulesByUserGroupds)
                {
                    var userGroupId = int.Parse(item.Data);
                    if (isFirst)
                    {
                        userGroupWhere = x => x.UserGroups.Select(g => g.UserGroupId).Contains(userGroupId);
                    }
                    else
                    {
                        userGroupWhere = userGroupWhere.Or(x => x.UserGroups.Select(g => g.UserGroupId).Contains(userGroupId));
                    }
                    isFirst = false;
                }
                if (!isFirst)
                {
                    finalWhere = finalWhere.And(userGroupWhere);
                }
            }

            // The department from the query string is expanded through
            // DepartmentManager.GetDepartmentIds into a set of ids. An empty set adds no filter.
            // Users whose nullable DepartmentId holds no value do not match the IN test.
            var departmentId = Convert.ToInt32(Request.Query("departmentId"));

            if (departmentId > 0)
            {
                var departmentIds = DepartmentManager.GetDepartmentIds(departmentId).ToList();

                if (departmentIds.Any())
                {
                    finalWhere = finalWhere.And(x => departmentIds.Contains(x.DepartmentId.Value));
                }
            }

            //不属于会员组
            var notUserGroup = Request.Query("notUserGroup");
            // Any non-blank value turns this on, "false" included, unlike Manage, which parses it
            // as a bool. The count covers every group link the user has, whichever site the group
            // belongs to.
            if (!string.IsNullOrWhiteSpace(notUserGroup))
            {
                //会员组关联中设置该会员所属的从属组数量为0，也就是不属于会员组
                finalWhere = finalWhere.And(x => x.UserGroups.Count == 0);
            }

            // Any non-zero id is applied, including the -1 that Manage can put in ViewBag if the
            // same value arrives in the query.
            int groupId = Convert.ToInt32(Request.Query("userGroupId"));
            if (groupId != 0)
            {
                finalWhere = finalWhere.And(x => x.UserGroups.Select(g => g.UserGroupId).Contains(groupId));
            }

            // Presence alone turns this on. It keeps users whose relation row for this site
            // records a UserGroupCount of 0, which is a per-site count, unlike the notUserGroup
            // filter above.
            var groupCount = Request.Query("GroupCount");
            if (!string.IsNullOrEmpty(groupCount))
            {
                finalWhere = finalWhere.And(pi => pi.UserSiteRelations.Any(x => x.UserGroupCount == 0 && x.SiteId == SiteContext.Current.SiteId));
            }

            #endregion 向检索条件中注入隐性条件

            #region 返回检索结果

            // The unpaged branch returns the converted list as it is. Only the paged branch runs
            // SetUserInfo, which trims group lists to this site and replaces the status with this
            // site's lock state.
            if (searchParameters.NotPage)
            {
                var list = Logic.GetList(searchParameters, finalWhere);
                result.SetDataSource(Logic.ConvertToViewModelList(list));
                result.TotalItemCount = list.Count();
            }
            else
            {
                // Paging metadata comes from the paged list, so TotalItemCount is the count of all
                // matches, not of the current page.
                var pagedList = Logic.GetPagedList(searchParameters, finalWhere);
                result.SetDataSource(SetUserInfo(Logic.ConvertToViewModelList(pagedList)));
                result.PageCount = pagedList.PageCount;
                result.PageIndex = pagedList.PageIndex;
                result.TotalItemCount = pagedList.TotalItemCount;
            }

            #endregion 返回检索结果

            return result;
        }

        #endregion 会员列表

        #region 添加会员

        #region 添加会员操作页面

        /// <summary>
        /// 添加会员操作页面
        /// </summary>
        /// <returns>ActionResult</returns>
        [HttpGet]
        public override ActionResult Create()
        {
            // OnEditExecuting runs before OnCreateExecuting on a blank User, so the shared
            // dropdowns are in place before any create-specific setup.
            ViewBag.EditState = EditState.Create;
            var user = new User();
            OnEditExecuting(user);
            OnCreateExecuting(user);

            #region 设置页面标题

            if (ViewBag.PageTitle == null)
            {
                ViewBag.PageTitle = GetCreatePageTitle();
            }

            #endregion 设置页面标题

            // Three random field names stand in for the user name, password and confirmation
            // inputs. The view renders inputs under these names, and SiteCreateUser later finds
            // the encrypted values through the same map.
            var dictionaryNameAndValue = new Dictionary<string, string>();
            var encryptUserName = RsaHelper.GetRandomName();
            var encryptPassword = RsaHelper.GetRandomName();
            var encryptConfirmPassword = RsaHelper.GetRandomName();

            dictionaryNameAndValue.Add("UserName", encryptUserName);
            dictionaryNameAndValue.Add("password", encryptPassword);
            dictionaryNameAndValue.Add("confirmPassword", encryptConfirmPassword);
            ViewBag.InfoDictionary = dictionaryNameAndValue;

            // The first visit in a session stores the map. Later visits throw away the freshly
            // generated names and reuse the stored ones, so reloaded or parallel create forms all
            // post under the names the session expects.
            if (HttpContext.Session["SiteCreateUser"] == null)
            {
                HttpContext.Session["SiteCreateUser"] = dictionaryNameAndValue;
            }
            else
            {
                ViewBag.InfoDictionary = (Dictionary<string, string>)HttpContext.Session["SiteCreateUser"];
            }

            return View(new SiteCreateUserViewModel());
        }

        #endregion 添加会员操作页面

        #region 返回添加会员 Json 结果

        /// <summary>
        /// 添加会员操作
        /// </summary>
        /// <param name="model">会员视图模型</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult SiteCreateUser(SiteCreateUserViewModel model)
        {
            // With no stored field-name map, the encrypted fields cannot be found. This happens
            // when the session expired or Create was never opened.
            if (HttpContext.Session["SiteCreateUser"] == null)
            {
                return new ErrorResult("界面打开太久，请刷新。");
            }
            try
            {
                // Any failure while decrypting, such as a missing map key or a value that does not
                // decrypt, becomes one generic input error and nothing is created.
                model = HandleSiteCreateUser(model);
            }
            catch
            {
                return new ErrorResult("输入有误，请重新输入。");
            }
            // The mapping is built on each call and copies same-named properties from the view
            // model onto a new User, including UserGroups and Status.
            var config = new MapperConfiguration(cfg => { cfg.CreateMap<SiteCreateUserViewModel, User>(); });
            var mapper = config.CreateMapper();

            var user = mapper.Map<SiteCreateUserViewModel, User>(model, new User());
            // Temporary lock is not a status an admin can give to a new user; the same rule is
            // enforced when modifying.
            if (user.Status == UserStatus.Locked)
            {
                return ErrorMessage("无法创建临时锁定状态下的会员！");
            }
            user.CreateTime = DateTime.Now;

            string message = string.Empty;
            // IsStrongPassword fills message with the reason through ref, and the reason is
            // returned next to the general error.
            if (!Logic.IsStrongPassword(model.Password, ref message))
            {
                return ErrorMessage("密码强度不够！", message);
            }

            //为了在控制器中单独处理用户组
            var userGroups = user.UserGroups;
            user.UserGroups = null;

            // Read before saving so the redirect back to Manage keeps the department tree node and
            // the group the admin came from.
            var treeDepartmentId = GetTreeDepartmentId();
            var userGroupId = GetUserGroupId();

            //如果添加成功之后，如果有会员组ID，则添加到对应的会员组
            if (Logic.Add(user, model.Password))
            {
                Foundation.Web.UserManage.AddUserSiteRelation(user.Id, SiteContext.Current.SiteId);
                user.UserGroups = userGroups;
                Logic.UpdateUserRelationUserGroup(user);

                return CreateSuccessMessage(GetModelDisplayName(typeof(User)), Url.AdminAction("Manage",
                    new { departmentIdRouteValue = treeDepartmentId, userGroupRouteValue = userGroupId }));
            }

            return ErrorMessage("创建会员失败！");
        }

        #endregion 返回添加会员 Json 结果

        #endregion 添加会员

        #region 修改会员

        #region 修改会员操作页面

        /// <summary>
        /// 修改会员操作页面
        /// </summary>
        /// <param name="id">会员ID</param>
        /// <returns>ActionResult</returns>
        [HttpGet]
        public override ActionResult Modify(int id)
        {
            ViewBag.EditState = EditState.Modify;
            // Users not linked to this site are refused before any entity is loaded, so ids from
            // other sites cannot be opened through this page.
            if (!IsCurrentSiteUser(id))
            {
                return Error("该会员不存在！");
            }
            var user = Logic.GetEntityAsNoTracking(id);
            OnModifyExecuting(user);
            OnEditExecuting(user);

            #region 设置页面标题

            if (ViewBag.PageTitle == null)
            {
                ViewBag.PageTitle = GetModifyPageTitle();
            }

            #endregion 设置页面标题

            // PasswordHash is ignored so the stored hash is not copied into the edit form.
            var config = new MapperConfiguration(cfg => { cfg.CreateMap<User, SiteModifyUserViewModel>().ForMember(m => m.PasswordHash, o => o.Ignore()); });
            var mapper = config.CreateMapper();

            var userViewModel = mapper.Map<User, SiteModifyUserViewModel>(user, new SiteModifyUserViewModel());
            return View(userViewModel);
        }

        #endregion 修改会员操作页面

        #region 返回修改会员 Json 结果

        /// <summary>
        /// 修改会员操作
        /// </summary>
        /// <param name="model">会员视图模型</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult SiteModifyUser(SiteModifyUserViewModel model)
        {
            // The same site check as the GET action is repeated here, because the posted id can
            // differ from the one the page was opened with.
            if (!IsCurrentSiteUser(model.Id))
            {
                return ErrorMessage("该会员不存在！");
            }

            var user = Logic.GetEntityAsNoTracking(model.Id);

            // The temporary lock can neither be set nor cleared here. If either the stored or the
            // submitted status is Locked, both must be. Example: Normal to Locked is refused,
            // Locked to Normal is refused, Locked to Locked and Normal to Disabled pass.
            if (user.Status == UserStatus.Locked || model.Status == UserStatus.Locked)
            {
                if (user.Status != UserStatus.Locked || model.Status != UserStatus.Locked)
                {
                    return ErrorMessage("管理员无法操作临时锁定状态！");
                }
            }

            // The lunar date is derived from the solar birthday only when the lunar type is
            // chosen. In every other case it is cleared, so a stale lunar value cannot survive a
            // switch back to solar.
            if (model.Birthday != null && model.BirthdayType == BirthdayType.Lunar)
            {
                model.LunarBirthday = Logic.ConvertToLunarCalendar(model.Birthday.Value);
            }
            else
            {
                model.LunarBirthday = null;
            }
            // Maps onto the loaded entity instead of a new one, so fields the form does not send
            // keep their stored values. PasswordHash is ignored so editing never changes the
            // password. The mapped entity is then handed to UpdateUserRelationUserGroup, the only
            // persistence call in this action.
            var config = new MapperConfiguration(cfg => { cfg.CreateMap<SiteModifyUserViewModel, User>().ForMember(u => u.PasswordHash, o => o.Ignore()); });
            var mapper = config.CreateMapper();
            var modifyUser = mapper.Map<SiteModifyUserViewModel, User>(model, user);
            Logic.UpdateUserRelationUserGroup(modifyUser);

            var treeDepartmentId = GetTreeDepartmentId();
            var userGroupId = GetUserGroupId();
            return ModifySuccessMessage(GetModelDisplayName(typeof(User)), Url.AdminAction("Manage",
                new { departmentIdRouteValue = treeDepartmentId, userGroupRouteValue = userGroupId }));
        }

        /// <summary>
        /// 添加会员视图模型验证
        /// </summary>
        /// <param name="siteCreateUserViewModel">添加会员视图模型</param>
        /// <returns>添加会员视图模型</returns>
        private SiteCreateUserViewModel HandleSiteCreateUser(SiteCreateUserViewModel siteCreateUserViewModel)
        {
            // Reads the RSA private key that was put in the session under "RsaEncrypt_PrivateKey".
            // Without both the key and the field-name map, the model is returned with its
            // model-bound values unchanged.
            string privateKey = string.Empty;
            if (HttpContext.Session["RsaEncrypt_PrivateKey"] != null)
            {
                privateKey = HttpContext.Session["RsaEncrypt_PrivateKey"].ToString();
            }

            if (HttpContext.Session["SiteCreateUser"] != null && !string.IsNullOrEmpty(privateKey))
            {
                Dictionary<string, string> dictionaryValue = (Dictionary<string, string>)HttpContext.Session["SiteCreateUser"];
                // For each field: find its random name in the map, read the request value posted
                // under that name, and decrypt it. An empty value keeps whatever model binding
                // supplied. A missing map key or a failed decryption throws to the caller's catch.
                var encryptValueUserName = Request.Get(dictionaryValue["UserName"]);
                if (!string.IsNullOrEmpty(encryptValueUserName))
                {
                    siteCreateUserViewModel.UserName = RsaHelper.DecryptRSA(encryptValueUserName, privateKey);
                }

                var encryptValuePassword = Request.Get(dictionaryValue["password"]);
                if (!string.IsNullOrEmpty(encryptValuePassword))
                {
                    siteCreateUserViewModel.Password = RsaHelper.DecryptRSA(encryptValuePassword, privateKey);
                }

                var encryptValueConfirmPassword = Request.Get(dictionaryValue["confirmPassword"]);
                if (!string.IsNullOrEmpty(encryptValueConfirmPassword))
                {
                    siteCreateUserViewModel.ConfirmPassword = RsaHelper.DecryptRSA(encryptValueConfirmPassword, privateKey);
                }
            }
            return siteCreateUserViewModel;
        }

        #endregion 返回修改会员 Json 结果

        #endregion 修改会员

        #region 会员管理

        /// <summary>
        /// 会员管理-引导菜单
        /// </summary>
        /// <returns>ActionResult</returns>
        [DradeZo.Foundation.Mvc.AdminAuthorize("Manage")]
        [HttpGet]
        public override ActionResult Navigation()
        {
            // ViewBag.UserGroupId is the parsed query value, 0 when it is absent.
            var userGroupId = Convert.ToInt32(Request.Query("userGroupId"));
            ViewBag.UserGroupId = userGroupId;

            // The site's users are loaded into memory once. Both counts come from this list, and
            // the no-group count looks at all of a user's group links, not only those of this
            // site.
            var users = new UserSiteRelationLogic().GetUserBySiteId(SiteContext.Current.SiteId).ToList();

            ViewBag.UserCount = users.Count();

            var notGroupCount = users.Count(x => x.UserGroups.Count == 0);
            ViewBag.NotGroupCount = notGroupCount;

            return View();
        }

        #endregion 会员管理

        #region 添加或移动会员至会员组

        #region 添加会员至会员组操作页面

        /// <summary>
        /// 添加会员至会员组操作界面
        /// </summary>
        /// <returns>ActionResult</returns>
        [HttpGet]
        public override ActionResult AppendsUsersToUserGroup()
        {
            // The append and move pages share one view: IsUserAppendToUserGroup picks the mode,
            // isPlatForm false marks it as the site-level variant, and userid carries a
            // preselected user from the query.
            ViewBag.IsUserAppendToUserGroup = true;
            ViewBag.isPlatForm = false;
            ViewBag.UserId = Request.Query("userid");
            return View("OperationUsersToUserGroup");
        }

        #endregion 添加会员至会员组操作页面

        #region 返回添加会员至会员组 Json 结果

        /// <summary>
        /// 添加会员至会员组
        /// </summary>
        /// <param name="userGroupRelation">会员组视图模型</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult AppendsUsersToUserGroup(UserGroupRelationViewModel userGroupRelation)
        {
            // Both lists must contain at least one id before any lookups run.
            if (!userGroupRelation.UserGroupIds.Any() || !userGroupRelation.UserIds.Any())
            {
                return ErrorMessage("请选择" + moduleDisplayName + "或" + moduleDisplayName + "组!");
            }
            // Submitted ids are narrowed to users and groups of this site, and foreign ids are
            // dropped without notice. The update still runs if the narrowing leaves a list empty.
            var currentSiteUserIds = new UserSiteRelationLogic().GetUserIdsBySiteId(SiteContext.Current.SiteId);

            var currentSiteUserGroupIds = new UserGroupLogic().GetMany(n => n.SiteId == SiteContext.Current.SiteId).Select(n => n.UserGroupId).ToList();

            userGroupRelation.UserIds = userGroupRelation.UserIds.Where(n => currentSiteUserIds.Contains(n)).ToList();
            userGroupRelation.UserGroupIds = userGroupRelation.UserGroupIds.Where(n => currentSiteUserGroupIds.Contains(n)).ToList();
            Logic.UpdateUserRelationUserGroup(userGroupRelation.UserIds, userGroupRelation.UserGroupIds, SiteContext.Current.SiteId);

            return SuccessMessage(moduleDisplayName + "成功添加到" + moduleDisplayName + "组!");
        }

        #endregion 返回添加会员至会员组 Json 结果

        #region 移动会员至会员组操作页面

        /// <summary>
        /// 移动会员至会员组操作界面
        /// </summary>
        /// <returns>ActionResult</returns>
        [HttpGet]
        public override ActionResult MoveUsersToUserGroup()
        {
            ViewBag.IsUserAppendToUserGroup = false;
            ViewBag.isPlatForm = false;
            return View("OperationUsersToUserGroup");
        }

        #endregion 移动会员至会员组操作页面

        #region 返回移动会员至会员组 Json 结果

        /// <summary>
        /// 移动会员至会员组
        /// </summary>
        /// <param name="userGroupRelation">会员组视图模型</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult MoveUsersToUserGroup(UserGroupRelationViewModel userGroupRelation)
        {
            // Same checks and site narrowing as appending. The only difference is the trailing
            // true passed to UpdateUserRelationUserGroup.
            if (!userGroupRelation.UserGroupIds.Any() || !userGroupRelation.UserIds.Any())
            {
                return ErrorMessage("请选择" + moduleDisplayName + "或" + moduleDisplayName + "组!");
            }

            var currentSiteUserIds = new UserSiteRelationLogic().GetUserIdsBySiteId(SiteContext.Current.SiteId);

            var currentSiteUserGroupIds = new UserGroupLogic().GetMany(n => n.SiteId == SiteContext.Current.SiteId).Select(n => n.UserGroupId).ToList();

            userGroupRelation.UserIds = userGroupRelation.UserIds.Where(n => currentSiteUserIds.Contains(n)).ToList();
            userGroupRelation.UserGroupIds = userGroupRelation.UserGroupIds.Where(n => currentSiteUserGroupIds.Contains(n)).ToList();
            Logic.UpdateUserRelationUserGroup(userGroupRelation.UserIds, userGroupRelation.UserGroupIds, SiteContext.Current.SiteId, true);

            return SuccessMessage(moduleDisplayName + "成功移动到" + moduleDisplayName + "组");
        }

        #endregion 返回移动会员至会员组 Json 结果

        #endregion 添加或移动会员至会员组

        #region 删除会员操作

        #region 删除会员操作

        /// <summary>
        /// 移除所有会员组
        /// </summary>
        /// <param name="ids">会员ID集合</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult RemoveFromAllUserGroups(params int[] ids)
        {
            // Removes group links for each given id, from the params array.
            Logic.RemoveFromAllUserGroups(ids);
            return SuccessMessage("已在所有" + moduleDisplayName + "组中移除该" + moduleDisplayName + "。");
        }

        /// <summary>
        /// 移除所有会员组
        /// </summary>
        /// <param name="id">会员ID</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult RemoveFromGroups(int id)
        {
            // The single-id route reuses the params overload, so both give the same result and
            // message.
            return RemoveFromAllUserGroups(id);
        }

        /// <summary>
        /// 从当前会员组中移除
        /// </summary>
        /// <param name="ids">会员ID集合</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult RemoveFromCurrentGroups(params int[] ids)
        {
            // userGroupId is read from the combined request collection (form or query). If it does
            // not parse as an int, nothing is removed, but the success message is still returned.
            var userGroupId = Request["userGroupId"];
            int result;
            if (int.TryParse(userGroupId, out result))
            {
                Logic.RemoveFromCurrentGroups(result, SiteContext.Current.SiteId, ids);
            }

            return SuccessMessage("该" + moduleDisplayName + "已从当前" + moduleDisplayName + "组中移除。");
        }

        /// <summary>
        /// 从当前会员组中移除
        /// </summary>
        /// <param name="id">会员ID</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult RemoveUserFromCurrentGroups(int id)
        {
            // The single-id route delegates to the params version above.
            return RemoveFromCurrentGroups(id);
        }

        #endregion 删除会员操作

        #endregion 删除会员操作
        #region 获取部门树形数据
        /// <summary>
        /// 获取部门树形数据
        /// </summary>
        /// <returns></returns>
        [DisableValidateAntiForgeryToken]
        public override JsonResult GetDepartmentTree()
        {
            // Returns the department tree of the current site as JSON. The attribute turns off the
            // anti-forgery check for this action.
            var userDepartments = DepartmentManager.GetUserDepartments(SiteContext.Current.SiteId);
            return Json(userDepartments);
        }
        #endregion

        #region 会员表操作&基本信息表操作

        #region 删除会员

        /// <summary>
        /// 删除会员
        /// </summary>
        /// <param name="id">会员ID</param>
        /// <returns>ActionResult</returns>
        [DradeZo.Foundation.Mvc.DataChanged]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult Delete(int id)
        {
            //1.删除会员与网站的关联关系userId+siteId
            var userSiteRelationLogic = new UserSiteRelationLogic();
            // Deleting here means unlinking from this site: the relation row for this site and
            // user goes first, then the group links. No call here removes the User entity, so
            // links to other sites stay.
            userSiteRelationLogic.BatchDelete(pi => pi.SiteId == SiteContext.Current.SiteId && pi.UserId == id);

            //2 删除会员与会员组的会员组关系表
            Logic.RemoveFromAllUserGroups(id);

            return DeleteSuccessMessage(GetModelDisplayName());
        }

        #region 删除会员并返回列表界面

        /// <summary>
        /// 删除会员并返回列表界面
        /// </summary>
        /// <param name="id">会员ID</param>
        /// <returns>ActionResult</returns>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult DeleteAndBackToManage(int id)
        {
            // Read before the deletes, for the redirect back to Manage.
            var treeDepartmentId = GetTreeDepartmentId();
            //1.删除会员与网站的关联关系userId+siteId
            var userSiteRelationLogic = new UserSiteRelationLogic();
            userSiteRelationLogic.BatchDelete(pi => pi.SiteId == SiteContext.Current.SiteId && pi.UserId == id);

            //2 删除会员与会员组的会员组关系表
            Logic.RemoveFromAllUserGroups(id);

            return SuccessMessage(string.Format("删除{0}成功！", GetModelDisplayName()), Url.AdminAction("Manage", new { parentDepartmentId = treeDepartmentId }));
        }

        #endregion 删除会员并返回列表界面

        #endregion 删除会员

        #region 批量删除会员

        /// <summary>
        /// 批量删除会员
        /// </summary>
        /// <param name="ids">会员ID集合</param>
        /// <returns>ActionResult</returns>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult BatchDelete(ICollection<int> ids)
        {
            // Ids not linked to this site are filtered out first, so the relation delete and the
            // group-link removal only touch this site's users. Example: ids {1, 2, 5} with site
            // users {1, 5} act on {1, 5}.
            var siteUserIds = new UserSiteRelationLogic().GetUserIdsBySiteId(SiteContext.Current.SiteId);
            var deleteIds = ids.Where(pi => siteUserIds.Contains(pi)).ToList();
            //1.删除会员与网站的关联关系userId+siteId
            var userSiteRelationLogic = new UserSiteRelationLogic();

            userSiteRelationLogic.BatchDelete(pi => deleteIds.Contains(pi.UserId) && pi.SiteId == SiteContext.Current.SiteId);

            //2 删除会员与会员组的会员组关系表
            Logic.RemoveFromAllUserGroups(deleteIds.ToArray());
            return BatchDeleteSuccessMessage(GetModelDisplayName());
        }

        #endregion 批量删除会员

        #region 批量锁定会员

        /// <summary sitetype="子站">
        /// 批量锁定会员
        /// </summary>
        /// <param name="ids">会员Id</param>
        /// <returns>Json</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult BatchLock(ICollection<int> ids)
        {
            // Locking sets the Locked flag on this site's relation rows and leaves User.Status
            // alone. Ids without a relation to this site match nothing. The member-init expression
            // updates only Locked, and the update is skipped when no rows match.
            var userSiteRelationLogic = new UserSiteRelationLogic();

            var siteRelationIds = userSiteRelationLogic.GetMany(pi => ids.Contains(pi.UserId) && pi.SiteId == SiteContext.Current.SiteId).Select(v => v.Id).ToList();
            if (siteRelationIds.Any())
            {
                userSiteRelationLogic.BatchUpdate(pi => siteRelationIds.Contains(pi.Id), m => new UserSiteRelation { Locked = true });
            }
            return SuccessMessage("批量锁定成功!");
        }

        #endregion 批量锁定会员

        #region 批量解锁会员

        /// <summary>
        /// 批量解锁会员
        /// </summary>
        /// <param name="ids">会员Id</param>
        /// <returns>Json</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult BatchUnlock(ICollection<int> ids)
        {
            var userSiteRelationLogic = new UserSiteRelationLogic();

            // Mirror of BatchLock, setting Locked back to false on this site's relation rows only.
            var siteRelationIds = userSiteRelationLogic.GetMany(pi => ids.Contains(pi.UserId) && pi.SiteId == SiteContext.Current.SiteId).Select(v => v.Id).ToList();
            if (siteRelationIds.Any())
            {
                userSiteRelationLogic.BatchUpdate(pi => siteRelationIds.Contains(pi.Id), m => new UserSiteRelation { Locked = false });
            }
            return SuccessMessage("批量解锁成功!");
        }

        #endregion 批量解锁会员

        #region 锁定会员(管理员操作,没有加班头部ID)

        /// <summary sitetype="子站">
        /// 锁定会员
        /// </summary>
        /// <param name="id">会员ID</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult Lock(int id)
        {
            var userSiteRelationLogic = new UserSiteRelationLogic();
            // With no relation row for this site, nothing changes, but the success message and
            // redirect are still returned.
            var userSiteRelation = userSiteRelationLogic.GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId && pi.UserId == id);
            if (userSiteRelation != null)
            {
                userSiteRelation.Locked = true;
                userSiteRelationLogic.Update(userSiteRelation);
            }
            var treeDepartmentId = GetTreeDepartmentId();
            var userGroupId = GetUserGroupId();
            return SuccessMessage("会员锁定成功！", Url.AdminAction("Manage", new { departmentIdRouteValue = treeDepartmentId, userGroupRouteValue = userGroupId, siteId = SiteContext.Current.SiteId }));
        }

        #endregion 锁定会员(管理员操作,没有加班头部ID)

        #region 解锁会员(管理员操作,并且加扳头部ID)

        /// <summary sitetype="子站">
        /// 解锁会员
        /// </summary>
        /// <param name="id">会员ID</param>
        /// <returns>ActionResult</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult UnLock(int id)
        {
            var userSiteRelationLogic = new UserSiteRelationLogic();

            var user = Logic.GetEntity(id);

            var treeDepartmentId = GetTreeDepartmentId();
            var userGroupId = GetUserGroupId();

            // UserStatus.Lock on the user record is a lock set above site level (the create and
            // modify checks use the separate UserStatus.Locked). While it is set, the site
            // relation is left as it is. The refusal text goes back through SuccessMessage with
            // the same redirect.
            if (user.Status == UserStatus.Lock)
            {
                return SuccessMessage("该会员已被平台管理员锁定，无法解锁，请联系平台管理员！", Url.AdminAction("Manage", new { departmentIdRouteValue = treeDepartmentId, userGroupRouteValue = userGroupId, siteId = SiteContext.Current.SiteId }));
            }

            // Otherwise only this site's relation is unlocked. With no relation row nothing
            // changes, yet success is reported.
            var userSiteRelation = userSiteRelationLogic.GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId && pi.UserId == id);
            if (userSiteRelation != null)
            {
                userSiteRelation.Locked = false;
                userSiteRelationLogic.Update(userSiteRelation);
            }
            return SuccessMessage("会员解锁成功！", Url.AdminAction("Manage", new { departmentIdRouteValue = treeDepartmentId, userGroupRouteValue = userGroupId, siteId = SiteContext.Current.SiteId }));
        }

        #endregion 解锁会员(管理员操作,并且加扳头部ID)

        #endregion 会员表操作&基本信息表操作

        #region 钩子事件

        /// <summary>
        /// 查看会员详细信息前的一些操作处理
        /// </summary>
        /// <param name="model">模型</param>
        protected override void OnDetailsExecuting(User model)
        {
            //只在当前会员组以及当前站点的会员组
            model.UserGroups = model.UserGroups.Where(pi => pi.SiteId == SiteContext.Current.SiteId).ToList();

            // A site-level lock is shown as UserStatus.Lock, so in the view it looks the same as a
            // lock on the user record. The entity's own status is kept only when this site's
            // relation is not locked.
            model.Status = new UserSiteRelationLogic().CheckLocked(model.Id, SiteContext.Current.SiteId)
                ? UserStatus.Lock
                : model.Status;

            base.OnDetailsExecuting(model);
        }

        /// <summary>
        /// 会员管理页面方法执行前
        /// </summary>
        protected override void OnManageExecuting()
        {
            // Dropdown sources for the manage search form: the site's department tree, the groups
            // that belong to this site, and every user type without a filter.
            var departments = DepartmentManager.GetTreeListItems(SiteContext.Current.SiteId);
            InjectDataSource(x => x.DepartmentId, departments);

            InjectDataSource(t => t.UserGroupId, new UserGroupLogic().GetSelectListItems(x => x.SiteId == SiteContext.Current.SiteId));

            InjectDataSource(x => x.UserTypeId, new UserTypeLogic().GetSelectListItems());
        }

        /// <summary>
        /// 创建前注入下拉列表
        /// </summary>
        /// <param name="user">会员</param>
        protected override void OnEditExecuting(User user)
        {
            // Shared by create and modify. The tree department and group ids from the query go to
            // ViewBag for the return links. treeDepartmentId is parsed with int.Parse, so
            // non-numeric non-empty text throws, while an empty value means 0.
            InjectDataSource(x => x.UserTypeId, new UserTypeLogic().GetSelectListItems());
            var treeDepartmentId = Request.Query("treeDepartmentId");
            ViewBag.TreeDepartmentId = treeDepartmentId;

            var userGroupId = Request.Query("userGroupId");
            ViewBag.UserGroupId = userGroupId;
            var departId = !string.IsNullOrEmpty(treeDepartmentId) ? int.Parse(treeDepartmentId) : 0;

            InjectDataSource(pi => pi.DepartmentId, DepartmentManager.GetTreeListItemsBySiteId(SiteContext.Current.SiteId, departId));

            // Only groups of this site can be chosen, which keeps new links inside the site.
            InjectDataSource(t => t.UserGroups, new UserGroupLogic().GetSelectListItems(x => x.SiteId == SiteContext.Current.SiteId));
        }

        /// <summary>
        /// 导入前执行
        /// </summary>
        /// <param name="models">会员集合</param>
        protected override void OnImportExecuting(IEnumerable<User> models)
        {
            // Blank or whitespace identity numbers become null before import, so they are stored
            // as no value rather than as empty text.
            if (models != null)
            {
                foreach (var i in models)
                {
                    if (String.IsNullOrWhiteSpace(i.IdentityNumber))
                    {
                        i.IdentityNumber = null;
                    }
                }
            }
        }

        #endregion 钩子事件

        #region 逻辑方法

        /// <summary>
        /// 判断会员是否属于当前网站
        /// </summary>
        /// <param name="userId">会员ID</param>
        /// <returns>是否属于当前网站</returns>
        private bool IsCurrentSiteUser(int userId)
        {
            // Loads every user id linked to the site and checks membership in memory.
            var siteUserIds = new UserSiteRelationLogic().GetUserIdsBySiteId(SiteContext.Current.SiteId);
            return siteUserIds.Contains(userId);
        }

        /// <summary>
        /// 给指定的会员集合添加部门搜索的键
        /// </summary>
        /// <param name="models">会员视图模型</param>
        /// <returns>会员视图模型</returns>
        private IEnumerable<UserManageViewModel> SetUserInfo(IEnumerable<UserManageViewModel> models)
        {
            // For each user on the page, keeps only group links of this site and replaces the
            // status with Lock when this site's relation is locked. CheckLocked runs once per
            // user. Example: a user in groups of sites 1 and 2, viewed from site 1, keeps only the
            // site-1 groups. The view models are changed in place and collected into a new list.
            var userManageViewModels = new List<UserManageViewModel>();
            var userSiteRelationLogic = new UserSiteRelationLogic();
            foreach (var userManage in models)
            {
                userManage.UserGroups = userManage.UserGroups.Where(pi => pi.SiteId == SiteContext.Current.SiteId).ToList();
                userManage.Status = userSiteRelationLogic.CheckLocked(userManage.Id, SiteContext.Current.SiteId)
                    ? UserStatus.Lock
                    : userManage.Status;
                userManageViewModels.Add(userManage);
            }
            return userManageViewModels;
        }

        #endregion 逻辑方法
    }
}
