using System;
using System.Data;
using System.Data.Common;

namespace SiteFactory.UpgradeDatabase
{
    /// <summary>
    /// 赠品：旧商品表中 ProductType 为 4 的商品升级到 PE_Present，并把旧商品ID、商品编号与新赠品ID的对应关系
    /// （ProductID、ProductNum、PresentID）放在 ProductRelationPresent_Key 中，供商品、订单项、促销方案和购物车使用。
    /// </summary>
    public class PresentTable : AbstractTable
    {
        /// <summary>
        /// 赠品关系表
        /// </summary>
        public const string ProductRelationPresentKey = "ProductRelationPresent_Key";

        private DataTable m_ProductRelationPresent;
        private int m_MaxPresentId;

        public override string NewTableName
        {
            get { return "PE_Present"; }
        }

        protected override string CountCommandText
        {
            get { return "select count(*) from PE_Product where ProductType = 4"; }
        }

        protected override string SelectCommandText
        {
            get { return "select * from PE_Product where ProductType = 4 order by ProductID asc"; }
        }

        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级赠品....\r\n");
            ConnTarget.Open();
            DbCommand cmdTarget = ConnTarget.CreateCommand();
            cmdTarget.CommandText = "delete from " + NewTableName;
            cmdTarget.ExecuteNonQuery();
            ConnTarget.Close();

            m_MaxPresentId = 0;
            m_ProductRelationPresent = new DataTable();
            m_ProductRelationPresent.Columns.Add("ProductID", typeof(int));
            m_ProductRelationPresent.Columns.Add("ProductNum", typeof(string));
            m_ProductRelationPresent.Columns.Add("PresentID", typeof(int));
            bool result = base.Upgrade();
            AppDomain.CurrentDomain.SetData(ProductRelationPresentKey, m_ProductRelationPresent);
            return result;
        }

        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
            m_MaxPresentId++;
            cmdTarget.CommandText = "INSERT INTO PE_Present (PresentID, PresentName, PresentNum, Unit, Weight, Price, Price_Market, Stocks, PresentThumb, PresentIntro, PresentExplain)"
                + " VALUES (@PresentID, @PresentName, @PresentNum, @Unit, @Weight, @Price, @PriceMarket, @Stocks, @PresentThumb, @PresentIntro, @PresentExplain)";
            cmdTarget.Parameters.Clear();
            AddParameter(cmdTarget, "@PresentID", m_MaxPresentId);
            AddParameter(cmdTarget, "@PresentName", rdrSource.GetString("ProductName"));
            AddParameter(cmdTarget, "@PresentNum", rdrSource.GetString("ProductNum"));
            AddParameter(cmdTarget, "@Unit", rdrSource.GetString("Unit"));
            AddParameter(cmdTarget, "@Weight", rdrSource.GetDouble("Weight"));
            AddParameter(cmdTarget, "@Price", rdrSource.GetDecimal("Price"));
            AddParameter(cmdTarget, "@PriceMarket", rdrSource.GetDecimal("Price_Market"));
            AddParameter(cmdTarget, "@Stocks", rdrSource.GetInt32("Stocks"));
            AddParameter(cmdTarget, "@PresentThumb", rdrSource.GetString("ProductThumb"));
            AddParameter(cmdTarget, "@PresentIntro", rdrSource.GetString("ProductIntro"));
            AddParameter(cmdTarget, "@PresentExplain", rdrSource.GetUnHtmlDecodeString("ProductExplain"));
            cmdTarget.ExecuteNonQuery();
            cmdTarget.Parameters.Clear();

            m_ProductRelationPresent.Rows.Add(rdrSource.GetInt32("ProductID"), rdrSource.GetString("ProductNum"), m_MaxPresentId);
        }
    }
}
