/*
 * Returns the upload settings for special description videos, setting their path prefix to the
 * application-absolute form of the upload virtual path.
 */
using DradeZo.Foundation;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Upload;
using DradeZo.Foundation.Compatible;

using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;


namespace DradeZo.Modules.ContentManage.Business
{
    public class SpecialDescriptionVideoUploadProvider :

        GeneralFieldUploadProvider
    {
        public override IUploadConfig GetUploadConfig()
        {

            var config = ContentManageConfig.Instance.SpecialDescriptionVideoUploadConfig;

            // The prefix is set again on every call, so it always reflects the current application
            // root, whatever the stored configuration held.
            config.UploadPathPrefix = VirtualPathUtility.ToAbsolute( PathHelper.UploadVirtualPath);

            return config;
        }
    }
}
