/*
 * Handles editing of content that is shared through the data center. The GET action takes a
 * shared-data record id and follows its DataId to the content. It maps that content to the view
 * model and loads the site list and the custom fields for the category's mold. It also sets which
 * fields are shown or required and picks a site name for display. The POST action maps the form
 * back, rebuilds the custom fields and saves the content. If the shared record is audited, it then
 * pushes the content to each external category linked to its category, one at a time.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public partial class BasePlatformDataCenterController<TModel, TViewModel, TLogic> : BaseDataCenterController<TModel, TViewModel, TLogic>
        where TModel : class, IContent, new()
        where TViewModel :class,IViewContent,new()
        where TLogic :BaseContentLogic<TModel>
    {

        [HttpGet]
        public ActionResult Modify(int id)
        {
            ViewBag.EditState = EditState.Modify;
            // The id parameter is the shared-data record's own id, not the content id; the content
            // is reached through that record's DataId.
            var shareData = SharedDataLogic.GetEntity(c => c.Id == id);
            var contentId = shareData.DataId;
            TModel model = Logic.GetEntity(contentId);
            // A new mapper is configured on every request; it copies members of TModel to
            // TViewModel that have matching names.
            IMapper iMapper = new MapperConfiguration(cfg => cfg.CreateMap<TModel, TViewModel>()).CreateMapper();
            TViewModel viewModel = iMapper.Map<TModel, TViewModel>(model);

            #region 填充数据源列表

            InjectDataSource("SiteId", siteLogic.GetSelectListItems());

            #endregion

            #region 获取模型Id

            // The mold id comes from the category attached to the shared record and decides which
            // custom fields apply to this content.
            int moldId = shareData.Category.ModuleMoldId;

            #endregion

            #region 自定义字段

            var exntendList = contentExtendFieldLogic.GetMany(x => x.MoldId == moldId);
            contentExtendFieldLogic.InjectExtendFieldList(exntendList, HttpContext);
            // The view model's custom-field object is initialised from the mold's field list
            // together with the stored ExtendContent value.
            viewModel.ExtendContentObject.InitExtendContent(exntendList, viewModel.ExtendContent);
            contentExtendFieldLogic.InjectExtendFieldAttributeList(ViewData, exntendList);

            #endregion

            #region 注入

            InjectPropertyDynamicMetadata("AlreadyCollection", new DynamicPropertySetting { ShowForEdit = false });

            //采集内容是申请的外链且还未更换正式内容
            bool islink = Convert.ToBoolean(Request.Get("islink")) || !string.IsNullOrEmpty(model.LinkUrl);
            // Link content hides the body and video and requires LinkUrl and a cover image.
            // Otherwise LinkUrl is hidden and Content, Photos and VideoUrl are required. For
            // example, with no islink flag and an empty LinkUrl, the else branch runs.
            if (islink)
            {
                InjectPropertyDynamicMetadata("Content", new DynamicPropertySetting { ShowForEdit = false });
                InjectPropertyDynamicMetadata(nameof(IContent.LinkUrl), new DynamicPropertySetting { IsRequired = true });
                InjectPropertyDynamicMetadata("Photos", new DynamicPropertySetting { ShowForEdit = true, IsRequired = true, DisplayName = "封面图片" });
                InjectPropertyDynamicMetadata("VideoUrl", new DynamicPropertySetting { ShowForEdit = false });
            }
            else
            {
                InjectPropertyDynamicMetadata(nameof(IContent.LinkUrl), new DynamicPropertySetting { ShowForEdit = false });
                InjectPropertyDynamicMetadata("Content", new DynamicPropertySetting { IsRequired = true });
                InjectPropertyDynamicMetadata("Photos", new DynamicPropertySetting { IsRequired = true });
                InjectPropertyDynamicMetadata("VideoUrl", new DynamicPropertySetting { IsRequired = true });
            }

            // Whether source and author are required is read from the module configuration rather
            // than fixed here.
            InjectPropertyDynamicMetadata("CopyFrom", new DynamicPropertySetting { IsRequired = BaseConfig<ContentManageConfig>.Instance.ContentSourceRequired });
            InjectPropertyDynamicMetadata("Author", new DynamicPropertySetting { IsRequired = BaseConfig<ContentManageConfig>.Instance.ContentAuthorRequired });

            // Local shared data shows its own site's name, found by shareData.SiteId. External
            // data uses the content's ExternalSiteId instead.
            if (!shareData.IsExternalSite)
                ViewBag.ExternalSiteName = siteLogic.GetEntity(c => c.SiteId == shareData.SiteId).SiteName;
            else
            {
                var externalSite = ExternalSiteLogic.GetEntity(x => x.ExternalSiteId == model.ExternalSiteId);

                string externalSiteName = string.Empty;
                // When no external site matches, the raw id is shown instead, so ExternalSiteId 7
                // gives "外站Id：7".
                if (externalSite == null)
                {
                    externalSiteName = "外站Id：" + model.ExternalSiteId;
                }
                else
                {
                    externalSiteName = $"{externalSite.ExternalSiteName}(外站)";
                }
                // If the content has no ExternalSiteId at all, the fallback label is discarded and
                // an empty name is shown.
                ViewBag.ExternalSiteName = !model.ExternalSiteId.HasValue ? string.Empty : externalSiteName;
            }
            // A title already set earlier in the request is kept.
            if (ViewBag.PageTitle == null)
                ViewBag.PageTitle = "修改" + GetModelDisplayName(typeof(TModel));

            #endregion
            return View(viewModel);
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public virtual ActionResult Modify(TViewModel viewModel)
        {
            #region 将视图模型转换成模型
            // ExtendContent is left out of the mapping because it is rebuilt from the mold's
            // fields below.
            IMapper iMapper = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<TViewModel, TModel>()
                    .ForMember(x => x.ExtendContent, opt => opt.Ignore());
            }
            ).CreateMapper();
            var model = iMapper.Map<TViewModel, TModel>(viewModel);

            //同步到外站始终禁用,不然会出现无限循环的情况
            model.AutoSync = false;
            #endregion

            #region 扩展字段
            // Here the shared record is found by DataId matching the posted ContentId, whereas the
            // GET action used the record's own id.
            var shareData = SharedDataLogic.GetEntity(c => c.DataId == viewModel.ContentId);
            var moldId = shareData.Category.ModuleMoldId;
            var extendContentList = contentExtendFieldLogic.GetMany(x => x.MoldId == moldId).ToList();
            model.ExtendContent = ExtendContentBinder.ExtendContentBind(extendContentList);
            #endregion 

            // The content is saved before the external push, so each pushed update carries the
            // saved state.
            Logic.Modify(model);


            #region  更新外站关联的分类

            // The category id is also used in the redirect to the Manage page at the end.
            var categoryId = SharedDataLogic.GetEntity(c => c.DataId == viewModel.ContentId).CategoryId;
            // Only content whose shared record is audited is pushed to linked external categories.
            if (shareData.AuditStatus == AuditStatus.Audited)
            {
                IQueryable<ExternalCategoryRelation> many = ExternalCategoryRelationLogic.GetMany(c => c.CategoryId == categoryId);
                foreach (ExternalCategoryRelation item in many)
                {
                    var task = Task.Run(
                        async () =>
                        {
                            await UpdateByDataCenter(model, item);
                        });
                    // Waiting on each task makes the external updates run one after another. Any
                    // exception thrown inside a task comes back out through Wait as an
                    // AggregateException.
                    task.Wait();
                }
            }                                     

            #endregion

            return SuccessMessage("修改成功！", Url.AdminAction("Manage", new
            {
                categoryId
            }));
        }
    }
}
