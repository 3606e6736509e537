/*
 * Partial permission data class whose shown methods forward to wider overloads with fixed extra
 * arguments. A static constructor runs DradeZoSecurity.Startup once, before the type is first
 * used.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Model;
using DradeZo.Common;
using System.Data.Common;
using DradeZo.Components;
using DradeZo.IDal.AccessManage;
using DradeZo.Enumerations;

namespace DradeZo.SqlServerDal.AccessManage
{
    /// <summary>
    /// 数据层文件
    /// </summary>		
    public partial class PermissionAccess : IPermissionAccess
    {
        /// <summary>
        /// 删除指定节点的访问限制(前台系统)
        /// </summary>
        public bool DeleteNodePermissionsByNodeId(int nodeId, ContentModuleOperateCode operateCode)
        {
            // Only nodeId and operateCode come from the caller; the other two arguments stay fixed
            // at 0 and -1.
            return DeleteNodePermissions(0, nodeId, operateCode, -1);
        }


        /// <summary>
        /// 判断指定的用户组分组是否有设置字段访问权限
        /// </summary>
        /// <param name="groupId">用户组ID</param>
        /// <returns>存在则返回true，否则返回false</returns>
        public bool ExistsFieldPermissions(int groupId)
        {
            // The (string)null cast picks the overload whose fourth parameter is a string.
            return ExistsFieldPermissions(groupId, 0, 0, (string)null, 0);
        }


        /// <summary>
        /// 检测并启用组件验证
        /// </summary>
        static PermissionAccess()
        {
            DradeZoSecurity.Startup();
        }
    }

}
