namespace DradeZo.Framework.Components.Logging
{
    /// <summary>
    /// 日志类别
    /// </summary>
    /// <remarks>
    /// 代码里并存几个版本的名称，同一状态的各个名称取同一个值。
    /// </remarks>
    public enum LogCategory
    {
        None = 0,
        LoginOk = 1,
        LoginFailure = 2,
        LogOut = 3,
        ExceedAuthority = 4,
        Exception = 5,
        Other = 6,
        Application = 7
    }
}
