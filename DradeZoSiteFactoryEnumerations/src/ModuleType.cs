/*
 * Module type of an old-system channel; the values are 1, 2, 3 and 5, so 0 and 4, including the
 * default, match no name.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 旧系统频道的功能模块（PE_Channel.ModuleType）
    /// </summary>
    public enum ModuleType
    {
        Article = 1,
        Soft = 2,
        Photo = 3,
        Shop = 5
    }
}
