/*
 * Permission check codes numbered 0 to 24 in declaration order with no aliases, so every int in
 * that range casts to exactly one named member.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 前台会员权限检查码
    /// </summary>
    public enum CheckCode
    {
        Sale_Role_ModifyFare = 0,
        管理商城商品详细_查看 = 1,
        权限点_前台_PC_会员达成汇款 = 2,
        /// <summary>
        /// The leading underscore lets this name begin with a digit; its value is 3, not the digits
        /// in the name.
        /// </summary>
        _101001020 = 3,
        _101001011 = 4,
        User_Shop_AgentOrderList = 5,
        User_Shop_OrderList = 6,
        User_Shop_WholesaleOrderView = 7,
        User_Comment_IsRead = 8,
        Shop_IsWholesale = 9,
        ProductIsService = 10,
        User_Crm_ComplainList = 11,
        会员查看积分记录 = 12,
        会员积分增值操作 = 13,
        会员查看点卷记录 = 14,
        申请付款 = 15,
        查看优惠券 = 16,
        已购信息 = 17,
        产品收藏 = 18,
        合并订单 = 19,
        ManageProduct = 20,
        MyShopManage = 21,
        MyOrder = 22,
        Shop_GoodsAdminAbility = 23,
        Shop_ProductsManage = 24
    }
}
