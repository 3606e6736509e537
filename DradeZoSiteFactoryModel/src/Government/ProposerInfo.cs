/*
 * Pairs a ProposalId with a CommitteeId as two settable ints, with no other data, no explicit
 * constructor and no IsNull flag, so a proposal linked to several committee ids needs one instance
 * per pair.
 */
namespace DradeZo.SiteFactory.Model.Government
{
    /// <summary>
    /// 提案人（PE_GV_Proposer）
    /// </summary>
    public class ProposerInfo
    {
        #region 属性

        private int m_ProposalId;
        /// <summary>
        /// ProposalID
        /// </summary>
        public int ProposalId
        {
            get { return m_ProposalId; }
            set { m_ProposalId = value; }
        }

        private int m_CommitteeId;
        /// <summary>
        /// CommitteeID
        /// </summary>
        public int CommitteeId
        {
            get { return m_CommitteeId; }
            set { m_CommitteeId = value; }
        }

        #endregion
    }
}
