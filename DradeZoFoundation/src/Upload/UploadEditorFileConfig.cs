namespace DradeZo.Foundation.Upload
{
    /// <summary>
    /// 编辑器中的文件上传设置
    /// </summary>
    public class UploadEditorFileConfig : UploadFileConfig
    {
    }
}
