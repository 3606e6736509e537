namespace DradeZo.SiteFactory.DalFactory
{
    /// <summary>
    /// 数据访问层工厂：创建 SQL Server 数据访问类的实例
    /// </summary>
    public static class DataAccess
    {
    }
}
