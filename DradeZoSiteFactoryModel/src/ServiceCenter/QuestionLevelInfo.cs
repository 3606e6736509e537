/*
 * Describes one question level: its name, a sort position and the number of site coins a question
 * at that level takes. It is a plain serializable record. IsNull is set only through the bool
 * constructor, to mark a lookup that found nothing.
 */
using System;

namespace DradeZo.SiteFactory.Model.ServiceCenter
{
    /// <summary>
    /// 问题级别（PE_SC_QuestionLevel）
    /// </summary>
    [Serializable]
    public class QuestionLevelInfo
    {
        /// <summary>
        /// 初始化 QuestionLevelInfo 类的新实例。
        /// </summary>
        public QuestionLevelInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public QuestionLevelInfo(bool isNull)
        {
            // This is the only writer of m_IsNull; default construction gives false.
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此级别）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_LevelId;
        /// <summary>
        /// 级别ID
        /// </summary>
        public int LevelId
        {
            get { return m_LevelId; }
            set { m_LevelId = value; }
        }

        private string m_LevelName;
        /// <summary>
        /// 级别名称
        /// </summary>
        public string LevelName
        {
            get { return m_LevelName; }
            set { m_LevelName = value; }
        }

        /// <summary>
        /// Any int is accepted here, including zero or a negative number. The property itself
        /// neither charges nor refunds coins.
        /// </summary>
        private int m_Value;
        /// <summary>
        /// 占用的站点币
        /// </summary>
        public int Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        /// <summary>
        /// This is a sort key, not an order number, and nothing enforces unique values across
        /// levels.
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

        #endregion
    }
}
