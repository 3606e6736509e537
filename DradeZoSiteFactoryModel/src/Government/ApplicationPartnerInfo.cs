/*
 * Holds one partner-application record as a mutable data object: each property reads and writes
 * its own private backing field with no validation, conversion or change tracking, so whatever a
 * caller assigns is returned unchanged. No constructor is declared, so a new instance starts with
 * the language defaults: zero for the integer IDs, false for IsApprove, null for the strings and
 * DateTime.MinValue for both timestamps.
 */
using System;

namespace DradeZo.SiteFactory.Model.Government
{
    /// <summary>
    /// 申请表的合作单位（PE_GV_ApplicationPartner）
    /// </summary>
    public class ApplicationPartnerInfo
    {
        #region 属性

        private int m_Id;
        /// <summary>
        /// Id
        /// </summary>
        public int Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        private int m_TaskId;
        /// <summary>
        /// TaskID
        /// </summary>
        public int TaskId
        {
            get { return m_TaskId; }
            set { m_TaskId = value; }
        }

        private string m_Reason;
        /// <summary>
        /// Reason
        /// </summary>
        public string Reason
        {
            get { return m_Reason; }
            set { m_Reason = value; }
        }

        private DateTime m_ApplyTime;
        /// <summary>
        /// ApplyTime
        /// </summary>
        public DateTime ApplyTime
        {
            get { return m_ApplyTime; }
            set { m_ApplyTime = value; }
        }

        /// <summary>
        /// Defaults to false, so a newly created instance reads as not approved until a caller sets
        /// it; nothing here ties this flag to Approver or ApproveTime.
        /// </summary>
        private bool m_IsApprove;
        /// <summary>
        /// IsApprove
        /// </summary>
        public bool IsApprove
        {
            get { return m_IsApprove; }
            set { m_IsApprove = value; }
        }

        private string m_Approver;
        /// <summary>
        /// Approver
        /// </summary>
        public string Approver
        {
            get { return m_Approver; }
            set { m_Approver = value; }
        }

        /// <summary>
        /// Remains DateTime.MinValue until assigned, since DateTime is a value type and cannot hold
        /// null.
        /// </summary>
        private DateTime m_ApproveTime;
        /// <summary>
        /// ApproveTime
        /// </summary>
        public DateTime ApproveTime
        {
            get { return m_ApproveTime; }
            set { m_ApproveTime = value; }
        }

        private int m_DepartmentId;
        /// <summary>
        /// 部门ID
        /// </summary>
        public int DepartmentId
        {
            get { return m_DepartmentId; }
            set { m_DepartmentId = value; }
        }

        #endregion
    }
}
