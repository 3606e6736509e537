/*
 * Carries one item of published government information: ids for its department, catalog and theme,
 * an index number, title, keywords, document number, abstract and body, timestamps for entry,
 * publication and update, a public-type code, an expiry flag, a status code and the inputer's
 * name. PublicCatalogId and ThemeId match the id properties of PublicCatalogInfo and
 * PublicInfoThemeInfo in name and type, but this class holds only the ints, not the related
 * objects. The bool constructor marks a not-found row through IsNull.
 */
using System;

namespace DradeZo.SiteFactory.Model.Government
{
    /// <summary>
    /// 政务公开信息（PE_GV_PublicInformation）
    /// </summary>
    public class PublicInformationInfo
    {
        /// <summary>
        /// 初始化 PublicInformationInfo 类的新实例。
        /// </summary>
        public PublicInformationInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public PublicInformationInfo(bool isNull)
        {
            // Set once here; IsNull has no setter, so later property writes cannot change it.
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

        private int m_Id;
        /// <summary>
        /// Id
        /// </summary>
        public int Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        private int m_DepartmentId;
        /// <summary>
        /// 部门ID
        /// </summary>
        public int DepartmentId
        {
            get { return m_DepartmentId; }
            set { m_DepartmentId = value; }
        }

        /// <summary>
        /// A zero PublicCatalogId or ThemeId is what an instance reports when the caller never
        /// assigned one; the class does not distinguish that from an explicit 0.
        /// </summary>
        private int m_PublicCatalogId;
        /// <summary>
        /// PublicCatalogID
        /// </summary>
        public int PublicCatalogId
        {
            get { return m_PublicCatalogId; }
            set { m_PublicCatalogId = value; }
        }

        private int m_ThemeId;
        /// <summary>
        /// ThemeID
        /// </summary>
        public int ThemeId
        {
            get { return m_ThemeId; }
            set { m_ThemeId = value; }
        }

        private string m_IndexNumber;
        /// <summary>
        /// IndexNumber
        /// </summary>
        public string IndexNumber
        {
            get { return m_IndexNumber; }
            set { m_IndexNumber = value; }
        }

        private string m_Title;
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }

        /// <summary>
        /// Keyword is one string; any splitting into separate keywords happens outside this class.
        /// </summary>
        private string m_Keyword;
        /// <summary>
        /// 关键字
        /// </summary>
        public string Keyword
        {
            get { return m_Keyword; }
            set { m_Keyword = value; }
        }

        private string m_DocumentNumber;
        /// <summary>
        /// DocumentNumber
        /// </summary>
        public string DocumentNumber
        {
            get { return m_DocumentNumber; }
            set { m_DocumentNumber = value; }
        }

        private string m_Abstract;
        /// <summary>
        /// Abstract
        /// </summary>
        public string Abstract
        {
            get { return m_Abstract; }
            set { m_Abstract = value; }
        }

        /// <summary>
        /// InputTime, PublicTime and UpdateTime are non-nullable, so each reads DateTime.MinValue
        /// until set, and no ordering between them is enforced.
        /// </summary>
        private DateTime m_InputTime;
        /// <summary>
        /// 录入时间
        /// </summary>
        public DateTime InputTime
        {
            get { return m_InputTime; }
            set { m_InputTime = value; }
        }

        private DateTime m_PublicTime;
        /// <summary>
        /// PublicTime
        /// </summary>
        public DateTime PublicTime
        {
            get { return m_PublicTime; }
            set { m_PublicTime = value; }
        }

        private string m_Content;
        /// <summary>
        /// 内容
        /// </summary>
        public string Content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        /// <summary>
        /// PublicType and Status are bare ints rather than enums, so any code value is accepted.
        /// </summary>
        private int m_PublicType;
        /// <summary>
        /// PublicType
        /// </summary>
        public int PublicType
        {
            get { return m_PublicType; }
            set { m_PublicType = value; }
        }

        /// <summary>
        /// IsExpired is a stored flag, not computed from PublicTime or any other date, so it
        /// changes only when a caller sets it.
        /// </summary>
        private bool m_IsExpired;
        /// <summary>
        /// IsExpired
        /// </summary>
        public bool IsExpired
        {
            get { return m_IsExpired; }
            set { m_IsExpired = value; }
        }

        private int m_Status;
        /// <summary>
        /// 状态
        /// </summary>
        public int Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        /// <summary>
        /// Inputer is free text with no check against a list of users.
        /// </summary>
        private string m_Inputer;
        /// <summary>
        /// 录入者
        /// </summary>
        public string Inputer
        {
            get { return m_Inputer; }
            set { m_Inputer = value; }
        }

        private DateTime m_UpdateTime;
        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime
        {
            get { return m_UpdateTime; }
            set { m_UpdateTime = value; }
        }

        #endregion
    }
}
