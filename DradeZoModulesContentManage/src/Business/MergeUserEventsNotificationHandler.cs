/*
 * Moves everything a user owns in the content-management module from one user id to another when a
 * merge notification arrives. Handle reads the old and main ids from the notification and runs one
 * batch update per store: content items first, then node subscriptions, favorites and likes, then
 * browse records, then article comments. For subscriptions, favorites and likes it first loads the
 * node or content ids the main user already has, and reassigns only the old rows that point
 * elsewhere. That way the main user never ends up with two rows for the same node or content, and
 * the skipped rows stay under the old id. All the work runs synchronously inside Handle.
 */
using MediatR;
using DradeZo.Modules.Common.Business;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;

namespace DradeZo.Modules.ContentManage.Business
{
    public class MergeUserEventsNotificationHandler : INotificationHandler<MergeUserEventsNotification>
    {
        private readonly ArticleLogic articleLogic;
        private readonly PhotoLogic photoLogic;
        private readonly VideoLogic videoLogic;
        private readonly ContentLogic contentLogic;
        private readonly PublicInformationLogic publicInformationLogic;
        private readonly UserNodeSubscribeService userNodeSubscribeService;
        private readonly UserLikesRecordService userLikesRecordService;
        private readonly UserBrowseRecordService userBrowseRecordService;
        private readonly ArticleCommentLogic articleCommentLogic;
        private readonly UserFavoritesRecordService userFavoritesRecordService;



        public MergeUserEventsNotificationHandler(
            ArticleLogic articleLogic,
            PhotoLogic photoLogic,
            VideoLogic videoLogic,
            ContentLogic contentLogic,
            PublicInformationLogic publicInformationLogic,
            UserNodeSubscribeService userNodeSubscribeService,
            UserLikesRecordService userLikesRecordService,
            UserBrowseRecordService userBrowseRecordService,
            ArticleCommentLogic articleCommentLogic,
            UserFavoritesRecordService userFavoritesRecordService
            )
        {
            this.articleLogic = articleLogic;
            this.photoLogic = photoLogic;
            this.videoLogic = videoLogic;
            this.contentLogic = contentLogic;
            this.publicInformationLogic = publicInformationLogic;
            this.userNodeSubscribeService = userNodeSubscribeService;
            this.userLikesRecordService = userLikesRecordService;
            this.articleCommentLogic = articleCommentLogic;
            this.userFavoritesRecordService = userFavoritesRecordService;
            this.userBrowseRecordService = userBrowseRecordService;
        }

        public Task Handle(MergeUserEventsNotification notification, CancellationToken cancellationToken)
        {
            var oldUserId = notification.OldUserId;
            var mainUserId = notification.MainUserId;


            //合并内容管理系统的内容
            articleLogic.BatchUpdate(x => x.UserId == oldUserId, y => new Article { UserId = mainUserId });
            // Content rows get no duplicate filter, so every row carrying the old id is
            // reassigned, whatever the main user already owns.
            photoLogic.BatchUpdate(x => x.UserId == oldUserId, y => new Photo { UserId = mainUserId });
            videoLogic.BatchUpdate(x => x.UserId == oldUserId, y => new Video { UserId = mainUserId });
            contentLogic.BatchUpdate(x => x.UserId == oldUserId, y => new Content { UserId = mainUserId });
            publicInformationLogic.BatchUpdate(x => x.UserId == oldUserId, y => new PublicInformation { UserId = mainUserId });



            //合并内容管理-内容模型订阅
            var userNodeIds = userNodeSubscribeService.GetMany(x => x.UserId == mainUserId).Select(x => x.NodeId).ToList();
            // Example: the main user subscribes to nodes 3 and 5 and the old user to 3 and 7. Only
            // the old row for node 7 moves; the old row for node 3 keeps oldUserId.
            userNodeSubscribeService.BatchUpdate(x => x.UserId == oldUserId && !userNodeIds.Contains(x.NodeId), y => new UserNodeSubscribe() { UserId = mainUserId });
            //合并内容管理-收藏记录
            var userFavoriteContentIds = userFavoritesRecordService.GetMany(x => x.UserId == mainUserId).Select(x => x.ContentId).ToList();
            // Same pattern keyed on ContentId: an old favorite for content the main user has
            // already favorited is left under the old id instead of being duplicated.
            userFavoritesRecordService.BatchUpdate(x => x.UserId == oldUserId && !userFavoriteContentIds.Contains(x.ContentId), y => new UserFavoritesRecord() { UserId = mainUserId });
            //合并内容管理-点赞记录
            var userLikeContentIds = userLikesRecordService.GetMany(x => x.UserId == mainUserId).Select(x => x.ContentId).ToList();
            // Likes are deduplicated the same way, so the main user keeps at most the one like per
            // content they already had. Browse records below are moved without this filter, so
            // repeated views from both ids are all kept.
            userLikesRecordService.BatchUpdate(x => x.UserId == oldUserId && !userLikeContentIds.Contains(x.ContentId), y => new UserLikesRecord() { UserId = mainUserId });
            //合并内容管理-点击记录
            userBrowseRecordService.BatchUpdate(x => x.UserId == oldUserId, y => new UserBrowseRecord() { UserId = mainUserId });



            //合并评论模块
            articleCommentLogic.BatchUpdate(x => x.UserId == oldUserId, y => new ArticleComment { UserId = mainUserId });

            // The batch updates have already run by this point, so the returned task is already
            // complete; the cancellation token is never consulted.
            return Task.CompletedTask;
        }
    }
}
