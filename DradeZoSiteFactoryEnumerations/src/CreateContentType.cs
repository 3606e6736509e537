/*
 * Chooses how content pages are generated, as one of four values 0 through 3.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 生成内容页的方式
    /// </summary>
    public enum CreateContentType
    {
        ContentSelect = 0,
        CreateALLContentOfNodeId = 1,
        GeneralIdArray = 2,
        NodeIdArray = 3
    }
}
