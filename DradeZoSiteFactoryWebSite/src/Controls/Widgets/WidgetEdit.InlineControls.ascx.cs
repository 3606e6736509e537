/*
 * Edits one widget's title and title visibility. On the first request the form is filled from the
 * stored widget record for WidID. On save the record is read again and updated from the text box
 * and radio list. It is then written back through WidgetXML.SetWidget, and the user is sent to
 * MyWorktable.aspx.
 */
namespace DradeZo.SiteFactory.WebSite.Controls.Widgets
{
    using DradeZo.SiteFactory.Web.UI;
    using System;
    using System.Web.UI.WebControls;

    public class WidgetEdit : BaseWidgetEdit
    {
        protected Button Button1;
        protected Button Button2;
        protected RadioButtonList RadioButtonList1;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox TXTTitle;

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.TXTTitle.Text))
            {
                BaseUserControl.WriteErrMsg("标题不能为空");
            }
            WidgetInfo widgets = WidgetXML.GetWidgets(this.WidID);
            widgets.Title = this.TXTTitle.Text;
            // The radio list stores ShowTitle as "1" for shown; any other selected value,
            // including none, saves false.
            if (this.RadioButtonList1.SelectedValue == "1")
            {
                widgets.ShowTitle = true;
            }
            else
            {
                widgets.ShowTitle = false;
            }
            DradeZo.SiteFactory.Web.UI.WidgetXML.SetWidget(widgets);
            BaseUserControl.ResponseRedirect("MyWorktable.aspx");
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            BaseUserControl.ResponseRedirect("MyWorktable.aspx");
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling only on the first request keeps the values the user posted from being
            // overwritten before Button1_Click reads them.
            if (!base.IsPostBack)
            {
                WidgetInfo info = DradeZo.SiteFactory.Web.UI.WidgetXML.GetWidgets(base.WidID);
                // When no widget record is found, the fields keep their markup defaults.
                if (!info.IsNull)
                {
                    this.TXTTitle.Text = info.Title;
                    if (info.ShowTitle)
                    {
                        this.RadioButtonList1.SelectedValue = "1";
                    }
                    else
                    {
                        this.RadioButtonList1.SelectedValue = "0";
                    }
                }
            }
        }
    }
}
