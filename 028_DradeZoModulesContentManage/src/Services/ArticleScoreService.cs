using AutoMapper;
using Microsoft.AspNetCore.Http;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// Article score records are handled through the base service, typed to a generic repository
    /// over the content-management database context.
    /// </summary>
    public class ArticleScoreService
        : BaseService<ArticleScore, GenericRepository<ArticleScore, ContentManageDbContext>>
    {
        /// <summary>
        /// Readonly, so these are set only in the constructor.
        /// </summary>
        private readonly GlobalDepartmentLogic globalDepartmentLogic;

        private readonly DispatchDepartmentLogic dispatchDepartmentLogic;
        private readonly DispatchDepartmentAdministratorLogic dispatchDepartmentAdministratorLogic;

        /// <summary>
        /// The repository goes to the base service; the three logic components are stored exactly
        /// as passed, so a null argument is kept without error.
        /// </summary>
        public ArticleScoreService(GenericRepository<ArticleScore,
            ContentManageDbContext> repository,
            GlobalDepartmentLogic globalDepartmentLogic,
            DispatchDepartmentLogic dispatchDepartmentLogic,
            DispatchDepartmentAdministratorLogic dispatchDepartmentAdministratorLogic)
            : base(repository)
        {
            this.globalDepartmentLogic = globalDepartmentLogic;
            this.dispatchDepartmentLogic = dispatchDepartmentLogic;
            this.dispatchDepartmentAdministratorLogic = dispatchDepartmentAdministratorLogic;
        }
    }
}
