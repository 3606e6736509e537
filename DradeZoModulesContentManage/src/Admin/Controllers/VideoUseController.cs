namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.Extensions.Logging;
    using DradeZo.Foundation.Mvc;
    using DradeZo.Foundation.Security;
    using DradeZo.Modules.Administration.Admin.BusinessLogic;
    using DradeZo.Modules.Common.Admin.BusinessLogic;
    using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
    using DradeZo.Modules.ContentManage.Business;
    using DradeZo.Modules.ContentManage.Data;
    using DradeZo.Modules.ContentManage.Models;
    using System.Linq.Expressions;

    /// <summary>
    /// 信息引用管理
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    [AdminAuthorize("Information", "InformationCenterVideo", "Use")]
    public class VideoUseController : BaseContentUseController<Video, VideoUseLogic>
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public VideoUseController(VideoUseLogic logic, ILogger<BaseContentUseController<Video, VideoUseLogic>> logger, ContentApiHelper<Video> contentApiHelper, AdministratorLogic administratorLogic,
            SiteLogic siteLogic, NodeLogic nodeLogic, ContentMoldLogic contentMoldLogic, SiteAllowDesignatedSiteRelationLogic siteAllowDesignatedSiteRelationLogic,
            StaticHtmlContentHelper staticHtmlContentHelper, BaseContentPushLogic<Video> baseContentPushLogicTModel, BaseContentLogic<Video> baseContentLogicTModel)
            : base(logic, logger, contentApiHelper, administratorLogic, siteLogic, nodeLogic, contentMoldLogic, siteAllowDesignatedSiteRelationLogic,
            staticHtmlContentHelper, baseContentPushLogicTModel, baseContentLogicTModel)
        {
        }
    }
}
