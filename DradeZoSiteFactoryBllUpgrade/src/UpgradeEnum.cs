namespace DradeZo.SiteFactory.Bll.Upgrade
{
    public enum SqlServerVersion
    {
        /// <summary>
        /// None is the value SqlVersion holds until it is set. It is copied to every step and
        /// passed to DBHelper.ConvertTablesToDbo.
        /// </summary>
        None = 0,
        Sql2000 = 2000,
        Sql2005 = 2005,
        /// <summary>
        /// 升级页面（Install/Upgrade.aspx）所用的名称
        /// </summary>
        SqlServer2000 = Sql2000,
        SqlServer2005 = Sql2005
    }

    /// <summary>
    /// 升级状态
    /// </summary>
    public enum UpgradeStatus
    {
        /// <summary>
        /// 无状态
        /// </summary>
        None = 0,
        /// <summary>
        /// 需要升级
        /// </summary>
        NeedUpgrade = 1,
        /// <summary>
        /// 正在升级
        /// </summary>
        Upgrading = 2,
        /// <summary>
        /// 已经升级
        /// </summary>
        Upgraded = 3
    }
}
