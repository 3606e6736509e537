using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.IDal.Crm
{
    /// <summary>
    /// 会员的收货地址（PE_Address）数据访问接口
    /// </summary>
    public interface IAddress
    {
        /// <summary>
        /// 添加收货地址
        /// </summary>
        bool Add(AddressInfo addressInfo);

        /// <summary>
        /// 修改收货地址
        /// </summary>
        bool Update(AddressInfo addressInfo);

        /// <summary>
        /// 删除收货地址
        /// </summary>
        bool DeleteById(int addressId);

        /// <summary>
        /// 按ID取得收货地址，没有时 IsNull 为 true
        /// </summary>
        AddressInfo GetAddressById(int addressId);

        /// <summary>
        /// 会员的收货地址，默认地址在前
        /// </summary>
        IList<AddressInfo> GetAddressListByUserName(string userName);

        /// <summary>
        /// 把会员的其他收货地址设为非默认
        /// </summary>
        bool ClearDefault(string userName, int exceptAddressId);

        /// <summary>
        /// 最大的收货地址ID
        /// </summary>
        int GetMaxId();
    }
}
