/*
 * Provides the admin controller for node extend fields by closing the generic cached extend-field
 * controller over NodeExtendField, NodeMold, ContentManageDbContext and a cached repository; it
 * declares no actions of its own.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.AspNetCore;
using MediatR;
using DradeZo.Modules.Common;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// Area places this controller's routes under the ContentManage MVC area.
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class NodeExtendFieldController : CachedGenericExtendFieldController<NodeExtendField, NodeMold, ContentManageDbContext, DradeZo.Foundation.Data.GenericCachedRepository<NodeExtendField, ContentManageDbContext>>
    {
        /// <summary>
        /// The logic uses the same four type arguments as the base controller and goes straight to
        /// the base with the logger, so this class keeps no state.
        /// </summary>
        public NodeExtendFieldController(CachedBaseExtendFieldLogic<NodeExtendField, NodeMold, ContentManageDbContext, DradeZo.Foundation.Data.GenericCachedRepository<NodeExtendField, ContentManageDbContext>> logic
            , ILogger<NodeExtendFieldController> logger)
            : base(logic, logger)
        {
        }
    }
}
