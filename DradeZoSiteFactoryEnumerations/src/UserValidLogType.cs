namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 有效期记录的类别，即记录的增减（UserValidLogInfo.IncomePayOut）：1 增加，2 扣除
    /// </summary>
    public enum UserValidLogType
    {
        Add = 1,
        Deduct = 2
    }
}
