/*
 * Kinds of client device a request can come from, numbered explicitly 0 to 3.
 */
namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 访问的设备
    /// </summary>
    public enum DeviceType
    {
        PC = 0,
        Mobile = 1,
        Pad = 2,
        WeChatMiniProgram = 3
    }
}
