/*
 * Holds one reply-letter record as a set of values that can each be changed. Every property except
 * IsNull is a plain get/set pair over its own private field, with no validation, conversion or
 * cross-checking between fields. A caller can build an empty instance and fill in the setters, or
 * use the bool constructor to get an instance whose IsNull flag marks that no record was found.
 * ProposalId and DepartmentId are bare integers, not references to other objects.
 */
namespace DradeZo.SiteFactory.Model.Government
{
    /// <summary>
    /// 答复函（PE_GV_ReplyLetter）
    /// </summary>
    public class ReplyLetterInfo
    {
        /// <summary>
        /// 初始化 ReplyLetterInfo 类的新实例。
        /// </summary>
        public ReplyLetterInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public ReplyLetterInfo(bool isNull)
        {
            // This is the only place m_IsNull is written, so the flag is fixed at construction.
            // The other fields keep their defaults (0 for ints, null for strings) unless they are
            // set afterwards.
            m_IsNull = isNull;
        }

        #region 属性

        /// <summary>
        /// The parameterless constructor leaves this false, so an instance made that way reads as a
        /// real record even before any property is assigned.
        /// </summary>
        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录
        /// </summary>
        public bool IsNull
        {
            // There is no setter, so code that needs a placeholder must create it with the bool
            // constructor rather than change the flag later.
            get { return m_IsNull; }
        }

        private int m_Id;
        /// <summary>
        /// Id
        /// </summary>
        public int Id
        {
            get { return m_Id; }
            set { m_Id = value; }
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

        private string m_IndexNumber;
        /// <summary>
        /// IndexNumber
        /// </summary>
        public string IndexNumber
        {
            get { return m_IndexNumber; }
            set { m_IndexNumber = value; }
        }

        /// <summary>
        /// Kept as a raw int: the class gives no meaning to particular values and accepts any
        /// number, including negatives.
        /// </summary>
        private int m_ResultType;
        /// <summary>
        /// ResultType
        /// </summary>
        public int ResultType
        {
            get { return m_ResultType; }
            set { m_ResultType = value; }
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

        private string m_ResponsiblePerson;
        /// <summary>
        /// ResponsiblePerson
        /// </summary>
        public string ResponsiblePerson
        {
            get { return m_ResponsiblePerson; }
            set { m_ResponsiblePerson = value; }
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

        private string m_ContractorsTelphone;
        /// <summary>
        /// ContractorsTelphone
        /// </summary>
        public string ContractorsTelphone
        {
            get { return m_ContractorsTelphone; }
            set { m_ContractorsTelphone = value; }
        }

        private string m_Partner;
        /// <summary>
        /// Partner
        /// </summary>
        public string Partner
        {
            get { return m_Partner; }
            set { m_Partner = value; }
        }

        private string m_PartnerTelphone;
        /// <summary>
        /// PartnerTelphone
        /// </summary>
        public string PartnerTelphone
        {
            get { return m_PartnerTelphone; }
            set { m_PartnerTelphone = value; }
        }

        #endregion
    }
}
