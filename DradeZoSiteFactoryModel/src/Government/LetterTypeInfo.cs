namespace DradeZo.SiteFactory.Model.Government
{
    /// <summary>
    /// 信件类别（PE_GV_LetterType）
    /// </summary>
    public class LetterTypeInfo
    {
        /// <summary>
        /// 初始化 LetterTypeInfo 类的新实例。
        /// </summary>
        public LetterTypeInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public LetterTypeInfo(bool isNull)
        {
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

        private int m_LetterTypeId;
        /// <summary>
        /// ID
        /// </summary>
        public int LetterTypeId
        {
            get { return m_LetterTypeId; }
            set { m_LetterTypeId = value; }
        }

        private string m_LetterTypeName;
        /// <summary>
        /// LetterTypeName
        /// </summary>
        public string LetterTypeName
        {
            get { return m_LetterTypeName; }
            set { m_LetterTypeName = value; }
        }

        #endregion
    }
}
