using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DradeZo.Foundation.Annotations;

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 会员类型
    /// </summary>
    [Table("PE_Common_UserType")]
    [DisplayName("会员类型")]
    public class UserType
    {
        /// <summary>
        /// 会员类型Id
        /// </summary>
        [Key]
        [Id]
        public int UserTypeId { get; set; }

        /// <summary>
        /// 会员类型名称
        /// </summary>
        [Required]
        [GridColumn]
        [Text("会员类型名称")]
        public string UserTypeName { get; set; }
    }
}
