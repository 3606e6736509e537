/*
 * Sets the heading for the category sales ranking page. When both Year and Month query values are
 * present, they appear in the title as a year-and-month ranking; otherwise a plain ranking title
 * is used.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using DradeZo.SiteFactory.Enumerations;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class CategorySaleroom : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                string Year = RequestString("Year");
                string Month = RequestString("Month");
                if (!string.IsNullOrEmpty(Year) && !string.IsNullOrEmpty(Month))
                {
                    // The raw query values are HTML-encoded because Label text is rendered as
                    // markup.
                    LblTitle.Text = HttpUtility.HtmlEncode(Year) + "年" + HttpUtility.HtmlEncode(Month) + "月商品类别销售额排名";
                }
                else
                {
                    LblTitle.Text = "商品类别销售额排名";
                }
            }
        }
    }
}
