/*
 * Data holder for a keyword with its category, priority and usage counters (hits, times quoted,
 * last use). The isNull constructor marks a keyword that was not found, and the properties only
 * store values.
 */
using System;

namespace DradeZo.SiteFactory.Model.Accessories
{
    /// <summary>
    /// 关键字（PE_Keywords）
    /// </summary>
    public class KeywordInfo
    {
        /// <summary>
        /// 初始化 KeywordInfo 类的新实例。
        /// </summary>
        public KeywordInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public KeywordInfo(bool isNull)
        {
            m_IsNull = isNull;
        }

        #region 属性

        /// <summary>
        /// Read-only; a default-constructed keyword reports false.
        /// </summary>
        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此记录）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_KeywordId;
        /// <summary>
        /// 关键字ID
        /// </summary>
        public int KeywordId
        {
            get { return m_KeywordId; }
            set { m_KeywordId = value; }
        }

        private string m_KeywordText;
        /// <summary>
        /// 关键字
        /// </summary>
        public string KeywordText
        {
            get { return m_KeywordText; }
            set { m_KeywordText = value; }
        }

        /// <summary>
        /// A plain int; only the value 1 has a stated meaning, and other values are not restricted.
        /// </summary>
        private int m_KeywordType;
        /// <summary>
        /// 关键字类别：1 为商品关键字
        /// </summary>
        public int KeywordType
        {
            get { return m_KeywordType; }
            set { m_KeywordType = value; }
        }

        /// <summary>
        /// Only stored here; the class enforces no ordering or range.
        /// </summary>
        private int m_Priority;
        /// <summary>
        /// 优先级
        /// </summary>
        public int Priority
        {
            get { return m_Priority; }
            set { m_Priority = value; }
        }

        /// <summary>
        /// Hits, QuoteTimes and LastUseTime are ordinary settable values; nothing here increments
        /// them, so callers must update them.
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

        private DateTime m_LastUseTime;
        /// <summary>
        /// 最后使用时间
        /// </summary>
        public DateTime LastUseTime
        {
            get { return m_LastUseTime; }
            set { m_LastUseTime = value; }
        }

        /// <summary>
        /// As an int, the count can only reach int.MaxValue.
        /// </summary>
        private int m_QuoteTimes;
        /// <summary>
        /// 被引用的次数
        /// </summary>
        public int QuoteTimes
        {
            get { return m_QuoteTimes; }
            set { m_QuoteTimes = value; }
        }

        #endregion
    }
}
