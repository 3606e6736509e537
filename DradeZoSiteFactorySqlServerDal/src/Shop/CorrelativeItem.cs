/*
 * Manages product links in PE_CorrelativeItems, each row tying a GeneralId to a
 * CorrelativeGeneralId together with a ModelId and an OrderId. Inserts and deletes build a
 * Parameters set and call DBHelper.ExecuteSql. The two readers open a NullableDataReader and map
 * rows through the private GetCorrelative overload. No state is kept between calls. A link is
 * one-directional: deletes and lookups match on GeneralId as the source, not the reverse.
 */
using System;
using System.Collections.Generic;
using DradeZo.Framework.Database;
using System.Data;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.IDal.Shop;

namespace DradeZo.SiteFactory.SqlServerDal.Shop
{
    /// <summary>
    /// 商品关联
    /// </summary>
    public class CorrelativeItem : ICorrelativeItem
    {
        /// <summary>
        /// 添加商品关联
        /// </summary>
        /// <param name="correlative">商品关联</param>
        public bool AddCorrelativeItem(CorrelativeItemInfo correlative)
        {
            Parameters ps = new Parameters();
            ps.AddInParameter("@GeneralId", DbType.Int32, correlative.GeneralId);
            ps.AddInParameter("@CorrelativeGeneralId", DbType.Int32, correlative.CorrelativeGeneralId);
            ps.AddInParameter("@ModelId", DbType.Int32, correlative.ModelId);
            ps.AddInParameter("@OrderId", DbType.Int32, correlative.OrderId);
            // ID is not in the column list, so its value is left to the table; GetCorrelative
            // later reads it back from the ID column.
            string sql = "INSERT PE_CorrelativeItems(GeneralId,CorrelativeGeneralId,ModelId,OrderId)"
                    + "VALUES(@GeneralId,@CorrelativeGeneralId,@ModelId,@OrderId)";
            return DBHelper.ExecuteSql(sql, ps);
        }
        /// <summary>
        /// 得到商品的关联
        /// </summary>
        /// <param name="generalId">商品 id</param>
        /// <returns>商品关联集合</returns>
        public IList<CorrelativeItemInfo> GetCorrelativeItem(int generalId)
        {
            IList<CorrelativeItemInfo> croList = new List<CorrelativeItemInfo>();
            Parameters ps = new Parameters();
            ps.AddInParameter("@GeneralId", DbType.Int32, generalId);
            // There is no ORDER BY, so OrderId is stored but does not sort this list; the list is
            // empty, not null, when the product has no links.
            using (NullableDataReader reader = DBHelper.ExecuteReader(CommandType.Text, "SELECT * FROM PE_CorrelativeItems WHERE GeneralId=@GeneralId", ps))
            {
                while (reader.Read())
                {
                    croList.Add(GetCorrelative(reader));
                }				
            }

            return croList;
        }
        /// <summary>
        /// 以reader得到商品关联
        /// </summary>
        /// <param name="reader">数据库游标</param>
        /// <returns>商品关联实体</returns>
        private CorrelativeItemInfo GetCorrelative(NullableDataReader reader)
        {
            CorrelativeItemInfo correlative = new CorrelativeItemInfo();
            correlative.Id = reader.GetInt32("ID");
            correlative.GeneralId = reader.GetInt32("GeneralId");
            correlative.CorrelativeGeneralId = reader.GetInt32("CorrelativeGeneralId");
            correlative.ModelId = reader.GetInt32("ModelId");
            correlative.OrderId = reader.GetInt32("OrderId");
            return correlative;
        }
        /// <summary>
        /// 删除商品的关联
        /// </summary>
        /// <param name="generalId">商品id</param>
        /// <param name="CorrelativeGenerallId">关联的商品id</param>
        public bool DeleteCorrelativeItem(int generalId, int CorrelativeGenerallId)
        {
            Parameters ps = new Parameters();
            ps.AddInParameter("@GeneralId", DbType.Int32, generalId);
            // The parameter name, spelled with the double l, must match the placeholder in the
            // DELETE text; the column itself is CorrelativeGeneralId.
            ps.AddInParameter("@CorrelativeGenerallId", DbType.Int32, CorrelativeGenerallId);
            // Removes only the row going from generalId to the given target; a row stored the
            // other way round stays.
            return DBHelper.ExecuteSql("DELETE FROM PE_CorrelativeItems WHERE GeneralId=@GeneralId AND CorrelativeGeneralId=@CorrelativeGenerallId", ps);
        }
        /// <summary>
        /// 删除所有的关联
        /// </summary>
        /// <param name="generalId">商品id</param>
        public bool DeleteCorrelativeItems(int generalId)
        {
            Parameters ps = new Parameters();
            ps.AddInParameter("@GeneralId", DbType.Int32, generalId);
            // Clears links where the product is the source; rows naming it as CorrelativeGeneralId
            // remain.
            return DBHelper.ExecuteSql("DELETE FROM PE_CorrelativeItems WHERE GeneralId=@GeneralId", ps);
        }
        /// <summary>
        /// 以商品id，关联的商品id得到关联
        /// </summary>
        /// <param name="generalId">商品id</param>
        /// <param name="CorrelativeGenerallId">关联的商品id</param>
        /// <returns>一个商品关联实体</returns>
        public CorrelativeItemInfo GetCorrelative(int generalId, int CorrelativeGenerallId)
        {
            // Stays null when no row matches, so callers must check for null.
            CorrelativeItemInfo correlative = null;
            Parameters ps = new Parameters();
            ps.AddInParameter("@GeneralId", DbType.Int32, generalId);
            ps.AddInParameter("@CorrelativeGenerallId", DbType.Int32, CorrelativeGenerallId);
            using (NullableDataReader reader = DBHelper.ExecuteReader(CommandType.Text, "SELECT * FROM PE_CorrelativeItems WHERE GeneralId=@GeneralId AND CorrelativeGeneralId=@CorrelativeGenerallId", ps))
            {
                // Only the first matching row is mapped; any duplicate of the same pair is
                // ignored.
                if (reader.Read())
                {
                    correlative = GetCorrelative(reader);
                }
            }
            return correlative;
        }
    }
}
