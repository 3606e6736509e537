using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Accessories;

namespace DradeZo.SiteFactory.SqlServerDal.Accessories
{
    /// <summary>
    /// 地区（PE_Region）的数据访问：每行为一个区县，带它所属的国家、省和市
    /// </summary>
    public class Region : IRegion
    {
        #region IRegion 成员

        /// <summary>
        /// 所有国家
        /// </summary>
        public IList<string> GetCountryList()
        {
            return GetNames("SELECT DISTINCT Country FROM PE_Region ORDER BY Country", null);
        }

        /// <summary>
        /// 某国的省
        /// </summary>
        public IList<string> GetProvinceListByCountry(string country)
        {
            return GetNames("SELECT DISTINCT Province FROM PE_Region WHERE Country=@Name ORDER BY Province", country);
        }

        /// <summary>
        /// 某省的市
        /// </summary>
        public IList<string> GetCityListByProvince(string province)
        {
            return GetNames("SELECT DISTINCT City FROM PE_Region WHERE Province=@Name ORDER BY City", province);
        }

        /// <summary>
        /// 某市的区县
        /// </summary>
        public IList<string> GetAreaListByCity(string city)
        {
            return GetNames("SELECT DISTINCT Area FROM PE_Region WHERE City=@Name ORDER BY Area", city);
        }

        /// <summary>
        /// 地区的邮政编码（区县没有时取城市的），没有时为空
        /// </summary>
        public string GetPostCode(string province, string city, string area)
        {
            Parameters parameters = new Parameters("@Province", DbType.String, province ?? string.Empty);
            parameters.AddInParameter("@City", DbType.String, city ?? string.Empty);
            parameters.AddInParameter("@Area", DbType.String, area ?? string.Empty);
            object postCode = DBHelper.ExecuteScalarSql("SELECT TOP 1 PostCode FROM PE_Region WHERE Province = @Province AND City = @City AND (@Area = '' OR Area = @Area) ORDER BY RegionID", parameters);
            return postCode == null || postCode == DBNull.Value ? string.Empty : postCode.ToString();
        }

        #endregion

        /// <summary>
        /// 查询结果第一列中不为空的名称
        /// </summary>
        private static IList<string> GetNames(string strSql, string name)
        {
            IList<string> list = new List<string>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, new Parameters("@Name", DbType.String, name)))
            {
                while (rdr.Read())
                {
                    string value = rdr[0].ToString();
                    if (!string.IsNullOrEmpty(value))
                    {
                        list.Add(value);
                    }
                }
            }
            return list;
        }
    }
}
