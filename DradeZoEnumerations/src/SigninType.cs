namespace DradeZo.Enumerations
{
    /// <summary>
    /// 签到（签收）类型
    /// </summary>
    public enum SigninType
    {
        /// <summary>
        /// 关闭
        /// </summary>
        DisableSignin = 0,

        /// <summary>
        /// 开启（允许公开查询）
        /// </summary>
        EnableSigninPublic = 1,

        /// <summary>
        /// 开启（禁止公开查询）
        /// </summary>
        EnableSigninPrivate = 2,
    }
}
