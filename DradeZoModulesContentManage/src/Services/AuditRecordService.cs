/*
 * Gathers the audit history of one content item and labels each record for display. GetAuditRecord
 * finds the item's node and reads the mold type of the node's content mold. That type picks which
 * of six per-type audit-record services to query, and the matching rows are projected into view
 * models ordered by record id. It then loads the node's audit process steps and resolves each
 * record's administrator nickname through the manager provider. Each record's step name is either
 * a fixed label, for a null or non-positive step, or the name of the process step whose status
 * matches.
 */
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.MediatR;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// GetAuditRecord takes its data from the injected per-type services and the node and step
    /// services, not from the base repository.
    /// </summary>
    public class AuditRecordService : BaseService<AuditRecordViewModel, GenericRepository<AuditRecordViewModel, ContentManageDbContext>>
    {
        private readonly ArticleAuditRecordService articleAuditRecordService;

        private readonly PhotoAuditRecordService photoAuditRecordService;

        private readonly VideoAuditRecordService videoAuditRecordService;

        private readonly ContentAuditRecordService contentAuditRecordService;

        private readonly PublicInformationAuditRecordService publicInformationAuditRecordService;

        private readonly ArchiveAuditRecordService archiveAuditRecordService;

        private readonly ContentMoldService contentMoldService;

        private readonly NodeService nodeService;

        private readonly AuditProcessStepService auditProcessStepService;

        private readonly IManagerProvider managerProvider;

        public AuditRecordService(GenericRepository<AuditRecordViewModel, ContentManageDbContext> repository, ArticleAuditRecordService articleAuditRecordService, PhotoAuditRecordService photoAuditRecordService, VideoAuditRecordService videoAuditRecordService, ContentAuditRecordService contentAuditRecordService, PublicInformationAuditRecordService publicInformationAuditRecordService, ArchiveAuditRecordService archiveAuditRecordService, ContentMoldService contentMoldService, NodeService nodeService, AuditProcessStepService auditProcessStepService, IManagerProvider managerProvider) : base(repository)
        {
            this.articleAuditRecordService = articleAuditRecordService;
            this.photoAuditRecordService = photoAuditRecordService;
            this.videoAuditRecordService = videoAuditRecordService;
            this.contentAuditRecordService = contentAuditRecordService;
            this.publicInformationAuditRecordService = publicInformationAuditRecordService;
            this.archiveAuditRecordService = archiveAuditRecordService;
            this.contentMoldService = contentMoldService;
            this.nodeService = nodeService;
            this.auditProcessStepService = auditProcessStepService;
            this.managerProvider = managerProvider;
        }

        /// <summary>
        /// The node for model.NodeId must exist, since node is dereferenced without a check. The
        /// result is empty when the node has no mold or the mold type matches none of the six
        /// cases.
        /// </summary>
        public List<AuditRecordViewModel> GetAuditRecord(IContent model, bool showAllAuditRecord)
        {
            var node = nodeService.GetEntity(a => a.NodeId == model.NodeId);
            var auditRecords = new List<AuditRecordViewModel>();
            if (node.MoldId != null)
            {
                // Each case runs the same filter on NodeId and ContentId and the same projection;
                // only the source table differs by mold type.
                switch (contentMoldService.GetEntity(node.MoldId.Value).MoldType)
                {
                    case MoldType.Article:
                        // Only AdministratorId and AuditProcessSteps are copied here; the nickname
                        // and step name are filled in further down. Ordering by AuditRecordId
                        // turns ids 7, 3, 9 into 3, 7, 9.
                        auditRecords = articleAuditRecordService.GetMany(a => a.NodeId == model.NodeId && a.ContentId == model.ContentId).OrderBy(o => o.AuditRecordId)
                            .Select(x => new AuditRecordViewModel()
                            {
                                AdministratorId = x.AdministratorId,
                                AuditProcessSteps = x.AuditProcessSteps
                            }).ToList();
                        break;
                    case MoldType.Photo:
                        auditRecords = photoAuditRecordService.GetMany(a => a.NodeId == model.NodeId && a.ContentId == model.ContentId).OrderBy(o => o.AuditRecordId)
                            .Select(x => new AuditRecordViewModel()
                            {
                                AdministratorId = x.AdministratorId,
                                AuditProcessSteps = x.AuditProcessSteps
                            }).ToList();
                        break;
                    case MoldType.Video:
                        auditRecords = videoAuditRecordService.GetMany(a => a.NodeId == model.NodeId && a.ContentId == model.ContentId).OrderBy(o => o.AuditRecordId)
                            .Select(x => new AuditRecordViewModel()
                            {
                                AdministratorId = x.AdministratorId,
                                AuditProcessSteps = x.AuditProcessSteps
                            }).ToList();
                        break;
                    case MoldType.Content:
                        auditRecords = contentAuditRecordService.GetMany(a => a.NodeId == model.NodeId && a.ContentId == model.ContentId).OrderBy(o => o.AuditRecordId)
         .Select(x => new AuditRecordViewModel()
         {
             AdministratorId = x.AdministratorId,
             AuditProcessSteps = x.AuditProcessSteps
         }).ToList();
                        break;
                    case MoldType.PublicInformation:
                        auditRecords = publicInformationAuditRecordService.GetMany(a => a.NodeId == model.NodeId && a.ContentId == model.ContentId).OrderBy(o => o.AuditRecordId)
                           .Select(x => new AuditRecordViewModel()
                           {
                               AdministratorId = x.AdministratorId,
                               AuditProcessSteps = x.AuditProcessSteps
                           }).ToList();
                        break;
                    case MoldType.Archive:
                        auditRecords = archiveAuditRecordService.GetMany(a => a.NodeId == model.NodeId && a.ContentId == model.ContentId).OrderBy(o => o.AuditRecordId)
                            .Select(x => new AuditRecordViewModel()
                            {
                                AdministratorId = x.AdministratorId,
                                AuditProcessSteps = x.AuditProcessSteps
                            }).ToList();
                        break;
                }
            }

            // Stays empty when the node has no audit process, so every record with a positive step
            // then gets a null step name.
            var auditSteps = new List<AuditProcessStep>();
            if (node.AuditProcessId != null)
            {
                auditSteps = auditProcessStepService.GetMany(a => a.AuditProcessId == node.AuditProcessId).ToList();
            }
            // With the flag set and at least one record, only the record with the highest
            // AuditRecordId is labelled and returned. With no records, it falls through and
            // returns the empty list.
            if (showAllAuditRecord && auditRecords.Any())
            {
                var record = auditRecords.Last();
                record.AdministratorNickName = managerProvider.GetNickNameByAdminId(record.AdministratorId);
                // A null, zero or negative step gets the fixed label. A step of 2 is looked up as
                // the process step whose AuditProcessStepStatus equals 2.
                if (record.AuditProcessSteps == null || record.AuditProcessSteps <= 0)
                {
                    record.AuditProcessStepsName = "终审";
                }
                else
                {
                    // If no step status matches, the name is left null rather than raising an
                    // error.
                    var step = auditSteps.FirstOrDefault(a => a.AuditProcessStepStatus == record.AuditProcessSteps);
                    record.AuditProcessStepsName = step?.AuditProcessStepName;
                }
                return new List<AuditRecordViewModel>
                {
                    record
                };
            }
            // Same labelling as the single-record branch, applied to every record, with one
            // nickname lookup per record.
            foreach (var record in auditRecords)
            {
                record.AdministratorNickName = managerProvider.GetNickNameByAdminId(record.AdministratorId);
                if (record.AuditProcessSteps == null || record.AuditProcessSteps <= 0)
                {
                    record.AuditProcessStepsName = "终审";
                }
                else
                {
                    var step = auditSteps.FirstOrDefault(a => a.AuditProcessStepStatus == record.AuditProcessSteps);
                    record.AuditProcessStepsName = step?.AuditProcessStepName;
                }
            }
            // Returns the same instances built above, now carrying nicknames and step names, still
            // in ascending record-id order.
            return auditRecords;
        }
    }
}
