/*
 * Holds one regional freight setting for a delivery method. It records which areas the setting
 * covers, a starting charge for a starting weight, a charge per extra weight unit and a maximum
 * charge. The class only stores these numbers and computes no fee itself. IsNull comes only from
 * the bool constructor.
 */
using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 送货方式的地区运费（PE_DeliverCharge）
    /// </summary>
    [Serializable]
    public class DeliverChargeInfo
    {
        /// <summary>
        /// 初始化 DeliverChargeInfo 类的新实例。
        /// </summary>
        public DeliverChargeInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public DeliverChargeInfo(bool isNull)
        {
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此记录）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_Id;
        /// <summary>
        /// 运费设置ID
        /// </summary>
        public int Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        private int m_DeliverTypeId;
        /// <summary>
        /// 送货方式ID
        /// </summary>
        public int DeliverTypeId
        {
            get { return m_DeliverTypeId; }
            set { m_DeliverTypeId = value; }
        }

        /// <summary>
        /// The area type is a plain int, so codes outside the documented 1 to 5, including the
        /// default 0, are stored unchanged.
        /// </summary>
        private int m_AreaType;
        /// <summary>
        /// 地区类型：1 本地，2 指定地区，3 其他地区，4 按省份，5 国外
        /// </summary>
        public int AreaType
        {
            get { return m_AreaType; }
            set { m_AreaType = value; }
        }

        /// <summary>
        /// The areas are one comma-separated string. This class does not split it, and a null or
        /// empty value passes through.
        /// </summary>
        private string m_ArrArea;
        /// <summary>
        /// 地区列表，以逗号分隔
        /// </summary>
        public string ArrArea
        {
            get { return m_ArrArea; }
            set { m_ArrArea = value; }
        }

        private decimal m_ChargeMin;
        /// <summary>
        /// 起步运费
        /// </summary>
        public decimal ChargeMin
        {
            get { return m_ChargeMin; }
            set { m_ChargeMin = value; }
        }

        /// <summary>
        /// Weights use double while charges use decimal, so arithmetic that mixes them needs an
        /// explicit conversion in C#.
        /// </summary>
        private double m_WeightMin;
        /// <summary>
        /// 起步重量
        /// </summary>
        public double WeightMin
        {
            get { return m_WeightMin; }
            set { m_WeightMin = value; }
        }

        private decimal m_ChargePerUnit;
        /// <summary>
        /// 每续重单位的运费
        /// </summary>
        public decimal ChargePerUnit
        {
            get { return m_ChargePerUnit; }
            set { m_ChargePerUnit = value; }
        }

        /// <summary>
        /// A value of 0 is accepted; no check keeps it positive.
        /// </summary>
        private double m_WeightPerUnit;
        /// <summary>
        /// 续重单位
        /// </summary>
        public double WeightPerUnit
        {
            get { return m_WeightPerUnit; }
            set { m_WeightPerUnit = value; }
        }

        /// <summary>
        /// No check keeps ChargeMax at or above ChargeMin.
        /// </summary>
        private decimal m_ChargeMax;
        /// <summary>
        /// 最高运费
        /// </summary>
        public decimal ChargeMax
        {
            get { return m_ChargeMax; }
            set { m_ChargeMax = value; }
        }

        #endregion
    }
}
