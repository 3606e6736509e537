/*
 * Adjusts the sales summary grid on each request. InfoType NoDeliver hides columns 3 and 4, and
 * any other value hides column 5.
 */
using System;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 汇总货物销售情况
    /// </summary>
    public partial class SaleCount : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string infoType = RequestString("InfoType");//获取统计类型

            // The indexes are positions in GdvSaleCount.Columns, so reordering the grid's columns
            // changes which ones get hidden.
            if (infoType == "NoDeliver")
            {
                //查看统计尚未发货货物情况页
                GdvSaleCount.Columns[3].Visible = false;
                GdvSaleCount.Columns[4].Visible = false;
            }
            else
            {
                //查看统计已发货货物情况页
                GdvSaleCount.Columns[5].Visible = false;//隐藏未发货数据列
            }
        }
    }

}
