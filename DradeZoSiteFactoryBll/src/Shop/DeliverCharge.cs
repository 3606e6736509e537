/*
 * Stores per-region shipping charge settings for each delivery method and computes the shipping
 * charge of an order. The CRUD methods pass straight to one data-access object, and the list
 * overloads loop over it and combine the results. GetProvinceList reads the shop's country and
 * province from site settings to list regions that still lack a province-level charge.
 * GetDeliverCharge loads the delivery method, picks a base charge by its charge type, applies the
 * method's release rule, then adds tax when an invoice is needed.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.Enumerations;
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
                // The data call comes first in the expression so every item is still written after
                // an earlier failure.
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
            // Copied into a new ArrayList so callers and the overload below can remove entries
            // freely.
            return new ArrayList(Region.GetProvinceListByCountry(SiteConfig.ShopConfig.Country).ToArray());
        }

        /// <summary>
        /// 送货方式还没有按省份设置运费的省份（商城所在省份除外）
        /// </summary>
        public static ArrayList GetProvinceList(int deliverTypeId)
        {
            ArrayList provinceList = GetProvinceList();
            // Area type 4 entries hold province lists; each name in their comma-separated ArrArea
            // is struck out, and names not in the list are ignored by ArrayList.Remove.
            foreach (DeliverChargeInfo deliverCharge in dal.GetDeliverChargeListByAreaType(deliverTypeId, 4))
            {
                foreach (string province in deliverCharge.ArrArea.Split(','))
                {
                    provinceList.Remove(province);
                }
            }
            // The shop's own province is dropped as well, whether or not a charge exists for it.
            provinceList.Remove(SiteConfig.ShopConfig.Province);
            return provinceList;
        }

        /// <summary>
        /// 送货方式 deliverTypeId 送 totalWeight 重、金额 goodsMoney 的商品的运费。ChargeType 0 免费，1 按重量（其他地区的运费：
        /// 首重 WeightMin 内 ChargeMin，之后每 WeightPerUnit 加 ChargePerUnit，最多 ChargeMax），2 按商品金额的百分比
        /// （在 ChargeMin 与 ChargeMax 之间），3 固定运费 MinMoney1。减免（ReleaseType，固定运费除外）：1 金额满 MinMoney1
        /// 减 ReleaseCharge，2 金额满 MinMoney2 最多收 MaxCharge，3 金额满 MinMoney3 免运费。价格不含税而要发票时加税。
        /// zipCode 为收货地的邮政编码
        /// </summary>
        public static decimal GetDeliverCharge(int deliverTypeId, double totalWeight, string zipCode, decimal goodsMoney, bool needInvoice)
        {
            DeliverTypeInfo deliverType = DeliverType.GetDeliverTypeById(deliverTypeId);
            // A missing delivery method or a free one costs nothing.
            if (deliverType.IsNull || deliverType.ChargeType == 0)
            {
                return 0;
            }
            // A fixed charge returns at once, skipping the release rules and the tax step below.
            if (deliverType.ChargeType == 3)
            {
                return deliverType.MinMoney1;
            }
            decimal charge = 0;
            if (deliverType.ChargeType == 2)
            {
                // Example: goods of 200 at 5 percent give 10, raised to a ChargeMin of 12; a
                // ChargeMax of 0 means no upper limit.
                charge = goodsMoney * deliverType.ChargePercent / 100;
                charge = Math.Max(charge, deliverType.ChargeMin);
                if (deliverType.ChargeMax > 0)
                {
                    charge = Math.Min(charge, deliverType.ChargeMax);
                }
            }
            else
            {
                // The weight rule uses the area type 3 settings, falling back to all settings of
                // the method, and only the first entry counts; with none, the charge stays 0.
                IList<DeliverChargeInfo> charges = GetDeliverChargeListByAreaType(deliverTypeId, 3);
                if (charges.Count == 0)
                {
                    charges = GetDeliverChargeListByTypeId(deliverTypeId);
                }
                if (charges.Count > 0)
                {
                    DeliverChargeInfo info = charges[0];
                    charge = info.ChargeMin;
                    if (totalWeight > info.WeightMin && info.WeightPerUnit > 0)
                    {
                        // Example: ChargeMin 10, WeightMin 1, WeightPerUnit 0.5, ChargePerUnit 2
                        // and weight 2.2: 1.2 / 0.5 is 2.4, rounded up to 3 units, giving 16; a
                        // ChargeMax of 15 then caps it.
                        charge += (decimal)Math.Ceiling((totalWeight - info.WeightMin) / info.WeightPerUnit) * info.ChargePerUnit;
                    }
                    if (info.ChargeMax > 0)
                    {
                        charge = Math.Min(charge, info.ChargeMax);
                    }
                }
            }
            switch (deliverType.ReleaseType)
            {
                case 1:
                    if (goodsMoney >= deliverType.MinMoney1)
                    {
                        // The reduction never takes the charge below zero.
                        charge = Math.Max(0, charge - deliverType.ReleaseCharge);
                    }
                    break;
                case 2:
                    if (goodsMoney >= deliverType.MinMoney2)
                    {
                        // Only lowers the charge; a charge already below MaxCharge is kept.
                        charge = Math.Min(charge, deliverType.MaxCharge);
                    }
                    break;
                case 3:
                    if (goodsMoney >= deliverType.MinMoney3)
                    {
                        charge = 0;
                    }
                    break;
            }
            if (needInvoice && deliverType.IncludeTax == TaxRateType.BarringTaxNeedInvoiceAddTax)
            {
                // Tax is added only for methods whose prices exclude tax and charge it on
                // invoices, and the result is rounded to two decimals.
                charge = Math.Round(charge * (decimal)(1 + deliverType.TaxRate / 100), 2);
            }
            return charge;
        }
    }
}
