namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 资金明细的确认状态
    /// </summary>
    public enum BankrollItemStatus
    {
        Passed = 0,
        Confirmed = Passed,
        AuditNotPassed = 2,
        UnCheck = 3,
        Paid = 4,
        Normal = 5,
        Pass = 6,
        未确认 = 7
    }
}
