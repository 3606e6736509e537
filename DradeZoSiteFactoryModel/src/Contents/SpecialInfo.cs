/*
 * Holds one special topic as a serializable record, linked to its category by SpecialCategoryId
 * and carrying its own list page settings. The parameterless constructor builds a blank record,
 * and the bool constructor flags a lookup that found nothing. Properties store what they are given
 * with no checks, so the category link is only as valid as the caller makes it.
 */
using System;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.Contents
{
    /// <summary>
    /// 专题（PE_Specials）
    /// </summary>
    [Serializable]
    public class SpecialInfo
    {
        /// <summary>
        /// 初始化 SpecialInfo 类的新实例。
        /// </summary>
        public SpecialInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public SpecialInfo(bool isNull)
        {
            // The only way to set IsNull. The remaining fields keep 0, false or null, so check
            // IsNull rather than testing SpecialId for 0.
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

        private int m_SpecialId;
        /// <summary>
        /// 专题ID
        /// </summary>
        public int SpecialId
        {
            get { return m_SpecialId; }
            set { m_SpecialId = value; }
        }

        private string m_SpecialName;
        /// <summary>
        /// 专题名称
        /// </summary>
        public string SpecialName
        {
            get { return m_SpecialName; }
            set { m_SpecialName = value; }
        }

        /// <summary>
        /// Matches SpecialCategoryInfo.SpecialCategoryId and is 0 when left unset.
        /// </summary>
        private int m_SpecialCategoryId;
        /// <summary>
        /// 所属专题类别ID
        /// </summary>
        public int SpecialCategoryId
        {
            get { return m_SpecialCategoryId; }
            set { m_SpecialCategoryId = value; }
        }

        private string m_SpecialDir;
        /// <summary>
        /// 专题目录
        /// </summary>
        public string SpecialDir
        {
            get { return m_SpecialDir; }
            set { m_SpecialDir = value; }
        }

        /// <summary>
        /// Kept apart from SpecialDir and SpecialName, and nothing here checks that it is unique.
        /// </summary>
        private string m_SpecialIdentifier;
        /// <summary>
        /// 专题标识
        /// </summary>
        public string SpecialIdentifier
        {
            get { return m_SpecialIdentifier; }
            set { m_SpecialIdentifier = value; }
        }

        private int m_OrderId;
        /// <summary>
        /// 排序
        /// </summary>
        public int OrderId
        {
            get { return m_OrderId; }
            set { m_OrderId = value; }
        }

        /// <summary>
        /// IsCreateListPage, ListPageSavePathType and ListPagePostfix mirror the fields of the same
        /// names on NodeInfo, using the same ListPagePathType enum. The flag starts false and the
        /// enum at its zero value.
        /// </summary>
        private bool m_IsCreateListPage;
        /// <summary>
        /// 是否生成列表页
        /// </summary>
        public bool IsCreateListPage
        {
            get { return m_IsCreateListPage; }
            set { m_IsCreateListPage = value; }
        }

        private ListPagePathType m_ListPageSavePathType;
        /// <summary>
        /// 列表页的保存位置
        /// </summary>
        public ListPagePathType ListPageSavePathType
        {
            get { return m_ListPageSavePathType; }
            set { m_ListPageSavePathType = value; }
        }

        private string m_ListPagePostfix;
        /// <summary>
        /// 列表页的扩展名
        /// </summary>
        public string ListPagePostfix
        {
            get { return m_ListPagePostfix; }
            set { m_ListPagePostfix = value; }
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
