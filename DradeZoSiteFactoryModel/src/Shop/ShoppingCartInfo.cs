using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 购物车记录（PE_ShoppingCarts）
    /// </summary>
    [Serializable]
    public class ShoppingCartInfo
    {
        /// <summary>
        /// 购物车记录ID
        /// </summary>
        public int CartItemId { get; set; }

        /// <summary>
        /// 购物车ID
        /// </summary>
        public string CartId { get; set; }

        /// <summary>
        /// 购物车所属会员，匿名购物车为空
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public int Quantity { get; set; }

        /// <summary>
        /// 是否赠品
        /// </summary>
        public bool IsPresent { get; set; }

        /// <summary>
        /// 商品所在的表
        /// </summary>
        public string TableName { get; set; }

        /// <summary>
        /// 商品ID
        /// </summary>
        public int ProductId { get; set; }

        /// <summary>
        /// 商品属性
        /// </summary>
        public string Property { get; set; }

        /// <summary>
        /// 通知结果，1 为已通知
        /// </summary>
        public int InformResult { get; set; }

        /// <summary>
        /// 商品信息
        /// </summary>
        public ProductInfo ProductInfomation { get; set; }
    }
}
