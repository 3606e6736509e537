using System;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Provider;
using DradeZo.Modules.PhoneMessageManage.Models;

namespace DradeZo.Modules.PhoneMessageManage
{
    /// <summary>
    /// 短信的发送（框架经 ProviderFactory 取得）：交给 <see cref="PhoneMessageConfig"/> 的短信平台，
    /// 以 UTF-8 表单提交 UserName、Mobiles、Content 与 Sign（UserName + 手机号码 + 内容 + MD5Key 的 MD5，小写十六进制）；
    /// 平台答复 0 为接受，其他为不接受的原因
    /// </summary>
    public class PhoneMessageSender : IPhoneMessageSender
    {
        public void Send(string phoneNumber, string text)
        {
            PhoneMessageConfig config = BaseConfig<PhoneMessageConfig>.Instance;
            if (!config.Enabled)
            {
                throw new InvalidOperationException("短信功能未开启");
            }
            string sign;
            using (var md5 = MD5.Create())
            {
                sign = string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(config.UserName + phoneNumber + text + config.MD5Key)).Select(b => b.ToString("x2")));
            }
            var form = new NameValueCollection
            {
                { "UserName", config.UserName },
                { "Mobiles", phoneNumber },
                { "Content", text },
                { "Sign", sign }
            };
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
            {
                string answer = Encoding.UTF8.GetString(client.UploadValues(config.SendUrl, form)).Trim();
                if (answer != "0")
                {
                    throw new InvalidOperationException("短信平台没有接受短信：" + answer);
                }
            }
        }
    }
}
