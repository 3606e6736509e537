/*
 * Gives the shared not-approved-opinion logic its archive-specific lookup. The base class handles
 * the opinion records through the given repository, while this type only resolves a content id to
 * an Archive through a second repository.
 */
namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    using DradeZo.Foundation.Data;
    using DradeZo.Modules.ContentManage.Data;
    using DradeZo.Modules.ContentManage.Models;

    /// <summary>
    /// 归档信息审核未通过原因服务逻辑
    /// </summary>
    public class ArchiveAuditProcessNotApproveOpinionLogic : BaseContentAuditProcessNotApproveOpinionLogic<ArchiveAuditProcessNotApproveOpinion>
    {
        private readonly GenericRepository<Archive, ContentManageDbContext> archiveRepository;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ArchiveAuditProcessNotApproveOpinionLogic(GenericRepository<ArchiveAuditProcessNotApproveOpinion, ContentManageDbContext> repository,
            GenericRepository<Archive, ContentManageDbContext> archiveRepository) : base(repository)
        {
            this.archiveRepository = archiveRepository;
        }

        /// <summary>
        /// 根据内容id获取内容
        /// </summary>
        public override IContent GetModelByContentId(int contentId)
        {
            // The content id is used directly as the Archive key, so it must belong to an archive
            // record. The archive is returned as IContent for the base logic to use.
            return archiveRepository.Get(contentId);
        }
    }
}
