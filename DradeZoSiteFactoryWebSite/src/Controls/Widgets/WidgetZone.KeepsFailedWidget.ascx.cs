/*
 * Builds the widget area on each load from every record returned by WidgetXML.readxml. Each record
 * becomes a user control loaded from ~/Controls/Widgets/<Name>/widget.ascx. The control gets the
 * record's ID, title, name and ShowTitle and goes into the left or right placeholder. When
 * loading, casting or setting up a widget throws, an error message takes its place instead. That
 * message carries a link calling the client-side removeWidget with the widget's ID.
 */
namespace DradeZo.SiteFactory.WebSite.Controls.Widgets
{
    using DradeZo.SiteFactory.Web.UI;
    using System;
    using System.Collections.Generic;
    using System.Web.UI.WebControls;

    public class WidgetZone : BaseUserControl
    {
        protected PlaceHolder leftco;
        protected PlaceHolder rightco;

        protected void Page_Load(object sender, EventArgs e)
        {
            List<WidgetInfo> list = DradeZo.SiteFactory.Web.UI.WidgetXML.readxml();
            foreach (WidgetInfo info in list)
            {
                string virtualPath = "~/Controls/Widgets/" + info.Name + "/widget.ascx";
                try
                {
                    // Only the exact value "left" selects the left column; any other value,
                    // including null, sends the widget to rightco.
                    if (info.Left == "left")
                    {
                        BaseWidget child = (BaseWidget)base.Page.LoadControl(virtualPath);
                        child.WidID = info.ID;
                        child.Title = info.Title;
                        child.Name = info.Name;
                        child.ShowTitle = info.ShowTitle;
                        this.leftco.Controls.Add(child);
                    }
                    else
                    {
                        BaseWidget widget2 = (BaseWidget)base.Page.LoadControl(virtualPath);
                        widget2.WidID = info.ID;
                        widget2.Title = info.Title;
                        widget2.Name = info.Name;
                        widget2.ShowTitle = info.ShowTitle;
                        this.rightco.Controls.Add(widget2);
                    }
                }
                catch (Exception exception)
                {
                    Literal literal = new Literal();
                    literal.Text = "<p style=\"color:red\">Widget " + info.Name + " not found.<p>";
                    Literal literal2 = literal;
                    literal2.Text = literal2.Text + exception.Message;
                    Literal literal3 = literal;
                    literal3.Text = literal3.Text + "<a class=\"widget_delete\" href=\"#\" onMouseDown=\"javascript:removeWidget('" + info.ID + "',event);\" onclick=\"javascript:removeWidget('" + info.ID + "');\" title=\"关闭\">关闭</a>";
                    // Error messages always go to the left column, whatever the widget's Left
                    // value.
                    this.leftco.Controls.Add(literal);
                }
            }
        }
    }
}
