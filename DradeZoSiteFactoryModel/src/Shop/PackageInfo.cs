/*
 * Describes a packaging option by name and weight, together with the range of goods weight it
 * suits, plus an IsNull marker for a record that was not found. Every property except IsNull is a
 * plain pass-through.
 */
using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 包装（PE_Package）
    /// </summary>
    [Serializable]
    public class PackageInfo
    {
        /// <summary>
        /// 初始化 PackageInfo 类的新实例。
        /// </summary>
        public PackageInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public PackageInfo(bool isNull)
        {
            m_IsNull = isNull;
        }

        #region 属性

        /// <summary>
        /// Read-only; it is true only when the instance was built through PackageInfo(bool) with
        /// true.
        /// </summary>
        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此记录）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_PackageId;
        /// <summary>
        /// 包装ID
        /// </summary>
        public int PackageId
        {
            get { return m_PackageId; }
            set { m_PackageId = value; }
        }

        private string m_PackageName;
        /// <summary>
        /// 包装名称
        /// </summary>
        public string PackageName
        {
            get { return m_PackageName; }
            set { m_PackageName = value; }
        }

        private double m_PackageWeight;
        /// <summary>
        /// 包装重量
        /// </summary>
        public double PackageWeight
        {
            get { return m_PackageWeight; }
            set { m_PackageWeight = value; }
        }

        /// <summary>
        /// GoodsWeightMin and GoodsWeightMax are not checked against each other, so a minimum above
        /// the maximum is stored as given; whether the bounds are inclusive is left to the code
        /// that compares weights with them.
        /// </summary>
        private double m_GoodsWeightMin;
        /// <summary>
        /// 适用的商品重量下限
        /// </summary>
        public double GoodsWeightMin
        {
            get { return m_GoodsWeightMin; }
            set { m_GoodsWeightMin = value; }
        }

        private double m_GoodsWeightMax;
        /// <summary>
        /// 适用的商品重量上限
        /// </summary>
        public double GoodsWeightMax
        {
            get { return m_GoodsWeightMax; }
            set { m_GoodsWeightMax = value; }
        }

        #endregion
    }
}
