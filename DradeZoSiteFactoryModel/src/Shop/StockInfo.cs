/*
 * Carries the header of one stock-in or stock-out document: its number, who entered it and when,
 * its type and a remark. Every property is plain get/set storage on a serializable object. Its
 * lines are held separately by StockItemInfo, which refers back through StockId. An instance built
 * with true marks a lookup that found no record.
 */
using System;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 出入库单（PE_Stock）
    /// </summary>
    [Serializable]
    public class StockInfo
    {
        /// <summary>
        /// 初始化 StockInfo 类的新实例。
        /// </summary>
        public StockInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public StockInfo(bool isNull)
        {
            // Only this constructor writes the flag, so IsNull keeps the argument's value for the
            // object's lifetime.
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

        private int m_StockId;
        /// <summary>
        /// 单据ID
        /// </summary>
        public int StockId
        {
            get { return m_StockId; }
            set { m_StockId = value; }
        }

        /// <summary>
        /// Unlike the sale and transfer records, the strings here have no initializer and read as
        /// null until set.
        /// </summary>
        private string m_StockNum;
        /// <summary>
        /// 单据编号
        /// </summary>
        public string StockNum
        {
            get { return m_StockNum; }
            set { m_StockNum = value; }
        }

        private DateTime m_InputTime;
        /// <summary>
        /// 录入时间
        /// </summary>
        public DateTime InputTime
        {
            get { return m_InputTime; }
            set { m_InputTime = value; }
        }

        private string m_Inputer;
        /// <summary>
        /// 录入者
        /// </summary>
        public string Inputer
        {
            get { return m_Inputer; }
            set { m_Inputer = value; }
        }

        /// <summary>
        /// Defaults to the enum's zero value when never set.
        /// </summary>
        private StockType m_StockType;
        /// <summary>
        /// 单据类型
        /// </summary>
        public StockType StockType
        {
            get { return m_StockType; }
            set { m_StockType = value; }
        }

        private string m_Remark;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return m_Remark; }
            set { m_Remark = value; }
        }

        #endregion
    }
}
