/*
 * MediatR notification sent after a department merge, naming the department that was merged away
 * and the department whose Id receives its data.
 */
using MediatR;

namespace DradeZo.Modules.Common.Business.Notifications
{
    /// <summary>
    /// 部门合并后通知各模块把旧部门的数据转给新部门
    /// </summary>
    public class MergeDepartmentNotification : INotification
    {
        /// <summary>
        /// departmentId is the department being merged away, and newId is its target. Both are
        /// ints, so swapping them still compiles.
        /// </summary>
        public MergeDepartmentNotification(int departmentId, int newId)
        {
            DepartmentId = departmentId;
            NewId = newId;
        }

        /// <summary>
        /// 被合并的部门Id
        /// </summary>
        public int DepartmentId { get; }

        /// <summary>
        /// 合并到的部门Id
        /// </summary>
        public int NewId { get; }
    }
}
