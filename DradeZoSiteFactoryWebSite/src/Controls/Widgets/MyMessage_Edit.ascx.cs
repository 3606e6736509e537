/*
 * Edit form for a widget's title, title visibility and page size. On first load it fills the
 * fields from the stored widget. On save it writes the title and ShowTitle back, stores the page
 * size text as a widget parameter and returns to MyWorktable.aspx; cancel returns there without
 * saving.
 */
namespace DradeZo.SiteFactory.WebSite.Controls.Widgets
{
    using DradeZo.Framework.Common;
    using DradeZo.SiteFactory.Web.UI;
    using System;
    using System.Web.UI.WebControls;

    public class MyMessage_Edit : BaseWidgetEdit
    {
        protected TextBox TXTTitle;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected RadioButtonList RadioButtonList1;
        protected TextBox TxTPageSize;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected Button Button1;
        protected Button Button2;

        protected void Button1_Click(object sender, EventArgs e)
        {
            // The messages say the title must not be empty and the item count must be greater than
            // zero; a page size is rejected when it is empty or converts to 0 or less.
            if (string.IsNullOrEmpty(this.TXTTitle.Text))
            {
                base.WriteErrMsg("标题不能为空");
            }
            if (string.IsNullOrEmpty(this.TxTPageSize.Text) || (this.TxTPageSize.Text.CLng(0L) <= 0L))
            {
                base.WriteErrMsg("显示项目数必须大于零");
            }
            WidgetInfo widgets = WidgetXML.GetWidgets(base.WidID);
            widgets.Title = this.TXTTitle.Text;
            // Radio value "1" means show the title; any other selection hides it.
            if (this.RadioButtonList1.SelectedValue == "1")
            {
                widgets.ShowTitle = true;
            }
            else
            {
                widgets.ShowTitle = false;
            }
            WidgetXML.SetWidget(widgets);
            // The page size is stored as the raw text box text, not the converted number.
            WidgetXML.setWidgetPara(base.WidID, "PageSize", this.TxTPageSize.Text);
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
                // Leaves the form empty when no widget is stored for this WidID.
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
                    // A stored page size that converts to 0, as when none was saved, is shown as
                    // 10.
                    this.TxTPageSize.Text = WidgetXML.getWidgetPara(base.WidID, "PageSize").CLng(0L).ToString();
                    if (this.TxTPageSize.Text == "0")
                    {
                        this.TxTPageSize.Text = "10";
                    }
                }
            }
        }
    }
}
