/*
 * Describes a department for an admin grid and its edit form. Name and identifier are searchable
 * grid columns, and the image and type editors are scoped to the ContentManage module. Member
 * administrators are chosen through a multiple-select module selector. Every property except
 * DepartmentId carries DynamicMetadata.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{

    /// <summary>
    /// 部门
    /// </summary>
    public class GlobalDepartmentViewModel
    {
        [Id]
        public int DepartmentId { get; set; }


        [DynamicMetadata]
        [GridExpandColumn]
        [GridColumn]
        [GridSearch]
        [Text("部门名称")]
        public string DepartmentName { get; set; }

        /// <summary>
        /// The CharacterText editor is given 40 and false, and IdentifierSourceName points at
        /// DepartmentName through nameof, which ties the identifier field to the name field.
        /// </summary>
        [DynamicMetadata]
        [RemoteExists]
        [GridColumn(Width = 120, Fixed = true)]
        [GridSearch]
        [CharacterText("部门标识符", 40, false, Watermark = "请指定字母或数字的组合作为节点标识符", WidthPercent = 40, IdentifierSourceName = nameof(GlobalDepartmentViewModel.DepartmentName))]
        public string Identifier { get; set; }

        [DynamicMetadata]
        [CallerModuleName("ContentManage")]
        [UploadImage("发文部门图片", nameof(GlobalDepartmentViewModel.DepartmentFeaturedImage), true)]
        public string DepartmentFeaturedImage { get; set; }

        [DynamicMetadata]
        [CallerModuleName("ContentManage")]
        [GridColumn("发文部门类别")]
        [ComboBox("发文部门类别")]
        public string DepartmentType { get; set; }

        /// <summary>
        /// NotMapped keeps the member list out of the entity's table mapping, and IgnoreValidation
        /// leaves it out of validation. The selector works on integer ids.
        /// </summary>
        [DynamicMetadata]
        [IgnoreValidation]
        [NotMapped]
        [IntegerMultipleSelect("部门成员", MultipleSelectUIType.ModuleSelector, GroupName = "usergrop")]
        public virtual ICollection<Administrator> Administrators { get; set; }
    }
}
