using System.Collections.Generic;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Crm;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.Bll.Crm
{
    /// <summary>
    /// 会员的收货地址：每个会员至多一个默认地址
    /// </summary>
    public sealed class Address
    {
        private static readonly IAddress dal = DataAccess.CreateAddress();

        private Address()
        {
        }

        /// <summary>
        /// 添加收货地址；设为默认时，会员的其他地址不再是默认地址
        /// </summary>
        public static bool Add(AddressInfo addressInfo)
        {
            bool result = dal.Add(addressInfo);
            if (result && addressInfo.IsDefault)
            {
                dal.ClearDefault(addressInfo.UserName, addressInfo.AddressId);
            }
            return result;
        }

        /// <summary>
        /// 修改收货地址；设为默认时，会员的其他地址不再是默认地址
        /// </summary>
        public static bool Update(AddressInfo addressInfo)
        {
            bool result = dal.Update(addressInfo);
            if (result && addressInfo.IsDefault)
            {
                dal.ClearDefault(GetAddressById(addressInfo.AddressId).UserName, addressInfo.AddressId);
            }
            return result;
        }

        /// <summary>
        /// 最大的收货地址ID
        /// </summary>
        public static int GetMaxId()
        {
            return dal.GetMaxId();
        }

        /// <summary>
        /// 把会员 userName 的收货地址 addressId 设为默认地址；不是他的地址时为 false
        /// </summary>
        public static bool SetDefault(int addressId, string userName)
        {
            AddressInfo addressInfo = GetAddressById(addressId);
            if (addressInfo.IsNull || addressInfo.UserName != userName)
            {
                return false;
            }
            addressInfo.IsDefault = true;
            return Update(addressInfo);
        }

        /// <summary>
        /// 删除会员 userName 的这些收货地址（逗号分隔的ID）；有不是他的地址时不删它并返回 false
        /// </summary>
        public static bool Delete(string addressIds, string userName)
        {
            bool result = true;
            foreach (string id in addressIds.Split(','))
            {
                AddressInfo addressInfo = GetAddressById(DataConverter.CLng(id));
                result = !addressInfo.IsNull && addressInfo.UserName == userName && DeleteById(addressInfo.AddressId) && result;
            }
            return result;
        }

        /// <summary>
        /// 删除收货地址
        /// </summary>
        public static bool DeleteById(int addressId)
        {
            return dal.DeleteById(addressId);
        }

        /// <summary>
        /// 按ID取得收货地址，没有时 IsNull 为 true
        /// </summary>
        public static AddressInfo GetAddressById(int addressId)
        {
            return dal.GetAddressById(addressId);
        }

        /// <summary>
        /// 会员的收货地址，默认地址在前
        /// </summary>
        public static IList<AddressInfo> GetAddressListByUserName(string userName)
        {
            return dal.GetAddressListByUserName(userName);
        }

        /// <summary>
        /// 会员的默认收货地址，没有时 IsNull 为 true
        /// </summary>
        public static AddressInfo GetDefaultAddressByUserName(string userName)
        {
            foreach (AddressInfo addressInfo in dal.GetAddressListByUserName(userName))
            {
                if (addressInfo.IsDefault)
                {
                    return addressInfo;
                }
            }
            return new AddressInfo(true);
        }
    }
}
