/*
 * Upload provider for one Image or File extend field, with a fixed key and a settings object built
 * once in the constructor.
 */
using DradeZo.Foundation.Upload;
using Newtonsoft.Json;

namespace DradeZo.Infrastructure.ExtendMold
{
    /// <summary>
    /// 图片、文件类扩展字段的上传提供者，上传键为 “{字段类名}{字段名}”
    /// </summary>
    public class ExtendFieldUploadProvider : GeneralFieldUploadProvider
    {
        private readonly string key;
        private readonly IUploadConfig config;

        public ExtendFieldUploadProvider(BaseExtendField field)
        {
            // Uses the runtime class name, so two field classes with the same field name still get
            // different keys.
            key = field.GetType().Name + field.ExtendFieldName;
            // The brace tokens are left as literal text here; only the field name is filled in.
            var defaultRule = "{SiteIdentifier}/ExtendField/" + field.ExtendFieldName + "/{Year}/{Month}/{Day}/{Guid}";
            if (field.ExtendFieldType == ExtendFieldType.Image)
            {
                // A non-empty UploadConfig replaces the whole default, including its path rule,
                // rather than merging with it.
                config = string.IsNullOrEmpty(field.UploadConfig) ? new UploadImageConfig { EnableUpload = true, Extensions = "bmp,gif,jpg,jpeg,png", FileSingleSizeLimit = 3145728, UploadPathRule = defaultRule } : JsonConvert.DeserializeObject<UploadImageConfig>(field.UploadConfig);
            }
            else
            {
                // Every non-Image field ends up here; the factory only passes File fields through.
                config = string.IsNullOrEmpty(field.UploadConfig) ? new UploadFileConfig { EnableUpload = true, Extensions = "rar,zip,doc,docx,xls,xlsx,pdf,txt", FileSingleSizeLimit = 20971520, UploadPathRule = defaultRule } : JsonConvert.DeserializeObject<UploadFileConfig>(field.UploadConfig);
            }
        }

        public override string GetUploadProviderKey()
        {
            return key;
        }

        public override IUploadConfig GetUploadConfig()
        {
            return config;
        }
    }
}
