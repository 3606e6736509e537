/*
 * Holds one task-distribution record as a mutable data object that ties a TaskId to a ProposalId
 * and DepartmentId and carries office, people, deadline and contact text for the task. IsNull has
 * no setter and is fixed by whichever constructor runs: false by default, or the value passed to
 * the bool constructor. All other properties are plain wrappers over private fields, so names and
 * phone text are stored as given and both dates stay DateTime.MinValue until assigned.
 */
using System;

namespace DradeZo.SiteFactory.Model.Government
{
    /// <summary>
    /// 任务分派（PE_GV_DistributeTasks）
    /// </summary>
    public class DistributeTasksInfo
    {
        /// <summary>
        /// 初始化 DistributeTasksInfo 类的新实例。
        /// </summary>
        public DistributeTasksInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public DistributeTasksInfo(bool isNull)
        {
            // Only assignment of the flag; the remaining fields keep their defaults, so a
            // placeholder has TaskId 0 and null strings.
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

        private int m_TaskId;
        /// <summary>
        /// TaskID
        /// </summary>
        public int TaskId
        {
            get { return m_TaskId; }
            set { m_TaskId = value; }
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

        private int m_DepartmentId;
        /// <summary>
        /// 部门ID
        /// </summary>
        public int DepartmentId
        {
            get { return m_DepartmentId; }
            set { m_DepartmentId = value; }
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
        /// Not set automatically at construction; it reads DateTime.MinValue unless a caller
        /// assigns it.
        /// </summary>
        private DateTime m_InputTime;
        /// <summary>
        /// 录入时间
        /// </summary>
        public DateTime InputTime
        {
            get { return m_InputTime; }
            set { m_InputTime = value; }
        }

        /// <summary>
        /// Held as one string, as are PartnerOffice, LeaderCharge and Contractors; this class does
        /// no splitting or joining of their contents.
        /// </summary>
        private string m_ContractorsOffice;
        /// <summary>
        /// ContractorsOffice
        /// </summary>
        public string ContractorsOffice
        {
            get { return m_ContractorsOffice; }
            set { m_ContractorsOffice = value; }
        }

        private string m_PartnerOffice;
        /// <summary>
        /// PartnerOffice
        /// </summary>
        public string PartnerOffice
        {
            get { return m_PartnerOffice; }
            set { m_PartnerOffice = value; }
        }

        private string m_LeaderCharge;
        /// <summary>
        /// LeaderCharge
        /// </summary>
        public string LeaderCharge
        {
            get { return m_LeaderCharge; }
            set { m_LeaderCharge = value; }
        }

        private string m_Contractors;
        /// <summary>
        /// Contractors
        /// </summary>
        public string Contractors
        {
            get { return m_Contractors; }
            set { m_Contractors = value; }
        }

        /// <summary>
        /// Independent of InputTime; the setter accepts any value, including one earlier than
        /// InputTime.
        /// </summary>
        private DateTime m_Timelimit;
        /// <summary>
        /// Timelimit
        /// </summary>
        public DateTime Timelimit
        {
            get { return m_Timelimit; }
            set { m_Timelimit = value; }
        }

        /// <summary>
        /// A free-form string with no format check.
        /// </summary>
        private string m_Telphone;
        /// <summary>
        /// Telphone
        /// </summary>
        public string Telphone
        {
            get { return m_Telphone; }
            set { m_Telphone = value; }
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
