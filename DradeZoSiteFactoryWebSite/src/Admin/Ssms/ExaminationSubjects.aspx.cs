/*
 * An admin page derived from AdminPage whose load step runs its tree-binding method once, on the
 * first request.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Ssms;
using DradeZo.SiteFactory.Model.Ssms;
namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class ExaminationSubjects:AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            // Postbacks skip the binding call, so it happens only on the first request.
            if (!Page.IsPostBack)
            {
                treeviewDataBind();
            }
        }

        protected void treeviewDataBind()
        {
        }
    }
}
