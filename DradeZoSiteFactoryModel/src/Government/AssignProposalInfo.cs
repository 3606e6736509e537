/*
 * Carries one proposal-assignment record between layers as a plain mutable object whose properties
 * each wrap a private field with no checks. The class keeps no link between its values: setting
 * IsFinish does not stamp FinishTime, and the three DateTime fields are independent of each other.
 * With no declared constructor, every field starts at its type's default.
 */
using System;

namespace DradeZo.SiteFactory.Model.Government
{
    /// <summary>
    /// 提案交办（PE_GV_AssignProposal）
    /// </summary>
    public class AssignProposalInfo
    {
        #region 属性

        private int m_AssignId;
        /// <summary>
        /// AssignID
        /// </summary>
        public int AssignId
        {
            get { return m_AssignId; }
            set { m_AssignId = value; }
        }

        private int m_ProposalId;
        /// <summary>
        /// ProposalID
        /// </summary>
        public int ProposalId
        {
            get { return m_ProposalId; }
            set { m_ProposalId = value; }
        }

        /// <summary>
        /// An unconstrained int whose default is zero; the class does not restrict which values may
        /// be stored.
        /// </summary>
        private int m_AssignIdType;
        /// <summary>
        /// AssignIdType
        /// </summary>
        public int AssignIdType
        {
            get { return m_AssignIdType; }
            set { m_AssignIdType = value; }
        }

        private DateTime m_UndertakeTime;
        /// <summary>
        /// UndertakeTime
        /// </summary>
        public DateTime UndertakeTime
        {
            get { return m_UndertakeTime; }
            set { m_UndertakeTime = value; }
        }

        private DateTime m_Timelimit;
        /// <summary>
        /// Timelimit
        /// </summary>
        public DateTime Timelimit
        {
            get { return m_Timelimit; }
            set { m_Timelimit = value; }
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

        /// <summary>
        /// Defaults to false; FinishTime keeps DateTime.MinValue until a caller assigns it
        /// separately, so a caller that marks an assignment finished must set both properties.
        /// </summary>
        private bool m_IsFinish;
        /// <summary>
        /// IsFinish
        /// </summary>
        public bool IsFinish
        {
            get { return m_IsFinish; }
            set { m_IsFinish = value; }
        }

        private DateTime m_FinishTime;
        /// <summary>
        /// FinishTime
        /// </summary>
        public DateTime FinishTime
        {
            get { return m_FinishTime; }
            set { m_FinishTime = value; }
        }

        #endregion
    }
}
