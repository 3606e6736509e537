namespace DradeZo.Foundation.PhoneMessage
{
    /// <summary>
    /// 短信的模板代码
    /// </summary>
    public static class PhoneMessageModule
    {
        /// <summary>
        /// 通知会员
        /// </summary>
        public const string User = "User";

        /// <summary>
        /// 签收提醒
        /// </summary>
        public const string Signin = "Signin";

        /// <summary>
        /// 个人审核提醒
        /// </summary>
        public const string IndividualAudit = "IndividualAudit";
    }
}
