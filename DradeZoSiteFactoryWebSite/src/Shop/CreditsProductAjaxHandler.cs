/*
 * Answers AJAX posts for the credits shop with an indented UTF-8 XML document. Page_Load resets
 * the response, opens a shared XmlTextWriter and a root element, and dispatches on the posted
 * action value to one helper that writes child elements. It then closes the document and ends the
 * response. An unknown or missing action returns an empty root.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Xml;
using System.Text;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Shop
{
    /// <summary>
    /// 积分商城产品异步处理页
    /// </summary>
    public class CreditsProductAjaxHandler : BasePage
    {
        /// <summary>
        /// Shared by Page_Load and the helpers; it must be opened, with the root element started,
        /// before any helper writes to it.
        /// </summary>
        public XmlTextWriter XmlResponseWriter;
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Clear();
            Response.Buffer = true;
            Response.Charset = "utf-8";
            Response.ContentEncoding = Encoding.GetEncoding("utf-8");
            Response.ContentType = "text/xml";
            //初始化输出流和变量
            this.XmlResponseWriter = new XmlTextWriter(HttpContext.Current.Response.OutputStream, Encoding.UTF8);
            this.XmlResponseWriter.Formatting = Formatting.Indented;
            this.XmlResponseWriter.Indentation = 4;
            this.XmlResponseWriter.WriteStartDocument();
            this.XmlResponseWriter.WriteStartElement("root", "");
            // Both helpers write inside the root element opened above.
            switch (Request.Form["action"])
            {

                case "loadCreditProductList":
                    LoadCreditProductList();
                    break;
                case "checkLogin":
                    CheckLogin();
                    break;
            }

            this.XmlResponseWriter.WriteEndElement();
            this.XmlResponseWriter.WriteEndDocument();
            this.XmlResponseWriter.Close();
            Response.End();
        }

        private void CheckLogin()
        {
            // Anonymous callers get only status false; signed-in callers also get their user name
            // and their UserExp value reported as UserCredits.
            if (PEContext.Current.User.Identity.IsAuthenticated == false)
            {
                this.XmlResponseWriter.WriteElementString("status", "false");
                return;
            }
            this.XmlResponseWriter.WriteElementString("status", "true");
            this.XmlResponseWriter.WriteElementString("UserName", PEContext.Current.User.UserName);
            this.XmlResponseWriter.WriteElementString("UserCredits", PEContext.Current.User.UserInfo.UserExp.ToString());
        }
        /// <summary>
        /// 加载积分商城商品
        /// </summary>
        private void LoadCreditProductList()
        {
            // currentPage is zero-based and defaults to 0, and pageSize defaults to 2; the start
            // offset is currentPage × pageSize, so page 2 with size 10 starts at item 20.
            int currentPage = DataConverter.CLng(Request.Form["currentPage"], 0);
            int pageSize = DataConverter.CLng(Request.Form["pageSize"], 2);
            IList<PresentInfo> list = Present.GetCreditProductList(currentPage * pageSize, pageSize);
            int total = Present.GetPresentTotal();
            this.XmlResponseWriter.WriteStartElement("CreditProducts", "");
            foreach (PresentInfo info in list)
            {

                this.XmlResponseWriter.WriteStartElement("CreditProduct");

                this.XmlResponseWriter.WriteElementString("ProductID", info.PresentId.ToString());
                this.XmlResponseWriter.WriteElementString("ProductName", info.PresentName);
                this.XmlResponseWriter.WriteElementString("NeedCredits", info.NeedCredits.ToString());
                this.XmlResponseWriter.WriteElementString("ProductIntro", info.PresentIntro);
                this.XmlResponseWriter.WriteElementString("ProductThumb", info.PresentThumb);
                this.XmlResponseWriter.WriteEndElement();
            }
            // Written after the items, inside CreditProducts, as the overall number of presents
            // rather than the count on this page.
            this.XmlResponseWriter.WriteElementString("CreditsProductCount", total.ToString());

            this.XmlResponseWriter.WriteEndElement();
        }
    }
}
