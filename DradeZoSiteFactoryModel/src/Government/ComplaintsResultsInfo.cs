/*
 * Represents one complaint result as a mutable data object carrying RID and CID together with
 * CDType, CName and the reply fields that also appear in ComplaintsInfo. IsNull is read-only and
 * can be set only through the bool constructor, so it stays false for instances made with the
 * parameterless one. The rest are plain get/set wrappers with no validation, each starting at its
 * type's default.
 */
using System;

namespace DradeZo.SiteFactory.Model.Government
{
    /// <summary>
    /// 投诉处理结果（PE_GV_ComplaintsResults）
    /// </summary>
    public class ComplaintsResultsInfo
    {
        /// <summary>
        /// 初始化 ComplaintsResultsInfo 类的新实例。
        /// </summary>
        public ComplaintsResultsInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public ComplaintsResultsInfo(bool isNull)
        {
            // Sole writer of m_IsNull; every other field is left at its default, so a placeholder
            // reports RID and CID as 0.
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

        private int m_RID;
        /// <summary>
        /// RID
        /// </summary>
        public int RID
        {
            get { return m_RID; }
            set { m_RID = value; }
        }

        private int m_CID;
        /// <summary>
        /// CID
        /// </summary>
        public int CID
        {
            get { return m_CID; }
            set { m_CID = value; }
        }

        private int m_CDType;
        /// <summary>
        /// CDType
        /// </summary>
        public int CDType
        {
            get { return m_CDType; }
            set { m_CDType = value; }
        }

        private string m_CName;
        /// <summary>
        /// CName
        /// </summary>
        public string CName
        {
            get { return m_CName; }
            set { m_CName = value; }
        }

        private int m_RAdminID;
        /// <summary>
        /// RAdminID
        /// </summary>
        public int RAdminID
        {
            get { return m_RAdminID; }
            set { m_RAdminID = value; }
        }

        private string m_RContent;
        /// <summary>
        /// RContent
        /// </summary>
        public string RContent
        {
            get { return m_RContent; }
            set { m_RContent = value; }
        }

        /// <summary>
        /// A string, unlike the int CState in ComplaintsInfo, so comparisons against it must be
        /// string-based.
        /// </summary>
        private string m_RState;
        /// <summary>
        /// RState
        /// </summary>
        public string RState
        {
            get { return m_RState; }
            set { m_RState = value; }
        }

        /// <summary>
        /// DateTime.MinValue until assigned, since a DateTime cannot be null.
        /// </summary>
        private DateTime m_RTime;
        /// <summary>
        /// RTime
        /// </summary>
        public DateTime RTime
        {
            get { return m_RTime; }
            set { m_RTime = value; }
        }

        #endregion
    }
}
