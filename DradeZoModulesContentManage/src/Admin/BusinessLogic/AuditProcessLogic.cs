/*
 * Binds CachedBaseLogic to AuditProcess entities over AuditProcessRepository; all behaviour is
 * inherited.
 */
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 审核流程
    /// </summary>
    public class AuditProcessLogic : CachedBaseLogic<AuditProcess, AuditProcessRepository>
    {
        /// <summary>
        /// Hands the injected repository to the base class unchanged.
        /// </summary>
        public AuditProcessLogic(AuditProcessRepository repository)
            : base(repository)
        {
        }
    }
}
