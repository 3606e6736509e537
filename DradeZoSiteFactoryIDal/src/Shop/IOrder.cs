using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.IDal.Shop
{
    /// <summary>
    /// 订单（PE_Orders）数据访问接口
    /// </summary>
    public interface IOrder
    {
        /// <summary>
        /// 订单ID的最大值
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 添加订单（OrderId 已由调用者给出）
        /// </summary>
        bool Add(OrderInfo orderInfo);

        /// <summary>
        /// 修改订单
        /// </summary>
        bool Update(OrderInfo orderInfo);

        /// <summary>
        /// 按ID取得订单（带客户名称），没有时 IsNull 为 true
        /// </summary>
        OrderInfo GetOrderById(int orderId);

        /// <summary>
        /// 订单列表：where 为以 o. 为订单表别名的条件
        /// </summary>
        IList<OrderInfo> GetList(int startRowIndexId, int maxNumberRows, string where, Parameters parameters, out int total);

        /// <summary>
        /// 符合条件的订单的金额合计与已收款合计
        /// </summary>
        decimal[] GetTotalOfMoneyAndReceipt(string where, Parameters parameters);

        /// <summary>
        /// 订单商品的总重量与商品金额合计（一行两列）
        /// </summary>
        DataTable GetWeightPriceByOrderId(int orderId);

        /// <summary>
        /// 会员 userName 的订单中商品特性含 character 的订单项；onlyDownloadable 为 true 时只要已允许下载的订单的
        /// </summary>
        IList<UserOrderCommonInfo> GetUserOrderItems(string userName, ProductCharacter character, bool onlyDownloadable);

        /// <summary>
        /// 修改订单状态
        /// </summary>
        bool UpdateStatus(int orderId, OrderStatus status);

        /// <summary>
        /// 修改物流状态
        /// </summary>
        bool UpdateDeliverStatus(int orderId, DeliverStatus deliverStatus);

        /// <summary>
        /// 开通或取消下载
        /// </summary>
        bool UpdateEnableDownload(int orderId, bool enableDownload);

        /// <summary>
        /// 修改已收款与订单状态
        /// </summary>
        bool UpdateMoneyReceipt(int orderId, decimal moneyReceipt, OrderStatus status);

        /// <summary>
        /// 修改打印状态与打印时间
        /// </summary>
        bool UpdatePrintState(int printState, DateTime printTime, int orderId);

        /// <summary>
        /// 将订单 orderIds（以逗号分隔）设为已删除或恢复
        /// </summary>
        bool SetDeleted(string orderIds, bool deleted);

        /// <summary>
        /// 彻底删除订单 orderIds（以逗号分隔）及其商品
        /// </summary>
        bool DeleteTrue(string orderIds);

        /// <summary>
        /// 订单 orderIds（以逗号分隔）中已收款的订单的编号
        /// </summary>
        IList<string> GetPaidOrderNums(string orderIds);

        /// <summary>
        /// 订单 orderIds（以逗号分隔）的ID与编号
        /// </summary>
        IDictionary<int, string> GetOrderNumByID(string orderIds);

        /// <summary>
        /// 同类订单中 orderId 之后（next 为 true）或之前的一个订单的ID，没有时为 0
        /// </summary>
        int GetBorderOrder(int orderId, bool next, OrderKind orderKind);

        /// <summary>
        /// 会员尚未付清的订单
        /// </summary>
        IList<OrderInfo> GetNoPaymentOrderByUserName(string userName);

        /// <summary>
        /// 跟单员 functionary 的订单
        /// </summary>
        IList<OrderInfo> GetListByFunctionary(string functionary);

        /// <summary>
        /// 客户 clientId 的没有跟单员的订单
        /// </summary>
        IList<OrderInfo> GetListByClientIdAndNoFunctionary(int clientId);

        /// <summary>
        /// 把订单的自定义字段写入模型表 tableName（ID 为订单ID）；update 为 true 时修改已有的行
        /// </summary>
        bool SaveOrderOption(string tableName, OrderFlowInfo orderFlowInfo, bool update);
    }
}
