/*
 * Reads the settings of one collection item as a DataTable through a shared data-access object
 * from DataAccess.CreateCollectionItem. An unknown ID gives a table with no rows, so check the row
 * count before reading the first row.
 */
using System.Data;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Collection;

namespace DradeZo.SiteFactory.Bll.Collection
{
    /// <summary>
    /// 采集项目
    /// </summary>
    public sealed class CollectionItem
    {
        private CollectionItem() { }

        private static readonly ICollectionItem dal = DataAccess.CreateCollectionItem();

        /// <summary>
        /// 采集项目的配置：ItemId、ItemName、NodeName、ModelName、Url、Detection；没有此项目时没有行
        /// </summary>
        public static DataTable GetDataById(int itemId)
        {
            return dal.GetDataById(itemId);
        }
    }
}
