/*
 * Context in which a model list is shown, as thirteen distinct values 0 through 12.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 模型列表的显示场合
    /// </summary>
    public enum ModelShowType
    {
        Enabled = 0,
        Brow = 1,
        InfoSearch = 2,
        General = 3,
        FirstShow = 4,
        ControlPanel = 5,
        ShowNotContainCrm = 6,
        Admin = 7,
        Work = 8,
        /// <summary>
        /// None is 9, not 0; an unset ModelShowType reads as Enabled.
        /// </summary>
        None = 9,
        ContentForm = 10,
        CategoryPage = 11,
        NavMenu = 12
    }
}
