namespace DradeZo.Modules.UserManage.ViewModels
{
    /// <summary>
    /// 用户DTO
    /// </summary>
    public class UserViewModel
    {
        /// <summary>
        /// Id
        /// </summary>
        public string OpenId { get; set; }

        /// <summary>
        /// 用户编号
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 密码
        /// </summary>
        public string PassWord { get; set; }

        /// <summary>
        /// 手机
        /// </summary>
        public string PhoneNumber { get; set; }

        /// <summary>
        /// email
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// 昵称
        /// </summary>
        public string NickName { get; set; }

        /// <summary>
        /// 头像
        /// </summary>
        public string Avatar { get; set; }

        /// <summary>
        /// 数据采用AES 加密的 密文
        /// </summary>
        public string EncryptedData { get; set; }

        /// <summary>
        /// 向量，AES 解密算法初始向量
        /// </summary>
        public string IV { get; set; }

        /// <summary>
        /// 微信登陆的code
        /// </summary>
        public string Code { get; set; }
    }
}
