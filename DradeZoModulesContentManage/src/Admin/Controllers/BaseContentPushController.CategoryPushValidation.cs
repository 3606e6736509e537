/*
 * Checks a content item before it is pushed into a category and records any problems as
 * model-level errors in ModelState. ValidationModel checks the admin's role, category existence
 * and manage permission (through CheckCategory and ManageCategoryError), redirect categories, and
 * the required fields for the item's mold type. It also rewrites Image, DownUrl and product Images
 * on the model as it goes. So passing validation also leaves the model normalized.
 */
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容推送相关功能控制器
    /// </summary>
    [LicensedModule(nameof(ContentManage))]
    [AdminAuthorize("BaseContentPush", "Manage")]
    [Area(nameof(ContentManage))]
    public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic> :
        AdminSubordinateController<TModel, TLogic>,
        ICustomSiteConstraint<TModel>, ICustomSourceSiteIdConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentPushLogic<TModel>
        where TBaseContentLogic : BaseContentLogic<TModel>
    {
        protected TBaseContentLogic BaseContentLogic { get; private set; }

        /// <summary>
        /// Most checks add an error and carry on, so several messages can appear together; only a
        /// missing or unmanageable category stops early.
        /// </summary>
        protected override void ValidationModel(EditState editState, TModel model)
        {
            switch (editState)
            {
                // Adding is allowed only when the role name is exactly "Administrator", compared
                // case-sensitively.
                case EditState.Add:
                    //只有站点管理员拥有添加权限
                    if (CurrentAdmin.Privilege.RoleName != "Administrator")
                        ModelState.AddModelError("", "权限不足，请联系管理员");
                    break;
                // Every edit is rejected whatever the role, yet the category and field checks
                // below still run.
                case EditState.Edit:
                    //编辑功能锁定为“分配我推送的信息”
                    ModelState.AddModelError("", "权限不足，请联系管理员");
                    break;
            }
            // A zero id still reaches CheckCategory, so this message may appear alongside the
            // not-found message.
            if (model.CategoryId == 0)
            {
                ModelState.AddModelError("", "请选择需要推送到的栏目。");
            }
            // The category comes back through the out parameter; an error result is recorded but
            // does not stop validation, the null check below does.
            var categoryCheckModel = CheckCategory(model.CategoryId, out var category);
            if (categoryCheckModel.IsError())
            {
                ModelState.AddModelError("", categoryCheckModel.Content);
            }

            //对当前栏目存在进行验证
            if (category is null)
            {
                ModelState.AddModelError("", "对不起,所推送的目标栏目不存在！");
                // Returning here skips the mold-type step, so Image and DownUrl are left uncopied.
                return;
            }
            //对推送栏目进行多级权限验证
            var manageError = ManageCategoryError(category, null);
            if (manageError.IsError())
            {
                ModelState.AddModelError("", manageError.Content);
                return;
            }
            // Categories whose extension sets RedirectAllow cannot receive pushes.
            if (category.GetExtension<BaseContentCategoryExtension>().RedirectAllow)
            {
                ModelState.AddModelError("", "转向栏目不允许推送。");
            }

            switch (model.MoldType)
            {
                case MoldType.Image:
                    model.Image = model.Img1;
                    if (model.Image == "/UploadFiles/nopic.gif")
                    {
                        ModelState.AddModelError("", "对不起,请上传图片!");
                    }
                    break;
                case MoldType.Soft:
                    model.DownUrl = model.DownUrlStr.Trim();
                    if (string.IsNullOrEmpty(model.DownUrl))
                    {
                        ModelState.AddModelError("", "请添加下载地址!");
                    }
                    // Turns CRLF into LF, splits on LF, drops blank lines and rejoins with CRLF;
                    // "a\r\n\r\nb\n" becomes "a\r\nb".
                    model.DownUrl = string.Join("\r\n", model.DownUrl.Replace("\r\n", "\n").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));

                    break;
                case MoldType.Product:
                    model.Image = model.Img1;
                    var extension = model.GetExtension<ProductExtension>();
                    // The error needs both the nopic main image and an empty gallery; either one
                    // alone passes.
                    if (model.Image == "/UploadFiles/nopic.gif" && string.IsNullOrEmpty(extension.Images))
                    {
                        ModelState.AddModelError("", "对不起,请上传图片!");
                    }
                    else
                    {
                        // Removes every "nopic|" entry from the pipe-joined list, then drops the
                        // last character, so "/a.jpg|" ends as "/a.jpg".
                        extension.Images = extension.Images?.Replace("/UploadFiles/nopic.gif|", "");
                        if (extension.Images?.Length > 0)
                        {
                            extension.Images = extension.Images.Remove(extension.Images.Length - 1);
                        }
                    }
                    break;
            }
        }
    }
}
