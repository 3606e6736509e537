/*
 * On the first load, reads the service phone number from the Config/PhoneNum element of
 * ~/Config/Question.Config and shows it in LblMessage; postbacks skip the file read.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;

namespace DradeZo.SiteFactory.WebSite.Controls
{
    public class ServiceCenterInfomation : System.Web.UI.UserControl
    {
        protected Localize Localize1;
        protected Localize Localize2;
        protected Label LblMessage;
        protected Localize Localize3;
        protected Localize Localize4;
        protected Localize Localize5;
        protected Localize Localize6;
        protected Localize Localize7;
        protected Localize Localize8;
        protected Localize Localize9;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                XmlDocument xml = new XmlDocument();
                xml.Load(Server.MapPath("~/Config/Question.Config"));
                // SelectSingleNode returns null when the element is absent, so a config file
                // without Config/PhoneNum makes this line throw.
                LblMessage.Text = xml.SelectSingleNode("Config/PhoneNum").InnerText;
            }
        }
    }
}
