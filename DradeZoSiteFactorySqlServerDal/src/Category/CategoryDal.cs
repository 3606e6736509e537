/*
 * Exposes BaseCategory through IBaseCategory; both constructors only pass the table name and,
 * optionally, the node, parent and order column names to the base class.
 */
using System.Data.SqlClient;
using System.Data.OracleClient;
using System.Web.Configuration;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.IDal.Category;
using DradeZo.SiteFactory.Model.Category;

namespace DradeZo.SiteFactory.SqlServerDal.Category
{
    public class CategoryDal : BaseCategory, IBaseCategory
    {
        public CategoryDal(string tableName)
            : base(tableName)
        {
        }

        public CategoryDal(string tableName, string nodeId, string parentId, string orderId)
            : base(tableName, nodeId, parentId, orderId)
        {
        }
    }
}
