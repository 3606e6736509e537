/*
 * Gives SiteUserConfig entities the inherited BaseLogic operations over a generic repository bound
 * to CommonDbContext.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.UserManage.Admin.BusinessLogic
{
    public class SiteUserConfigLogic : BaseLogic<SiteUserConfig, GenericRepository<SiteUserConfig, CommonDbContext>>
    {
    }
}
