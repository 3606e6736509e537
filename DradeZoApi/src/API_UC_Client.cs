using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Net;
using System.Text;
using DradeZo.Framework.Common;

namespace DradeZo.Api
{
    /// <summary>
    /// 用户中心（UCenter）的客户端：每个调用以表单 POST 到 UC_Api/index.php?m=user&amp;a=动作，
    /// 带上 appid、time 和 sign（time 与通信密钥连接后的 MD5），返回用户中心的应答正文。
    /// </summary>
    public static class API_UC_Client
    {
        /// <summary>
        /// 在用户中心注册会员：返回用户中心的会员ID；不成功时为负数：
        /// -1 用户名不合法，-2 用户名含禁止注册的词，-3 用户名已存在，-4 Email 格式有误，-5 Email 不允许注册，-6 Email 已被注册
        /// </summary>
        public static string uc_user_register(string username, string password, string email)
        {
            return Call("register", "username", username, "password", password, "email", email);
        }

        /// <summary>
        /// 在用户中心验证会员的登录：返回序列化的数组（见 API_UC_Function.xml_unserialize），
        /// 0 为会员ID（-1 没有此会员，-2 密码错误），1 用户名，2 密码，3 Email；isuid 为 true 时 username 是会员ID
        /// </summary>
        public static string uc_user_login(string username, string password, bool isuid)
        {
            return Call("login", "username", username, "password", password, "isuid", isuid ? "1" : "0");
        }

        /// <summary>
        /// 同步登录：返回让浏览器在各整合应用中登录此会员的脚本
        /// </summary>
        public static string uc_user_synlogin(int uid)
        {
            return Call("synlogin", "uid", uid.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// 同步退出：返回让浏览器在各整合应用中退出的脚本
        /// </summary>
        public static string uc_user_synlogout()
        {
            return Call("synlogout");
        }

        /// <summary>
        /// 修改会员的密码或 Email：ignoreoldpw 为 1 时不验证旧密码；newpw、email 为空时不改。
        /// 返回 1 修改成功，0 没有改动，-1 旧密码不对，-4 Email 格式有误，-5 Email 不允许注册，-6 Email 已被注册，-7 没有此会员
        /// </summary>
        public static string uc_user_edit(string username, string oldpw, string newpw, int ignoreoldpw, string email)
        {
            return Call("edit", "username", username, "oldpw", oldpw, "newpw", newpw,
                        "ignoreoldpw", ignoreoldpw.ToString(CultureInfo.InvariantCulture), "email", email);
        }

        /// <summary>
        /// 以表单 POST 调用用户中心的一个动作，返回应答正文
        /// </summary>
        private static string Call(string action, params string[] nameValues)
        {
            string time = DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
            var form = new NameValueCollection();
            for (int i = 0; i + 1 < nameValues.Length; i += 2)
            {
                form.Add(nameValues[i], nameValues[i + 1] ?? string.Empty);
            }
            form.Add("appid", API_UC.GetSetting("UC_AppId"));
            form.Add("time", time);
            form.Add("sign", StringHelper.MD5(time + API_UC.GetSetting("UC_Key")));
            using (var client = new WebClient())
            {
                byte[] response = client.UploadValues(API_UC.GetSetting("UC_Api").TrimEnd('/') + "/index.php?m=user&a=" + action, "POST", form);
                return Encoding.UTF8.GetString(response);
            }
        }
    }
}
