/*
 * Lists a user's saved addresses in a repeater and gives each row display text plus a click script
 * that hands the address back to the opening window. Page_Load takes the user from the UserName
 * request value, or else the current user. On the first load it reads that user's contact e-mail
 * before binding, because RptAddress_OnItemDataBound reads m_Email for every row. Each row's
 * script posts the joined fields to the parent page under the event target AddressList_PostBack,
 * then closes the window.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Controls
{
    public class AddressList : BaseUserControl
    {
    
        private int m_ShowOptions;

        private string m_Email;

        protected Repeater RptAddress;


        protected void Page_Load(object sender, EventArgs e)
        {
            string UserName = RequestString("UserName");
            if (string.IsNullOrEmpty(UserName))
            {
                UserName = PEContext.Current.User.UserName;
            }
            if (!Page.IsPostBack)
            {
                // Must run before DataBind, because the ItemDataBound handler fires inside
                // DataBind and copies m_Email into every row.
                m_Email = Contacter.GetContacterByUserName(UserName).Email;
                RptAddress.DataSource = Address.GetAddressListByUserName(UserName);
                RptAddress.DataBind();
            }
        }

        //设置快捷操作按钮 生成JS
        protected void RptAddress_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator rows carry no AddressInfo, so only data rows are
            // filled.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                AddressInfo AdrInfo = (AddressInfo)e.Item.DataItem;
                string JsData;
                // Ten fields are joined by "$$$" in a fixed order, with the e-mail last, and this
                // order and separator form the postback argument.
                JsData = AdrInfo.Country + "$$$" + AdrInfo.Province + "$$$" + AdrInfo.City + "$$$" + AdrInfo.Area + "$$$" + AdrInfo.ZipCode + "$$$" + AdrInfo.Address + "$$$" + AdrInfo.ConsigneeName + "$$$" + AdrInfo.HomePhone + "$$$" + AdrInfo.Mobile + "$$$" + m_Email;
                //获取
                Literal LitAddress = (Literal)e.Item.FindControl("LitAddress");
                Literal LitPhone = (Literal)e.Item.FindControl("LitPhone");
                Literal LitMail = (Literal)e.Item.FindControl("LitMail");
                Literal LitOnClick = (Literal)e.Item.FindControl("LitOnClick");
                LitMail.Text = HttpUtility.HtmlEncode(m_Email);
                // An empty City is dropped together with its separator, so parts A, B, "", D, E
                // give "A，B，D，E"; the other parts always appear.
                LitAddress.Text = HttpUtility.HtmlEncode(AdrInfo.Country + "，" + AdrInfo.Province + "，" + (string.IsNullOrEmpty(AdrInfo.City) ? "" : (AdrInfo.City + "，")) + AdrInfo.Area + "，" + AdrInfo.Address);
                LitPhone.Text = HttpUtility.HtmlEncode((string.IsNullOrEmpty(AdrInfo.Mobile) ? "" : (AdrInfo.Mobile + "，")) + AdrInfo.HomePhone);
                // JavaScriptStringEncode escapes quotes and backslashes so the joined data stays
                // inside the JavaScript string literal.
                LitOnClick.Text = "parent.__doPostBack(\"AddressList_PostBack\",\"" + HttpUtility.JavaScriptStringEncode(JsData) + "\");" + "window.close();";
            }
        }

        public int ShowOptions
        {
            get { return m_ShowOptions; }
            set { m_ShowOptions = value; }
        }
    }
}
