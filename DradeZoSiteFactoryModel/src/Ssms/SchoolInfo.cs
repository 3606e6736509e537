namespace DradeZo.SiteFactory.Model.Ssms
{
    /// <summary>
    /// 学校
    /// </summary>
    public class SchoolInfo
    {
        /// <summary>
        /// 初始化 SchoolInfo 类的新实例。
        /// </summary>
        public SchoolInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例；没有调用方读取这一标志，各属性保持默认值。
        /// </summary>
        public SchoolInfo(bool isNull)
        {
        }

        #region 属性

        private int m_SchoolId;
        /// <summary>
        /// 学校ID
        /// </summary>
        public int SchoolId
        {
            get { return m_SchoolId; }
            set { m_SchoolId = value; }
        }

        private string m_SchoolName;
        /// <summary>
        /// 学校名称
        /// </summary>
        public string SchoolName
        {
            get { return m_SchoolName; }
            set { m_SchoolName = value; }
        }

        private string m_Description;
        /// <summary>
        /// 学校简介
        /// </summary>
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        private string m_SchoolCode;
        /// <summary>
        /// 学校标识码
        /// </summary>
        public string SchoolCode
        {
            get { return m_SchoolCode; }
            set { m_SchoolCode = value; }
        }

        private int m_OrderId;
        /// <summary>
        /// 排序ID
        /// </summary>
        public int OrderId
        {
            get { return m_OrderId; }
            set { m_OrderId = value; }
        }

        private bool m_Disabled;
        /// <summary>
        /// 禁用标志（学校列表与 GetSchoolList 只列出值为 true 的学校）
        /// </summary>
        public bool Disabled
        {
            get { return m_Disabled; }
            set { m_Disabled = value; }
        }

        #endregion
    }
}
