using System.Collections.Generic;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Shop;

namespace DradeZo.SiteFactory.SqlServerDal.Shop
{
    /// <summary>
    /// 数据访问类:商品公共查询（PE_CommonProduct、PE_CommonModel）
    /// </summary>
    public class ProductCommon : IProductCommon
    {
        /// <summary>
        /// 商品ID（以逗号分隔）对应的商品名称，按ID排序
        /// </summary>
        public IDictionary<int, string> GetProductList(string productIds)
        {
            IDictionary<int, string> products = new Dictionary<int, string>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT ProductID, ProductName FROM PE_CommonProduct WHERE ProductID IN ("
                + DBHelper.ToValidId(productIds) + ") ORDER BY ProductID"))
            {
                while (rdr.Read())
                {
                    products[rdr.GetInt32("ProductID")] = rdr.GetString("ProductName");
                }
            }
            return products;
        }

        /// <summary>
        /// 栏目（ID以逗号分隔）中回收站外的商品的内容ID，以逗号分隔；modelIds 不为空时只取这些模型的
        /// </summary>
        public string GetGeneralIdList(string nodeIds, string modelIds)
        {
            StringBuilder generalIds = new StringBuilder();
            string strSql = "SELECT C.GeneralID FROM PE_CommonModel C INNER JOIN PE_CommonProduct P ON C.ItemID = P.ProductID AND C.TableName = P.TableName "
                + "WHERE C.LinkType = 0 AND C.Status > -3 AND C.NodeID IN (" + DBHelper.ToValidId(nodeIds) + ")";
            if (!string.IsNullOrEmpty(modelIds))
            {
                strSql += " AND C.ModelID IN (" + DBHelper.ToValidId(modelIds) + ")";
            }
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql + " ORDER BY C.GeneralID"))
            {
                while (rdr.Read())
                {
                    StringHelper.AppendString(generalIds, rdr.GetInt32("GeneralID").ToString(), ",");
                }
            }
            return generalIds.ToString();
        }
    }
}
