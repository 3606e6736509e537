/*
 * Overrides GetUploadConfig of GeneralFieldUploadProvider so that it returns the account-creation
 * avatar upload settings held on the shared UserManageConfig instance.
 */
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Upload;
using DradeZo.Foundation.Upload.Config;
using DradeZo.Modules.UserManage.Configurations;

namespace DradeZo.Modules.UserManage.Business
{
    /// <summary>
    /// 创建账户头像上传设置服务
    /// </summary>
    public class CreateUserViewModelHeadUploadProvider : GeneralFieldUploadProvider
    {
        public override IUploadConfig GetUploadConfig()
        {
            return BaseConfig<UserManageConfig>.Instance.CreateUserViewModelHeadUploadConfig;
        }
    }
}
