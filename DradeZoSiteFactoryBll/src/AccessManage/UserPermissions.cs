/*
 * Checks and maintains front-end member permissions: check codes kept in a member's purview
 * settings, and per-node, per-field and per-special operation grants. Grants are keyed by a role
 * id plus an idType, where 0 means an individual member and 1 a member group, and each call hands
 * off to one shared data-access instance after turning ids and operation codes into strings. Node
 * checks use a candidate list beginning with -1 so that an all-nodes grant also satisfies a
 * single-node check.
 */
using System;
using System.Collections.Generic;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.AccessManage;
using DradeZo.SiteFactory.Model.AccessManage;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.Bll.AccessManage
{
    /// <summary>
    /// 会员的权限：前台权限检查码（会员或会员组的权限设置），以及会员或会员组的栏目权限
    /// （idType 0 为会员，1 为会员组；栏目ID -1 表示所有栏目）
    /// </summary>
    public sealed class UserPermissions
    {
        private UserPermissions() { }

        /// <summary>
        /// Created once when the type initializes and shared by all static methods.
        /// </summary>
        private static readonly IUserPermissions dal = DataAccess.CreatePermissionAccess();

        /// <summary>
        /// 权限设置中是否有此检查码
        /// </summary>
        public static bool CheckPurview(CheckCode checkCode, UserPurviewInfo purviewInfo)
        {
            return CheckPurview(checkCode.ToString(), purviewInfo);
        }

        /// <summary>
        /// 权限设置中是否有此检查码（名称）；"None" 不需要权限。CheckCode 中的码以整数值保存，其他码以 MD5 保存
        /// </summary>
        public static bool CheckPurview(string checkCode, UserPurviewInfo purviewInfo)
        {
            // "None" is tested before the null check, so it passes even when purviewInfo is null;
            // the comparison ignores case.
            if (string.Compare(checkCode, "None", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return true;
            }
            // Any other code fails outright when there are no purview settings or the name is
            // empty.
            if (purviewInfo == null || string.IsNullOrEmpty(checkCode))
            {
                return false;
            }
            // Enum.IsDefined with a string matches member names only, and case-sensitively, so a
            // CheckCode member whose value is 12 is looked up as "12", while the string "12"
            // itself or a differently cased name is hashed with MD5 like any custom code.
            string code = Enum.IsDefined(typeof(CheckCode), checkCode)
                ? ((int)Enum.Parse(typeof(CheckCode), checkCode)).ToString()
                : StringHelper.MD5(checkCode);
            return StringHelper.FoundCharInArr(purviewInfo.AllCheckCode, code);
        }

        /// <summary>
        /// 当前会员（继承会员组权限时为其会员组）是否有此栏目的操作权限
        /// </summary>
        public static bool AccessCheck(OperateCode operateCode, int nodeId)
        {
            UserPrincipal user = PEContext.Current.User;
            // When IsInheritGroupRole is set, the role id is looked up under idType 1 (group)
            // instead of 0 (member).
            string nodeIds = GetRoleNodeId(user.RoleId, operateCode, user.UserInfo.IsInheritGroupRole ? 1 : 0);
            // The same "-1," prefix as the administrator checks lets an all-nodes grant satisfy
            // the check.
            return StringHelper.FoundCharInArr(nodeIds, "-1," + nodeId);
        }

        /// <summary>
        /// 会员（idType 0）或会员组（idType 1）拥有此操作权限的栏目ID，以逗号分隔
        /// </summary>
        public static string GetRoleNodeId(int roleId, OperateCode operateCode, int idType)
        {
            // The role id becomes a string because the data layer takes a role list in this
            // position.
            return dal.GetRoleNodeId(roleId.ToString(), operateCode.ToString(), idType);
        }

        /// <summary>
        /// 为会员或会员组添加以逗号分隔的各栏目的操作权限
        /// </summary>
        public static bool AddNodePermissions(int roleId, OperateCode operateCode, string nodeIds, int idType)
        {
            return dal.AddNodePermissions(roleId, operateCode.ToString(), nodeIds, idType);
        }

        /// <summary>
        /// 删除会员或会员组在各栏目的此操作权限
        /// </summary>
        public static bool DeleteNodePermissions(int roleId, OperateCode operateCode, int idType)
        {
            return dal.DeleteNodePermissions(roleId, operateCode.ToString(), idType);
        }

        /// <summary>
        /// 会员或会员组在此栏目（nodeId 为 -2 时为所有栏目）的栏目权限
        /// </summary>
        public static IList<RoleNodePermissionsInfo> GetNodePermissionsById(int roleId, int nodeId, int idType)
        {
            // Passing nodeId -2 returns the role's permissions on every node.
            return dal.GetNodePermissions(roleId.ToString(), nodeId, idType);
        }

        /// <summary>
        /// 会员或会员组的字段权限
        /// </summary>
        public static IList<RoleFieldPermissionsInfo> GetFieldPermissionsByGroupId(int roleId, int idType)
        {
            return dal.GetFieldPermissions(roleId, idType);
        }

        /// <summary>
        /// 为会员或会员组添加字段权限，modelIds 与 fieldNames 以逗号分隔且一一对应
        /// </summary>
        public static bool AddFieldPermissions(int roleId, string modelIds, string fieldNames, OperateCode operateCode, int idType)
        {
            return dal.AddFieldPermissions(roleId, modelIds, fieldNames, operateCode.ToString(), idType);
        }

        /// <summary>
        /// 删除会员或会员组的全部字段权限
        /// </summary>
        public static bool DeleteFieldPermissions(int roleId, int idType)
        {
            return dal.DeleteFieldPermissions(roleId, idType);
        }

        /// <summary>
        /// 此专题（-1 为所有专题）给会员或会员组（按 idType）的专题权限
        /// </summary>
        public static IList<RoleSpecialPermissionsInfo> GetSpecialPermissionsBySpecialId(int specialId, int idType)
        {
            return dal.GetSpecialPermissions(null, specialId, idType);
        }

        /// <summary>
        /// 为会员或会员组添加以逗号分隔的各专题的操作权限
        /// </summary>
        public static bool AddSpecialPermissions(int roleId, OperateCode operateCode, string specialIds, int idType)
        {
            return dal.AddSpecialPermissions(roleId, operateCode.ToString(), specialIds, idType);
        }

        /// <summary>
        /// 删除会员或会员组的全部专题权限
        /// </summary>
        public static bool DeleteSpecialPermissions(int roleId, int idType)
        {
            return dal.DeleteSpecialPermissions(roleId, idType);
        }
    }
}
