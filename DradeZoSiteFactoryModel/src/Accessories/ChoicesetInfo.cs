/*
 * Data holder for one dictionary option set attached to a table field. All of its options are
 * packed into the single FieldValue string, and the isNull constructor marks a missing set.
 */
namespace DradeZo.SiteFactory.Model.Accessories
{
    /// <summary>
    /// 数据字典中一个字段的选项集（PE_Dictionary）
    /// </summary>
    public class ChoicesetInfo
    {
        /// <summary>
        /// 初始化 ChoicesetInfo 类的新实例。
        /// </summary>
        public ChoicesetInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public ChoicesetInfo(bool isNull)
        {
            m_IsNull = isNull;
        }

        #region 属性

        /// <summary>
        /// Settable only through the constructor.
        /// </summary>
        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此记录）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        /// <summary>
        /// Identifies the option set itself; TableName and FieldName say which field it serves.
        /// </summary>
        private int m_FieldId;
        /// <summary>
        /// 选项集ID
        /// </summary>
        public int FieldId
        {
            get { return m_FieldId; }
            set { m_FieldId = value; }
        }

        private string m_Title;
        /// <summary>
        /// 选项集名称
        /// </summary>
        public string Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }

        private string m_TableName;
        /// <summary>
        /// 所属表名
        /// </summary>
        public string TableName
        {
            get { return m_TableName; }
            set { m_TableName = value; }
        }

        private string m_FieldName;
        /// <summary>
        /// 所属字段名
        /// </summary>
        public string FieldName
        {
            get { return m_FieldName; }
            set { m_FieldName = value; }
        }

        /// <summary>
        /// Options are positional: in a string with three $-separated items they get values 0, 1
        /// and 2. Reordering or removing an item therefore changes the value of every item after
        /// it.
        /// </summary>
        private string m_FieldValue;
        /// <summary>
        /// 选项：各项以 $ 分隔，每项为“文本|是否启用|是否默认”，项的序号（从 0 起）为它的值
        /// </summary>
        public string FieldValue
        {
            get { return m_FieldValue; }
            set { m_FieldValue = value; }
        }

        #endregion
    }
}
