using System.Collections.Generic;

namespace DradeZo.SiteFactory.IDal.Accessories
{
    /// <summary>
    /// 地区（国家、省、市、区）数据访问接口
    /// </summary>
    public interface IRegion
    {
        /// <summary>
        /// 所有国家
        /// </summary>
        IList<string> GetCountryList();

        /// <summary>
        /// 某国的省
        /// </summary>
        IList<string> GetProvinceListByCountry(string country);

        /// <summary>
        /// 某省的市
        /// </summary>
        IList<string> GetCityListByProvince(string province);

        /// <summary>
        /// 某市的区县
        /// </summary>
        IList<string> GetAreaListByCity(string city);

        /// <summary>
        /// 地区的邮政编码，没有时为空
        /// </summary>
        string GetPostCode(string province, string city, string area);
    }
}
