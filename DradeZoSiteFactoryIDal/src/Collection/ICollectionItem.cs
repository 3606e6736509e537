using System.Data;

namespace DradeZo.SiteFactory.IDal.Collection
{
    /// <summary>
    /// 采集项目数据访问接口
    /// </summary>
    public interface ICollectionItem
    {
        /// <summary>
        /// 采集项目的配置：ItemId、ItemName、NodeName、ModelName、Url、Detection；没有此项目时没有行
        /// </summary>
        DataTable GetDataById(int itemId);
    }
}
