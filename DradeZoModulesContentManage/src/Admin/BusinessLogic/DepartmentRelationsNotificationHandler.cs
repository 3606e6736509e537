/*
 * Clears the department link from six kinds of content records when a department relation
 * notification arrives. The six logic services come in through the constructor, and Handle issues
 * one BatchUpdate per service that sets DepartmentId to null on every record whose DepartmentId
 * equals the notification's. The updates run one after another in a fixed order, and the method
 * returns an already completed task without awaiting anything.
 */
using MediatR;
using DradeZo.Modules.Common.Business;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class DepartmentRelationsNotificationHandler
        : INotificationHandler<DepartmentRelationsNotification>
    {

        private readonly ArticleLogic articleLogic;
        private readonly PhotoLogic photoLogic;
        private readonly VideoLogic videoLogic;
        private readonly ContentLogic contentLogic;
        private readonly NodeLogic nodeLogic;
        private readonly PublicInformationLogic publicInformationLogic;

        public DepartmentRelationsNotificationHandler(
            ArticleLogic articleLogic
            , PhotoLogic photoLogic
            , VideoLogic videoLogic
            , ContentLogic contentLogic
            , NodeLogic nodeLogic
            , PublicInformationLogic publicInformationLogic)
        {
            this.articleLogic = articleLogic;
            this.photoLogic = photoLogic;
            this.videoLogic = videoLogic;
            this.contentLogic = contentLogic;
            this.nodeLogic = nodeLogic;
            this.publicInformationLogic = publicInformationLogic;
        }

        public Task Handle(DepartmentRelationsNotification eventData, CancellationToken cancellationToken)
        {
            // The id is copied into a local so each predicate below captures a plain value instead
            // of the notification object.
            var departmentId = eventData.DepartmentId;

            // The first expression picks the rows by department. The member-initialization
            // expression names only DepartmentId, which is the field this update clears.
            articleLogic.BatchUpdate(
                o => o.DepartmentId == departmentId,
                o => new Models.Article
                {
                    DepartmentId = null
                });

            photoLogic.BatchUpdate(
                o => o.DepartmentId == departmentId,
                o => new Models.Photo
                {
                    DepartmentId = null
                });

            videoLogic.BatchUpdate(
                o => o.DepartmentId == departmentId,
                o => new Models.Video
                {
                    DepartmentId = null
                });

            contentLogic.BatchUpdate(
                o => o.DepartmentId == departmentId,
                o => new Models.Content
                {
                    DepartmentId = null
                });

            nodeLogic.BatchUpdate(
                o => o.DepartmentId == departmentId,
                o => new Models.Node
                {
                    DepartmentId = null
                });

            publicInformationLogic.BatchUpdate(
                o => o.DepartmentId == departmentId,
                o => new Models.PublicInformation
                {
                    DepartmentId = null
                });

            // No step is awaited. If any BatchUpdate throws, the exception leaves Handle at once
            // and the later updates never run.
            return Task.CompletedTask;
        }
    }
}
