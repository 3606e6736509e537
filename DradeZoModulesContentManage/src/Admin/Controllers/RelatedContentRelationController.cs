using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 相关内容关系控制器。
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class RelatedContentRelationController : AdminController<RelatedContentRelation,
        RelatedContentRelationLogic>
    {
        /// <summary>
        /// 相关内容关系控制器构造函数。
        /// </summary>
        public RelatedContentRelationController(RelatedContentRelationLogic logic, 
            ILogger<RelatedContentRelationController> logger)
            : base(logic, logger)
        {
        }
    }
}
