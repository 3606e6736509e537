/*
 * Holds one mood-vote scheme as a serializable record: an id, a name, all options packed into one
 * string, an enabled flag and a members-only flag. Each property reads and writes its backing
 * field with no check, so a new instance has MoodId 0, null strings and false flags.
 */
using System;

namespace DradeZo.SiteFactory.Model.Contents
{
    /// <summary>
    /// 心情指数方案（PE_MoodScheme）
    /// </summary>
    [Serializable]
    public class MoodSchemeInfo
    {
        #region 属性

        private int m_MoodId;
        /// <summary>
        /// 方案ID
        /// </summary>
        public int MoodId
        {
            get { return m_MoodId; }
            set { m_MoodId = value; }
        }

        private string m_MoodName;
        /// <summary>
        /// 方案名称
        /// </summary>
        public string MoodName
        {
            get { return m_MoodName; }
            set { m_MoodName = value; }
        }

        /// <summary>
        /// Two options would be stored as "Happy|happy.gif$$$Sad|sad.gif". Splitting on $$$ gives
        /// the options in order, and MoodInfo's M0 to M19 give twenty count slots matched by option
        /// position.
        /// </summary>
        private string m_MoodOption;
        /// <summary>
        /// 选项，"名称|图标" 以 $$$ 连接
        /// </summary>
        public string MoodOption
        {
            get { return m_MoodOption; }
            set { m_MoodOption = value; }
        }

        private bool m_MoodStatus;
        /// <summary>
        /// 是否启用
        /// </summary>
        public bool MoodStatus
        {
            get { return m_MoodStatus; }
            set { m_MoodStatus = value; }
        }

        private bool m_IsOnlyMember;
        /// <summary>
        /// 是否只允许会员投票
        /// </summary>
        public bool IsOnlyMember
        {
            get { return m_IsOnlyMember; }
            set { m_IsOnlyMember = value; }
        }

        #endregion
    }
}
