/*
 * Edit form for the reminder widget: title, title visibility and a time range choice. On save the
 * selected DropTime value is stored as the widget's "searchType" parameter, which the reminder
 * list widget reads to filter its data source. Cancel returns to MyWorktable.aspx without saving.
 */
namespace DradeZo.SiteFactory.WebSite.Controls.Widgets.预约提醒
{
    using DradeZo.SiteFactory.Web.UI;
    using System;
    using System.Web.UI.WebControls;

    public class Remind_Edit : BaseWidgetEdit
    {
        protected TextBox TXTTitle;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected RadioButtonList RadioButtonList1;
        protected DropDownList DropTime;
        protected Button Button1;
        protected Button Button2;

        protected void Button1_Click(object sender, EventArgs e)
        {
            // The message says the title must not be empty.
            if (string.IsNullOrEmpty(this.TXTTitle.Text))
            {
                BaseUserControl.WriteErrMsg("标题不能为空");
            }
            // The drop-down value is stored as is, so its option values must be ones the reminder
            // list data source accepts as searchType.
            string selectedValue = this.DropTime.SelectedValue;
            WidgetInfo widgets = WidgetXML.GetWidgets(base.WidID);
            widgets.Title = this.TXTTitle.Text;
            // Radio value "1" shows the title; any other selection hides it.
            if (this.RadioButtonList1.SelectedValue == "1")
            {
                widgets.ShowTitle = true;
            }
            else
            {
                widgets.ShowTitle = false;
            }
            WidgetXML.SetWidget(widgets);
            WidgetXML.setWidgetPara(base.WidID, "searchType", selectedValue);
            BaseUserControl.ResponseRedirect("MyWorktable.aspx");
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            BaseUserControl.ResponseRedirect("MyWorktable.aspx");
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!base.IsPostBack)
            {
                WidgetInfo widgets = WidgetXML.GetWidgets(base.WidID);
                if (!widgets.IsNull)
                {
                    this.TXTTitle.Text = widgets.Title;
                    if (widgets.ShowTitle)
                    {
                        this.RadioButtonList1.SelectedValue = "1";
                    }
                    else
                    {
                        this.RadioButtonList1.SelectedValue = "0";
                    }
                    // Selects the stored searchType in DropTime by value; SetSelectedIndexByValue
                    // does the matching.
                    BaseUserControl.SetSelectedIndexByValue(this.DropTime, WidgetXML.getWidgetPara(base.WidID, "searchType"));
                }
            }
        }
    }
}
