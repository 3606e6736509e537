using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Collection;

namespace DradeZo.SiteFactory.SqlServerDal.Collection
{
    /// <summary>
    /// 采集项目（PE_CollectionItem）的数据访问；采集到的内容存入的栏目和模型取自 PE_Nodes 和 PE_Model
    /// </summary>
    public class CollectionItem : ICollectionItem
    {
        #region ICollectionItem 成员

        public DataTable GetDataById(int itemId)
        {
            string sql = "SELECT i.ItemID AS ItemId, i.ItemName, n.NodeName, m.ModelName, i.Url, i.Detection FROM PE_CollectionItem i"
                + " LEFT JOIN PE_Nodes n ON n.NodeID = i.NodeID LEFT JOIN PE_Model m ON m.ModelID = i.ModelID WHERE i.ItemID = @ItemID";
            return DBHelper.ExecuteDataSetSql(sql, new Parameters("@ItemID", DbType.Int32, itemId)).Tables[0];
        }

        #endregion
    }
}
