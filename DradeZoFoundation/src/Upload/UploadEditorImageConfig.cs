namespace DradeZo.Foundation.Upload
{
    /// <summary>
    /// 编辑器中的图片上传设置
    /// </summary>
    public class UploadEditorImageConfig : UploadImageConfig
    {
    }
}
