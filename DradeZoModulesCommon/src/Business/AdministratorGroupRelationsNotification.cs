/*
 * MediatR notification carrying the id of a deleted administrator group, for the handlers of other
 * modules.
 */
using MediatR;

namespace DradeZo.Modules.Common.Business
{
    /// <summary>
    /// 管理员组删除后通知各模块删除其相关数据
    /// </summary>
    public class AdministratorGroupRelationsNotification : INotification
    {
        /// <summary>
        /// The id is fixed at construction and cannot change afterwards.
        /// </summary>
        public AdministratorGroupRelationsNotification(int administratorGroupId)
        {
            AdministratorGroupId = administratorGroupId;
        }

        /// <summary>
        /// 管理员组Id
        /// </summary>
        public int AdministratorGroupId { get; }
    }
}
