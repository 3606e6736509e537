namespace DradeZo.SiteFactory.Model.Contents
{
    /// <summary>
    /// 栏目节点
    /// </summary>
    public class NodeInfo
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

        private int m_ParentId;
        /// <summary>
        /// 父节点ID，根下的节点为 0
        /// </summary>
        public int ParentId
        {
            get { return m_ParentId; }
            set { m_ParentId = value; }
        }

        private string m_ParentPath;
        /// <summary>
        /// 各级父节点的ID，从根（0）起以逗号分隔，如 "0,3"
        /// </summary>
        public string ParentPath
        {
            get { return m_ParentPath; }
            set { m_ParentPath = value; }
        }

        #endregion
    }
}
