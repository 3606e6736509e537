/*
 * Lists one client's follow-up records in a grid and handles deleting them or moving on to add a
 * new one. Bulk deletes and single-row deletes both pass an ID string to the business Delete
 * method. When it reports rows removed, they redirect back to this page with the same ClientID and
 * ClientName query values.
 */
using System;
using System.Web;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public class ClientAnnalManage : AdminPage
    {
        protected ExtendedSiteMapPath SmpNavigator;
        protected ScriptManager ScriptManager1;
        protected ExtendedGridView EgvClientAnnal;
        protected Button BtnDelete;
        protected ExtendedButton EBtnAdd;
        protected SqlDataSource SdsClientAnnal;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            StringBuilder idChecked = new StringBuilder(string.Empty);
            idChecked = EgvClientAnnal.SelectList;

            // An empty selection shows an error that links back to this page; if ClientID is
            // missing, the link uses -1 instead.
            if (idChecked.Length < 1)
            {
                this.WriteErrMsg("请选择要删除的行","ClientAnnalManage.aspx?ClientID="+RequestString("ClientID","-1")+"&ClientName="+RequestString("ClientName"));
            }

            int succeed = DradeZo.SiteFactory.Bll.Crm.ClientAnnal.Delete(idChecked.ToString());
            if (succeed > 0)
            {
                this.WriteSuccessMsg("成功删除" + succeed + "条客户跟踪记录", "ClientAnnalManage.aspx?ClientID=" + RequestString("ClientID", "-1") + "&ClientName=" + RequestString("ClientName"));
            }
        }


        protected void LBtnDelete_Click(object sender, EventArgs e)
        {
            // Each row's link button carries its record ID in CommandArgument, so this one handler
            // serves every row.
            string id = (sender as LinkButton).CommandArgument;
            int succeed = DradeZo.SiteFactory.Bll.Crm.ClientAnnal.Delete(id);
            if (succeed > 0)
            {
                WriteSuccessMsg("删除成功！", "ClientAnnalManage.aspx?ClientID=" + RequestString("ClientID", "-1") + "&ClientName=" + RequestString("ClientName"));
            }

        }

        protected void BtnAdd_Click(object sender, EventArgs e)
        {
            // Passes the client ID as id and gives no Action, so ClientAnnal.aspx opens in add
            // mode.
            ResponseRedirect("ClientAnnal.aspx?id="+RequestInt32("ClientID"));
        }


    }
}
