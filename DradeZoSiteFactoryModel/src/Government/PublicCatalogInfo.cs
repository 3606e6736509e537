/*
 * Describes one node in a tree of public-affairs catalogs: its id and name, the parent id, root id
 * and depth that place it in the tree, the ArrChild and ParentPath strings, a sort order, the
 * owning department and several number fields. The class only stores these values; it keeps no
 * links between nodes and does not check that ParentID, RootID, Depth and ParentPath agree. The
 * bool constructor marks a record the data layer could not find.
 */
namespace DradeZo.SiteFactory.Model.Government
{
    /// <summary>
    /// 政务公开目录（PE_GV_PublicCatalog）
    /// </summary>
    public class PublicCatalogInfo
    {
        /// <summary>
        /// 初始化 PublicCatalogInfo 类的新实例。
        /// </summary>
        public PublicCatalogInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public PublicCatalogInfo(bool isNull)
        {
            // This is the only assignment of the flag; a default-constructed catalog reports
            // IsNull as false.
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

        private int m_PublicCatalogId;
        /// <summary>
        /// ID
        /// </summary>
        public int PublicCatalogId
        {
            get { return m_PublicCatalogId; }
            set { m_PublicCatalogId = value; }
        }

        private string m_PublicCatalogName;
        /// <summary>
        /// PublicCatalogName
        /// </summary>
        public string PublicCatalogName
        {
            get { return m_PublicCatalogName; }
            set { m_PublicCatalogName = value; }
        }

        /// <summary>
        /// ParentID, RootID and Depth are independent ints, so changing a node's place in the tree
        /// means setting each of them, and the path strings, separately; none is recomputed from
        /// the others.
        /// </summary>
        private int m_ParentID;
        /// <summary>
        /// 父级ID
        /// </summary>
        public int ParentID
        {
            get { return m_ParentID; }
            set { m_ParentID = value; }
        }

        private int m_RootID;
        /// <summary>
        /// RootID
        /// </summary>
        public int RootID
        {
            get { return m_RootID; }
            set { m_RootID = value; }
        }

        private int m_Depth;
        /// <summary>
        /// Depth
        /// </summary>
        public int Depth
        {
            get { return m_Depth; }
            set { m_Depth = value; }
        }

        /// <summary>
        /// ArrChild and ParentPath are plain strings; this class neither builds nor parses them.
        /// </summary>
        private string m_ArrChild;
        /// <summary>
        /// ArrChild
        /// </summary>
        public string ArrChild
        {
            get { return m_ArrChild; }
            set { m_ArrChild = value; }
        }

        private string m_ParentPath;
        /// <summary>
        /// ParentPath
        /// </summary>
        public string ParentPath
        {
            get { return m_ParentPath; }
            set { m_ParentPath = value; }
        }

        /// <summary>
        /// OrderId is stored as given; ties or gaps between siblings are not resolved here.
        /// </summary>
        private int m_OrderId;
        /// <summary>
        /// 排序
        /// </summary>
        public int OrderId
        {
            get { return m_OrderId; }
            set { m_OrderId = value; }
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

        private string m_Number;
        /// <summary>
        /// 编号
        /// </summary>
        public string Number
        {
            get { return m_Number; }
            set { m_Number = value; }
        }

        /// <summary>
        /// Year and SerialNumber are strings, unlike MeetingInfo's int Year, so any text form,
        /// including leading zeros, is kept.
        /// </summary>
        private string m_Year;
        /// <summary>
        /// Year
        /// </summary>
        public string Year
        {
            get { return m_Year; }
            set { m_Year = value; }
        }

        private string m_SerialNumber;
        /// <summary>
        /// SerialNumber
        /// </summary>
        public string SerialNumber
        {
            get { return m_SerialNumber; }
            set { m_SerialNumber = value; }
        }

        #endregion
    }
}
