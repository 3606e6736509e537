using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Accessories;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.SqlServerDal.Accessories
{
    /// <summary>
    /// 充值卡（PE_Card）的数据访问
    /// </summary>
    public class Cards : ICards
    {
        #region ICards 成员

        /// <summary>
        /// 按ID取得，没有时 IsNull 为 true
        /// </summary>
        public CardInfo GetCardById(int cardId)
        {
            IList<CardInfo> cards = GetCards("SELECT * FROM PE_Card WHERE CardID = @CardID", new Parameters("@CardID", DbType.Int32, cardId));
            return cards.Count > 0 ? cards[0] : new CardInfo(true);
        }

        /// <summary>
        /// 按卡号和密码取得，没有时 IsNull 为 true
        /// </summary>
        public CardInfo GetCardByNumAndPassword(string cardNum, string password)
        {
            Parameters parms = new Parameters("@CardNum", DbType.String, cardNum);
            parms.AddInParameter("@Password", DbType.String, password);
            IList<CardInfo> cards = GetCards("SELECT * FROM PE_Card WHERE CardNum = @CardNum AND Password = @Password", parms);
            return cards.Count > 0 ? cards[0] : new CardInfo(true);
        }

        /// <summary>
        /// 某商品售给某订单项的卡
        /// </summary>
        public IList<CardInfo> GetCardList(string tableName, int productId, int orderItemId)
        {
            Parameters parms = new Parameters("@TableName", DbType.String, tableName);
            parms.AddInParameter("@ProductID", DbType.Int32, productId);
            parms.AddInParameter("@OrderItemID", DbType.Int32, orderItemId);
            return GetCards("SELECT * FROM PE_Card WHERE TableName = @TableName AND ProductID = @ProductID AND OrderItemID = @OrderItemID ORDER BY CardID", parms);
        }

        /// <summary>
        /// 某商品未售、未用的卡中的前 amount 张
        /// </summary>
        public IList<CardInfo> GetUnsoldCard(string tableName, int productId, int amount)
        {
            Parameters parms = new Parameters("@TableName", DbType.String, tableName);
            parms.AddInParameter("@ProductID", DbType.Int32, productId);
            return GetCards("SELECT TOP " + Math.Max(amount, 0) + " * FROM PE_Card WHERE TableName = @TableName AND ProductID = @ProductID AND OrderItemID = 0 AND ISNULL(UserName, '') = '' ORDER BY CardID", parms);
        }

        /// <summary>
        /// 修改卡
        /// </summary>
        public bool Update(CardInfo cardInfo)
        {
            Parameters parms = new Parameters("@CardID", DbType.Int32, cardInfo.CardId);
            parms.AddInParameter("@CardType", DbType.Int32, cardInfo.CardType);
            parms.AddInParameter("@ProductID", DbType.Int32, cardInfo.ProductId);
            parms.AddInParameter("@TableName", DbType.String, cardInfo.TableName);
            parms.AddInParameter("@CardNum", DbType.String, cardInfo.CardNum);
            parms.AddInParameter("@Password", DbType.String, cardInfo.Password);
            parms.AddInParameter("@Money", DbType.Decimal, cardInfo.Money);
            parms.AddInParameter("@ValidNum", DbType.Int32, cardInfo.ValidNum);
            parms.AddInParameter("@ValidUnit", DbType.Int32, cardInfo.ValidUnit);
            parms.AddInParameter("@EndDate", DbType.DateTime, cardInfo.EndDate);
            parms.AddInParameter("@UserName", DbType.String, cardInfo.UserName);
            parms.AddInParameter("@UseTime", DbType.DateTime, cardInfo.UseTime);
            parms.AddInParameter("@OrderItemID", DbType.Int32, cardInfo.OrderItemId);
            return DBHelper.ExecuteSql("UPDATE PE_Card SET CardType = @CardType, ProductID = @ProductID, TableName = @TableName, CardNum = @CardNum, Password = @Password, Money = @Money, "
                + "ValidNum = @ValidNum, ValidUnit = @ValidUnit, EndDate = @EndDate, UserName = @UserName, UseTime = @UseTime, OrderItemID = @OrderItemID WHERE CardID = @CardID", parms);
        }

        #endregion

        private static IList<CardInfo> GetCards(string strSql, Parameters parms)
        {
            IList<CardInfo> list = new List<CardInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, parms))
            {
                while (rdr.Read())
                {
                    CardInfo info = new CardInfo();
                    info.CardId = rdr.GetInt32("CardID");
                    info.CardType = rdr.GetInt32("CardType");
                    info.ProductId = rdr.GetInt32("ProductID");
                    info.TableName = rdr.GetString("TableName");
                    info.CardNum = rdr.GetString("CardNum");
                    info.Password = rdr.GetString("Password");
                    info.Money = rdr.GetDecimal("Money");
                    info.ValidNum = rdr.GetInt32("ValidNum");
                    info.ValidUnit = rdr.GetInt32("ValidUnit");
                    info.EndDate = rdr.GetNullableDateTime("EndDate") ?? DateTime.MaxValue;
                    info.UserName = rdr.GetString("UserName");
                    info.UseTime = rdr.GetNullableDateTime("UseTime");
                    info.OrderItemId = rdr.GetInt32("OrderItemID");
                    list.Add(info);
                }
            }
            return list;
        }
    }
}
