/*
 * Names a saved score query and records its owner. Since the whole object is serialized into the
 * SelectCondition column, adding or renaming properties changes what is stored.
 */
namespace DradeZo.SiteFactory.Model.Ssms
{
    /// <summary>
    /// 保存的成绩查询条件（整个对象序列化后存入 SelectCondition 列）
    /// </summary>
    public class ScoreSelectInfo
    {
        #region 属性

        private int m_SelectID;
        /// <summary>
        /// 查询条件ID
        /// </summary>
        public int SelectID
        {
            get { return m_SelectID; }
            set { m_SelectID = value; }
        }

        private string m_SelectName;
        /// <summary>
        /// 查询条件名称
        /// </summary>
        public string SelectName
        {
            get { return m_SelectName; }
            set { m_SelectName = value; }
        }

        /// <summary>
        /// Owner is a plain string, and this class does not check it against any account.
        /// </summary>
        private string m_Owner;
        /// <summary>
        /// 所有者
        /// </summary>
        public string Owner
        {
            get { return m_Owner; }
            set { m_Owner = value; }
        }

        #endregion
    }
}
