/*
 * Provides business logic for ArticleScore records, building on BaseLogic with a generic
 * repository over ContentManageDbContext. The constructor hands the repository to the base class
 * and keeps the other injected collaborators in read-only fields. These cover departments,
 * dispatch administrators, each content kind and its audit records, and the current user. The
 * class is partial, so other declarations of it share these fields and the two date bounds.
 */
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Foundation.Principal;
using System;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class ArticleScoreLogic : BaseLogic<ArticleScore, GenericRepository<ArticleScore, ContentManageDbContext>>
    {
        /// <summary>
        /// The department, dispatch and category collaborators are set only in the constructor, so
        /// every call on this instance uses the same ones.
        /// </summary>
        private readonly GlobalDepartmentLogic globalDepartmentLogic;
        private readonly DispatchDepartmentLogic dispatchDepartmentLogic;
        private readonly GlobalDepartmentCategoryLogic globalDepartmentCategoryLogic;
        /// <summary>
        /// There is one audit-record logic per content kind, matching the content logic fields from
        /// archiveLogic onward: archive, article, content, photo, public information and video.
        /// </summary>
        private readonly ArchiveAuditRecordLogic archiveAuditRecordLogic;
        private readonly ArticleAuditRecordLogic articleAuditRecordLogic;
        private readonly ContentAuditRecordLogic contentAuditRecordLogic;
        private readonly PhotoAuditRecordLogic photoAuditRecordLogic;
        private readonly PublicInformationAuditRecordLogic publicInformationAuditRecordLogic;
        private readonly VideoAuditRecordLogic videoAuditRecordLogic;
        private readonly DispatchDepartmentAdministratorLogic dispatchDepartmentAdministratorLogic;
        private readonly ArchiveLogic archiveLogic;
        private readonly ArticleLogic articleLogic;
        private readonly ContentLogic contentLogic;
        private readonly PhotoLogic photoLogic;
        private readonly PublicInformationLogic publicInformationLogic;
        private readonly VideoLogic videoLogic;
        /// <summary>
        /// This is the user provider supplied by the container, kept for code that needs the
        /// current principal.
        /// </summary>
        private readonly IUserProvider userProvider;

        /// <summary>
        /// new DateTime(1, 1, 1) is the same instant as DateTime.MinValue, with Kind Unspecified.
        /// </summary>
        private readonly DateTime dateTimeMinValue = new DateTime(1, 1, 1);
        /// <summary>
        /// This upper bound sits far below DateTime.MaxValue, so adding days or months to it stays
        /// representable.
        /// </summary>
        private readonly DateTime dateTimeMaxValue = new DateTime(2999, 12, 30);

        /// <summary>
        /// The repository reaches the base class before this body runs. No argument is
        /// null-checked, so a null dependency is stored as given and only fails later, when it is
        /// used.
        /// </summary>
        public ArticleScoreLogic(
        GenericRepository<ArticleScore, ContentManageDbContext> repository,
        GlobalDepartmentLogic globalDepartmentLogic,
        DispatchDepartmentLogic dispatchDepartmentLogic,
        GlobalDepartmentCategoryLogic globalDepartmentCategoryLogic,
        ArchiveAuditRecordLogic archiveAuditRecordLogic,
        ArticleAuditRecordLogic articleAuditRecordLogic,
        ContentAuditRecordLogic contentAuditRecordLogic,
        PhotoAuditRecordLogic photoAuditRecordLogic,
        PublicInformationAuditRecordLogic publicInformationAuditRecordLogic,
        VideoAuditRecordLogic videoAuditRecordLogic,
        DispatchDepartmentAdministratorLogic dispatchDepartmentAdministratorLogic,
        ArchiveLogic archiveLogic,
        ArticleLogic articleLogic,
        ContentLogic contentLogic,
        PhotoLogic photoLogic,
        PublicInformationLogic publicInformationLogic,
        VideoLogic videoLogic,
        IUserProvider userProvider) : base(repository)
        {
            this.globalDepartmentLogic = globalDepartmentLogic;
            this.dispatchDepartmentLogic = dispatchDepartmentLogic;
            this.globalDepartmentCategoryLogic = globalDepartmentCategoryLogic;
            this.archiveAuditRecordLogic = archiveAuditRecordLogic;
            this.articleAuditRecordLogic = articleAuditRecordLogic;
            this.contentAuditRecordLogic = contentAuditRecordLogic;
            this.photoAuditRecordLogic = photoAuditRecordLogic;
            this.publicInformationAuditRecordLogic = publicInformationAuditRecordLogic;
            this.videoAuditRecordLogic = videoAuditRecordLogic;
            this.dispatchDepartmentAdministratorLogic = dispatchDepartmentAdministratorLogic;
            this.archiveLogic = archiveLogic;
            this.articleLogic = articleLogic;
            this.contentLogic = contentLogic;
            this.photoLogic = photoLogic;
            this.publicInformationLogic = publicInformationLogic;
            this.videoLogic = videoLogic;
            this.userProvider = userProvider;
        }
    }
}
