/*
 * Stores the requested node id in session and, when uploads are enabled site-wide, turns the
 * site's upload path rule into that node's upload directory and stores it in session too. Both
 * session writes are skipped for unauthenticated admins.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Components;

using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Bll.Accessories;


namespace DradeZo.SiteFactory.WebSite.Admin.Accessories
{
    public partial class GetUploadPath : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!PEContext.Current.Admin.Identity.IsAuthenticated) return;

            int nodeId = BasePage.RequestInt32("NodeId");
            // Written before the zero check, so a NodeId of 0 still overwrites any earlier node id
            // in session.
            Session["DradeZo:NodeId"] = nodeId;
            if (nodeId != 0)
            {
                string userFilesPath =  "";
                NodeInfo node = Nodes.GetCacheNodeById(nodeId);
                if (SiteConfig.SiteOption.EnableUploadFiles)
                {
                    userFilesPath = "/" + SiteConfig.SiteOption.UploadFilePathRule;
                    userFilesPath = Nodes.ResolveUploadDir(node, userFilesPath);

                    // When uploads are disabled, any path already in session is left unchanged.
                    Session["DradeZo:UserFilesPath"] = userFilesPath;
                }
            }
        }
    }
}
