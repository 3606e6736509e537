namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 地区字段的显示方式（地区字段控件的模式 1 到 6）：值为“国家,省份,城市,县区”，各方式显示其中几级
    /// </summary>
    public enum RegionType
    {
        /// <summary>国家、省份</summary>
        Province = 1,
        /// <summary>国家、省份、城市</summary>
        City = 2,
        /// <summary>国家、省份、城市、县区</summary>
        Area = 3,
        /// <summary>省份、城市</summary>
        ProvinceOnly = 4,
        /// <summary>省份、城市、县区</summary>
        CityOnly = 5
    }
}
