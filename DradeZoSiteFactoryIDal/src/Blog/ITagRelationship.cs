using System.Data;

namespace DradeZo.SiteFactory.IDal.Blog
{
    /// <summary>
    /// 博文与标签关系数据访问接口
    /// </summary>
    public interface ITagRelationship
    {
        /// <summary>
        /// 增加一条记录
        /// </summary>
        bool Add(int tagID, int logID);

        /// <summary>
        /// 检查某标签是否已存在于某文章中
        /// </summary>
        bool Exists(int tagID, int logID);

        /// <summary>
        /// 删除标签关系（多条）
        /// </summary>
        bool Delete(string logID);

        /// <summary>
        /// 删除标签关系
        /// </summary>
        bool Delete(int tagID, int logID);

        /// <summary>
        /// 获取一篇文章所有标签（表格集合）
        /// </summary>
        DataTable GetList(int logID);
    }
}
