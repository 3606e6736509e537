/*
 * Manages rows in PE_PM_Promotion, each tying a product to a commission type and rate: add,
 * update, delete by ID list, existence check by product, lookup by ID and two paged product
 * listings. Add assigns the current maximum ID plus one, and Update and Add share GetParameters,
 * so Update relies on the ID already being set. Both listings join product, model and node tables
 * to the promotion rows and pass a finished SQL string to PR_CommonPage. They keep the @Total
 * output in m_TotalOfPromotion, which GetTotalOfPromotion() returns.
 */
using System.Data;
using System.Text;
using DradeZo.Framework.Components;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Model.Promotion;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.IDal.Promotion;

namespace DradeZo.SiteFactory.SqlServerDal.Promotion
{
    public class Promotion : IPromotion
    {
        /// <summary>
        /// 增加推广记录
        /// </summary>
        public bool Add(PromotionInfo promotionInfo)
        {
            const string sqlStr = "INSERT INTO PE_PM_Promotion(ID,ProductId, CommissionType, Rate) VALUES (@ID, @ProductId, @CommissionType,@Rate)";
            // The computed ID is written into the caller's object before the insert, so the caller
            // can read it afterwards.
            promotionInfo.ID = GetMaxId() + 1;
            return DBHelper.ExecuteSql(sqlStr, GetParameters(promotionInfo));
        }

        /// <summary>
        /// 修改推广记录
        /// </summary>
        public bool Update(PromotionInfo promotionInfo)
        {
            // Matches on ID, so promotionInfo.ID must already identify an existing row;
            // GetParameters also binds it.
            const string sqlStr = "UPDATE PE_PM_Promotion SET ProductId = @ProductId, CommissionType = @CommissionType, Rate = @Rate WHERE ID = @ID";
            return DBHelper.ExecuteSql(sqlStr, GetParameters(promotionInfo));
        }

        /// <summary>
        /// 判断是否已经存在同样的商品记录
        /// </summary>
        public bool Exists(int productId)
        {
            var cmdParms = new Parameters();
            cmdParms.AddInParameter("@ProductId", DbType.Int32, productId);

            const string sqlStr = "SELECT COUNT(*) FROM PE_PM_Promotion WHERE ProductId = @ProductId";
            // Counts rows for the product through DBHelper.ExistsSql, so a caller can check before
            // Add whether the product already has a promotion row.
            return DBHelper.ExistsSql(sqlStr, cmdParms);
        }

        private static Parameters GetParameters(PromotionInfo promotionInfo)
        {
            var parameters = new Parameters();
            parameters.AddInParameter("@ID", DbType.Int32, promotionInfo.ID);
            parameters.AddInParameter("@ProductId", DbType.Int32, promotionInfo.ProductId);
            parameters.AddInParameter("@CommissionType", DbType.Int32, promotionInfo.CommissionType);
            parameters.AddInParameter("@Rate", DbType.Decimal, promotionInfo.Rate);
            return parameters;
        }

        /// <summary> 
        /// 删除一条数据
        /// </summary>
        public bool Delete(string id)
        {
            // The ID list is passed through DBHelper.ToValidId and placed in the IN clause, so
            // several rows can be deleted in one call.
            return DBHelper.ExecuteSql("DELETE PE_PM_Promotion WHERE Id in (" + DBHelper.ToValidId(id) + ")");
        }

        /// <summary>
        ///  得到一个实体对象（按主键ID查询）
        /// </summary>
        public PromotionInfo GetPromotionInfoById(int Id)
        {
            var model = new PromotionInfo();
            var cmdParms = new Parameters();
            cmdParms.AddInParameter("@ID", DbType.Int32, Id);
            var strSql = "SELECT * FROM PE_PM_Promotion WHERE ID=@ID";
            // When no row matches, the result is new PromotionInfo(true) instead of null, so
            // callers always get an object back.
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, cmdParms))
            {
                if (rdr.Read())
                {
                    model = promotionInfoFromrdr(rdr);
                }
                else
                {
                    model = new PromotionInfo(true);
                }
            }
            return model;
        }

        /// <summary>
        /// Maps the four stored columns; Rate is read as a decimal to match the Decimal parameter
        /// used when writing.
        /// </summary>
        private static PromotionInfo promotionInfoFromrdr(NullableDataReader rdr)
        {
            var model = new PromotionInfo();
            model.ID = rdr.GetInt32("ID");
            model.ProductId = rdr.GetInt32("ProductId");
            model.CommissionType = rdr.GetInt32("CommissionType");
            model.Rate = rdr.GetDecimal("Rate");
            return model;
        }

        private int m_TotalOfPromotion;
        public int GetTotalOfPromotion()
        {
            return m_TotalOfPromotion;
        }

        private int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_PM_Promotion", "ID");
        }

        public DataTable GetPromotionInfoList(int startRowIndexId, int maxNumberRows, int listType, string keyWord)
        {
            var myDB = DatabaseFactory.CreateDatabase();
            var mycommand = myDB.GetStoredProcCommand("PR_CommonPage");
            var strSql = new StringBuilder();
            string tempOrder = " Order by PM.ID DESC";
            // Nodes are right-joined to models, and the promotion join also requires equal
            // TableName values and excludes models whose Status is -3. The base query has no
            // WHERE, so each case below supplies the first one.
            strSql.Append(@"SELECT * FROM PE_CommonProduct P INNER JOIN (PE_CommonModel M RIGHT JOIN PE_Nodes N ON M.NodeID= N.NodeID) ON P.ProductID = M.ItemID INNER JOIN PE_PM_Promotion PM ON PM.ProductID = P.ProductID AND P.TableName = M.TableName AND M.Status<>-3");
            if (listType > 0)
            {
                // Case 1 filters by product name; cases 2 and 3 filter on Rate, with case 2
                // requiring CommissionType 1 and case 3 CommissionType 0. Cases 10 to 13 replace
                // the ordering instead.
                switch (listType)
                {
                    case 1: //按产品名称查询
                        strSql.Append(" WHERE P.ProductName like '%" + DBHelper.FilterBadChar(keyWord) + "%'");
                        break;
                    case 2: // 根据固定佣金查询
                    case 3: // 根据佣金百分比查询
                        keyWord = DataSecurity.FilterBadChar(keyWord);
                        if (listType == 2) strSql.Append(" WHERE PM.CommissionType = 1 AND");
                        else strSql.Append(" WHERE PM.CommissionType = 0 AND");
                        // A keyword such as "5$$$10" becomes the range " PM.Rate >=5 AND PM.Rate
                        // <=10", while "5$$$5" becomes " PM.Rate =5". Without the separator the
                        // keyword is converted by DBHelper.ToNumber.
                        if (keyWord.Contains("$$$"))
                        {
                            var strs = keyWord.Split(new[] { "$$$" }, System.StringSplitOptions.None);
                            decimal firstValue = DataConverter.CDecimal(strs[0].ToString());
                            decimal lastValue = DataConverter.CDecimal(strs[1].ToString());
                            if (firstValue == lastValue)
                                strSql.Append(" PM.Rate =" + firstValue);
                            else
                                strSql.Append(" PM.Rate >=" + firstValue + " AND PM.Rate <=" + lastValue);
                        }
                        else
                        {
                            strSql.Append(" PM.Rate =" + DBHelper.ToNumber(keyWord));
                        }
                        break;
                    case 10: //佣金：由大到小
                        // These sort cases overwrite tempOrder with a WHERE on CommissionType plus
                        // ORDER BY, replacing the default PM.ID DESC ordering appended below.
                        tempOrder = "  WHERE PM.CommissionType = 0 Order by PM.CommissionType ASC ,PM.Rate DESC";
                        break;
                    case 11: //佣金：由小到大
                        tempOrder = "  WHERE PM.CommissionType = 0 Order by PM.CommissionType ASC ,PM.Rate ASC";
                        break;
                    case 12: //按百分比：由大到小
                        tempOrder = "  WHERE PM.CommissionType = 1 Order by PM.CommissionType DESC ,PM.Rate DESC";
                        break;
                    case 13: //按百分比：由小到大
                        tempOrder = "  WHERE PM.CommissionType = 1 Order by PM.CommissionType DESC ,PM.Rate ASC";
                        break;
                }
            }
            strSql.Append(tempOrder);

            // Converts the row offset into a 1-based page; offset 40 with 20 rows per page gives
            // page 3.
            int currentPage = startRowIndexId / maxNumberRows + 1;
            myDB.AddInParameter(mycommand, "@StrSql", DbType.String, strSql.ToString());
            myDB.AddInParameter(mycommand, "@CurrentPage", DbType.Int32, currentPage);
            myDB.AddInParameter(mycommand, "@PageSize", DbType.Int32, maxNumberRows);
            myDB.AddOutParameter(mycommand, "@Total", DbType.Int32, 0);

            DataSet ds = myDB.ExecuteDataSet(mycommand);
            m_TotalOfPromotion = (int)myDB.GetParameterValue(mycommand, "@Total");

            // The paged rows come from the procedure's second result set, as in the other
            // PR_CommonPage calls.
            return ds.Tables[1];
        }

        public DataTable GetUserPromotionInfoList(int startRowIndexId, int maxNumberRows, int listType, string keyWord)
        {
            var myDB = DatabaseFactory.CreateDatabase();
            var mycommand = myDB.GetStoredProcCommand("PR_CommonPage");
            var strSql = new StringBuilder();
            const string tempOrder = " Order by PM.ID DESC";
            strSql.Append(@"SELECT * FROM PE_CommonProduct P INNER JOIN (PE_CommonModel M RIGHT JOIN PE_Nodes N ON M.NodeID= N.NodeID) ON P.ProductID = M.ItemID INNER JOIN PE_PM_Promotion PM ON PM.ProductID = P.ProductID AND P.TableName = M.TableName AND M.Status<>-3");
            // Every row in this listing must have Rate above 0, and this WHERE lets the later
            // conditions start with AND. There are no sort cases, and a single keyword is
            // converted with DataConverter.CDecimal.
            strSql.Append(" WHERE PM.Rate > 0 ");
            if (listType > 0)
            {
                switch (listType)
                {
                    case 1: //按产品名称查询
                        strSql.Append(" AND P.ProductName like '%" + DataSecurity.FilterBadChar(keyWord) + "%'");
                        break;
                    case 2: // 根据固定佣金查询
                    case 3: // 根据佣金百分比查询
                        keyWord = DataSecurity.FilterBadChar(keyWord);
                        if (listType == 2) strSql.Append(" AND PM.CommissionType = 1 AND");
                        else strSql.Append(" AND PM.CommissionType = 0 AND");
                        if (keyWord.Contains("$$$"))
                        {
                            var strs = keyWord.Split(new[] { "$$$" }, System.StringSplitOptions.None);
                            decimal firstValue = DataConverter.CDecimal(strs[0].ToString());
                            decimal lastValue = DataConverter.CDecimal(strs[1].ToString());
                            if (firstValue == lastValue)
                                strSql.Append(" PM.Rate =" + firstValue);
                            else
                                strSql.Append(" PM.Rate >=" + firstValue + " AND PM.Rate <=" + lastValue);
                        }
                        else
                        {
                            strSql.Append(" PM.Rate =" + DataConverter.CDecimal(keyWord));
                        }
                        break;
                }
            }
            strSql.Append(tempOrder);

            int currentPage = startRowIndexId / maxNumberRows + 1;
            myDB.AddInParameter(mycommand, "@StrSql", DbType.String, strSql.ToString());
            myDB.AddInParameter(mycommand, "@CurrentPage", DbType.Int32, currentPage);
            myDB.AddInParameter(mycommand, "@PageSize", DbType.Int32, maxNumberRows);
            myDB.AddOutParameter(mycommand, "@Total", DbType.Int32, 0);

            DataSet ds = myDB.ExecuteDataSet(mycommand);
            m_TotalOfPromotion = (int)myDB.GetParameterValue(mycommand, "@Total");

            return ds.Tables[1];
        }
    }
}
