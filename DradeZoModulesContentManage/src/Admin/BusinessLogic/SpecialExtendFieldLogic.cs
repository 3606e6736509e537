/*
 * Handles extend-field records for the Special mold. All behaviour comes from
 * BaseExtendFieldLogic, given the field type, the mold type and the content-management context.
 */
using DradeZo.Foundation.Data;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class SpecialExtendFieldLogic : BaseExtendFieldLogic<SpecialExtendField, SpecialMold, ContentManageDbContext>
    {
        public SpecialExtendFieldLogic(GenericRepository<SpecialExtendField, ContentManageDbContext> repository) : base(repository)
        {
        }
    }
}
