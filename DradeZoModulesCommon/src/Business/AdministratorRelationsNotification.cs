/*
 * MediatR notification carrying the id of a deleted administrator, for handlers elsewhere.
 */
using MediatR;

namespace DradeZo.Modules.Common.Business
{
    /// <summary>
    /// 管理员删除后通知各模块删除其相关数据
    /// </summary>
    public class AdministratorRelationsNotification : INotification
    {
        /// <summary>
        /// The id is set once and exposed read-only.
        /// </summary>
        public AdministratorRelationsNotification(int administratorId)
        {
            AdministratorId = administratorId;
        }

        /// <summary>
        /// 管理员Id
        /// </summary>
        public int AdministratorId { get; }
    }
}
