namespace DradeZo.Framework.Components.Enumerations
{
    /// <summary>
    /// 异常类别
    /// </summary>
    public enum PEExceptionType
    {
        InsufficientProperties = 0,
        PageWillRefresh = 1
    }
}
