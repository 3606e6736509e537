/*
 * Stores the requested node id in session and, if the id is nonzero and uploads are enabled, also
 * stores that node's resolved upload directory there.
 */
using System;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Components.SiteConfig;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.WebSite.User.Accessories
{
    public class GetUploadPath : DradeZo.SiteFactory.Web.UI.BasePage
    {
        protected HtmlForm form1;

        public GetUploadPath()
        {
            LanguageType = RequestString("hl");
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            int nodeid = RequestInt32("NodeId");
            // The id is stored even when zero, so a zero request replaces any earlier node id in
            // session.
            Session["DradeZo:NodeId"] = nodeid;

            if (nodeid != 0)
            {
                string UserUploadFilesPath = "";
                NodeInfo node = Nodes.GetCacheNodeById(nodeid);
                if (SiteOption.EnableUploadFiles)
                {
                    // The upload path rule is made root-relative before ResolveUploadDir applies
                    // the node to it.
                    UserUploadFilesPath = "/" + SiteOption.UploadFilePathRule;
                    UserUploadFilesPath = Nodes.ResolveUploadDir(node, UserUploadFilesPath);
                    Session["DradeZo:UserFilesPath"] = UserUploadFilesPath;
                }
            }
        }
    }
}
