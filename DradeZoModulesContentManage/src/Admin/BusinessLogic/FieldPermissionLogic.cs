/*
 * Serves field-level permission data for content models. It reads and bulk-saves FieldPermission
 * rows through a cached repository. GetPermissionFields merges the model's permission-marked
 * properties with the model's extend fields into one view-model list. GetFieldPermissions filters
 * the stored rows by model, and optionally by node permission sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 字段权限业务类
    /// </summary>
    public class FieldPermissionLogic:CachedBaseLogic<FieldPermission, GenericCachedRepository<FieldPermission, ContentManageDbContext>>
    {
        public FieldPermissionLogic(GenericCachedRepository<FieldPermission, ContentManageDbContext> repository)
            : base(repository)
        {

        }

        /// <summary>
        /// 获取字段权限
        /// </summary>
        /// <param name="moldId"></param>
        /// <param name="nodePermissionSetIds"></param>
        /// <returns></returns>
        public IEnumerable<FieldPermission> GetFieldPermissions(int moldId, List<int> nodePermissionSetIds = null)
        {
            // Starts from an always-true predicate so that optional filters can be ANDed on; with
            // moldId 3 and no set ids, the query matches every row for model 3.
            var predicate = PredicateBuilder.True<FieldPermission>();
            predicate = predicate.And(pi => pi.MoldId == moldId);
            // Null means no set filter at all, whereas an empty list matches no rows, since
            // Contains is false for every set id.
            if (nodePermissionSetIds != null)
            {
                predicate = predicate.And(pi => nodePermissionSetIds.Contains(pi.NodePermissionSetId));
            }
            return GetMany(predicate);
        }

        /// <summary>
        /// 批量添加字段权限
        /// </summary>
        /// <param name="fieldPermission"></param>
        public void BatchCreate(IList<FieldPermission> fieldPermission)
        {
            // All rows are added before a single Save, and the cache is cleared only after that
            // save so it does not keep the rows from before the insert.
            Repository.AddRange(fieldPermission);
            Repository.Save();
            ClearCache();
        }

        /// <summary>
        /// 根据实体类型获取权限字段
        /// </summary>
        /// <param name="type"></param>
        /// <param name="extendFieldList"></param>
        /// <returns></returns>
        public List<FieldPermissionViewModel> GetPermissionFields(Type type, List<ContentExtendField> extendFieldList)
        {
            var viewModelList = new List<FieldPermissionViewModel>();
            // Properties whose metadata AdditionalValues contain a "PermissionField" entry are
            // listed first, with ExtendField set to "否" (no) and no ExtendFieldId.
            var metadata = ModelMetadataProviders.Current.GetMetadataForType(null, type);
            foreach (var modelMetadata in metadata.Properties)
            {

                if (modelMetadata.AdditionalValues.ContainsKey("PermissionField"))
                {
                    var viewModel = new FieldPermissionViewModel
                    {
                        FieldName = modelMetadata.PropertyName,
                        DisplayName = modelMetadata.DisplayName,
                        ExtendField = "否",
                    };
                    viewModelList.Add(viewModel);
                }
            }
            // extendFieldList is enumerated directly, so it must not be null; each entry is
            // appended after the built-in fields with "是" (yes) and its own ExtendFieldId.
            foreach (var o in extendFieldList)
            {
                var viewModel = new FieldPermissionViewModel
                {
                    ExtendFieldId = o.ExtendFieldId,
                    FieldName = o.ExtendFieldName,
                    DisplayName = o.ExtendFieldDisplayName,
                    ExtendField = "是",
                };
                viewModelList.Add(viewModel);
            }
            return viewModelList;
        }
    }
}
