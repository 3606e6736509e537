/*
 * Describes how users appear in pickers and grids. NickName is the display column, Id and NickName
 * are grid-searchable, and both NickName and BusinessId cells link to Details.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.UserManage.ViewModels
{
    [DisplayColumn("NickName")]
    [DisplayName("用户")]
    public class UserSelectViewModel
    {
        [GridSearch]
        [Id]
        public int Id { get; set; }

        [UserName("用户名")]
        [Required]
        public string UserName { get; set; }

        [GridSearch]
        [DradeZo.Foundation.Annotations.Text("昵称")]
        [GridColumn("昵称",Link = "Details")]
        public string NickName { get; set; }

        [Required]
        [DradeZo.Foundation.Annotations.Text("编号")]
        [GridColumn(Link = "Details")]
        public string BusinessId { get; set; }

        [MultilineText("职务", MaxLength = 1000)]
        public string Position { get; set; }

        [DradeZo.Foundation.Annotations.Text("办公室内线")]
        public string OfficeIntranet { get; set; }

        [DradeZo.Foundation.Annotations.Text("办公室外线")]
        public string OfficeOutline { get; set; }

        /// <summary>
        /// Nullable: a null SiteId shows the select's unspecified item, labelled as the platform,
        /// and grid cells are rendered through the ShowSiteName formatter.
        /// </summary>
        [DynamicMetadata]
        [IntegerSelect("所属站点",UnspecifiedItemText = "平台")]
        [GridColumn("所属站点",CustomFormatter = "ShowSiteName")]
        public int? SiteId { get; set; }

        /// <summary>
        /// Related site record, shown as plain text under the same label.
        /// </summary>
        [SimpleText("所属站点")]
        public virtual Site Site { get; set; }
    }
}
