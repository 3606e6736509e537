/*
 * Serves a hierarchy of regions (country, province, city, county) as plain lists of names, and
 * also gives a region's postcode. Each level is looked up by the name of the level above it, so
 * callers go down in order and pass the name picked at one level to the next. Every method
 * forwards to one shared data-access object from DataAccess.CreateRegion.
 */
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Accessories;

namespace DradeZo.SiteFactory.Bll.Accessories
{
    /// <summary>
    /// 地区：国家、省、市、区县
    /// </summary>
    public sealed class Region
    {
        private Region() { }

        private static readonly IRegion dal = DataAccess.CreateRegion();

        /// <summary>
        /// 所有国家
        /// </summary>
        public static IList<string> GetCountryList()
        {
            return dal.GetCountryList();
        }

        /// <summary>
        /// 某国的省
        /// </summary>
        public static IList<string> GetProvinceListByCountry(string country)
        {
            return dal.GetProvinceListByCountry(country);
        }

        /// <summary>
        /// 某省的市
        /// </summary>
        public static IList<string> GetCityListByProvince(string province)
        {
            return dal.GetCityListByProvince(province);
        }

        /// <summary>
        /// 某市的区县
        /// </summary>
        public static IList<string> GetAreaListByCity(string city)
        {
            return dal.GetAreaListByCity(city);
        }

        /// <summary>
        /// 地区的邮政编码（区县为空时取城市的），没有时为空
        /// </summary>
        public static string GetPostCode(string province, string city, string area)
        {
            return dal.GetPostCode(province, city, area);
        }
    }
}
