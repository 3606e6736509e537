/*
 * Records one visit to a blog: the blog, the visitor's name and the visit time. It also has an
 * integer ID and an IsNull flag that only the bool constructor sets, to mark a missing record.
 */
using System;

namespace DradeZo.SiteFactory.Model.Blog
{
    /// <summary>
    /// 博客访客
    /// </summary>
    public class VisitorInfo
    {
        /// <summary>
        /// 初始化 VisitorInfo 类的新实例。
        /// </summary>
        public VisitorInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public VisitorInfo(bool isNull)
        {
            // Leaves ID and BlogID at 0 and VisitorName null.
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_ID;
        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        private int m_BlogID;
        /// <summary>
        /// BlogID
        /// </summary>
        public int BlogID
        {
            get { return m_BlogID; }
            set { m_BlogID = value; }
        }

        /// <summary>
        /// A name string, not a user ID, so nothing here links it to an account.
        /// </summary>
        private string m_VisitorName;
        /// <summary>
        /// VisitorName
        /// </summary>
        public string VisitorName
        {
            get { return m_VisitorName; }
            set { m_VisitorName = value; }
        }

        /// <summary>
        /// Non-nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        private DateTime m_VisitTime;
        /// <summary>
        /// 访问时间
        /// </summary>
        public DateTime VisitTime
        {
            get { return m_VisitTime; }
            set { m_VisitTime = value; }
        }

        #endregion
    }
}
