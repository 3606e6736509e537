/*
 * Records the NodeId request value in session and, for a nonzero id with uploads enabled, resolves
 * that node's upload folder from the configured path rule and stores it in session too.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Web.UI;

using static DradeZo.Framework.Components.SiteConfig;
namespace DradeZo.SiteFactory.WebSite.User.Accessories
{
    public partial class GetUploadPath : BasePage
    {
        protected HtmlForm form1;

        public GetUploadPath()
        {
            // Set in the constructor, so the hl value applies before any page event runs.
            LanguageType = RequestString("hl");
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            int nodeid = RequestInt32("NodeId");
            // Stored even when zero, replacing any node id an earlier request left in session.
            Session["DradeZo:NodeId"] = nodeid;

            if (nodeid != 0)
            {
                string upload = "";
                NodeInfo node = Nodes.GetCacheNodeById(nodeid);
                if (UploadFilesConfig.EnableUploadFiles)
                {
                    upload = "/" + UploadFilesConfig.UploadFilePathRule;
                    upload = Nodes.ResolveUploadDir(node, upload);
                    Session["DradeZo:UserFilesPath"] = upload;
                }
            }
        }
    }
}
