/*
 * Links one product to a related product by their general IDs, with a model ID and a sort
 * position. The class has only the parameterless constructor and no IsNull flag, so there is no
 * placeholder form of a link.
 */
using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 商品关联（PE_CorrelativeItems）
    /// </summary>
    [Serializable]
    public class CorrelativeItemInfo
    {
        /// <summary>
        /// 初始化 CorrelativeItemInfo 类的新实例。
        /// </summary>
        public CorrelativeItemInfo()
        {
        }

        #region 属性

        private int m_Id;
        /// <summary>
        /// 关联ID
        /// </summary>
        public int Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        private int m_GeneralId;
        /// <summary>
        /// 商品的信息ID
        /// </summary>
        public int GeneralId
        {
            get { return m_GeneralId; }
            set { m_GeneralId = value; }
        }

        /// <summary>
        /// Nothing here prevents CorrelativeGeneralId from equalling GeneralId, or the same pair
        /// from appearing in two instances.
        /// </summary>
        private int m_CorrelativeGeneralId;
        /// <summary>
        /// 关联商品的信息ID
        /// </summary>
        public int CorrelativeGeneralId
        {
            get { return m_CorrelativeGeneralId; }
            set { m_CorrelativeGeneralId = value; }
        }

        private int m_ModelId;
        /// <summary>
        /// 模型ID
        /// </summary>
        public int ModelId
        {
            get { return m_ModelId; }
            set { m_ModelId = value; }
        }

        /// <summary>
        /// This is a sort key only; like every int field here it defaults to 0.
        /// </summary>
        private int m_OrderId;
        /// <summary>
        /// 排序
        /// </summary>
        public int OrderId
        {
            get { return m_OrderId; }
            set { m_OrderId = value; }
        }

        #endregion
    }
}
