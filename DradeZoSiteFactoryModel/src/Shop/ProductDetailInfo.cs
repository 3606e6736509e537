/*
 * Extends the product record with listing data: content and node ids, node name, model id, link
 * type, update time and status. Its only constructor is parameterless and implicitly runs the base
 * parameterless constructor. An instance of this type therefore always starts with IsNull false
 * and a fresh price object, and it cannot be built as a missing-record placeholder.
 */
using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 商品列表中的商品：商品与其内容的公共部分（PE_CommonModel）及所在栏目的名称
    /// </summary>
    [Serializable]
    public class ProductDetailInfo : ProductInfo
    {
        /// <summary>
        /// 初始化 ProductDetailInfo 类的新实例。
        /// </summary>
        public ProductDetailInfo()
        {
        }

        #region 属性

        /// <summary>
        /// Separate from the inherited ProductId. Nothing in the class keeps the two equal, so
        /// whoever fills the object sets each one.
        /// </summary>
        private int m_GeneralId;
        /// <summary>
        /// 内容ID
        /// </summary>
        public int GeneralId
        {
            get { return m_GeneralId; }
            set { m_GeneralId = value; }
        }

        private int m_NodeId;
        /// <summary>
        /// 栏目ID
        /// </summary>
        public int NodeId
        {
            get { return m_NodeId; }
            set { m_NodeId = value; }
        }

        private string m_NodeName;
        /// <summary>
        /// 栏目名称
        /// </summary>
        public string NodeName
        {
            get { return m_NodeName; }
            set { m_NodeName = value; }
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
        /// Held as an int, so values other than 0 and 1 are stored without complaint.
        /// </summary>
        private int m_LinkType;
        /// <summary>
        /// 链接类型（0 为本内容，1 为链接到其他栏目的内容）
        /// </summary>
        public int LinkType
        {
            get { return m_LinkType; }
            set { m_LinkType = value; }
        }

        private DateTime? m_UpdateTime;
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime? UpdateTime
        {
            get { return m_UpdateTime; }
            set { m_UpdateTime = value; }
        }

        private int m_Status;
        /// <summary>
        /// 内容的状态
        /// </summary>
        public int Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        #endregion
    }
}
