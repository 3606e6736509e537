/*
 * Gives sign-in log records the standard BaseLogic operations over a plain, uncached repository
 * bound to the content-management database context.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class SigninLogLogic : BaseLogic<SigninLog, GenericRepository<SigninLog, ContentManageDbContext>>
    {
        public SigninLogLogic(GenericRepository<SigninLog, ContentManageDbContext> repository) : base(repository) { }
    }
}
