/*
 * Builds the widget area by reading the stored widget list from WidgetXML and loading each
 * widget's control from a folder named after the widget. Each loaded control is cast to
 * BaseWidget, given the widget's ID, title, name and show-title flag, and added to the left or
 * right placeholder. A widget whose control fails to load or cast is replaced in its column by an
 * error message with a link that passes its ID to removeWidget.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls.Widgets
{
    public partial class WidgetZone : BaseUserControl
    {
        /// <summary>
        /// There is no IsPostBack check here, because dynamically loaded controls are not kept by
        /// the page between requests and must be added again on every load, postbacks included.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            List<WidgetInfo> widgetlist = WidgetXML.readxml();


            foreach (WidgetInfo item in widgetlist)
            {
                // For a widget named News, the path is ~/Controls/Widgets/News/widget.ascx.
                string CtrlPath = "~/Controls/Widgets/" + item.Name + "/widget.ascx";
                // The try covers both the load and the cast, so a missing file and a control that
                // does not derive from BaseWidget both end in the catch below.
                try
                {

                    //判断传入的widget名称是哪个位置的控件
                    if (item.Left == "left")
                    {
                        // Only the exact value "left" places a widget in the left column. Any
                        // other value, including null, sends it to the right column.
                        BaseWidget leftWidget = (BaseWidget)Page.LoadControl(CtrlPath);
                        leftWidget.WidID = item.ID;
                        leftWidget.Title = item.Title;
                        leftWidget.Name = item.Name;
                        leftWidget.ShowTitle = item.ShowTitle;
                        leftco.Controls.Add(leftWidget);
                    }
                    else
                    {
                        BaseWidget rightWidget = (BaseWidget)Page.LoadControl(CtrlPath);
                        rightWidget.WidID = item.ID;
                        rightWidget.Title = item.Title;
                        rightWidget.Name = item.Name;
                        rightWidget.ShowTitle = item.ShowTitle;
                        rightco.Controls.Add(rightWidget);
                    } 

                }
                catch (Exception ex)
                {
                    // The message shows the widget name followed by the exception text, and the
                    // close link passes the widget's ID to removeWidget on both mousedown and
                    // click.
                    Literal litWidgetNotFound = new Literal();
                    litWidgetNotFound.Text = "<p style=\"color:red\">Widget " + item.Name + " not found.<p>";
                    litWidgetNotFound.Text += ex.Message;
                    litWidgetNotFound.Text += "<a class=\"widget_delete\" href=\"#\" onMouseDown=\"javascript:removeWidget('" + item.ID + "',event);\" onclick=\"javascript:removeWidget('" + item.ID + "');\" title=\"关闭\">关闭</a>";


                    // A widget whose control fails to load or cast stays in the stored list;
                    // the message shown in its column offers a link to remove it.
                    if (item.Left == "left")
                        leftco.Controls.Add(litWidgetNotFound);
                    else
                        rightco.Controls.Add(litWidgetNotFound);
                }


            }



        }
    }
}
