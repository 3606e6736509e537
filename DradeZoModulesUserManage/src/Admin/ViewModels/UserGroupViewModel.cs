/*
 * Model for member groups. Groups are listed in a grid sorted ascending and identified by
 * UserGroupName wherever a display column is needed. Each group belongs to a site, holds a set of
 * members and has a description and a creation time.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.Common.Models;
using System.Collections.Generic;

namespace DradeZo.Modules.UserManage.Admin.ViewModels
{
    [DisplayColumn("UserGroupName")]
    [Grid(SortOrder.Asc)]
    [DisplayName("会员组")]
    public class UserGroupViewModel
    {
        [Id]
        [GridSearch]
        public int UserGroupId { get; set; }

        [Required]
        [GridColumn]
        [GridSearch]
        [Text("会员组名称")]
        public string UserGroupName { get; set; }

        /// <summary>
        /// Hidden in forms. "平台" is shown when no site is chosen, and the field can still be used
        /// to filter the grid by site.
        /// </summary>
        [IntegerSelect("所属站点",UnspecifiedItemText = "平台",ShowForDisplay = false,ShowForEdit = false)]
        [DynamicMetadata]
        [GridFilter(Label = "所属站点")]
        public int SiteId { get; set; }

        [SimpleText("所属站点")]
        [GridColumn("所属站点", Sortable = false)]
        public virtual Site Site { get; set; }

        /// <summary>
        /// Each member cell is rendered by UsersFormatter from NickName, Id and Status. It skips
        /// validation and is hidden in the edit form.
        /// </summary>
        [GridColumn("会员", ComplexModelInclude = "NickName,Id,Status", CustomFormatter = "UsersFormatter",Sortable = false)]
        [IntegerMultipleSelect("成员列表", MultipleSelectUIType.List, LinkController = "User", SelectableHeader = "选择会员", GroupName = "usergrop", ShowForEdit = false)]
        [IgnoreValidation]
        public virtual ICollection<User> Users { get; set; }

        [GridColumn(Align = Align.Left)]
        [MultilineText("会员组描述")]
        public string Description { get; set; }

        /// <summary>
        /// Set to the current time when created and not editable afterwards.
        /// </summary>
        [CurrentDateTime("创建时间")]
        [Unmodifiable]
        public DateTime CreateTime { get; set; }
    }
}
