/*
 * Represents a brand record with its producer, type, picture and introduction, plus the flags and
 * counter used to show and rank it. It is a serializable set of independent properties. Setting
 * one never changes another, and nothing validates the values. Construct with true to signal that
 * no matching record was found.
 */
using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 品牌（PE_Trademark）
    /// </summary>
    [Serializable]
    public class TrademarkInfo
    {
        /// <summary>
        /// 初始化 TrademarkInfo 类的新实例。
        /// </summary>
        public TrademarkInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public TrademarkInfo(bool isNull)
        {
            // Stores the missing-record marker; the parameterless constructor leaves it false.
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

        private int m_TrademarkId;
        /// <summary>
        /// 品牌ID
        /// </summary>
        public int TrademarkId
        {
            get { return m_TrademarkId; }
            set { m_TrademarkId = value; }
        }

        private string m_TrademarkName;
        /// <summary>
        /// 品牌名称
        /// </summary>
        public string TrademarkName
        {
            get { return m_TrademarkName; }
            set { m_TrademarkName = value; }
        }

        /// <summary>
        /// Holds only the producer's int ID; the producer itself is not loaded into this object. An
        /// unset value reads as 0.
        /// </summary>
        private int m_ProducerId;
        /// <summary>
        /// 所属厂商ID
        /// </summary>
        public int ProducerId
        {
            get { return m_ProducerId; }
            set { m_ProducerId = value; }
        }

        /// <summary>
        /// A raw option value rather than an enum, so any int is accepted. Its meaning comes from
        /// the dictionary entry.
        /// </summary>
        private int m_TrademarkType;
        /// <summary>
        /// 品牌类型（数据字典 PE_Trademark.TrademarkType 的选项值）
        /// </summary>
        public int TrademarkType
        {
            get { return m_TrademarkType; }
            set { m_TrademarkType = value; }
        }

        /// <summary>
        /// Has no initializer, so it is null until a path is assigned.
        /// </summary>
        private string m_TrademarkPhoto;
        /// <summary>
        /// 品牌图片（相对于上传目录）
        /// </summary>
        public string TrademarkPhoto
        {
            get { return m_TrademarkPhoto; }
            set { m_TrademarkPhoto = value; }
        }

        private string m_TrademarkIntro;
        /// <summary>
        /// 品牌简介
        /// </summary>
        public string TrademarkIntro
        {
            get { return m_TrademarkIntro; }
            set { m_TrademarkIntro = value; }
        }

        /// <summary>
        /// Passed, OnTop and IsElite are independent booleans defaulting to false. A new instance
        /// is therefore unreviewed, not pinned and not recommended.
        /// </summary>
        private bool m_Passed;
        /// <summary>
        /// 是否已审核
        /// </summary>
        public bool Passed
        {
            get { return m_Passed; }
            set { m_Passed = value; }
        }

        private bool m_OnTop;
        /// <summary>
        /// 是否固顶
        /// </summary>
        public bool OnTop
        {
            get { return m_OnTop; }
            set { m_OnTop = value; }
        }

        private bool m_IsElite;
        /// <summary>
        /// 是否推荐
        /// </summary>
        public bool IsElite
        {
            get { return m_IsElite; }
            set { m_IsElite = value; }
        }

        /// <summary>
        /// Stored as an int and changed only through the setter; nothing here increments it.
        /// </summary>
        private int m_Hits;
        /// <summary>
        /// 点击数
        /// </summary>
        public int Hits
        {
            get { return m_Hits; }
            set { m_Hits = value; }
        }

        #endregion
    }
}
