namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 产品类别
    /// </summary>
    public enum ProductOptions
    {
        Mall = 0,
        Vs = 1,
        Producer = 2
    }
}
