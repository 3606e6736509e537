/*
 * Saves the requested node id in session, so later FileUpload requests use it instead of their own
 * NodeId. When the id is nonzero and uploads are enabled, it also stores that node's resolved
 * upload directory under "DradeZo:UserFilesPath".
 */
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Accessories
{
    /// <summary>
    /// 获取后台上传路径，在浏览FlashUpload.swf专用
    /// </summary>
    public partial class GetUploadPath : AdminPage
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!PEContext.Current.Admin.Identity.IsAuthenticated)
            {
                return;
            }

            // The id is stored even when it is zero, which replaces any node kept from an earlier
            // request.
            int nodeId = RequestInt32("NodeId");
            //存储栏目ID=NodeId
            Session["DradeZo:NodeId"] = nodeId;

            if (nodeId != 0)
            {
                string savePath = "";
                NodeInfo nodeInfo = Nodes.GetCacheNodeById(nodeId);

                if (SiteConfig.UploadFilesConfig.EnableUploadFiles)
                {
                    savePath = "/" + SiteConfig.UploadFilesConfig.UploadFilePathRule;
                    savePath = Nodes.ResolveUploadDir(nodeInfo, savePath);

                    Session["DradeZo:UserFilesPath"] = savePath;
                }
            }
        }
    }
}
