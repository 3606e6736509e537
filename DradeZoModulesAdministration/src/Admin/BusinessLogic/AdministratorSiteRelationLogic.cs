/*
 * Provides business logic for administrator-to-site relations through an uncached generic
 * repository on CommonDbContext. It is marked with IInjectedService and adds nothing to the base.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.Administration.Admin.BusinessLogic
{
    /// <summary>
    /// 管理员与站点关系的业务逻辑
    /// </summary>
    public class AdministratorSiteRelationLogic : BaseLogic<AdministratorSiteRelation, GenericRepository<AdministratorSiteRelation, CommonDbContext>>, IInjectedService
    {
        public AdministratorSiteRelationLogic(GenericRepository<AdministratorSiteRelation, CommonDbContext> repository) : base(repository)
        {
        }
    }
}
