/*
 * Provides cached business logic for administrator groups through the shared CommonDbContext
 * repository. It is marked with IInjectedService and adds nothing to its base.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.Administration.Admin.BusinessLogic
{
    /// <summary>
    /// 管理员组的业务逻辑
    /// </summary>
    public class AdministratorGroupLogic : CachedBaseLogic<AdministratorGroup, GenericCachedRepository<AdministratorGroup, CommonDbContext>>, IInjectedService
    {
        public AdministratorGroupLogic(GenericCachedRepository<AdministratorGroup, CommonDbContext> repository) : base(repository)
        {
        }
    }
}
