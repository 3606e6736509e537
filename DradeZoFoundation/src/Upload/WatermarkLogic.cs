using DradeZo.Foundation.Abstractions;

namespace DradeZo.Foundation.Upload
{
    /// <summary>
    /// 水印设置（这里的代码只传递它，不调用其成员）；也是默认的 <see cref="IWatermarkProvider"/>
    /// </summary>
    public class WatermarkLogic : IWatermarkProvider, IInjectedService
    {
    }
}
