namespace DradeZo.Framework.Components.Enumerations
{
    /// <summary>
    /// 会员状态，可以组合
    /// </summary>
    /// <remarks>
    /// 代码里并存几个版本的名称，同一状态的各个名称取同一个值。
    /// </remarks>
    [System.Flags]
    public enum UserStatus
    {
        Normal = 0,
        None = 0,
        Locked = 1,
        EmailCheckWait = 2,
        UnCheckForEmail = 2,
        Unverified = 2,
        EmailUnChecked = 2,
        WaitValidateByEmail = 2,
        AdminCheckWait = 4,
        UnCheckForAdmin = 4,
        WaitValidateByManager = 4,
        AdminUnChecked = 4,
        WaitValidateByAdmin = 4,
        EmailAdminCheckWait = 6,
        UnAudited = 6,
        UnChecked = 6,
        WaitValidateByMoblie = 8,
        WaitValidateByMobile = 8
    }
}
