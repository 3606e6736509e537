/*
 * Pairs a help-category number with its name. Unlike the sibling record classes it declares no
 * constructor and no IsNull flag, so only the implicit parameterless constructor exists and every
 * instance looks like a real record.
 */
namespace DradeZo.SiteFactory.Model.Official
{
    /// <summary>
    /// 系统帮助分类（PE_HelpCategory）
    /// </summary>
    public class HelpCategoryInfo
    {
        #region 属性

        private int m_CategoryId;
        /// <summary>
        /// CategoryID
        /// </summary>
        public int CategoryId
        {
            get { return m_CategoryId; }
            set { m_CategoryId = value; }
        }

        private string m_CategoryName;
        /// <summary>
        /// 分类名称
        /// </summary>
        public string CategoryName
        {
            get { return m_CategoryName; }
            set { m_CategoryName = value; }
        }

        #endregion
    }
}
