using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Crm;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Crm
{
    /// <summary>
    /// 会员的收货地址（PE_Address）的数据访问
    /// </summary>
    public class Address : IAddress
    {
        #region IAddress 成员

        /// <summary>
        /// 添加收货地址（ID 为最大值加一）
        /// </summary>
        public bool Add(AddressInfo addressInfo)
        {
            addressInfo.AddressId = DBHelper.GetMaxId("PE_Address", "AddressID") + 1;
            return DBHelper.ExecuteSql("INSERT INTO PE_Address (AddressID, UserName, ConsigneeName, HomePhone, Mobile, Country, Province, City, Area, Address, ZipCode, IsDefault) "
                + "VALUES (@AddressID, @UserName, @ConsigneeName, @HomePhone, @Mobile, @Country, @Province, @City, @Area, @Address, @ZipCode, @IsDefault)", GetParameters(addressInfo));
        }

        /// <summary>
        /// 修改收货地址（所属会员不变）
        /// </summary>
        public bool Update(AddressInfo addressInfo)
        {
            return DBHelper.ExecuteSql("UPDATE PE_Address SET ConsigneeName = @ConsigneeName, HomePhone = @HomePhone, Mobile = @Mobile, Country = @Country, Province = @Province, "
                + "City = @City, Area = @Area, Address = @Address, ZipCode = @ZipCode, IsDefault = @IsDefault WHERE AddressID = @AddressID", GetParameters(addressInfo));
        }

        /// <summary>
        /// 删除收货地址
        /// </summary>
        public bool DeleteById(int addressId)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_Address WHERE AddressID = @AddressID", new Parameters("@AddressID", DbType.Int32, addressId));
        }

        /// <summary>
        /// 按ID取得收货地址，没有时 IsNull 为 true
        /// </summary>
        public AddressInfo GetAddressById(int addressId)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_Address WHERE AddressID = @AddressID", new Parameters("@AddressID", DbType.Int32, addressId)))
            {
                if (rdr.Read())
                {
                    return AddressFromrdr(rdr);
                }
            }
            return new AddressInfo(true);
        }

        /// <summary>
        /// 会员的收货地址，默认地址在前
        /// </summary>
        public IList<AddressInfo> GetAddressListByUserName(string userName)
        {
            int total;
            return PagedQuery.GetList("SELECT * FROM PE_Address WHERE UserName = @UserName ORDER BY IsDefault DESC, AddressID", new Parameters("@UserName", DbType.String, userName),
                0, 0, AddressFromrdr, out total);
        }

        /// <summary>
        /// 把会员的其他收货地址设为非默认
        /// </summary>
        public bool ClearDefault(string userName, int exceptAddressId)
        {
            Parameters parameters = new Parameters("@UserName", DbType.String, userName);
            parameters.AddInParameter("@AddressID", DbType.Int32, exceptAddressId);
            return DBHelper.ExecuteSql("UPDATE PE_Address SET IsDefault = 0 WHERE UserName = @UserName AND AddressID <> @AddressID", parameters);
        }

        /// <summary>
        /// 最大的收货地址ID
        /// </summary>
        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_Address", "AddressID");
        }

        #endregion

        /// <summary>
        /// 收货地址的各列作为参数
        /// </summary>
        private static Parameters GetParameters(AddressInfo addressInfo)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@AddressID", DbType.Int32, addressInfo.AddressId);
            parameters.AddInParameter("@UserName", DbType.String, addressInfo.UserName);
            parameters.AddInParameter("@ConsigneeName", DbType.String, addressInfo.ConsigneeName);
            parameters.AddInParameter("@HomePhone", DbType.String, addressInfo.HomePhone);
            parameters.AddInParameter("@Mobile", DbType.String, addressInfo.Mobile);
            parameters.AddInParameter("@Country", DbType.String, addressInfo.Country);
            parameters.AddInParameter("@Province", DbType.String, addressInfo.Province);
            parameters.AddInParameter("@City", DbType.String, addressInfo.City);
            parameters.AddInParameter("@Area", DbType.String, addressInfo.Area);
            parameters.AddInParameter("@Address", DbType.String, addressInfo.Address);
            parameters.AddInParameter("@ZipCode", DbType.String, addressInfo.ZipCode);
            parameters.AddInParameter("@IsDefault", DbType.Boolean, addressInfo.IsDefault);
            return parameters;
        }

        /// <summary>
        /// 由读取器的当前行生成收货地址
        /// </summary>
        private static AddressInfo AddressFromrdr(NullableDataReader rdr)
        {
            AddressInfo addressInfo = new AddressInfo();
            addressInfo.AddressId = rdr.GetInt32("AddressID");
            addressInfo.UserName = rdr.GetString("UserName");
            addressInfo.ConsigneeName = rdr.GetString("ConsigneeName");
            addressInfo.HomePhone = rdr.GetString("HomePhone");
            addressInfo.Mobile = rdr.GetString("Mobile");
            addressInfo.Country = rdr.GetString("Country");
            addressInfo.Province = rdr.GetString("Province");
            addressInfo.City = rdr.GetString("City");
            addressInfo.Area = rdr.GetString("Area");
            addressInfo.Address = rdr.GetString("Address");
            addressInfo.ZipCode = rdr.GetString("ZipCode");
            addressInfo.IsDefault = rdr.GetBoolean("IsDefault");
            return addressInfo;
        }
    }
}
