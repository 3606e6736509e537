using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Upload;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
#if Module_ContentManage_ShareData
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class PlatformDataCenterArticleController : BasePlatformDataCenterController<Article, ShareArticleViewModel, ArticleLogic>
    {
        public PlatformDataCenterArticleController(ArticleLogic articleLogic, CategoryLogic categoryLogic,
            ExternalSiteLogic externalSiteLogic, SharedDataLogic sharedDataLogic,
            SiteInterfaceLogic siteInterfaceLogic, CategoryRelationLogic categoryRelationLogic,
            ExternalCategoryRelationLogic externalCategoryRelationLogic,
            AdministratorLogic administratorLogic, ContentMoldLogic contentMoldLogic,
            Common.Admin.BusinessLogic.SiteLogic siteLogic, NodeLogic nodeLogic, ContentExtendFieldLogic contentExtendFieldLogic,
            IIndexInstructionProviderFactory indexInstructionProviderFactory,
            IPowerCache powerCache,
            ILogger<PlatformDataCenterArticleController> logger, WebApiHelper webApiHelper)
            : base(articleLogic, categoryLogic, externalSiteLogic, sharedDataLogic, siteInterfaceLogic,
                categoryRelationLogic, externalCategoryRelationLogic, administratorLogic
                , contentMoldLogic, siteLogic, nodeLogic, contentExtendFieldLogic,
                indexInstructionProviderFactory, powerCache, logger, webApiHelper)
        { }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public override void ReplaceFullPath(Article model)
        {
            var siteUrl = PathHelper.GetDefaultSiteAbsoluteUrl();
            //第一步：将文章内容中相对路径的地址加上域名。
            model.Content = PathHelper.ReplaceUploadPath(siteUrl, model.Content);
            //第二步：如果预览图片不为空，则将其加上域名。
            if (model.FeaturedImage.IsNotNullOrEmpty())
            {
                model.FeaturedImage = siteUrl + PathHelper.GetContentUrlAsync(model.FeaturedImage);
            }
            //第三步：如果文章标题图集不为空，则将其加上域名。
            if (model.ArticleRelatedPhotos.IsNotNullOrEmpty())
            {
                var photos = JsonConvert.DeserializeObject<List<PhotoParameters>>(model.ArticleRelatedPhotos);
                model.ArticleRelatedPhotosListFullUrl = new List<PhotoParameters>();
                foreach (var photo in photos)
                {
                    photo.PhotoUrl = siteUrl + PathHelper.GetContentUrlAsync(photo.PhotoUrl);
                    model.ArticleRelatedPhotosListFullUrl.Add(photo);
                }
            }
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult Modify(ShareArticleViewModel viewModel)
        {
            if (viewModel.Content.IsNotNullOrEmpty())
            {
                var doc = NSoup.NSoupClient.Parse(viewModel.Content);
                viewModel.WordQuantity = doc.Text().Length;
            }
            return base.Modify(viewModel);
        }
    }
#endif
}
