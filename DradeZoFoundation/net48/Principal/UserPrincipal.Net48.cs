using System;
using Newtonsoft.Json;

namespace DradeZo.Foundation.Principal
{
    /// <summary>
    /// 当前请求的会员：登录时写入会员 Cookie（见 <see cref="Web.ManageCookies"/>），此后每个请求从中读出
    /// </summary>
    public class UserPrincipal
    {
        private IUser userInfo;

        /// <summary>
        /// 会员Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 登录所用的密码是否为强密码
        /// </summary>
        public bool IsStrongPassword { get; set; }

        /// <summary>
        /// 登录时的密码哈希：密码改过后与会员的不同
        /// </summary>
        public string PasswordHash { get; set; }

        /// <summary>
        /// 会员信息，首次读取时由会员模块查出
        /// </summary>
        [JsonIgnore]
        public IUser UserInfo
        {
            get => userInfo ?? (userInfo = Web.UserManage.GetUser(Id));
            set => userInfo = value;
        }

        /// <summary>
        /// 写入 Cookie 的文字
        /// </summary>
        public string SerializeToString()
        {
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// 从 Cookie 的文字读出；不能读出时为 null
        /// </summary>
        public static UserPrincipal Deserialize(string text)
        {
            try
            {
                return string.IsNullOrEmpty(text) ? null : JsonConvert.DeserializeObject<UserPrincipal>(text);
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
