/*
 * Reports whether sending text messages is currently available to callers.
 */
namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 短信是否可用
    /// </summary>
    public interface IPhoneMessageEnabledProvider
    {
        bool IsEnabled();
    }
}
