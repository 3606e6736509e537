namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 有效期记录的类别
    /// </summary>
    public enum UserValidLogType
    {
        Add = 0,
        Deduct = 1
    }
}
