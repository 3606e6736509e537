/*
 * Records one out-of-stock request: who asked (member id, e-mail, mobile, IP), which product and
 * attributes, how many, when, and whether the arrival e-mail and text message have been sent. It
 * is a plain serializable record of get/set pass-throughs. Unlike the other shop records here, it
 * has no IsNull flag and no bool constructor.
 */
using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 缺货登记（PE_OutOfStockLog）
    /// </summary>
    [Serializable]
    public class OutOfStockLogInfo
    {
        /// <summary>
        /// 初始化 OutOfStockLogInfo 类的新实例。
        /// </summary>
        public OutOfStockLogInfo()
        {
        }

        #region 属性

        private int m_ID;
        /// <summary>
        /// 登记ID
        /// </summary>
        public int ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        /// <summary>
        /// None of the string fields here has an initializer, so Email, Mobile, IP and Property
        /// stay null until they are assigned, unlike the string.Empty defaults in OrderItemInfo.
        /// </summary>
        private string m_Email;
        /// <summary>
        /// 电子邮件
        /// </summary>
        public string Email
        {
            get { return m_Email; }
            set { m_Email = value; }
        }

        private int m_UserId;
        /// <summary>
        /// 会员ID（游客为 0）
        /// </summary>
        public int UserId
        {
            get { return m_UserId; }
            set { m_UserId = value; }
        }

        private string m_Mobile;
        /// <summary>
        /// 手机
        /// </summary>
        public string Mobile
        {
            get { return m_Mobile; }
            set { m_Mobile = value; }
        }

        private int m_ProductId;
        /// <summary>
        /// 商品ID
        /// </summary>
        public int ProductId
        {
            get { return m_ProductId; }
            set { m_ProductId = value; }
        }

        private int m_OrderNum;
        /// <summary>
        /// 需要的数量
        /// </summary>
        public int OrderNum
        {
            get { return m_OrderNum; }
            set { m_OrderNum = value; }
        }

        private DateTime m_InputTime;
        /// <summary>
        /// 登记时间
        /// </summary>
        public DateTime InputTime
        {
            get { return m_InputTime; }
            set { m_InputTime = value; }
        }

        private string m_IP;
        /// <summary>
        /// 登记者的IP
        /// </summary>
        public string IP
        {
            get { return m_IP; }
            set { m_IP = value; }
        }

        /// <summary>
        /// EmailStatus and MobileStatus are separate ints rather than bools, so one notice can be
        /// marked sent while the other is still pending; the class accepts any int value.
        /// </summary>
        private int m_EmailStatus;
        /// <summary>
        /// 到货邮件是否已发送（1 已发送）
        /// </summary>
        public int EmailStatus
        {
            get { return m_EmailStatus; }
            set { m_EmailStatus = value; }
        }

        private int m_MobileStatus;
        /// <summary>
        /// 到货短信是否已发送（1 已发送）
        /// </summary>
        public int MobileStatus
        {
            get { return m_MobileStatus; }
            set { m_MobileStatus = value; }
        }

        private string m_Property;
        /// <summary>
        /// 商品属性
        /// </summary>
        public string Property
        {
            get { return m_Property; }
            set { m_Property = value; }
        }

        #endregion
    }
}
