/*
 * Provides the photo-specific not-approve opinion logic. The shared base class is given a photo
 * lookup that returns the first Photos row whose ContentId matches, or null when none does.
 */
using System.Linq;
using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic;

    public class PhotoAuditProcessNotApproveOpinionLogic : BaseContentAuditProcessNotApproveOpinionLogic<PhotoAuditProcessNotApproveOpinion>
    {
        public PhotoAuditProcessNotApproveOpinionLogic(GenericRepository<PhotoAuditProcessNotApproveOpinion, ContentManageDbContext> repository)
            : base(repository)
        {
        }

        public override IContent GetModelByContentId(int contentId)
        {
            var model = Repository.DbContext.Photos.FirstOrDefault(a => a.ContentId == contentId);

            return model;
        }
    }
