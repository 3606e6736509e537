/*
 * Each module subclass supplies its area name through AreaName.
 */
namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 模块的区域：区域名即模块名
    /// </summary>
    public abstract class BaseAreaRegistration
    {
        public abstract string AreaName { get; }
    }
}
