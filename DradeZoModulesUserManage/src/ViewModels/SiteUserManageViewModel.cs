/*
 * Grid and form model for managing users at site level. Compared with UserManageViewModel, it has
 * a single SiteId and Site in place of a site collection. It sets Fixed and a Details link on the
 * user name and nickname columns, makes the nickname searchable, and excludes LastLoginTime from
 * import. It carries no DynamicMetadata on the user type fields.
 */
using DradeZo.Modules.Common.Models;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Annotations;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;

namespace DradeZo.Modules.UserManage.ViewModels
{
    public class SiteUserManageViewModel
    {
        /// <summary>
        /// Id is the key and also a grid search field.
        /// </summary>
        [Id]
        [GridSearch]
        public int Id { get; set; }

        /// <summary>
        /// 会员名
        /// </summary>
        [UserName("会员名")]
        [Required]
        [Unmodifiable]
        [RemoteExists]
        [GridSearch]
        [GridColumn(CustomFormatter="lockUserFormatter", Link = "Details", Fixed = true)]
        public string UserName { get; set; }
        /// <summary>
        /// 昵称
        /// </summary>
        [Text("昵称")]
        [GridSearch]
        [GridColumn(Link = "Details", Fixed = true)]
        public string NickName { get; set; }

        /// <summary>
        /// The type is edited through this id; the UserType navigation below is only shown as a
        /// column.
        /// </summary>
        [IntegerSelect("会员类型", ShowForEdit = true, ShowForDisplay = true)]
        [GridFilter]
        public int? UserTypeId { get; set; }

        /// <summary>
        /// UserType is hidden on edit and display forms and shown as a non-sortable grid column.
        /// </summary>
        [SimpleText("会员类型", ShowForEdit = false, ShowForDisplay = false)]
        [GridColumn(Sortable = false)]
        public virtual UserType UserType { get; set; }

        /// <summary>
        /// BusinessId is a plain text field with no validation.
        /// </summary>
        [Text("编号")]
        public string BusinessId { get; set; }

        /// <summary>
        /// 职位
        /// </summary>
        [Text("职位")]
        public string Position { get; set; }

        /// <summary>
        /// 办公室内线
        /// </summary>
        [Text("办公室内线")]
        public string OfficeIntranet { get; set; }

        /// <summary>
        /// 办公室外线
        /// </summary>
        [Text("办公室外线")]
        public string OfficeOutline { get; set; }

        /// <summary>
        /// A null SiteId is shown as the unspecified item "平台" in the select, so leaving the site
        /// unset shows the platform entry.
        /// </summary>
        [IntegerSelect("所属站点", UnspecifiedItemText = "平台")]
        [DynamicMetadata]
        public int? SiteId { get; set; }

        /// <summary>
        /// Site is display text and a grid column. Changing it goes through SiteId above.
        /// </summary>
        [SimpleText("所属站点")]
        [GridColumn]
        public virtual Site Site { get; set; }

        /// <summary>
        /// 登陆次数
        /// </summary>
        [Integer("登录次数", ShowForEdit = false)]
        [GridColumn("登录次数")]
        [GridFilter]
        public int LoginTimes { get; set; }
        /// <summary>
        /// 最后登录时间
        /// </summary>
        [CurrentDateTime("最后登录时间", ShowForEdit = false)]
        [Unmodifiable]
        [GridColumn("最后登录时间")]
        [GridFilter]
        [ExcludeImport]
        public DateTime? LastLoginTime { get; set; }
        /// <summary>
        /// 最后登录IP地址
        /// </summary>
        [Unmodifiable]
        [ClientIPAddress("最后登录IP地址", ShowForEdit = false)]
        [GridColumn("最后登录IP地址")]
        public string LastLoginIPAddress { get; set; }

        /// <summary>
        /// 注册时间
        /// </summary>
        [CurrentDateTime("创建时间")]
        [Unmodifiable]
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// Status is hidden as a column but remains filterable.
        /// </summary>
        [Enum("会员状态", SelectUIType.Select)]
        [GridColumn("会员状态", Hidden = true)]
        [GridFilter]
        public UserStatus Status { get; set; }

        /// <summary>
        /// DepartmentId is nullable and picked from a tree select. Its filter label is set
        /// explicitly.
        /// </summary>
        [GridFilter(Label = "所属部门")]
        [TreeSelect("所属部门")]
        public int? DepartmentId { get; set; }

        /// <summary>
        /// UserGroupId is a non-nullable int used only for filtering, so it binds as 0 when unset.
        /// </summary>
        [GridFilter(Label = "会员组")]
        public int UserGroupId { get; set; }

        /// <summary>
        /// This group collection is marked IgnoreValidation; its counterpart in UserManageViewModel
        /// uses DynamicMetadata instead.
        /// </summary>
        [GridColumn("会员组", ComplexModelInclude = "UserGroupName,Id", CustomFormatter = "UserGroupFormatter", Sortable = false)]
        [IgnoreValidation]
        public virtual ICollection<UserGroup> UserGroups { get; set; }
    }
}
