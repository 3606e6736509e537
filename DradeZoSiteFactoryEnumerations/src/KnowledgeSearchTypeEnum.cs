/*
 * Knowledge base search field; its one member, 按问题标题搜索, has value 0.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 知识库的查询字段
    /// </summary>
    public enum KnowledgeSearchTypeEnum
    {
        按问题标题搜索 = 0
    }
}
