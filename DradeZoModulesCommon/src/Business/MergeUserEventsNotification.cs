/*
 * MediatR notification sent after two members are merged: MainUserId is the member that remains,
 * and OldUserId is the merged member whose records handlers move over.
 */
using MediatR;

namespace DradeZo.Modules.Common.Business
{
    /// <summary>
    /// 会员合并后通知各模块把旧会员的数据转给主会员
    /// </summary>
    public class MergeUserEventsNotification : INotification
    {
        /// <summary>
        /// Order matters: the main Id comes first and the old Id second. Both are plain ints, so a
        /// swapped call still compiles.
        /// </summary>
        public MergeUserEventsNotification(int mainUserId, int oldUserId)
        {
            MainUserId = mainUserId;
            OldUserId = oldUserId;
        }

        /// <summary>
        /// 主会员Id
        /// </summary>
        public int MainUserId { get; }

        /// <summary>
        /// 被合并的会员Id
        /// </summary>
        public int OldUserId { get; }
    }
}
