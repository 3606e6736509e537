/*
 * Returns the node description file upload settings from the shared ContentManageConfig, with
 * UploadPathPrefix first set to the absolute upload virtual path.
 */
namespace DradeZo.Modules.ContentManage.Business
{
    using System.Web;
    using DradeZo.Foundation.Compatible;
    using DradeZo.Foundation.Config;
    using DradeZo.Foundation.Upload;
    using DradeZo.Foundation.Utilities;
    using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
    using DradeZo.Modules.ContentManage.Models;

    public class NodeDescriptionFileUploadProvider : GeneralFieldUploadProvider
    {
        public override IUploadConfig GetUploadConfig()
        {
            var uploadConfig = BaseConfig<ContentManageConfig>.Instance.NodeDescriptionFileUploadConfig;
            // ToAbsolute maps an app-relative path onto the application root; "~/Up" under an app
            // at /site becomes "/site/Up".
            uploadConfig.UploadPathPrefix = VirtualPathUtility.ToAbsolute(PathHelper.UploadVirtualPath);
            return uploadConfig;
        }
    }
}
