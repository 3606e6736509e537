/*
 * MediatR notification carrying the id of a deleted department, for handlers elsewhere.
 */
using MediatR;

namespace DradeZo.Modules.Common.Business
{
    /// <summary>
    /// 部门删除后通知各模块删除部门的相关数据
    /// </summary>
    public class DepartmentRelationsNotification : INotification
    {
        /// <summary>
        /// The id is set once and exposed read-only.
        /// </summary>
        public DepartmentRelationsNotification(int departmentId)
        {
            DepartmentId = departmentId;
        }

        /// <summary>
        /// 部门Id
        /// </summary>
        public int DepartmentId { get; }
    }
}
