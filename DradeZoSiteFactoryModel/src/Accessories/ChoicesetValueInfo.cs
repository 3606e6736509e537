/*
 * One option unpacked from a ChoicesetInfo.FieldValue item: its text, its positional value, and
 * its enabled and default flags.
 */
namespace DradeZo.SiteFactory.Model.Accessories
{
    /// <summary>
    /// 选项集中的一个选项
    /// </summary>
    public class ChoicesetValueInfo
    {
        /// <summary>
        /// 初始化 ChoicesetValueInfo 类的新实例。
        /// </summary>
        public ChoicesetValueInfo()
        {
        }

        #region 属性

        private string m_DataTextField;
        /// <summary>
        /// 选项的文本
        /// </summary>
        public string DataTextField
        {
            get { return m_DataTextField; }
            set { m_DataTextField = value; }
        }

        /// <summary>
        /// Comes from the option's position, not from its text: the third item in the set has value
        /// 2, even if an earlier item is disabled.
        /// </summary>
        private int m_DataValueField;
        /// <summary>
        /// 选项的值（它在选项集中的序号，从 0 起）
        /// </summary>
        public int DataValueField
        {
            get { return m_DataValueField; }
            set { m_DataValueField = value; }
        }

        /// <summary>
        /// A disabled option still keeps its position and value.
        /// </summary>
        private bool m_IsEnable;
        /// <summary>
        /// 是否启用
        /// </summary>
        public bool IsEnable
        {
            get { return m_IsEnable; }
            set { m_IsEnable = value; }
        }

        private bool m_IsDefault;
        /// <summary>
        /// 是否为默认选项
        /// </summary>
        public bool IsDefault
        {
            get { return m_IsDefault; }
            set { m_IsDefault = value; }
        }

        #endregion
    }
}
