using System;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 商城设置
    /// </summary>
    [Serializable]
    public class ShopConfig
    {
        /// <summary>
        /// 是否允许游客购物
        /// </summary>
        public bool EnableGuestBuy { get; set; }

        /// <summary>
        /// 是否允许部分付款
        /// </summary>
        public bool EnablePartPay { get; set; }

        /// <summary>
        /// 部分付款的最低比例（%）
        /// </summary>
        public int PartPayAge { get; set; }

        /// <summary>
        /// 订单中商品的最多种数
        /// </summary>
        public int OrderProductNumber { get; set; }

        /// <summary>
        /// 税率
        /// </summary>
        public float TaxRate { get; set; }

        /// <summary>
        /// 税率类型
        /// </summary>
        public int TaxRateType { get; set; }

        /// <summary>
        /// 订单编号前缀
        /// </summary>
        public string PrefixOrderFormNum { get; set; }

        /// <summary>
        /// 支付单号前缀
        /// </summary>
        public string PrefixPaymentNum { get; set; }

        /// <summary>
        /// 国家
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        /// 省份
        /// </summary>
        public string Province { get; set; }

        /// <summary>
        /// 城市
        /// </summary>
        public string City { get; set; }

        /// <summary>
        /// 邮编
        /// </summary>
        public string PostCode { get; set; }

        /// <summary>
        /// 默认地区
        /// </summary>
        public string DefaultArea { get; set; }

        /// <summary>
        /// 再次购买的地址
        /// </summary>
        public string AgainBuyUrl { get; set; }

        /// <summary>
        /// 继续购物的地址
        /// </summary>
        public string ContinueBuy { get; set; }

        /// <summary>
        /// 购物车页面
        /// </summary>
        public string ShoppingCartPage { get; set; }

        /// <summary>
        /// 是否启用优惠券
        /// </summary>
        public bool EnableCoupon { get; set; }

        /// <summary>
        /// 消费多少元赠送一个点券
        /// </summary>
        public decimal MoneyPresentPoint { get; set; }

        /// <summary>
        /// 是否显示缩略图
        /// </summary>
        public bool IsThumb { get; set; }

        /// <summary>
        /// 是否指定业务员
        /// </summary>
        public bool IsSetFunctionary { get; set; }

        /// <summary>
        /// 是否使用支付密码
        /// </summary>
        public bool IsPayPassword { get; set; }

        /// <summary>
        /// 商品图片是否加水印
        /// </summary>
        public bool IsWatermark { get; set; }

        /// <summary>
        /// 优惠券是否可抵运费
        /// </summary>
        public bool CouponDeliverPay { get; set; }

        /// <summary>
        /// 下载过期后是否仍显示下载地址
        /// </summary>
        public bool AllowDownloadOvertime { get; set; }

        /// <summary>
        /// 折扣的计算基价
        /// </summary>
        public int DiscountBasePriceComputeType { get; set; }

        /// <summary>
        /// 购物车是否显示缩略图
        /// </summary>
        public bool IsGwcShowProducdtThumb { get; set; }

        /// <summary>
        /// 购物车缩略图宽
        /// </summary>
        public int GwcThumbsWidth { get; set; }

        /// <summary>
        /// 购物车缩略图高
        /// </summary>
        public int GwcThumbsHeight { get; set; }

        /// <summary>
        /// 购物车是否显示商品类型
        /// </summary>
        public bool IsShowGwcProductType { get; set; }

        /// <summary>
        /// 购物车是否显示销售类型
        /// </summary>
        public bool IsShowGwcSaleType { get; set; }

        /// <summary>
        /// 购物车是否显示市场价
        /// </summary>
        public bool IsShowGwcMarkPrice { get; set; }

        /// <summary>
        /// 付款页是否显示缩略图
        /// </summary>
        public bool IsPaymentShowProducdtThumb { get; set; }

        /// <summary>
        /// 付款页缩略图宽
        /// </summary>
        public int PaymentThumbsWidth { get; set; }

        /// <summary>
        /// 付款页缩略图高
        /// </summary>
        public int PaymentThumbsHeight { get; set; }

        /// <summary>
        /// 付款页是否显示商品类型
        /// </summary>
        public bool IsShowPaymentProductType { get; set; }

        /// <summary>
        /// 付款页是否显示销售类型
        /// </summary>
        public bool IsShowPaymentSaleType { get; set; }

        /// <summary>
        /// 付款页是否显示市场价
        /// </summary>
        public bool IsShowPaymentMarkPrice { get; set; }

        /// <summary>
        /// 订单预览是否显示缩略图
        /// </summary>
        public bool IsPreviewShowProducdtThumb { get; set; }

        /// <summary>
        /// 订单预览缩略图宽
        /// </summary>
        public int PreviewThumbsWidth { get; set; }

        /// <summary>
        /// 订单预览缩略图高
        /// </summary>
        public int PreviewThumbsHeight { get; set; }

        /// <summary>
        /// 订单预览是否显示商品类型
        /// </summary>
        public bool IsShowPreviewProductType { get; set; }

        /// <summary>
        /// 订单预览是否显示销售类型
        /// </summary>
        public bool IsShowPreviewSaleType { get; set; }

        /// <summary>
        /// 订单预览是否显示市场价
        /// </summary>
        public bool IsShowPreviewMarkPrice { get; set; }

        /// <summary>
        /// 订单商品列表是否显示缩略图
        /// </summary>
        public bool IsOrderProductListShowThumb { get; set; }

        /// <summary>
        /// 订单商品列表缩略图宽
        /// </summary>
        public int OrderProductListThumbsWidth { get; set; }

        /// <summary>
        /// 订单商品列表缩略图高
        /// </summary>
        public int OrderProductListThumbsHeight { get; set; }

        /// <summary>
        /// 商品列表是否显示缩略图
        /// </summary>
        public bool IsProductListThumb { get; set; }

        /// <summary>
        /// 商品列表缩略图宽
        /// </summary>
        public int ProductListThumbsWidth { get; set; }

        /// <summary>
        /// 商品列表缩略图高
        /// </summary>
        public int ProductListThumbsHeight { get; set; }

        /// <summary>
        /// 购物车是否赠送礼品
        /// </summary>
        public bool ShoppingCartSendPresent { get; set; }

        /// <summary>
        /// 在线支付点卡后是否发站内消息
        /// </summary>
        public bool CardOnlinePayMessage { get; set; }

        /// <summary>
        /// 在线支付点卡后是否发手机短信
        /// </summary>
        public bool CardOnlinePayMobilePhone { get; set; }

        /// <summary>
        /// 在线支付点卡后是否发邮件
        /// </summary>
        public bool CardOnlinePayMail { get; set; }

        /// <summary>
        /// 确认订单的邮件
        /// </summary>
        public string EmailOfOrderConfirm { get; set; }

        /// <summary>
        /// 收款的邮件
        /// </summary>
        public string EmailOfReceiptMoney { get; set; }

        /// <summary>
        /// 退款的邮件
        /// </summary>
        public string EmailOfRefund { get; set; }

        /// <summary>
        /// 开发票的邮件
        /// </summary>
        public string EmailOfInvoice { get; set; }

        /// <summary>
        /// 发货的邮件
        /// </summary>
        public string EmailOfDeliver { get; set; }

        /// <summary>
        /// 发卡的邮件
        /// </summary>
        public string EmailOfSendCard { get; set; }

        /// <summary>
        /// 订单打印模板
        /// </summary>
        public CDATA OrderFormat { get; set; }

        /// <summary>
        /// 发货单打印模板
        /// </summary>
        public CDATA ConsignmentFormat { get; set; }

        /// <summary>
        /// 积分商品订单打印模板
        /// </summary>
        public CDATA CreditOrderFormat { get; set; }

        /// <summary>
        /// 积分商品发货单打印模板
        /// </summary>
        public CDATA CreditConsignmentFormat { get; set; }

        /// <summary>
        /// 补货单打印模板
        /// </summary>
        public CDATA FillProductFormat { get; set; }

        /// <summary>
        /// 到货通知邮件
        /// </summary>
        public CDATA EmailOfSendOutOfStockLog { get; set; }

        /// <summary>
        /// 确认订阅邮件
        /// </summary>
        public CDATA ConfirmSubscribeEmail { get; set; }

        /// <summary>
        /// 退订邮件
        /// </summary>
        public CDATA UnsubscribeEmail { get; set; }
    }
}
