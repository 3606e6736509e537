/*
 * Holds one producer record as a serializable set of settable values that the class neither
 * computes nor checks. The parameterless constructor gives an ordinary blank record. The bool
 * constructor lets a caller build a placeholder whose IsNull flag marks a missing row. A
 * placeholder carries the same defaults as a fresh record (zero numbers, null strings, null dates
 * and false flags), so IsNull must be tested before the other values are trusted.
 */
using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 厂商（PE_Producer）
    /// </summary>
    [Serializable]
    public class ProducerInfo
    {
        /// <summary>
        /// 初始化 ProducerInfo 类的新实例。
        /// </summary>
        public ProducerInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public ProducerInfo(bool isNull)
        {
            // IsNull has no setter, so this is the only place the flag is set, and whether the
            // instance stands for a missing record is fixed at construction. Passing false gives
            // the same state as the parameterless constructor.
            m_IsNull = isNull;
        }

        #region 属性

        /// <summary>
        /// Defaults to false, so instances made with the parameterless constructor report a real
        /// record.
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
        /// Zero until assigned. The class accepts zero and negative ids, so a zero here can belong
        /// to an unsaved record or to a placeholder.
        /// </summary>
        private int m_ProducerId;
        /// <summary>
        /// 厂商ID
        /// </summary>
        public int ProducerId
        {
            get { return m_ProducerId; }
            set { m_ProducerId = value; }
        }

        private string m_ProducerName;
        /// <summary>
        /// 厂商名称
        /// </summary>
        public string ProducerName
        {
            get { return m_ProducerName; }
            set { m_ProducerName = value; }
        }

        private string m_ProducerShortName;
        /// <summary>
        /// 厂商简称
        /// </summary>
        public string ProducerShortName
        {
            get { return m_ProducerShortName; }
            set { m_ProducerShortName = value; }
        }

        /// <summary>
        /// Stored as a bare int and not checked against any list of allowed values. An unassigned
        /// instance reports 0.
        /// </summary>
        private int m_ProducerType;
        /// <summary>
        /// 厂商类型（数据字典 PE_Producer.ProducerType 的选项值）
        /// </summary>
        public int ProducerType
        {
            get { return m_ProducerType; }
            set { m_ProducerType = value; }
        }

        /// <summary>
        /// The string is stored as given. This class does not join it with any directory or check
        /// that the file exists.
        /// </summary>
        private string m_ProducerPhoto;
        /// <summary>
        /// 厂商照片（相对于上传目录）
        /// </summary>
        public string ProducerPhoto
        {
            get { return m_ProducerPhoto; }
            set { m_ProducerPhoto = value; }
        }

        /// <summary>
        /// Nullable, so an unknown founding date stays null instead of falling back to
        /// DateTime.MinValue. LastUseTime works the same way.
        /// </summary>
        private DateTime? m_BirthDay;
        /// <summary>
        /// 创立日期
        /// </summary>
        public DateTime? BirthDay
        {
            get { return m_BirthDay; }
            set { m_BirthDay = value; }
        }

        private string m_Address;
        /// <summary>
        /// 地址
        /// </summary>
        public string Address
        {
            get { return m_Address; }
            set { m_Address = value; }
        }

        private string m_Postcode;
        /// <summary>
        /// 邮编
        /// </summary>
        public string Postcode
        {
            get { return m_Postcode; }
            set { m_Postcode = value; }
        }

        private string m_Phone;
        /// <summary>
        /// 电话
        /// </summary>
        public string Phone
        {
            get { return m_Phone; }
            set { m_Phone = value; }
        }

        private string m_Fax;
        /// <summary>
        /// 传真
        /// </summary>
        public string Fax
        {
            get { return m_Fax; }
            set { m_Fax = value; }
        }

        private string m_Email;
        /// <summary>
        /// 电子邮件
        /// </summary>
        public string Email
        {
            get { return m_Email; }
            set { m_Email = value; }
        }

        private string m_Homepage;
        /// <summary>
        /// 主页
        /// </summary>
        public string Homepage
        {
            get { return m_Homepage; }
            set { m_Homepage = value; }
        }

        private string m_ProducerIntro;
        /// <summary>
        /// 厂商简介
        /// </summary>
        public string ProducerIntro
        {
            get { return m_ProducerIntro; }
            set { m_ProducerIntro = value; }
        }

        private DateTime? m_LastUseTime;
        /// <summary>
        /// 最后使用时间
        /// </summary>
        public DateTime? LastUseTime
        {
            get { return m_LastUseTime; }
            set { m_LastUseTime = value; }
        }

        /// <summary>
        /// Passed, OnTop, IsElite and Hits start as false, false, false and 0 and are independent,
        /// so setting one never changes another.
        /// </summary>
        private bool m_Passed;
        /// <summary>
        /// 是否已审核
        /// </summary>
        public bool Passed
        {
            get { return m_Passed; }
            set { m_Passed = value; }
        }

        private bool m_OnTop;
        /// <summary>
        /// 是否固顶
        /// </summary>
        public bool OnTop
        {
            get { return m_OnTop; }
            set { m_OnTop = value; }
        }

        private bool m_IsElite;
        /// <summary>
        /// 是否推荐
        /// </summary>
        public bool IsElite
        {
            get { return m_IsElite; }
            set { m_IsElite = value; }
        }

        private int m_Hits;
        /// <summary>
        /// 点击数
        /// </summary>
        public int Hits
        {
            get { return m_Hits; }
            set { m_Hits = value; }
        }

        #endregion
    }
}
