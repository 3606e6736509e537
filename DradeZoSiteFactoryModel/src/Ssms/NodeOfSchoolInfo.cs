/*
 * Describes one node of a school's organization tree. It links to its parent through ParentId and
 * carries a code and a sort position.
 */
namespace DradeZo.SiteFactory.Model.Ssms
{
    /// <summary>
    /// 学校组织结构
    /// </summary>
    public class NodeOfSchoolInfo
    {
        #region 属性

        private int m_NodeId;
        /// <summary>
        /// 节点ID
        /// </summary>
        public int NodeId
        {
            get { return m_NodeId; }
            set { m_NodeId = value; }
        }

        private string m_NodeName;
        /// <summary>
        /// 节点名称
        /// </summary>
        public string NodeName
        {
            get { return m_NodeName; }
            set { m_NodeName = value; }
        }

        private string m_Description;
        /// <summary>
        /// 说明
        /// </summary>
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        /// <summary>
        /// The tree is formed only through this ID; nothing here holds child nodes. The unset value
        /// is 0.
        /// </summary>
        private int m_ParentId;
        /// <summary>
        /// 父节点ID
        /// </summary>
        public int ParentId
        {
            get { return m_ParentId; }
            set { m_ParentId = value; }
        }

        /// <summary>
        /// An int, unlike GradeCode which is a string, so codes with leading zeros or letters
        /// cannot be held here.
        /// </summary>
        private int m_NodeCode;
        /// <summary>
        /// 节点代码
        /// </summary>
        public int NodeCode
        {
            get { return m_NodeCode; }
            set { m_NodeCode = value; }
        }

        /// <summary>
        /// Defaults to 0 when not set, so unsorted nodes all share that position.
        /// </summary>
        private int m_OrderId;
        /// <summary>
        /// 排序ID
        /// </summary>
        public int OrderId
        {
            get { return m_OrderId; }
            set { m_OrderId = value; }
        }

        #endregion
    }
}
