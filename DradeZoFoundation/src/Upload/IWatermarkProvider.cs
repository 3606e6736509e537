namespace DradeZo.Foundation.Upload
{
    /// <summary>
    /// 图片水印（这里的代码只传递它，不调用其成员）
    /// </summary>
    public interface IWatermarkProvider
    {
    }
}
