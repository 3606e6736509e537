/*
 * Builds the client guide page by binding a repeater to the client groups from the PE_Client
 * GroupID dictionary field, with an extra first entry for all clients.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public class ClientGuide : AdminPage
    {
        protected ExtendedAnchor ClientAdd;
        protected ExtendedAnchor CompanyClientAdd;
        protected Repeater RptClientGroup;

        /// <summary>
        /// 客户管理。
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            ChoicesetValueInfo align = new ChoicesetValueInfo();
           
            // The all-clients entry takes -1 as its value and is inserted at index 0 so it leads
            // the list; binding runs on every request, postbacks included.
            align.DataTextField = "所有客户";
            align.DataValueField = -1;
            
            ChoicesetValueInfoCollection clientGroup = Choiceset.GetDictionaryFieldValueByName("PE_Client", "GroupID");
            clientGroup.Insert(0, align);
            RptClientGroup.DataSource = clientGroup;
            RptClientGroup.DataBind();
        }
    }
}
