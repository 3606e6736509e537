/*
 * Holds one special-topic category as a serializable record: id, name, directory, static page
 * switch and extension, sort order and description. The parameterless constructor builds a blank
 * record. The bool constructor marks a record the data layer did not find.
 */
using System;

namespace DradeZo.SiteFactory.Model.Contents
{
    /// <summary>
    /// 专题类别（PE_SpecialCategory）
    /// </summary>
    [Serializable]
    public class SpecialCategoryInfo
    {
        /// <summary>
        /// 初始化 SpecialCategoryInfo 类的新实例。
        /// </summary>
        public SpecialCategoryInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public SpecialCategoryInfo(bool isNull)
        {
            // IsNull has no setter, so this is its only way in. All other fields stay at 0, false
            // or null.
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

        private int m_SpecialCategoryId;
        /// <summary>
        /// 专题类别ID
        /// </summary>
        public int SpecialCategoryId
        {
            get { return m_SpecialCategoryId; }
            set { m_SpecialCategoryId = value; }
        }

        private string m_SpecialCategoryName;
        /// <summary>
        /// 专题类别名称
        /// </summary>
        public string SpecialCategoryName
        {
            get { return m_SpecialCategoryName; }
            set { m_SpecialCategoryName = value; }
        }

        private string m_SpecialCategoryDir;
        /// <summary>
        /// 专题类别目录
        /// </summary>
        public string SpecialCategoryDir
        {
            get { return m_SpecialCategoryDir; }
            set { m_SpecialCategoryDir = value; }
        }

        /// <summary>
        /// PagePostfix is stored separately from this flag. Both start unset (false and null), and
        /// neither is validated, so an extension is kept exactly as given, with or without a dot.
        /// </summary>
        private bool m_IsCreateHtml;
        /// <summary>
        /// 是否生成静态页
        /// </summary>
        public bool IsCreateHtml
        {
            get { return m_IsCreateHtml; }
            set { m_IsCreateHtml = value; }
        }

        private string m_PagePostfix;
        /// <summary>
        /// 静态页的扩展名
        /// </summary>
        public string PagePostfix
        {
            get { return m_PagePostfix; }
            set { m_PagePostfix = value; }
        }

        /// <summary>
        /// SpecialInfo records point back here through SpecialCategoryId. OrderId sorts categories
        /// and has no uniqueness rule here, so two categories can share a value.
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

        private string m_Description;
        /// <summary>
        /// 说明
        /// </summary>
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        #endregion
    }
}
