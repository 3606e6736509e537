/*
 * Sets the heading of the category sales ranking page, naming the year and month from the query
 * string when both are present.
 */
using System;
using System.Web;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class CategorySaleroom : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                string year = RequestString("Year");
                string month = RequestString("Month");

                if (!string.IsNullOrEmpty(year)&&!string.IsNullOrEmpty(month))
                {
                    // Query values are HTML-encoded because the label writes its text unescaped.
                    LblTitle.Text = HttpUtility.HtmlEncode(year) + "年" + HttpUtility.HtmlEncode(month) + "月商品类别销售额排名";
                }
                else
                {
                    LblTitle.Text = "商品类别销售额排名";
                }
            }
        }
    }
}
