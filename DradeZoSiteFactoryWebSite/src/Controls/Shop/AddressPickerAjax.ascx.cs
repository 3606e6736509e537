/*
 * Shows a consignee summary (name, joined address, e-mail, phone, store code) in labels, using
 * values the hosting page assigns through public properties. These are plain fields, so Page_Load
 * sees only values set earlier in the same request, for instance as markup attributes or in the
 * parent page's Page_Load; values set later in the lifecycle never reach the labels. Page_Load
 * also records whether the current user is authenticated and builds a client-id prefix, keeping
 * both in protected fields. The IsShow* flags, IsShowConsigneeConfirm and SaveInfoPostUrl are
 * stored here but are not read by Page_Load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Web;

namespace DradeZo.SiteFactory.WebSite.Controls.Shop
{
    public class AddressPickerAjax : BaseUserControl
    {
        /// <summary>
        /// 是否显示收货人信息
        /// </summary>
        private bool m_isShowConsignee = true;
        /// <summary>
        /// 是否显示收货人地址
        /// </summary>
        private bool m_isShowAddress = true;
        /// <summary>
        /// 是否显示门店编码
        /// </summary>
        private bool m_isShowZipCode = true;
        /// <summary>
        /// 是否显示温馨提示
        /// </summary>
        private bool m_isShowTips = true;
        /// <summary>
        /// 是否显示联系电话
        /// </summary>
        private bool m_isShowTel = true;
        /// <summary>
        /// 是否显示更多信息
        /// </summary>
        private bool m_isShowButton = true;
      
        /// <summary>
        /// 控件ClientId
        /// </summary>
        protected string controlClientID = "";

        /// <summary>
        /// Set from the current identity on every request, postbacks included.
        /// </summary>
        protected bool m_isUserLogin;
        protected string defaultCountryList;
        protected string defaultProvinceList;
        protected string defaultCityList;
        protected string defaultAreaList;

        protected FloatingDialog FdAddress;
        protected Localize Localize2;
        protected Label lblConsigneeName;
        protected Localize Localize3;
        protected Label lblAddress;
        protected Localize Localize4;
        protected Label lblZipCode;
        protected Localize Localize5;
        protected Label lblTel;
        protected Localize Localize6;
        protected Label lblEmail;

        #region 参数

        /// <summary>
        /// 邮箱地址
        /// </summary>
        private string m_Email = "";
        

        /// <summary>
        /// 国家
        /// </summary>
        private string m_country = "";

        /// <summary>
        /// 省/直辖市
        /// </summary>
        private string m_province = "";

        /// <summary>
        /// 城市
        /// </summary>
        private string m_city = "";

        /// <summary>
        /// 区县
        /// </summary>
        private string m_area = "";

        /// <summary>
        /// 具体地址
        /// </summary>
        private string m_address = "";

        //门店编号
        private string m_zipcode = "";
        private string m_mobile = "";

        private string m_phone = "";
        /// <summary>
        /// 收货人
        /// </summary>
        private string m_consigneeName = "";

        /// <summary>
        /// 保存收货人信息时的post路径
        /// </summary>
        private string m_saveInfoPostUrl = "";

        /// <summary>
        /// 是否需要进行收货人确认
        /// </summary>
        private bool m_consigneeConfirm = true;

        #endregion

        #region 公共属性

        /// <summary>
        /// Email
        /// </summary>
        public string Email
        {
            set { m_Email = value; }
            get { return m_Email; }
        }
        /// <summary>
        /// 国家
        /// </summary>
        public string Country
        {
            set { m_country = value; }
            get { return m_country; }
        }
        /// <summary>
        /// 省/直辖市
        /// </summary>
        public string Province
        {
            set { m_province = value; }
            get { return m_province; }
        }
        /// <summary>
        /// 城市
        /// </summary>
        public string City
        {
            set { m_city = value; }
            get { return m_city; }
        }
        /// <summary>
        /// 区/县
        /// </summary>
        public string Area
        {
            set { m_area = value; }
            get { return m_area; }
        }

        /// <summary>
        /// 具体地址
        /// </summary>
        public string Address
        {
            set { m_address = value; }
            get { return m_address; }
        }

        /// <summary>
        /// 门店编号
        /// </summary>
        public string ZipCode
        {
            set { m_zipcode = value; }
            get { return m_zipcode; }
        }

        /// <summary>
        /// 手机
        /// </summary>
        public string Mobile
        {
            set { m_mobile = value; }
            get { return m_mobile; }
        }

        /// <summary>
        /// 电话
        /// </summary>
        public string Phone
        {
            set { m_phone = value; }
            get { return m_phone; }
        }

        /// <summary>
        /// 收货人
        /// </summary>
        public string ConsigneeName
        {
            set { m_consigneeName = value; }
            get { return m_consigneeName; }
        }
        /// <summary>
        /// 保存收货人信息时的post路径
        /// </summary>
        public string SaveInfoPostUrl
        {
            set { m_saveInfoPostUrl = value; }
            get { return m_saveInfoPostUrl; }
        }
        /// <summary>
        /// 是否需要进行收货人确认
        /// </summary>
        public bool IsShowConsigneeConfirm
        {
            // IsShowConsigneeConfirm reads and writes m_consigneeConfirm, which defaults to true.
            get { return m_consigneeConfirm; }
            set { m_consigneeConfirm = value; }
        }
        /// <summary>
        /// 是否显示收货人
        /// </summary>
        public bool IsShowConsignee
        {
            set { m_isShowConsignee = value; }
            get { return m_isShowConsignee; }
        }
        /// <summary>
        /// 是否显示收货人地址
        /// </summary>
        public bool IsShowAddress
        {
            set { m_isShowAddress = value; }
            get { return m_isShowAddress; }
        }
        /// <summary>
        /// 是否显示门店编码
        /// </summary>
        public bool IsShowZipCode
        {
            set { m_isShowZipCode = value; }
            get { return m_isShowZipCode; }
        }
        /// <summary>
        /// 是否显示温馨提示
        /// </summary>
        public bool IsShowTips
        {
            set { m_isShowTips = value; }
            get { return m_isShowTips; }
        }
        /// <summary>
        /// 是否显示联系电话
        /// </summary>
        public bool IsShowTel
        {
            set { m_isShowTel = value; }
            get { return m_isShowTel; }
        }
        /// <summary>
        /// 是否显示更多信息按钮
        /// </summary>
        public bool IsShowButton
        {
            set { m_isShowButton = value; }
            get { return m_isShowButton; }
        }

        #endregion

        /// <summary>
        /// 页面初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Recomputed on each request, not only on the first load.
            m_isUserLogin = PEContext.Current.User.Identity.IsAuthenticated;
            controlClientID = this.ClientID + base.ClientIDSeparator;
            // An empty name leaves the label with whatever text it already has instead of clearing
            // it; every value is HTML-encoded because it comes from the host and may hold markup
            // characters.
            if (!string.IsNullOrEmpty(m_consigneeName))
            {
                lblConsigneeName.Text = HttpUtility.HtmlEncode(m_consigneeName);
            }
            string address = "";
            // Country is written without a leading comma, and each later non-empty part adds ","
            // and then itself; empty parts are skipped, so A, B, "", D, E gives "A,B,D,E", using
            // ASCII commas unlike the AddressList row text.
            if (!string.IsNullOrEmpty(m_country))
                address = address + m_country;
            if (!string.IsNullOrEmpty(m_province))
                address = address + "," + m_province;
            if (!string.IsNullOrEmpty(m_city))
                address = address + "," + m_city;
            if (!string.IsNullOrEmpty(m_area))
                address = address + "," + m_area;
            if (!string.IsNullOrEmpty(m_address))
                address = address + "," + m_address;
            // The label is written only when at least one address part was present.
            if (!string.IsNullOrEmpty(address))
                lblAddress.Text = HttpUtility.HtmlEncode(address);
            if (!string.IsNullOrEmpty(m_Email))
                lblEmail.Text = HttpUtility.HtmlEncode(m_Email);
            // Either number alone is enough, and the two are always joined by one space, so "M"
            // and "" give "M ".
            if (!string.IsNullOrEmpty(m_mobile) || !string.IsNullOrEmpty(m_phone))
                lblTel.Text = HttpUtility.HtmlEncode(m_mobile + " " + m_phone);
            // The store code is shown as given, with no formatting beyond HTML encoding.
            if (!string.IsNullOrEmpty(m_zipcode))
                lblZipCode.Text = HttpUtility.HtmlEncode(m_zipcode);
        }
    }
}
