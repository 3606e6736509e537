using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 送货方式的地区运费
    /// </summary>
    public sealed class DeliverCharge
    {
        private DeliverCharge() { }

        private static readonly IDeliverCharge dal = DataAccess.CreateDeliverCharge();

        /// <summary>
        /// 添加一项运费设置
        /// </summary>
        public static bool Add(DeliverChargeInfo deliverChargeInfo)
        {
            return dal.Add(deliverChargeInfo);
        }

        /// <summary>
        /// 修改一项运费设置
        /// </summary>
        public static bool Update(DeliverChargeInfo deliverChargeInfo)
        {
            return dal.Update(deliverChargeInfo);
        }

        /// <summary>
        /// 删除一项运费设置
        /// </summary>
        public static bool DeleteById(int id)
        {
            return dal.DeleteById(id);
        }

        /// <summary>
        /// 按ID取得运费设置，没有时 IsNull 为 true
        /// </summary>
        public static DeliverChargeInfo GetDeliverChargeById(int id)
        {
            return dal.GetDeliverChargeById(id);
        }

        /// <summary>
        /// 送货方式的全部运费设置
        /// </summary>
        public static IList<DeliverChargeInfo> GetDeliverChargeListByTypeId(int deliverTypeId)
        {
            return dal.GetDeliverChargeListByTypeId(deliverTypeId);
        }

        /// <summary>
        /// 送货方式某一地区类型的运费设置
        /// </summary>
        public static IList<DeliverChargeInfo> GetDeliverChargeListByAreaType(int deliverTypeId, int areaType)
        {
            return dal.GetDeliverChargeListByAreaType(deliverTypeId, areaType);
        }
    
        /// <summary>
        /// 添加送货方式的各项运费设置，全部成功才返回 true
        /// </summary>
        public static bool Add(IList<DeliverChargeInfo> deliverChargeList)
        {
            bool result = true;
            foreach (DeliverChargeInfo deliverCharge in deliverChargeList)
            {
                result = dal.Add(deliverCharge) && result;
            }
            return result;
        }

        /// <summary>
        /// 修改送货方式的各项运费设置，全部成功才返回 true
        /// </summary>
        public static bool Update(IList<DeliverChargeInfo> deliverChargeList)
        {
            bool result = true;
            foreach (DeliverChargeInfo deliverCharge in deliverChargeList)
            {
                result = dal.Update(deliverCharge) && result;
            }
            return result;
        }

        /// <summary>
        /// 商城所在国家（商城设置）的省份
        /// </summary>
        public static ArrayList GetProvinceList()
        {
            return new ArrayList(Region.GetProvinceListByCountry(SiteConfig.ShopConfig.Country).ToArray());
        }

        /// <summary>
        /// 送货方式还没有按省份设置运费的省份（商城所在省份除外）
        /// </summary>
        public static ArrayList GetProvinceList(int deliverTypeId)
        {
            ArrayList provinceList = GetProvinceList();
            foreach (DeliverChargeInfo deliverCharge in dal.GetDeliverChargeListByAreaType(deliverTypeId, 4))
            {
                foreach (string province in deliverCharge.ArrArea.Split(','))
                {
                    provinceList.Remove(province);
                }
            }
            provinceList.Remove(SiteConfig.ShopConfig.Province);
            return provinceList;
        }
}
}
