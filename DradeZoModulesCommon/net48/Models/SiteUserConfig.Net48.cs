using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using DradeZo.Foundation.Annotations;

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 站点的会员配置：每个站点一行
    /// </summary>
    [Table("PE_Common_SiteUserConfig")]
    [DisplayName("站点会员配置")]
    public class SiteUserConfig
    {
        /// <summary>
        /// 站点Id
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        [SuperordinateId]
        public int SiteId { get; set; }

        /// <summary>
        /// 新会员加入的默认会员组
        /// </summary>
        [IntegerSelect("默认会员组")]
        public int DefaultUserGroupId { get; set; }

        /// <summary>
        /// 生日祝福语
        /// </summary>
        [MultilineText("生日祝福语")]
        public string Greetings { get; set; }

        /// <summary>
        /// 无人生日时的提示
        /// </summary>
        [Text("无人生日时的提示")]
        public string NoBirthday { get; set; }

        /// <summary>
        /// 生日祝福的显示效果
        /// </summary>
        [Enum("显示效果")]
        public DisplayEffect DisplayEffect { get; set; }

        /// <summary>
        /// 登录页模板（空时用会员模块的配置）
        /// </summary>
        [ViewPath("登录页模板", ViewPathType = ViewPathType.File)]
        public string LoginViewPath { get; set; }

        /// <summary>
        /// 注册页模板
        /// </summary>
        [ViewPath("注册页模板", ViewPathType = ViewPathType.File)]
        public string RegisterViewPath { get; set; }

        /// <summary>
        /// 找回密码页模板
        /// </summary>
        [ViewPath("找回密码页模板", ViewPathType = ViewPathType.File)]
        public string ForgotPasswordViewPath { get; set; }

        /// <summary>
        /// 重置密码页模板
        /// </summary>
        [ViewPath("重置密码页模板", ViewPathType = ViewPathType.File)]
        public string ResetPasswordViewPath { get; set; }
    }
}
