using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.SqlServerDal.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Shop
{
    /// <summary>
    /// 订单留言（PE_OrderFeedback）的数据访问
    /// </summary>
    public class OrderFeedback : IOrderFeedback
    {
        #region IOrderFeedback 成员

        /// <summary>
        /// 添加留言（ID 为最大值加一）
        /// </summary>
        public bool Add(OrderFeedbackInfo orderFeedbackInfo)
        {
            orderFeedbackInfo.Id = DBHelper.GetMaxId("PE_OrderFeedback", "ID") + 1;
            return DBHelper.ExecuteSql("INSERT INTO PE_OrderFeedback (ID, OrderID, UserName, Content, WriteTime, ReplyName, ReplyContent, ReplyTime) "
                + "VALUES (@ID, @OrderID, @UserName, @Content, @WriteTime, @ReplyName, @ReplyContent, @ReplyTime)", GetParameters(orderFeedbackInfo));
        }

        /// <summary>
        /// 修改留言（回复）
        /// </summary>
        public bool Update(OrderFeedbackInfo orderFeedbackInfo)
        {
            return DBHelper.ExecuteSql("UPDATE PE_OrderFeedback SET Content = @Content, ReplyName = @ReplyName, ReplyContent = @ReplyContent, ReplyTime = @ReplyTime WHERE ID = @ID",
                GetParameters(orderFeedbackInfo));
        }

        /// <summary>
        /// 删除留言
        /// </summary>
        public bool Delete(int id)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_OrderFeedback WHERE ID = @ID", new Parameters("@ID", DbType.Int32, id));
        }

        /// <summary>
        /// 按ID取得留言，没有时 IsNull 为 true
        /// </summary>
        public OrderFeedbackInfo GetOrderFeedbackById(int id)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_OrderFeedback WHERE ID = @ID", new Parameters("@ID", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    return OrderFeedbackFromrdr(rdr);
                }
            }
            return new OrderFeedbackInfo(true);
        }

        /// <summary>
        /// 留言列表（新的在前）：replied 为 null 时全部，true 只有已回复的，false 只有未回复的
        /// </summary>
        public IList<OrderFeedbackDetailInfo> GetList(int startRowIndexId, int maxNumberRows, bool? replied, out int total)
        {
            string where = replied == null ? string.Empty : (replied.Value ? " WHERE ISNULL(f.ReplyContent, '') <> ''" : " WHERE ISNULL(f.ReplyContent, '') = ''");
            return PagedQuery.GetList("SELECT f.*, o.OrderNum, c.ClientName FROM PE_OrderFeedback f LEFT JOIN PE_Orders o ON f.OrderID = o.OrderID LEFT JOIN PE_Client c ON o.ClientID = c.ClientID"
                + where + " ORDER BY f.ID DESC", new Parameters(), startRowIndexId, maxNumberRows,
                rdr => new OrderFeedbackDetailInfo { OrderFeedbackInfo = OrderFeedbackFromrdr(rdr), OrderNum = rdr.GetString("OrderNum"), ClientName = rdr.GetString("ClientName") }, out total);
        }

        #endregion

        private static Parameters GetParameters(OrderFeedbackInfo info)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@ID", DbType.Int32, info.Id);
            parameters.AddInParameter("@OrderID", DbType.Int32, info.OrderId);
            parameters.AddInParameter("@UserName", DbType.String, info.UserName);
            parameters.AddInParameter("@Content", DbType.String, info.Content);
            parameters.AddInParameter("@WriteTime", DbType.DateTime, info.WriteTime == DateTime.MinValue ? DateTime.Now : info.WriteTime);
            parameters.AddInParameter("@ReplyName", DbType.String, info.ReplyName);
            parameters.AddInParameter("@ReplyContent", DbType.String, info.ReplyContent);
            parameters.AddInParameter("@ReplyTime", DbType.DateTime, info.ReplyTime == DateTime.MinValue ? (object)DBNull.Value : info.ReplyTime);
            return parameters;
        }

        private static OrderFeedbackInfo OrderFeedbackFromrdr(NullableDataReader rdr)
        {
            OrderFeedbackInfo info = new OrderFeedbackInfo();
            info.Id = rdr.GetInt32("ID");
            info.OrderId = rdr.GetInt32("OrderID");
            info.UserName = rdr.GetString("UserName");
            info.Content = rdr.GetString("Content");
            info.WriteTime = rdr.GetNullableDateTime("WriteTime") ?? DateTime.MinValue;
            info.ReplyName = rdr.GetString("ReplyName");
            info.ReplyContent = rdr.GetString("ReplyContent");
            info.ReplyTime = rdr.GetNullableDateTime("ReplyTime") ?? DateTime.MinValue;
            return info;
        }
    }
}
