/*
 * Fills in each data row of the online-visitor grid. It shows a one-based row number and the time
 * on site as minutes and seconds. It also shows the visited page, cut to 40 characters, with the
 * full address kept as the tooltip.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.Analytics;
using DradeZo.SiteFactory.Model.Analytics;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Analytics
{
    public partial class ShowOnline : DynamicPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void EgvOnLine_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var olinfo = e.Row.DataItem as StatOnlineInfo;
                if (olinfo != null)
                {
                    var strdowntime = string.Empty; //用户已经访问的时间	
                    var ltime = (DateTime.Now - olinfo.OnTime);//用户访问的时间间隔
                    // Hours are folded into minutes but days are dropped, so 1h 5m 7s gives 65.
                    var ltmp = ltime.Hours * 60 + ltime.Minutes; //用户呆在网站上的分钟数
                    // When the visit is under a minute, the minutes part is left out.
                    if (ltmp != 0)
                    {
                        strdowntime = strdowntime + ltmp.ToString() + "'"; //返回分钟数
                    }
                    // Pads seconds to two digits, so 65 minutes 7 seconds renders as 65'07" and a
                    // 7-second visit as 07".
                    if (ltime.Seconds < 10)
                        strdowntime += "0";
                    strdowntime = strdowntime + ltime.Seconds.ToString() + "\"";
                    // RowIndex is zero-based, so the first row shows 1.
                    e.Row.Cells[0].Text = (e.Row.RowIndex + 1).ToString(); //在线序号
                    e.Row.Cells[4].Text = strdowntime; //在线时间
                    var hulUrl = e.Row.FindControl("HlnkUrl") as HyperLink; //在线页面
                    // An address of exactly 40 characters also gets an ellipsis.
                    if (olinfo.UserPage.Length >= 40)
                    {
                        hulUrl.Text = HttpUtility.HtmlEncode(olinfo.UserPage.Substring(0, 40)) + "...";
                    }
                    else
                    {
                        hulUrl.Text = HttpUtility.HtmlEncode(olinfo.UserPage);
                    }
                    hulUrl.ToolTip = olinfo.UserPage;
                }
            }
        }
    }
}
