/*
 * Returns ContentDefaultShareImageUploadConfig from the shared ContentManageConfig as the upload
 * settings for the default share image, leaving its UploadPathPrefix as configured.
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

    public class ContentDefaultShareImageUploadProvider : GeneralFieldUploadProvider
    {
        public override IUploadConfig GetUploadConfig()
        {
            return BaseConfig<ContentManageConfig>.Instance.ContentDefaultShareImageUploadConfig;
        }
    }
}
