namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 产品版本
    /// </summary>
    public enum ProductEditionOptions
    {
        Dealer = 0,
        Store = 1,
        Shop = 2,
        Mall = 3,
        Enterprise = 4,
        EnterpriseWap = 5,
        Portal = 6,
        Ai = 7,
        All = 8,
        EnterPrise_HR = 9,
        Goverment = 10,
        CMS = 11,
        ENT = 12,
        Jianye = 13,
        Guanli = 14,
        Post = 15,
        HumanResource = 16,
        ALL = 17
    }
}
