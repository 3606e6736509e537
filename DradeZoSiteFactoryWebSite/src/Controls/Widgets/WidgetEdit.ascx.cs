/*
 * Edits only the title and the show-title flag of the widget identified by WidID. The first load
 * copies both from the WidgetInfo returned by WidgetXML, and saving writes them back through
 * SetWidget before redirecting to MyWorktable.aspx, which cancel also does.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls.Widgets
{
    public partial class WidgetEdit : BaseWidgetEdit
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {

                WidgetInfo model = WidgetXML.GetWidgets(WidID);
                // When no widget is stored for WidID, the title box and radio list stay unset.
                if (!model.IsNull)
                {
                    TXTTitle.Text = model.Title;
                    if (model.ShowTitle)
                    {


                        RadioButtonList1.SelectedValue = "1";
                    }
                    else
                    {
                        RadioButtonList1.SelectedValue = "0";
                    }

                  


                }
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(TXTTitle.Text))
            {
                WriteErrMsg("标题不能为空");
            }


            // Fetching the stored record first means SetWidget receives its other fields
            // unchanged, with only Title and ShowTitle replaced.
            WidgetInfo model = WidgetXML.GetWidgets(WidID);
            model.Title = TXTTitle.Text;

            // "1" means show the title, matching the value Page_Load selects for a true ShowTitle.
            if (RadioButtonList1.SelectedValue == "1")
            {
                model.ShowTitle = true;
            }
            else
            {
                model.ShowTitle = false;
            }


            WidgetXML.SetWidget(model);


            ResponseRedirect("MyWorktable.aspx");
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            ResponseRedirect("MyWorktable.aspx");
        }
    }
}
