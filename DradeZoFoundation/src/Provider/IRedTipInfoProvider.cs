/*
 * Describes one admin menu badge source: the area, controller and action it marks, and whether
 * items are waiting to be handled.
 */
namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 后台菜单的红点提示：有待处理的信息时在对应页面的菜单上显示
    /// </summary>
    public interface IRedTipInfoProvider
    {
        string RedTipInfoProviderName { get; }

        string AreaName { get; }

        string ControllerName { get; }

        string ActionName { get; }

        /// <summary>
        /// 是否有待处理的信息
        /// </summary>
        bool IsHasRedTipInfo();
    }
}
