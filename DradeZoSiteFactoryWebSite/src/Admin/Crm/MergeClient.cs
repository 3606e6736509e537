/*
 * Merges one CRM client into another. On submit, the principal and subordinate client ids are read
 * from the two selector controls, together with the typed reason and the current admin's name. All
 * of these go to Client.MergeClient. On success the page shows a link to the principal client's
 * detail page, since that is the client that remains to be viewed. On failure it shows the error
 * text that Client exposes through geterrMsg.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public class MergeClient : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected CrmSelectControl PrincipalClient;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrUser;
        protected CrmSelectControl SubordinateClient;
        protected DradeZo.Framework.Controls.RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox TxtMergeReason;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrMergeReason;
        protected Button BtnSubmit;
        protected HtmlInputButton CancelInput;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            // Both ids come from the selector controls' DataKey strings and are converted with
            // CLng.
            int principalId = DataConverter.CLng(PrincipalClient.DataKey);
            int subordinateId = DataConverter.CLng(SubordinateClient.DataKey);
            string mergeReason = TxtMergeReason.Text;

            string mergeUser = PEContext.Current.Admin.AdminName;

            if (Client.MergeClient(principalId, subordinateId, mergeReason, mergeUser))
            {
                // The link goes to the principal's id, the client shown as the result of the
                // merge.
                WriteSuccessMsg("合并客户成功!<br/><a href='ClientShow.aspx?ClientID=" + principalId.ToString() + "'>查看合并后的客户信息</a>"); 
            }
            else
            {
                // The message text is read from Client after the failed call, so it must come
                // after MergeClient.
                WriteErrMsg(Client.geterrMsg); 
            }
        }
    }
}
