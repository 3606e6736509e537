/*
 * Builds the admin detail page for one shared data-center record. The shared-data row found by id
 * supplies the content's data id, site, category mold, sync time and audit state. The content
 * entity is loaded through the controller's logic and mapped to the view model with AutoMapper.
 * Then submitter and site labels, extend fields and display flags are added, and a view chosen by
 * the model type is rendered.
 */
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Mvc;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;
using DradeZo.Foundation.Security;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using AutoMapper;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 公共数据中心基类
    /// </summary>
    public partial class BasePlatformDataCenterController<TModel, TViewModel, TLogic> : BaseDataCenterController<TModel, TViewModel, TLogic>
        where TModel : class, IContent, new()
        where TViewModel : class, IViewContent, new()
        where TLogic : BaseContentLogic<TModel>
    {
        [HttpGet]
        public ActionResult Details(int id = 0)
        {
            // The id is the shared-data row's id, not the content id; that row's DataId points at
            // the content entity loaded next.
            var sharedData = SharedDataLogic.GetEntity(c => c.Id == id);
            var dataId = sharedData.DataId;
            var model = Logic.GetEntity(dataId);
            // A new mapper configuration is built on each request and maps TModel to TViewModel by
            // AutoMapper's default member-name matching.
            var mapper = new MapperConfiguration(cfg =>cfg.CreateMap<TModel, TViewModel>()).CreateMapper();
            var viewModel = mapper.Map<TModel, TViewModel>(model);
            // The category is read from the shared-data row whose DataId equals the mapped
            // ContentId, which is a separate lookup from the row found by id.
            ViewBag.CategoryId = SharedDataLogic.GetEntity(c => c.DataId == viewModel.ContentId).CategoryId;
            //关联的站点
            if (!sharedData.IsExternalSite)
            {
                viewModel.Site = siteLogic.GetEntity(c => c.SiteId == sharedData.SiteId);
                ViewBag.SiteName = viewModel.Site.SiteName;
                var admin = administratorLogic.GetEntity(a => a.AdministratorName == sharedData.SubmittingPerson);
                if (admin != null)
                {
                    // The submitter shows as the admin nickname when the account exists, else the
                    // stored name, followed by the sync time when one is set.
                    viewModel.SubmittingPerson = admin.NickName + " " + sharedData.SyncTime?.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    viewModel.SubmittingPerson = sharedData.SubmittingPerson + " " + sharedData.SyncTime?.ToString("yyyy-MM-dd HH:mm:ss");
                }
            }
            else
            {
                // The external site is looked up by the content model's ExternalSiteId, not by a
                // field of the shared-data row.
                var exSite = ExternalSiteLogic.GetEntity(x => x.ExternalSiteId == model.ExternalSiteId);
                string exSiteName = string.Empty;
                if (exSite == null)
                {
                    // When no external site matches, the label falls back to the raw id, so an id
                    // of 7 gives "外站Id：7".
                    exSiteName = "外站Id：" + model.ExternalSiteId.ToString();
                }
                else exSiteName = exSite.ExternalSiteName + "(外站)";
                // A null ExternalSiteId gives an empty name, so the submitter text that follows
                // then begins with a space.
                ViewBag.ExternalSiteName = model.ExternalSiteId == null ? string.Empty : exSiteName;
                viewModel.SubmittingPerson = ViewBag.ExternalSiteName + " " + sharedData.SubmittingPerson + " " + sharedData.SyncTime?.ToString("yyyy-MM-dd HH:mm:ss");
            }

            //查询扩展信息
            var mold = contentExtendFieldLogic;
            // The extend fields shown are those of the mold set on the shared row's category.
            var moldId = sharedData.Category.ModuleMoldId;
            var list = mold.GetMany(x => x.MoldId == moldId);
            mold.InjectExtendFieldList(list, HttpContext); //处理下拉列表项
            //扩展信息模型赋值
            viewModel.ExtendContentObject.InitExtendContent(list, model.ExtendContent);

            viewModel.SyncTime = sharedData.SyncTime;
            InjectDataSource("ExtendFieldList", list);

            // A default title is set only when none has been set before this point.
            if (ViewBag.PageTitle == null)
            {
                ViewBag.PageTitle = "查看" + GetModelDisplayName(typeof(TModel));
            }

            // This flag is true only when the shared row is still unaudited.
            ViewBag.AuditStatus = sharedData.AuditStatus == AuditStatus.Unaudited;
            // ModelId carries the shared-data id that was passed in, not the content id.
            ViewBag.ModelId = id;

            var dataCenterAdmin = administratorLogic.GetEntity(a=>a.AdministratorName == model.Inputter);
            if(dataCenterAdmin != null)
            {
                ViewBag.AdminNickName = dataCenterAdmin.NickName;
            }

            InjectPropertyDynamicMetadata("AlreadyCollection", new DynamicPropertySetting { ShowForDisplay = false});
            // When the content has a link URL, its body and related photos are also hidden from
            // the detail display.
            if (!string.IsNullOrEmpty(viewModel.LinkUrl))
            {
                InjectPropertyDynamicMetadata("Content", new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata("ArticleRelatedPhotos", new DynamicPropertySetting { ShowForDisplay = false });
            }

            // The view path comes from the model type's name, so a type named Article renders
            // ~/Admin/Views/ContentManage/DataCenter/Article/PlatformDetails.cshtml.
            return View("~/Admin/Views/ContentManage/DataCenter/" + typeof(TModel).Name + "/PlatformDetails.cshtml", viewModel);
        }
    }
}
