using System.ComponentModel;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Config;

namespace DradeZo.Modules.PhoneMessageManage.Models
{
    /// <summary>
    /// 短信模块的配置：未启用时不发短信，手机验证码一概不能取得；启用时经短信平台（SendUrl、UserName、MD5Key）发送
    /// </summary>
    [DisplayName("短信配置")]
    public class PhoneMessageConfig : BaseConfig<PhoneMessageConfig>
    {
        [Boolean("是否启用短信")]
        public bool Enabled { get; set; }

        [Text("短信平台的发送地址")]
        public string SendUrl { get; set; }

        [Text("短信平台的用户名")]
        public string UserName { get; set; }

        [Text("短信平台的密钥")]
        public string MD5Key { get; set; }
    }
}
