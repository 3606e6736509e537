/*
 * A static facade for role permissions on nodes, model fields and specials (专题) that holds no
 * state of its own beyond a shared data-access object. Most public methods pass their arguments
 * straight to that object. Some go through private helpers that fill the parameters a given lookup
 * does not use with 0 or null, and pick the lookup mode with an idType code. The type's static
 * initialization resolves the data-access object and then starts the security component, so both
 * happen once, before any method runs.
 */
using DradeZo.Common;
using DradeZo.DalFactory;
using DradeZo.Enumerations;
using DradeZo.IDal.AccessManage;
using DradeZo.Model.AccessManage;
using System.Collections.Generic;
using System.Web;

namespace DradeZo.AccessManage {
    public sealed partial class PermissionAccess {
        private static char[] split = new char[] { '|' };
        /// <summary>
        /// Resolved once from the factory and shared by every method. C# runs static field
        /// initializers before the static constructor body, so this object exists before
        /// DradeZoSecurity.Startup is called.
        /// </summary>
        private static readonly IPermissionAccess dal = DradeZoFactory.IPermissionAccess;
        /// <summary>
        /// The private constructor blocks instantiation, because every member is static.
        /// </summary>
        private PermissionAccess() { }

        /// <summary>
        /// The runtime runs this exactly once, before any static member of the class is first
        /// accessed. That guarantees the security startup has happened before the first query or
        /// delete is forwarded.
        /// </summary>
        static PermissionAccess() {
            DradeZoSecurity.Startup();
        }

        /// <summary>
        /// 获取指定栏目的权限
        /// </summary>
        /// <param name="nodeId">节点Id</param>
        public static IList<RoleNodePermissionsInfo> GetNodePermissionsById(int nodeId, int idType) {
            // Looks up by node only: the id is 0 and idType is left to the caller. The literal 0
            // converts implicitly to ContentModuleOperateCode, since C# allows that only for a
            // constant zero. Passing a variable here would need a cast.
            return GetNodePermissionList(0, nodeId, 0, idType);
        }

        /// <summary>
        /// 根据组Id或角色名或栏目Id获取许可权
        /// idType：0，根据组Id获取 1：根据栏目Id获取 2：根据角色名
        /// </summary>
        private static IList<RoleNodePermissionsInfo> GetNodePermissionList(int id, int nodeId, ContentModuleOperateCode operateCode, int idType) {
            // Every argument reaches the data layer unchanged, so the meaning of the id, the node
            // id and the operation code depends on idType.
            return dal.GetNodePermissionsList(id, nodeId, operateCode, idType);
        }

        /// <summary>
        /// 获取指定组Id对指定模型字段操作的权限内容
        /// </summary>
        /// <param name="groupId">会员组Id</param>
        public static IList<RoleFieldPermissionsInfo> GetFieldPermissionsByGroupId(int groupId) {
            // idType 0 selects lookup by group id. The model id of 0 and the null field name are
            // placeholders for the unused parameters.
            return GetFieldPermissionsById(groupId, 0, null, 0);
        }

        /// <summary>
        /// 获取指定模型id下，指定字段名的权限内容
        /// </summary>
        /// <param name="modelId">模型Id</param>
        /// <param name="fieldName">字段名</param>
        public static IList<RoleFieldPermissionsInfo> GetFieldPermissionById(int modelId, string fieldName) {
            // idType 1 selects lookup by model id plus field name. The leading 0 fills the unused
            // group id.
            return GetFieldPermissionsById(0, modelId, fieldName, 1);
        }

        /// <summary>
        /// 获取字段权限根据 组Id或模型Id+字段名、类型
        /// idType：0：根据组Id，1：根据模型Id
        /// </summary>
        private static IList<RoleFieldPermissionsInfo> GetFieldPermissionsById(int id, int modelId, string fieldName, int idType) {
            // Forwards all four values as given. Which pair is meaningful is decided only by
            // idType.
            return dal.GetFieldPermissionsById(id, modelId, fieldName, idType);
        }

        /// <summary>
        /// 根据权限操作，模型字段名称，获取角色组列表
        /// </summary>
        /// <param name="operateCode">权限操作枚举类，如增、删、查、改</param>
        public static IList<int> GetRoleListByOperateCodeFieldName(ContentModuleOperateCode operateCode, int modelId, string fieldName) {
            return dal.GetRoleListByOperateCodeFieldName(operateCode, modelId, fieldName);
        }

        /// <summary>
        /// 根据会员组Groupid 判断是否被录入任何字段权限
        /// </summary>
        public static bool ExistsFieldPermissions(int groupId) {
            return dal.ExistsFieldPermissions(groupId);
        }

        /// <summary>
        /// 根据会员组Groupid删除模块权限
        /// </summary>
        public static bool DeleteModulePermissions(int groupId) {
            return dal.DeleteModulePermissions(groupId);
        }

        /// <summary>
        /// 删除该栏目中对应操作的权限
        /// </summary>
        public static bool DeleteNodePermissionsByNodeId(int nodeId, ContentModuleOperateCode operateCode) {
            return dal.DeleteNodePermissionsByNodeId(nodeId, operateCode);
        }

        /// <summary>
        /// 删除该字段的相关权限
        /// </summary>
        /// <param name="groupId">选择删除ID</param>
        /// <param name="idType">删除类型：0,根据组Id删除  1,根据模型Id删除</param>
        public static bool DeleteFieldPermissions(int groupId, int idType) {
            // Fixes the model id to 0 and the field name to null and keeps the caller's idType.
            // For example, DeleteFieldPermissions(5, 0) asks for deletion of the field rights of
            // group 5.
            return DeleteFieldPermissions(groupId, 0, null, idType);
        }

        /// <summary>
        /// 添加专题的相关权限
        /// </summary>
        /// <param name="id">组或者其他Id</param>
        /// <param name="specialId">专题Id</param>
        /// <param name="idType">类型：0,根据组Id  1,根据专题Id 2根据角色名称</param>
        private static bool AddSpecialPermission(int id, ContentModuleOperateCode opercateCode, int specialId, int idType) {
            return dal.AddSpecialPermissions(id, opercateCode, specialId, idType);
        }

        /// <summary>
        /// 根据组权限获取专题权限列表
        /// </summary>
        /// <param name="groupId">权限组Id</param>
        /// <param name="operateCode">操作类型</param>
        public static IList<RoleSpecialPermissionsInfo> GetSpecialPermissionsByGroupId(int groupId, ContentModuleOperateCode operateCode) {
            // Passes the group id and operation with idType -1 and a special id of 0. According to
            // the helper's description, -1 is the mode that combines group, special and operation.
            return GetSpecialPermssionList(groupId, 0, operateCode, -1);
        }

        /// <summary>
        /// 根据专题获取权限列表
        /// </summary>
        /// <param name="specialId">专题Id</param>
        public static IList<RoleSpecialPermissionsInfo> GetSpecialPermissionsBySpecialId(int specialId, int idType) {
            // Here the special id is the key. The operation is fixed at 0 through the implicit
            // enum conversion, and the caller's idType passes through unchanged.
            return GetSpecialPermssionList(0, specialId, 0, idType);
        }

        /// <summary>
        /// 获取权限列表 根据 组Id，专题Id和权限类型
        /// idType:0：根据角色组Id 获取权限、-1：根据组Id+专题Id+操作类型，1：根据专题Id，2、根据角色名称
        /// 说明：
        /// 当IdType=0时 获取指定组权限下的专题列表
        /// 当IdType=-1时 获取指定组权限下的指定专题指定操作下的栏目列表
        /// 当IdType=1时 获取指定专题指定操作下的的栏目列表
        /// </summary>
        private static IList<RoleSpecialPermissionsInfo> GetSpecialPermssionList(int id, int specialId, ContentModuleOperateCode operateCode, int idType) {
            return dal.GetSpecialPermissionsList(id, specialId, operateCode, idType);
        }

        /// <summary>
        /// 根据专题检查是否添加有特殊权限
        /// </summary>
        /// <param name="specialId">专题Id</param>
        /// <param name="operateCode">操作代码</param>
        public static bool ExistsSpecialPermissionsBySpecialId(int specialId, ContentModuleOperateCode operateCode) {
            return dal.ExistsSpecialPermissionsBySpecialId(specialId, operateCode);
        }

        /// <summary>
        /// 根据专题检查是否添加有特殊权限
        /// </summary>
        /// <param name="specialId">专题Id</param>
        public static bool ExistsSpecialPermissionsBySpecialId(int specialId) {
            return dal.ExistsSpecialPermissionsBySpecialId(specialId);
        }

        /// <summary>
        /// 删除专题相关权限
        /// </summary>
        /// <param name="groupId">权限组Id</param>
        public static bool DeleteSpecialPermissions(int groupId) {
            // The constant 0 becomes the operation code, so this overload deletes the group's
            // special rights for whatever operation value 0 maps to.
            return DeleteSpecialPermissions(groupId, 0);
        }

        /// <summary>
        /// 根据组Id删除指定角色组的专题权限
        /// <param name="groupId">专题权限组Id</param>
        /// <param name="operateCode">操作代码：0增加，1删除，2,审核，3推荐，4修改</param>
        /// </summary>
        public static bool DeleteSpecialPermissions(int groupId, ContentModuleOperateCode operateCode) {
            // Fixes the special id to 0 and idType to -1, so only the group id and the operation
            // code identify what to delete.
            return dal.DeleteSpecialPermissions(groupId, 0, operateCode, -1);
        }

        /// <summary>
        /// 根据专题Id删除指定操作的专题权限
        /// <param name="specialId">专题Id</param>
        /// <param name="operateCode">操作代码：0增加，1删除，2,审核，3推荐，4修改</param>
        /// </summary>
        public static bool DeleteSpecialPermissionsBySpecialId(int specialId, ContentModuleOperateCode operateCode) {
            return dal.DeleteSpecialPermissionsBySpecialId(specialId, operateCode);
        }

        /// <summary>
        /// 根据专题Id删除专题权限
        /// <param name="specialId">专题Id</param>
        /// </summary>
        public static bool DeleteSpecialPermissionsBySpecialId(int specialId) {
            // Has no operation parameter, unlike the overload above, and passes just the special
            // id to the data layer.
            return dal.DeleteSpecialPermissionsBySpecialId(specialId);
        }
    }
}
