using System.ComponentModel;
using DradeZo.Foundation.Annotations;

namespace DradeZo.Foundation.Config
{
    /// <summary>
    /// 安全配置
    /// </summary>
    [DisplayName("安全配置")]
    public class SecurityConfig : BaseConfig<SecurityConfig>
    {
        /// <summary>
        /// 管理后台的路径
        /// </summary>
        [Text("后台管理目录")]
        public string ManagePath { get; set; } = "Admin";

        /// <summary>
        /// 是否屏蔽内容中的敏感信息（身份证号、手机号等）
        /// </summary>
        [Boolean("敏感信息过滤")]
        public bool SensitiveInformationFiltering { get; set; }

        /// <summary>
        /// 涉密提示
        /// </summary>
        [MultilineText("涉密提示")]
        public string SecretTips { get; set; } = "涉密信息不得上网，上网信息不得涉密。";
    }
}
