using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 订单
    /// </summary>
    public sealed class Order
    {
        private Order() { }

        private static readonly IOrder dal = DataAccess.CreateOrder();

        /// <summary>
        /// 本线程（本次请求）最近一次列表查询的条件，供"本次查询合计"使用
        /// </summary>
        [ThreadStatic]
        private static string s_LastWhere;

        [ThreadStatic]
        private static Parameters s_LastParameters;

        [ThreadStatic]
        private static string s_MessgeOrMailContentOfCard;

        /// <summary>
        /// 最近一次 SendCard 交付的充值卡（卡号与密码），用于通知的正文
        /// </summary>
        public static string MessgeOrMailContentOfCard
        {
            get { return s_MessgeOrMailContentOfCard; }
        }

        /// <summary>
        /// 订单ID的最大值
        /// </summary>
        public static int GetMaxId()
        {
            return dal.GetMaxId();
        }

        /// <summary>
        /// 新的订单编号：订单编号前缀加上日期时间（精确到毫秒）
        /// </summary>
        public static string GetOrderNum()
        {
            return SiteConfig.ShopConfig.PrefixOrderFormNum + DateTime.Now.ToString("yyyyMMddHHmmssfff");
        }

        /// <summary>
        /// 添加订单；isAdmin 为 true 时是管理员在后台录入的订单（收货地址已由 orderFlowInfo 拼入 orderInfo.Address）
        /// </summary>
        public static bool Add(OrderInfo orderInfo, OrderFlowInfo orderFlowInfo, bool isAdmin)
        {
            if (orderInfo.OrderId <= 0)
            {
                orderInfo.OrderId = GetMaxId() + 1;
            }
            if (string.IsNullOrEmpty(orderInfo.OrderNum))
            {
                orderInfo.OrderNum = GetOrderNum();
            }
            return dal.Add(orderInfo);
        }

        /// <summary>
        /// 会员以积分兑换积分商品下单（quantities 为积分商品ID与数量）：1 会员不存在，2 库存不足，3 商品数量为零，
        /// 4 会员积分不足，0 添加失败，99 成功。积分在管理员确认订单时扣除
        /// </summary>
        public static int AddCreditProductOrder(OrderFlowInfo orderFlowInfo, UserInfo userInfo, IDictionary<int, int> quantities)
        {
            UserInfo user = userInfo == null ? new UserInfo(true) : Users.GetUsersByUserName(userInfo.UserName);
            if (user.IsNull)
            {
                return 1;
            }
            IList<OrderItemInfo> items = new List<OrderItemInfo>();
            int needCredits = 0;
            foreach (KeyValuePair<int, int> quantity in quantities)
            {
                if (quantity.Value <= 0)
                {
                    continue;
                }
                PresentInfo present = Present.GetPresentById(quantity.Key);
                if (present.IsNull)
                {
                    return 0;
                }
                if (present.Stocks < quantity.Value)
                {
                    return 2;
                }
                OrderItemInfo item = new OrderItemInfo();
                item.ProductId = present.PresentId;
                item.ProductName = present.PresentName;
                item.Unit = present.Unit;
                item.Weight = present.Weight;
                item.PriceMarket = present.PriceMarket;
                item.ProductCharacter = present.ProductCharacter;
                item.SaleType = 5;
                item.Amount = quantity.Value;
                item.PresentExp = present.NeedCredits;
                item.BeginDate = orderFlowInfo.BeginDate;
                item.ServiceTerm = present.ServiceTerm;
                item.ServiceTermUnit = present.ServiceTermUnit;
                items.Add(item);
                needCredits += present.NeedCredits * quantity.Value;
            }
            if (items.Count == 0)
            {
                return 3;
            }
            if (needCredits > user.UserExp)
            {
                return 4;
            }
            OrderInfo orderInfo = new OrderInfo();
            orderInfo.UserName = user.UserName;
            orderInfo.ClientId = user.ClientId;
            orderInfo.ContacterName = orderFlowInfo.ConsigneeName;
            orderInfo.Address = (orderFlowInfo.Country == "中华人民共和国" ? string.Empty : orderFlowInfo.Country)
                + orderFlowInfo.Province + orderFlowInfo.City + orderFlowInfo.Area + orderFlowInfo.Address;
            orderInfo.ZipCode = orderFlowInfo.ZipCode;
            orderInfo.Phone = orderFlowInfo.HomePhone;
            orderInfo.Mobile = orderFlowInfo.Mobile;
            orderInfo.Email = orderFlowInfo.Email;
            orderInfo.BeginDate = orderFlowInfo.BeginDate;
            orderInfo.InputTime = DateTime.Now;
            orderInfo.Status = OrderStatus.Nothing;
            orderInfo.DeliverStatus = DeliverStatus.Exist;
            orderInfo.OrderKind = OrderKind.Point;
            orderInfo.PresentExp = needCredits;
            orderInfo.InvoiceContent = string.Empty;
            if (!Add(orderInfo, orderFlowInfo, false))
            {
                return 0;
            }
            foreach (OrderItemInfo item in items)
            {
                item.OrderId = orderInfo.OrderId;
                Present.AddOrderNum(item.ProductId, item.Amount);
            }
            OrderItem.Add(items);
            orderFlowInfo.OrderId = orderInfo.OrderId;
            AddOrderOption(ModelManager.GetModelInfoByModelType(ModelType.Order).TableName, orderFlowInfo);
            OrderHistory.AddOrderHistory(orderInfo.OrderNum, "添加积分商品订单", "");
            return 99;
        }

        /// <summary>
        /// 把订单的自定义字段写入订单模型的表 tableName
        /// </summary>
        public static bool AddOrderOption(string tableName, OrderFlowInfo orderFlowInfo)
        {
            return dal.SaveOrderOption(tableName, orderFlowInfo, false);
        }

        /// <summary>
        /// 修改订单的自定义字段（orderInfo.Fields；还没有时添加）
        /// </summary>
        public static bool UpdateOrderOption(string tableName, OrderInfo orderInfo)
        {
            OrderFlowInfo orderFlowInfo = new OrderFlowInfo();
            orderFlowInfo.OrderId = orderInfo.OrderId;
            orderFlowInfo.Fields = orderInfo.Fields;
            return dal.SaveOrderOption(tableName, orderFlowInfo, true);
        }

        /// <summary>
        /// 修改订单
        /// </summary>
        public static bool Update(OrderInfo orderInfo)
        {
            return dal.Update(orderInfo);
        }

        /// <summary>
        /// 按ID取得订单，没有时 IsNull 为 true
        /// </summary>
        public static OrderInfo GetOrderById(int orderId)
        {
            return dal.GetOrderById(orderId);
        }

        /// <summary>
        /// 订单的付款状态：未付款、已付部分款项、已付清或超额支付
        /// </summary>
        public static PayStatus GetPayStatus(OrderInfo orderInfo)
        {
            if (orderInfo.MoneyReceipt <= 0 && orderInfo.MoneyTotal > 0)
            {
                return PayStatus.Unpaid;
            }
            if (orderInfo.MoneyReceipt < orderInfo.MoneyTotal)
            {
                return PayStatus.PartPayed;
            }
            return orderInfo.MoneyReceipt == orderInfo.MoneyTotal ? PayStatus.Payed : PayStatus.Overpaid;
        }

        /// <summary>
        /// 确认订单：0 找不到订单，1 订单已经确认过，2 确认成功
        /// </summary>
        public static int Confirm(int orderId)
        {
            OrderInfo orderInfo = GetOrderById(orderId);
            if (orderInfo.IsNull)
            {
                return 0;
            }
            if (orderInfo.Status != OrderStatus.WaitForConfirm)
            {
                return 1;
            }
            dal.UpdateStatus(orderId, OrderStatus.Confirmed);
            return 2;
        }

        /// <summary>
        /// 取消确认（暂停、作废的订单恢复正常也用它）：订单回到等待确认
        /// </summary>
        public static bool CancelConfirm(int orderId)
        {
            return dal.UpdateStatus(orderId, OrderStatus.WaitForConfirm);
        }

        /// <summary>
        /// 作废订单
        /// </summary>
        public static bool GoRubbish(int orderId)
        {
            return dal.UpdateStatus(orderId, OrderStatus.Invalid);
        }

        /// <summary>
        /// 暂停处理订单
        /// </summary>
        public static bool GoPause(int orderId)
        {
            return dal.UpdateStatus(orderId, OrderStatus.Pause);
        }

        /// <summary>
        /// 结清订单：0 成功，1 订单还没有确认，2 还没有付清款项，3 还没有发货
        /// </summary>
        public static int EndOrder(int orderId)
        {
            OrderInfo orderInfo = GetOrderById(orderId);
            if (orderInfo.IsNull || orderInfo.Status != OrderStatus.Confirmed)
            {
                return 1;
            }
            if (orderInfo.MoneyReceipt < orderInfo.MoneyTotal)
            {
                return 2;
            }
            if (orderInfo.DeliverStatus < DeliverStatus.NoPrepared && orderInfo.DeliverStatus != DeliverStatus.NoNeedSend)
            {
                return 3;
            }
            dal.UpdateStatus(orderId, OrderStatus.End);
            return 0;
        }

        /// <summary>
        /// 客户已签收
        /// </summary>
        public static bool Recieve(int orderId)
        {
            return dal.UpdateDeliverStatus(orderId, DeliverStatus.Received);
        }

        /// <summary>
        /// 修改订单的物流状态
        /// </summary>
        public static bool UpdateDeliverStatus(int orderId, DeliverStatus deliverStatus)
        {
            return dal.UpdateDeliverStatus(orderId, deliverStatus);
        }

        /// <summary>
        /// 开通（enable 为 true）或取消订单中软件的下载
        /// </summary>
        public static bool DoDownload(int orderId, bool enable)
        {
            return dal.UpdateEnableDownload(orderId, enable);
        }

        /// <summary>
        /// 会员（客户）支付订单：写入订单的已收款与状态
        /// </summary>
        public static bool UserPayment(int orderId, decimal moneyReceipt, OrderStatus status)
        {
            return dal.UpdateMoneyReceipt(orderId, moneyReceipt, status);
        }

        /// <summary>
        /// 修改订单的打印状态（1 已打印）与打印时间
        /// </summary>
        public static bool UpdatePrintState(int printState, DateTime printTime, int orderId)
        {
            return dal.UpdatePrintState(printState, printTime, orderId);
        }

        /// <summary>
        /// 删除订单（移入已删除的订单）：已收款的订单不能删除。返回 "ok"、"notOk" 或以逗号分隔的已收款的订单编号
        /// </summary>
        public static string Delete(string orderIds)
        {
            string paid = GetPaidOrderNums(orderIds);
            if (paid.Length > 0)
            {
                return paid;
            }
            return dal.SetDeleted(orderIds, true) ? "ok" : "notOk";
        }

        /// <summary>
        /// 彻底删除订单及其商品：已收款的订单不能删除。返回值同 Delete
        /// </summary>
        public static string DeleteTrue(string orderIds)
        {
            string paid = GetPaidOrderNums(orderIds);
            if (paid.Length > 0)
            {
                return paid;
            }
            return dal.DeleteTrue(orderIds) ? "ok" : "notOk";
        }

        private static string GetPaidOrderNums(string orderIds)
        {
            return string.Join(",", new List<string>(dal.GetPaidOrderNums(orderIds)).ToArray());
        }

        /// <summary>
        /// 恢复已删除的订单
        /// </summary>
        public static bool Resume(string orderIds)
        {
            return dal.SetDeleted(orderIds, false);
        }

        /// <summary>
        /// 订单 orderIds（以逗号分隔）的ID与编号
        /// </summary>
        public static IDictionary<int, string> GetOrderNumByID(string orderIds)
        {
            return dal.GetOrderNumByID(orderIds);
        }

        /// <summary>
        /// 同类订单中 orderId 的下一个（direction 为 "Next"）或上一个订单的ID，没有时为 0
        /// </summary>
        public static int GetBorderOrder(int orderId, string direction, OrderKind orderKind)
        {
            return dal.GetBorderOrder(orderId, string.Equals(direction, "Next", StringComparison.OrdinalIgnoreCase), orderKind);
        }

        /// <summary>
        /// 会员尚未付清的订单；includeUnconfirmed 为 false 时（会员自己报汇款时）不含已有待确认汇款的订单
        /// </summary>
        public static IList<OrderInfo> GetNoPaymentOrderByUserName(string userName, bool includeUnconfirmed)
        {
            IList<OrderInfo> list = dal.GetNoPaymentOrderByUserName(userName);
            if (!includeUnconfirmed)
            {
                list = new List<OrderInfo>(list).FindAll(o => !BankrollItem.ExistsConfirmRemittance(o.OrderId));
            }
            return list;
        }

        /// <summary>
        /// 跟单员 functionary 的订单
        /// </summary>
        public static IList<OrderInfo> GetListByFunctionary(string functionary)
        {
            return dal.GetListByFunctionary(functionary);
        }

        /// <summary>
        /// 客户 clientId 的没有跟单员的订单
        /// </summary>
        public static IList<OrderInfo> GetListByClientIdAndNoFunctionary(int clientId)
        {
            return dal.GetListByClientIdAndNoFunctionary(clientId);
        }

        /// <summary>
        /// 订单列表（新订单在前）。searchType 为订单列表的分类（4 待确认，5 待付款，6 已付部分款项，7 待发货，8 已发货未签收，
        /// 9 未开发票，11 未结清，12 已结清，13 已发货，14 已签收，16 作废，17 暂停，19 已删除，21 部分发货，其余为全部）；
        /// range 为时间范围（1 今天，2 最近10天，3 最近一个月，20 今日有到款）；field 与 keyword 为按字段查找
        /// （OrderNum、UserName、ContacterName、ClientName、AgentName、Functionary、Address 中含 keyword，RealUserName 为会员名就是 keyword）；
        /// action 为 CreditProduct 时为积分商品订单，否则为普通商品订单
        /// </summary>
        public static IList<OrderInfo> GetList(int startRowIndexId, int maxNumberRows, int searchType, int range, string field, string keyword, string action)
        {
            Parameters parameters;
            string where = GetWhere(searchType, range, field, keyword, action, out parameters);
            s_LastWhere = where;
            s_LastParameters = parameters;
            int total;
            return dal.GetList(startRowIndexId, maxNumberRows, where, parameters, out total);
        }

        /// <summary>
        /// 订单列表（客户页的调用）：searchType 同 GetList（15 为客户 keyword（客户ID）的订单），不限时间；orderTypes 为订单类别，0 为所有类别
        /// </summary>
        public static IList<OrderInfo> GetList(int startRowIndexId, int maxNumberRows, int searchType, string field, string keyword, string action, int orderTypes)
        {
            Parameters parameters;
            string where = GetWhere(searchType, 0, field, keyword, action, out parameters) + GetOrderTypeWhere(orderTypes, parameters);
            int total;
            return dal.GetList(startRowIndexId, maxNumberRows, where, parameters, out total);
        }

        /// <summary>
        /// 符合客户页的 GetList 条件的订单数
        /// </summary>
        public static int GetTotalOfOrder(int searchType, string field, string keyword, string action, int orderTypes)
        {
            Parameters parameters;
            string where = GetWhere(searchType, 0, field, keyword, action, out parameters) + GetOrderTypeWhere(orderTypes, parameters);
            int total;
            dal.GetList(0, 1, where, parameters, out total);
            return total;
        }

        private static string GetOrderTypeWhere(int orderTypes, Parameters parameters)
        {
            if (orderTypes <= 0)
            {
                return string.Empty;
            }
            parameters.AddInParameter("@OrderType", DbType.Int32, orderTypes);
            return " AND o.OrderType = @OrderType";
        }

        /// <summary>
        /// 符合 GetList 条件的订单数
        /// </summary>
        public static int GetTotalOfOrders(int searchType, int range, string field, string keyword, string action)
        {
            Parameters parameters;
            string where = GetWhere(searchType, range, field, keyword, action, out parameters);
            int total;
            dal.GetList(0, 1, where, parameters, out total);
            return total;
        }

        /// <summary>
        /// 所有订单（已删除的除外）的金额合计与已收款合计
        /// </summary>
        public static ArrayList GetTotalofMoneyAndReceipt()
        {
            return new ArrayList(dal.GetTotalOfMoneyAndReceipt("ISNULL(o.IsDeleted, 0) = 0", new Parameters()));
        }

        /// <summary>
        /// 本次列表查询（GetList 最近一次的条件）的订单金额合计与已收款合计；field 为查找的字段
        /// </summary>
        public static ArrayList GetTotalofthisMoneyAndReceipt(string field)
        {
            if (s_LastWhere == null)
            {
                return GetTotalofMoneyAndReceipt();
            }
            return new ArrayList(dal.GetTotalOfMoneyAndReceipt(s_LastWhere, s_LastParameters));
        }

        /// <summary>
        /// 会员 userName 的订单的金额合计与已收款合计
        /// </summary>
        public static ArrayList GetTotalofMoneyAndReceiptByUserName(string userName)
        {
            return new ArrayList(dal.GetTotalOfMoneyAndReceipt("ISNULL(o.IsDeleted, 0) = 0 AND o.UserName = @UserName", new Parameters("@UserName", DbType.String, userName)));
        }

        /// <summary>
        /// 代理商 agentName 代理的订单的金额合计与已收款合计
        /// </summary>
        public static ArrayList GetTotalofMoneyAndReceiptByAgentName(string agentName)
        {
            return new ArrayList(dal.GetTotalOfMoneyAndReceipt("ISNULL(o.IsDeleted, 0) = 0 AND o.AgentName = @AgentName", new Parameters("@AgentName", DbType.String, agentName)));
        }

        /// <summary>
        /// 订单商品的总重量（第一列）与商品金额合计（第二列），供重算运费
        /// </summary>
        public static DataTable GetWeightPriceByOrderID(int orderId)
        {
            return dal.GetWeightPriceByOrderId(orderId);
        }

        /// <summary>
        /// 会员 userName 已付清的订单中可下载的商品
        /// </summary>
        public static IList<UserOrderCommonInfo> GetDownloadList(string userName)
        {
            return dal.GetUserOrderItems(userName, ProductCharacter.Download, true);
        }

        /// <summary>
        /// 会员 userName 可下载的订单项 orderItemId，不是他的或不能下载时 IsNull 为 true
        /// </summary>
        public static UserOrderCommonInfo GetDownloadInfo(string userName, int orderItemId)
        {
            foreach (UserOrderCommonInfo info in GetDownloadList(userName))
            {
                if (info.OrderItemId == orderItemId)
                {
                    return info;
                }
            }
            return new UserOrderCommonInfo(true);
        }

        /// <summary>
        /// 会员 userName 的订单中的全部订单项
        /// </summary>
        public static IList<UserOrderCommonInfo> GetOrderItemList(string userName)
        {
            return dal.GetUserOrderItems(userName, 0, false);
        }

        /// <summary>
        /// 会员 userName 的订单中的充值卡商品
        /// </summary>
        public static IList<UserOrderCommonInfo> GetCardList(string userName)
        {
            return dal.GetUserOrderItems(userName, ProductCharacter.Card, false);
        }

        /// <summary>
        /// 会员 userName 自己的订单，不是他的订单时 IsNull 为 true
        /// </summary>
        public static OrderInfo GetMyOrderById(int orderId, string userName)
        {
            OrderInfo orderInfo = GetOrderById(orderId);
            return string.Equals(orderInfo.UserName, userName, StringComparison.OrdinalIgnoreCase) ? orderInfo : new OrderInfo(true);
        }

        /// <summary>
        /// 把交付充值卡的订单项记入出库单 stockId
        /// </summary>
        public static bool AddStockItemBySendCard(int stockId, OrderItemInfo orderItemInfo)
        {
            var stockItemInfo = new StockItemInfo
            {
                ProductId = orderItemInfo.ProductId,
                TableName = orderItemInfo.TableName,
                ProductName = orderItemInfo.ProductName,
                Unit = orderItemInfo.Unit,
                Property = orderItemInfo.Property,
                Amount = orderItemInfo.Amount,
                Price = orderItemInfo.TruePrice
            };
            return StockItem.Add(new List<StockItemInfo> { stockItemInfo }, stockId);
        }

        /// <summary>
        /// 交付充值卡：为订单中每项充值卡商品取出同样数量的未售的卡，记为已售给该项；还没交付过的项才取。
        /// 某项的卡不够时什么也不交付，返回 false
        /// </summary>
        public static bool SendCard(int orderId)
        {
            var cards = new List<KeyValuePair<OrderItemInfo, IList<CardInfo>>>();
            foreach (OrderItemInfo item in OrderItem.GetInfoListByOrderId(orderId))
            {
                if ((item.ProductCharacter & ProductCharacter.Card) != ProductCharacter.Card || Cards.GetCardList(item.TableName, item.ProductId, item.ItemId).Count > 0)
                {
                    continue;
                }
                IList<CardInfo> unsold = Cards.GetUnsoldCard(item.TableName, item.ProductId, item.Amount);
                if (unsold.Count < item.Amount)
                {
                    return false;
                }
                cards.Add(new KeyValuePair<OrderItemInfo, IList<CardInfo>>(item, unsold));
            }
            StringBuilder content = new StringBuilder();
            foreach (KeyValuePair<OrderItemInfo, IList<CardInfo>> pair in cards)
            {
                foreach (CardInfo card in pair.Value)
                {
                    card.OrderItemId = pair.Key.ItemId;
                    Cards.Update(card);
                    content.Append(pair.Key.ProductName + " 卡号：" + card.CardNum + " 密码：" + card.Password + "<br />");
                }
            }
            s_MessgeOrMailContentOfCard = content.ToString();
            return true;
        }

        /// <summary>
        /// 订单是否还能合并：没有收款、没有发货、还没有确认
        /// </summary>
        public static bool CanMerge(OrderInfo orderInfo)
        {
            return !orderInfo.IsNull && orderInfo.MoneyReceipt == 0 && orderInfo.DeliverStatus <= DeliverStatus.Sending && orderInfo.DeliverStatus >= DeliverStatus.UnDeliver
                && orderInfo.Status == OrderStatus.WaitForConfirm && orderInfo.OrderKind == OrderKind.Normal;
        }

        /// <summary>
        /// 会员 userName 的其他还能合并的订单（不含 exceptOrderNum）
        /// </summary>
        public static IList<OrderInfo> GetMergeableOrders(string userName, string exceptOrderNum)
        {
            Parameters parameters = new Parameters("@UserName", DbType.String, userName);
            parameters.AddInParameter("@OrderNum", DbType.String, exceptOrderNum);
            int total;
            return new List<OrderInfo>(dal.GetList(0, 0, "o.UserName = @UserName AND o.OrderNum <> @OrderNum AND ISNULL(o.IsDeleted, 0) = 0", parameters, out total)).FindAll(CanMerge);
        }

        /// <summary>
        /// 把编号为 subordinateOrderNum 的从订单并入主订单 mainOrderId，返回值同 Merge(int, int)
        /// </summary>
        public static int Merge(int mainOrderId, string subordinateOrderNum)
        {
            int total;
            IList<OrderInfo> list = dal.GetList(0, 1, "o.OrderNum = @OrderNum", new Parameters("@OrderNum", DbType.String, subordinateOrderNum), out total);
            return list.Count == 0 ? 1 : Merge(mainOrderId, list[0].OrderId);
        }

        /// <summary>
        /// 把从订单 subordinateOrderId 的商品并入主订单 mainOrderId，主订单的商品金额与订单金额随之增加，从订单删除。
        /// 两个订单须属于同一会员且都还能合并：0 成功，1 订单不存在，2 不是同一会员的订单，3 有订单已不能合并
        /// </summary>
        public static int Merge(int mainOrderId, int subordinateOrderId)
        {
            OrderInfo main = GetOrderById(mainOrderId);
            OrderInfo subordinate = GetOrderById(subordinateOrderId);
            if (main.IsNull || subordinate.IsNull || mainOrderId == subordinateOrderId)
            {
                return 1;
            }
            if (!string.Equals(main.UserName, subordinate.UserName, StringComparison.OrdinalIgnoreCase))
            {
                return 2;
            }
            if (!CanMerge(main) || !CanMerge(subordinate))
            {
                return 3;
            }
            decimal goods = 0;
            foreach (OrderItemInfo item in OrderItem.GetInfoListByOrderId(subordinateOrderId))
            {
                item.OrderId = mainOrderId;
                OrderItem.Update(item);
                goods += item.SubTotal;
            }
            main.MoneyGoods += goods;
            main.MoneyTotal += goods;
            dal.Update(main);
            dal.DeleteTrue(subordinateOrderId.ToString());
            return 0;
        }

        private static readonly string[] SearchFields = { "OrderNum", "UserName", "ContacterName", "ClientName", "AgentName", "Functionary", "Address" };

        private static string GetWhere(int searchType, int range, string field, string keyword, string action, out Parameters parameters)
        {
            parameters = new Parameters();
            var where = new StringBuilder(searchType == 19 ? "ISNULL(o.IsDeleted, 0) = 1" : "ISNULL(o.IsDeleted, 0) = 0");
            parameters.AddInParameter("@OrderKind", DbType.Int32, string.Equals(action, "CreditProduct", StringComparison.OrdinalIgnoreCase) ? (int)OrderKind.Point : (int)OrderKind.Normal);
            where.Append(" AND ISNULL(o.OrderKind, 0) = @OrderKind");
            switch (searchType)
            {
                case 4: where.Append(" AND o.Status = 0"); break;
                case 5: where.Append(" AND o.MoneyReceipt = 0 AND o.MoneyTotal > 0 AND o.Status <> 3"); break;
                case 6: where.Append(" AND o.MoneyReceipt > 0 AND o.MoneyReceipt < o.MoneyTotal"); break;
                case 7: where.Append(" AND o.DeliverStatus IN (0, 1, 2, 11) AND o.Status NOT IN (3, 4)"); break;
                case 8: where.Append(" AND o.DeliverStatus IN (3, 4)"); break;
                case 9: where.Append(" AND o.NeedInvoice = 1 AND ISNULL(o.Invoiced, 0) = 0"); break;
                case 11: where.Append(" AND o.Status NOT IN (2, 3)"); break;
                case 12: where.Append(" AND o.Status = 2"); break;
                case 13: where.Append(" AND o.DeliverStatus >= 3 AND o.DeliverStatus <> 11"); break;
                case 14: where.Append(" AND o.DeliverStatus = 5"); break;
                case 16: where.Append(" AND o.Status = 3"); break;
                case 17: where.Append(" AND o.Status = 4"); break;
                case 21: where.Append(" AND o.DeliverStatus = 11"); break;
                case 15:
                    where.Append(" AND o.ClientID = @ClientID");
                    parameters.AddInParameter("@ClientID", DbType.Int32, DataConverter.CLng(keyword));
                    break;
            }
            switch (range)
            {
                case 1: where.Append(" AND DATEDIFF(dd, o.InputTime, GETDATE()) = 0"); break;
                case 2: where.Append(" AND DATEDIFF(dd, o.InputTime, GETDATE()) < 10"); break;
                case 3: where.Append(" AND DATEDIFF(dd, o.InputTime, GETDATE()) < 31"); break;
                case 20: where.Append(" AND o.OrderID IN (SELECT OrderID FROM PE_BankrollItem WHERE DATEDIFF(dd, DateAndTime, GETDATE()) = 0)"); break;
            }
            if (field == "RealUserName")
            {
                where.Append(" AND o.UserName = @Keyword");
                parameters.AddInParameter("@Keyword", DbType.String, keyword);
            }
            else if (!string.IsNullOrEmpty(keyword) && Array.IndexOf(SearchFields, field) >= 0)
            {
                where.Append(field == "ClientName" ? " AND c.ClientName LIKE @Keyword" : " AND o." + field + " LIKE @Keyword");
                parameters.AddInParameter("@Keyword", DbType.String, "%" + keyword + "%");
            }
            return where.ToString();
        }
    }
}
