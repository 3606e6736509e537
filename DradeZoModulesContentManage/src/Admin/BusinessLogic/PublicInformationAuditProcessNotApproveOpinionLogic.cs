/*
 * Ties audit-process not-approved opinions to public information content. The opinion repository
 * goes to the base class, while a second repository turns a content id into its public information
 * record.
 */
using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class PublicInformationAuditProcessNotApproveOpinionLogic : BaseContentAuditProcessNotApproveOpinionLogic<PublicInformationAuditProcessNotApproveOpinion>
    {


        /// <summary>
        /// Reads public information records; used only by GetModelByContentId.
        /// </summary>
        private readonly GenericRepository<PublicInformation, ContentManageDbContext> publicInformationRepository;


        public PublicInformationAuditProcessNotApproveOpinionLogic(GenericRepository<PublicInformationAuditProcessNotApproveOpinion, ContentManageDbContext> repository,
      GenericRepository<PublicInformation, ContentManageDbContext> publicInformationRepository) : base(repository)
        {
            this.publicInformationRepository = publicInformationRepository;
        }


        /// <summary>
        ///通过内容ID获取对应的内容Model
        /// </summary> 
        /// <param name="contentId">内容ID</param>
        /// <returns></returns>
        public override IContent GetModelByContentId(int contentId)
        {
            // Returns the record, looked up by primary key in the public information repository,
            // as IContent.
            return publicInformationRepository.Get(contentId);

        }

    }
}
