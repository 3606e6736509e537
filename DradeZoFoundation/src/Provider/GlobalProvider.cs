/*
 * Holds one shared SensitiveWordProvider, created when the class is first used.
 */
namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 全站共用的提供程序
    /// </summary>
    public static class GlobalProvider
    {
        public static SensitiveWordProvider SensitiveWordProvider { get; } = new SensitiveWordProvider();
    }
}
