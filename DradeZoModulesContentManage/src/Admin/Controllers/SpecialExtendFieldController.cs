/*
 * Admin controller for the extend fields of SpecialMold. It adds no behavior of its own: it fixes
 * the field, mold and database context types of the generic extend-field controller and passes the
 * injected logic and logger to its base.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Security;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class SpecialExtendFieldController : GenericExtendFieldController<SpecialExtendField, SpecialMold, ContentManageDbContext>
    {
        public SpecialExtendFieldController(BaseExtendFieldLogic<SpecialExtendField, SpecialMold, ContentManageDbContext> logic, ILogger<SpecialExtendFieldController> logger) : base(logic, logger)
        {
        }
    }
}
