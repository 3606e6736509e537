/*
 * Manages which permission codes each permission set holds. The full catalogue of choosable
 * permissions comes from the subclass through GetPermissionDataSet, while the assignments are
 * stored as rows keyed by PermissionSetId. The read methods combine the two, either marking
 * catalogue entries as selected or looking a code up in the catalogue. UpdateRolePermissions
 * replaces a set's rows and then calls Save, which in CachedBaseLogic also clears the repository
 * cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 权限集合（角色）的操作权限：可选的权限由 <see cref="GetPermissionDataSet"/> 给出，各集合拥有的权限存在数据库中
    /// </summary>
    public abstract class BaseRoleActionPermissionLogic<TModel, TRepository> : CachedBaseLogic<TModel, TRepository>
        where TModel : class, IRoleActionPermission, new()
        where TRepository : ICachedRepository<TModel>
    {
        protected BaseRoleActionPermissionLogic(TRepository repository) : base(repository)
        {
        }

        /// <summary>
        /// 可选的全部权限
        /// </summary>
        protected abstract IEnumerable<TModel> GetPermissionDataSet();

        /// <summary>
        /// 全部权限的选项：值为权限代码，满足条件的已有权限为选中
        /// </summary>
        public override IEnumerable<SelectListItem> GetSelectListItems(Expression<Func<TModel, bool>> where = null)
        {
            // A null filter means every stored row counts, so with no where any code held by any
            // set is marked selected. The codes are listed once, so each Contains below checks the
            // in-memory list.
            var selected = GetMany(where ?? (m => true)).Select(m => m.Permission).ToList();
            return GetPermissionDataSet().Select(p => new SelectListItem(p.DisplayPermission, p.Permission, selected.Contains(p.Permission))).ToList();
        }

        /// <summary>
        /// 权限代码对应的权限；没有时为 null
        /// </summary>
        public TModel GetRolePermission(string permission)
        {
            return GetPermissionDataSet().FirstOrDefault(p => p.Permission == permission);
        }

        /// <summary>
        /// 拥有该权限的权限集合Id
        /// </summary>
        public int[] GetRoleIdsByPurview(string permission)
        {
            // Distinct collapses one set holding the same code in several rows. An unknown code
            // yields an empty array.
            return GetMany(m => m.Permission == permission).Select(m => m.PermissionSetId).Distinct().ToArray();
        }

        /// <summary>
        /// 以给出的权限代替权限集合原有的权限
        /// </summary>
        public void UpdateRolePermissions(int permissionSetId, IEnumerable<TModel> permissions)
        {
            // Old rows go first, so a null or empty list leaves the set with no permissions.
            // Entries with empty codes are dropped and duplicates keep only the first: codes a, b,
            // a give rows a and b. The display name comes from the catalogue when the code is in
            // it, otherwise from the caller's entry.
            Repository.BatchDelete(m => m.PermissionSetId == permissionSetId);
            foreach (var permission in (permissions ?? Enumerable.Empty<TModel>()).Where(p => !string.IsNullOrEmpty(p.Permission)).GroupBy(p => p.Permission).Select(g => g.First()))
            {
                Repository.Add(new TModel
                {
                    PermissionSetId = permissionSetId,
                    Permission = permission.Permission,
                    DisplayPermission = GetRolePermission(permission.Permission)?.DisplayPermission ?? permission.DisplayPermission
                });
            }
            // Runs once after all adds, and through CachedBaseLogic it also clears the cache.
            Save();
        }
    }
}
