/*
 * Edit form for a widget's title, title visibility and page size. On the first load it fills the
 * fields from the stored widget; on save it writes them back and returns to MyWorktable.aspx.
 */
namespace DradeZo.SiteFactory.WebSite.Controls.Widgets
{
    using DradeZo.Framework.Common;
    using DradeZo.SiteFactory.Web.UI;
    using System;
    using System.Web.UI.WebControls;

    public class MyMessage_Edit : BaseWidgetEdit
    {
        protected Button Button1;
        protected Button Button2;
        protected RadioButtonList RadioButtonList1;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox TXTTitle;
        protected TextBox TxTPageSize;

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.TXTTitle.Text))
            {
                BaseUserControl.WriteErrMsg("标题不能为空");
            }
            // The page size must parse to a positive number; empty or non-numeric text yields the
            // CLng fallback of 0 and fails as well.
            if (string.IsNullOrEmpty(this.TxTPageSize.Text) || (DataConverter.CLng(this.TxTPageSize.Text, 0) <= 0))
            {
                BaseUserControl.WriteErrMsg("显示项目数必须大于零");
            }
            WidgetInfo widgets = WidgetXML.GetWidgets(base.WidID);
            widgets.Title = this.TXTTitle.Text;
            // The radio list value "1" maps to ShowTitle true, and any other value maps to false.
            widgets.ShowTitle = this.RadioButtonList1.SelectedValue == "1";
            WidgetXML.SetWidget(widgets);
            // PageSize is stored as the raw text box value, which Page_Load reads back through
            // CLng.
            WidgetXML.setWidgetPara(base.WidID, "PageSize", this.TxTPageSize.Text);
            BaseUserControl.ResponseRedirect("MyWorktable.aspx");
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            BaseUserControl.ResponseRedirect("MyWorktable.aspx");
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Fields are filled only on the first request, so postbacks keep the user's edits.
            if (!base.IsPostBack)
            {
                WidgetInfo widgets = WidgetXML.GetWidgets(base.WidID);
                if (!widgets.IsNull)
                {
                    this.TXTTitle.Text = widgets.Title;
                    this.RadioButtonList1.SelectedValue = widgets.ShowTitle ? "1" : "0";
                    this.TxTPageSize.Text = DataConverter.CLng(WidgetXML.getWidgetPara(base.WidID, "PageSize"), 0).ToString();
                    // A missing or zero stored page size is shown as 10.
                    if (this.TxTPageSize.Text == "0")
                    {
                        this.TxTPageSize.Text = "10";
                    }
                }
            }
        }
    }
}
