/*
 * Edits the one member-configuration record of a site, keyed by the superordinate id used as
 * SiteId. The GET action loads that record, or a blank one if none exists, fills the default-group
 * dropdown through OnEditExecuting, and renders it as editable. The POST action validates the
 * model and runs BeforeModelSave. It then updates or inserts depending on whether a record for the
 * site already exists, and redirects back to the edit page with a success message.
 */
using System.Linq;
using System.Web.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.UserManage.Admin.BusinessLogic;

namespace DradeZo.Modules.UserManage.Admin.Controllers
{
    /// <summary>
    /// 会员配置
    /// </summary>
    [Area("UserManage")]
    public class SiteUserConfigController : AdminSubordinateController<SiteUserConfig, SiteUserConfigLogic>
    {
        #region 编辑站点用户配置

        /// <summary>
        /// 编辑
        /// </summary>
        [HttpGet]
        public ActionResult SiteUserConfig()
        {
            // A missing record is not an error: the form opens on a new, unsaved entity, and the
            // POST action later chooses to add it.
            var entity = Logic.GetEntity(p => p.SiteId == SuperordinateId) ?? new SiteUserConfig();
            base.ViewBag.EditState = EditState.Editable;
            base.ViewBag.PageTitle = GetModifyPageTitle();
            OnEditExecuting(entity);
            return base.View(entity);
        }

        /// <summary>
        /// 编辑
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public override ActionResult Modify(SiteUserConfig model)
        {
            if (!ModelState.IsValid)
            {
                return base.ValidationErrorResult();
            }
            // Existence is tested by site rather than by the posted model's id, so the first save
            // for a site adds a record and every later save updates it.
            var hasDataAlready = Logic.Exists(x=>x.SiteId == SuperordinateId);
            //整理提交上来的请求信息
            BeforeModelSave(model);
            if (hasDataAlready)
            {
                Logic.Modify(model);
            }
            else
            {
                Logic.Add(model);
            }
            return base.ModifySuccessMessage(GetModelDisplayName(typeof (SiteUserConfig)), base.Url.AdminAction("SiteUserConfig", true), false);
        }

        #region 数据绑定方法

        protected override void OnEditExecuting(SiteUserConfig model)
        {
           var lists= new UserGroupLogic().GetMany(r => r.SiteId == SiteContext.Current.SiteId).ToList();
            // An id of 0 is a placeholder in both branches. With no groups the only option is
            // "暂无数据"; otherwise "未设置" goes first, so three groups become four options headed by id
            // 0.
            if (lists.Count==0)
            {
                lists.Add(new UserGroup() {UserGroupName = "暂无数据",UserGroupId = 0});
            }
            else
            {
                lists.Insert(0, new UserGroup() { UserGroupName = "未设置", UserGroupId = 0 });
            }
            // Binds the list to the DefaultUserGroupId dropdown, using each group's name as the
            // text and its id as the value.
            base.InjectDataSource(t => t.DefaultUserGroupId,
               lists.BuildList(r => r.UserGroupName, r => r.UserGroupId, null));
        }
        #endregion
        #endregion

    }
}
