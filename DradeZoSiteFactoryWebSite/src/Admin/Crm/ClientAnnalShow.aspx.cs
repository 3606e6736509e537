/*
 * Shows one contact record, chosen by the ClientAnnalID query value, as read-only labels. The
 * client name, the contacter's name and the relation type text are looked up from the IDs and code
 * stored on the record. The return button goes back to the record list.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Web;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Accessories;
using ClientAnnalBll = DradeZo.SiteFactory.Bll.Crm.ClientAnnal;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ClientAnnalShow : AdminPage
    {
        #region 页面载入
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                int id = RequestInt32("ClientAnnalID");
                ClientAnnalInfo clientAnnalInfo = ClientAnnalBll.GetClientAnnalByID(id);
                Label6.Text = clientAnnalInfo.AnnalContent;
                Label7.Text = clientAnnalInfo.AnnalTime.ToString();
                Label2.Text = Client.GetClientById(clientAnnalInfo.ClientID).ClientName;
                // Contacter is stored as a string and converted to a number for the lookup; the
                // name is HTML-encoded before display.
                Label4.Text = HttpUtility.HtmlEncode(Contacter.GetContacterById(clientAnnalInfo.Contacter.CLng()).TrueName);
                Label8.Text = clientAnnalInfo.Inputer;
                Label5.Text = clientAnnalInfo.RelationTime.ToString("yyyy-MM-dd");
                // RelationType is stored as a code and shown as its text from the PE_ClientAnnal
                // choice set.
                Label3.Text = Choiceset.GetDataText("PE_ClientAnnal", "RelationType", DataConverter.CLng(clientAnnalInfo.RelationType));
            }
        }
        #endregion
        protected void BtnReturn_Click(object sender, EventArgs e)
        {
            ResponseRedirect("ClientAnnalManage.aspx");
        }
    }
}
