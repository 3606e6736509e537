using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Government;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.IDal.Government
{
    /// <summary>
    /// 部门权限数据访问接口
    /// </summary>
    public interface IDepartmentPermissions
    {
        /// <summary>
        /// 新增加一个部门权限记录
        /// </summary>
        bool AddDepartmentPermission(int adminId, int departmentId, int gvOperateCode);

        /// <summary>
        /// 删除指定部门下的所有部门权限
        /// </summary>
        bool DeleteDepartmentPermission(int departmentId);

        /// <summary>
        /// 删除指定多个部门下的所有部门权限
        /// </summary>
        bool DeleteDepartmentPermission(string departmentIdList);

        /// <summary>
        /// 获得指定部门下的某一部门权限的管理员ID用逗号隔开的字符串
        /// </summary>
        string GetAdminIdListByDepartmentId(GVOperateCode gvOperateCode, int departmentId);

        /// <summary>
        /// 通过管理员Id获得某一部门发布权限的部门Id
        /// </summary>
        string GetDepartmentIdListByAdminId(GVOperateCode gvOperateCode, int adminId);

        /// <summary>
        /// 获取某个管理员对所有部门的权限信息
        /// </summary>
        IList<DepartmentPermissionsInfo> GetDepartmentIdByAdminId(string gvOperateCodeList, int adminId);

        /// <summary>
        /// 得到该管理员下能操作的部门列表（以逗号分割）
        /// </summary>
        string GetDepartmentIdListByAdminId(int adminId);

        /// <summary>
        /// 检查部门权限
        /// </summary>
        bool CheckPermissions(GVOperateCode gvOperateCode, int departmentId, int adminId);

        /// <summary>
        /// 根据部门Id和管理员Id，得到列表
        /// </summary>
        IList<DepartmentPermissionsInfo> GetDepartmentPermissionListByDepartmentId(int departmentId, int adminId);
    }
}
