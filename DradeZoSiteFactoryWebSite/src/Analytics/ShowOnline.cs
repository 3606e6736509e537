/*
 * Formats each data row of the online-visitor grid as it is bound, while Page_Load does nothing.
 * For each visitor the handler writes the row index into the first cell and the time elapsed since
 * OnTime into the fifth cell. It also sets the HlnkUrl link text to the HTML-encoded visited page,
 * shortened when long, with the full page as its tooltip.
 */
using System;
using System.Data;
using System.Web;

using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.Analytics;
using DradeZo.SiteFactory.Model.Analytics;

namespace DradeZo.SiteFactory.WebSite.Analytics
{
    public class ShowOnline : DynamicPage
    {
        protected HtmlForm form1;
        protected ExtendedGridView EgvOnLine;
        protected ObjectDataSource ObjOnline;
        protected Localize Localize1;
        protected Localize Localize2;
        protected Localize Localize3;

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
        protected void EgvOnLine_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow )
            {
                StatOnlineInfo statOnlineInfo = e.Row.DataItem as StatOnlineInfo;
                if (statOnlineInfo != null)
                {
                    string StayTime = string.Empty;

                    TimeSpan ts = DateTime.Now - statOnlineInfo.OnTime;
                    // Only the hours and minutes of the span count toward the minute total; for
                    // example, 1 h 5 min 7 s gives 65.
                    int Minutes = ts.Hours * 60 + ts.Minutes;

                    // The minute part is left out when zero, and seconds are padded to two digits,
                    // so 65 min 7 s shows 65'07" and 7 s alone shows 07".
                    if(Minutes!=0)
                    {
                        StayTime = StayTime + Minutes.ToString() + "'";
                    }

                    if(ts.Seconds<10)
                    {
                        StayTime += "0";
                    }
                    StayTime = StayTime + ts.Seconds.ToString() + "\"";

                    // RowIndex is zero-based, so the first row shows 0.
                    e.Row.Cells[0].Text = e.Row.RowIndex.ToString();
                    e.Row.Cells[4].Text = StayTime;

                    HyperLink HlnkUrl = e.Row.FindControl("HlnkUrl") as HyperLink;

                    // A page of 40 or more characters is cut to its first 40 and gets "..."
                    // appended, even at exactly 40.
                    if(statOnlineInfo.UserPage.Length >= 40)
                    {
                        HlnkUrl.Text = HttpUtility.HtmlEncode(statOnlineInfo.UserPage.Substring(0, 40)) + "...";
                    }
                    else
                    {
                        HlnkUrl.Text = HttpUtility.HtmlEncode(statOnlineInfo.UserPage);
                    }
                    HlnkUrl.ToolTip = statOnlineInfo.UserPage;
                }
            }
        }
    }
}
