/*
 * Binds photo not-approved opinions to the shared opinion logic by passing the photo opinion
 * repository to the base class unchanged.
 */
using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class PhotoNotApproveOpinionLogic : BaseContentNotApproveOpinionLogic<PhotoNotApproveOpinion>
    {
       public PhotoNotApproveOpinionLogic(GenericRepository<PhotoNotApproveOpinion, ContentManageDbContext> repository): base(repository)
       {

       }

    }
}
