namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 资金的款项类别
    /// </summary>
    public enum BankrollMoneyType
    {
        Refund = 0
    }
}
