/*
 * Admin invoice list with tab-style filters; each administrator's last choice is kept in a cookie.
 * Both the first load and ShowBookmarks go through BindInvoiceItem. It marks the active tab,
 * stores the filter in HdnType, writes the cookie and rebinds the grid from page one.
 */
using System;
using System.Web;
using System.Web.UI;
using DradeZo.Framework.Controls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 发票列表
    /// </summary>
    public class InvoiceItemList : AdminPage
    {
        /// <summary>
        /// Cookie name built per admin, e.g. admin name ops gives ops_InvoiceItemList_ShowType, so
        /// admins sharing a browser keep separate choices.
        /// </summary>
        private string m_AdminShowType;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitAll;
        protected System.Web.UI.WebControls.LinkButton LinkAll;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral Litds;
        protected System.Web.UI.WebControls.LinkButton Linkds;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral Litpf;
        protected System.Web.UI.WebControls.LinkButton Linkpf;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral Litzf;
        protected System.Web.UI.WebControls.LinkButton Linkzf;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvInvoice;
        protected System.Web.UI.WebControls.HiddenField HdnType;
        protected System.Web.UI.WebControls.ObjectDataSource OdsInvoice;

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            m_AdminShowType = PEContext.Current.Admin.AdminName + "_InvoiceItemList_ShowType";
            if ( !Page.IsPostBack )
            {

                HttpCookie objCookie = Request.Cookies[m_AdminShowType];
                if ( objCookie != null )
                {
                    // A saved choice is restored on first load; without one, only the All tab is
                    // marked and no rebind happens here.
                    BindInvoiceItem(DataConverter.CLng(objCookie.Value));
                }
                else
                {
                    LitAll.Text = "id=\"current\"";
                }
            }
        }

        /// <summary>
        /// 类型单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ShowBookmarks(object sender, EventArgs e)
        {
            LinkButton lkd = (LinkButton)sender;
            // The clicked link button's CommandArgument holds the type code.
            BindInvoiceItem(DataConverter.CLng(lkd.CommandArgument));

        }

        private void BindInvoiceItem(int argument)
        {
            // All markers are cleared first, so exactly one tab is marked for codes 0, 3, 4 and 5.
            // Any other code leaves none marked but is still stored and bound.
            LitAll.Text = string.Empty;
            Litds.Text = string.Empty;
            Litpf.Text = string.Empty;
            Litzf.Text = string.Empty;
            string strCurrent = "id=\"current\"";


            switch (argument)
            {
                case 0:
                    LitAll.Text = strCurrent;
                    break;
                case 3:
                    Litds.Text = strCurrent;
                    break;
                case 4:
                    Litpf.Text = strCurrent;
                    break;
                case 5:
                    Litzf.Text = strCurrent;
                    break;
            }
            HdnType.Value = argument.ToString();
           
                HttpCookie objCookie = Request.Cookies[m_AdminShowType];
                // The request cookie is reused when present, else created; no expiry is set, so it
                // lasts for the browser session.
                if ( objCookie == null )
                {
                    objCookie = new HttpCookie(m_AdminShowType, argument.ToString());
                }
                else
                {
                    objCookie.Value = argument.ToString();
                }
                Response.Cookies.Add(objCookie);

            // Returns to page one so a smaller filtered result is not shown from a page past its
            // end.
            EgvInvoice.PageIndex = 0;
            EgvInvoice.DataBind();
        }

        /// <summary>
        /// 获取发票类型
        /// </summary>
        /// <param name="invoiceType">发票类型</param>
        /// <returns></returns>
        protected string GetInvoiceType(int invoiceType)
        {
            return Invoice.GetInvoiceType(invoiceType);
        }
    }
}
