/*
 * Holds a single proposal through its life cycle: ids for its category, meeting and handling
 * department, its number, title, index number, content and origin, a deadline, the people
 * responsible, an instructions step, an approval step, a GVProposalStatus and a public flag. All
 * of these are independent get/set pairs, so the class does not tie the status to whether the
 * instruction or approval fields are filled in. ProposalEvaluationInfo and ProposerInfo each carry
 * an int ProposalId of the same name. A data layer that finds no row can return this built with
 * true so IsNull reports the gap.
 */
using System;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.Government
{
    /// <summary>
    /// 提案（PE_GV_Proposal）
    /// </summary>
    public class ProposalInfo
    {
        /// <summary>
        /// 初始化 ProposalInfo 类的新实例。
        /// </summary>
        public ProposalInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public ProposalInfo(bool isNull)
        {
            // Assigned once here; IsNull exposes it read-only, so an instance built as a found
            // record cannot later be switched to empty.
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

        /// <summary>
        /// ProposalId and ProposalNumber are separate ints; nothing here derives one from the other
        /// or keeps them equal.
        /// </summary>
        private int m_ProposalId;
        /// <summary>
        /// ID
        /// </summary>
        public int ProposalId
        {
            get { return m_ProposalId; }
            set { m_ProposalId = value; }
        }

        private int m_CategoryId;
        /// <summary>
        /// CategoryID
        /// </summary>
        public int CategoryId
        {
            get { return m_CategoryId; }
            set { m_CategoryId = value; }
        }

        private int m_MeetingId;
        /// <summary>
        /// MeetingID
        /// </summary>
        public int MeetingId
        {
            get { return m_MeetingId; }
            set { m_MeetingId = value; }
        }

        private int m_ProposalNumber;
        /// <summary>
        /// ProposalNumber
        /// </summary>
        public int ProposalNumber
        {
            get { return m_ProposalNumber; }
            set { m_ProposalNumber = value; }
        }

        private string m_ProposalTitle;
        /// <summary>
        /// ProposalTitle
        /// </summary>
        public string ProposalTitle
        {
            get { return m_ProposalTitle; }
            set { m_ProposalTitle = value; }
        }

        private string m_IndexNumber;
        /// <summary>
        /// IndexNumber
        /// </summary>
        public string IndexNumber
        {
            get { return m_IndexNumber; }
            set { m_IndexNumber = value; }
        }

        private string m_Content;
        /// <summary>
        /// 内容
        /// </summary>
        public string Content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        private string m_ProposalOrigin;
        /// <summary>
        /// ProposalOrigin
        /// </summary>
        public string ProposalOrigin
        {
            get { return m_ProposalOrigin; }
            set { m_ProposalOrigin = value; }
        }

        /// <summary>
        /// Timelimit is a non-nullable DateTime, so an unset deadline cannot be told apart from one
        /// set to DateTime.MinValue; LetterHistoryInfo uses DateTime? for its TargetDate instead.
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
        /// DepartmentId is a plain int; 0 is what a proposal built without assigning it reports.
        /// </summary>
        private int m_DepartmentId;
        /// <summary>
        /// 部门ID
        /// </summary>
        public int DepartmentId
        {
            get { return m_DepartmentId; }
            set { m_DepartmentId = value; }
        }

        private string m_ReplyContact;
        /// <summary>
        /// ReplyContact
        /// </summary>
        public string ReplyContact
        {
            get { return m_ReplyContact; }
            set { m_ReplyContact = value; }
        }

        /// <summary>
        /// IsReserch defaults to false when the record is built without setting it.
        /// </summary>
        private bool m_IsReserch;
        /// <summary>
        /// IsReserch
        /// </summary>
        public bool IsReserch
        {
            get { return m_IsReserch; }
            set { m_IsReserch = value; }
        }

        /// <summary>
        /// Inputer and InputTime are not filled automatically; InputTime stays DateTime.MinValue if
        /// never set.
        /// </summary>
        private string m_Inputer;
        /// <summary>
        /// 录入者
        /// </summary>
        public string Inputer
        {
            get { return m_Inputer; }
            set { m_Inputer = value; }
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

        private string m_Superintendent;
        /// <summary>
        /// Superintendent
        /// </summary>
        public string Superintendent
        {
            get { return m_Superintendent; }
            set { m_Superintendent = value; }
        }

        private string m_Dutyofficer;
        /// <summary>
        /// Dutyofficer
        /// </summary>
        public string Dutyofficer
        {
            get { return m_Dutyofficer; }
            set { m_Dutyofficer = value; }
        }

        /// <summary>
        /// Level is a bare int with no bounds, so any ranking or grade scheme lives outside this
        /// class.
        /// </summary>
        private int m_Level;
        /// <summary>
        /// Level
        /// </summary>
        public int Level
        {
            get { return m_Level; }
            set { m_Level = value; }
        }

        /// <summary>
        /// IsApprove, Approver, ApproverOpinion and ApproveTime are set independently; nothing here
        /// requires the approver fields when IsApprove is true, or clears them when it is false.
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

        /// <summary>
        /// The instructions trio mirrors the approval trio below: a person, an opinion text and a
        /// DateTime that reads DateTime.MinValue until assigned.
        /// </summary>
        private string m_InstructionsPerson;
        /// <summary>
        /// InstructionsPerson
        /// </summary>
        public string InstructionsPerson
        {
            get { return m_InstructionsPerson; }
            set { m_InstructionsPerson = value; }
        }

        private string m_InstructionsOpinion;
        /// <summary>
        /// InstructionsOpinion
        /// </summary>
        public string InstructionsOpinion
        {
            get { return m_InstructionsOpinion; }
            set { m_InstructionsOpinion = value; }
        }

        private DateTime m_InstructionsTime;
        /// <summary>
        /// InstructionsTime
        /// </summary>
        public DateTime InstructionsTime
        {
            get { return m_InstructionsTime; }
            set { m_InstructionsTime = value; }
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

        private string m_ApproverOpinion;
        /// <summary>
        /// ApproverOpinion
        /// </summary>
        public string ApproverOpinion
        {
            get { return m_ApproverOpinion; }
            set { m_ApproverOpinion = value; }
        }

        private DateTime m_ApproveTime;
        /// <summary>
        /// ApproveTime
        /// </summary>
        public DateTime ApproveTime
        {
            get { return m_ApproveTime; }
            set { m_ApproveTime = value; }
        }

        /// <summary>
        /// Status uses GVProposalStatus, so an unset instance holds that enum's zero value, and
        /// out-of-range integers cast to the enum are stored unchanged.
        /// </summary>
        private GVProposalStatus m_Status;
        /// <summary>
        /// 状态
        /// </summary>
        public GVProposalStatus Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        /// <summary>
        /// IsPublic starts false, so a proposal is not flagged public until a caller sets it.
        /// </summary>
        private bool m_IsPublic;
        /// <summary>
        /// 是否公开
        /// </summary>
        public bool IsPublic
        {
            get { return m_IsPublic; }
            set { m_IsPublic = value; }
        }

        #endregion
    }
}
