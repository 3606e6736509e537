using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 模块功能配置
    /// </summary>
    [LicensedModule("ContentManage")]
    [ControllerActionLog("修改内容管理消息提醒配置", "Config", HttpVerbs.Post)]
    [Area("ContentManage")]
    public class ContentManageNoticeRemindConfigController : ConfigController<ContentNoticeConfig>
    {
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="logger"></param>
        public ContentManageNoticeRemindConfigController(ILogger<ContentManageNoticeRemindConfigController> logger) : base(logger) { }
    }
}
