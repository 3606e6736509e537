/*
 * Admin page listing one member's purchases. On first load it builds the title from the UserName,
 * Year and Month query values; the rows come from the grid's data source.
 */
using System;
using System.Web;
using System.Web.UI;
using DradeZo.Framework.Controls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 会员购物清单
    /// </summary>
    public class MemberOrderliness : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected System.Web.UI.WebControls.Label LblTitle;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvMemberOrderliness;
        protected System.Web.UI.WebControls.ObjectDataSource OdsMemberOrderliness;

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                string username = RequestString("UserName");
                string year = RequestString("Year");
                string month = RequestString("Month");
                // Without a user name, the title label keeps its declared text.
                if (!string.IsNullOrEmpty(username))
                {
                    // Year and month are used only together; if either is missing, the title names
                    // just the user. Each query value is HTML-encoded before it reaches the label.
                    if (string.IsNullOrEmpty(year) || string.IsNullOrEmpty(month))
                    {
                        LblTitle.Text = HttpUtility.HtmlEncode(username) + " 购物清单";
                    }
                    else
                    {
                        LblTitle.Text = HttpUtility.HtmlEncode(username) + " " + HttpUtility.HtmlEncode(year) + "年" + HttpUtility.HtmlEncode(month) + "月购物清单";
                    }
                }

            }
        }
    }
}
