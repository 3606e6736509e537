namespace Resources {
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    internal partial class DynamicPageResources {
        
        /// <summary>
        ///   查找类似 (已删除) 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_Depose {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_Depose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 (草稿) 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_Draft {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_Draft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删除短信是出错啦! (可能是权限不够) 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_ErrDeleteMsg {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_ErrDeleteMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 彻底删除短信出错啦! (可能是权限不够) 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_ErrDelMsg {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_ErrDelMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 标题 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_GdvMessageList_ItemName {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_GdvMessageList_ItemName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 (未读) 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_Inbox {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_Inbox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删除 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_LbtnDelete {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_LbtnDelete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 if(confirm(&apos;确定要删除选择项吗&apos;)==false) return false; 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_LbtnDelete_OnClientClick {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_LbtnDelete_OnClientClick", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 名称 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_Localize1 {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 (已发) 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_SendBox {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_SendBox", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 彻底删除短信成功! 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_SuccessDeMsg {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_SuccessDeMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删除短信成功! 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_SuccessMsg {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_SuccessMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 选择 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_TemplateField1 {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_TemplateField1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 编辑 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_TemplateField2 {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_TemplateField2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 日期 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_TemplateField3 {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_TemplateField3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 状态 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_TemplateField4 {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_TemplateField4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 操作 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowMessageList_TemplateField5 {
            get {
                return ResourceManager.GetString("Controls_ShowMessageList_TemplateField5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 欠款金额 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Arrearage {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Arrearage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 运费 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Carriage {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Carriage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 优惠券信息 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_CouponInfo {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_CouponInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 优惠券已领取！ 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_CouponTrue {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_CouponTrue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 积分商品状态 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_CreditProductStatus {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_CreditProductStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 赠品 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Give {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Give", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 团购赠品 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_HitGive {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_HitGive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 序号 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize1 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单修改日志 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize10 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单状态修改日志 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize11 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单信息 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize12 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单状态 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize13 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 客户信息 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize14 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品清单 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize15 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 编号 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize16 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 名称 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize17 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize17", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 单价 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize18 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize18", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 次数 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize19 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize19", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 就是这里 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize2 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 操作 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize20 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize20", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 数量 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize21 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize21", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单总金额 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize22 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize22", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 库存 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize23 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize23", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单金额明细 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize24 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize24", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品总金额 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize25 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize25", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 折扣减 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize26 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize26", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 首选支付方式 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize27 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize27", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单查询密码 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize28 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize28", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 不使用 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize29 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize29", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 支付方式名称 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize3 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 配送方式 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize30 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize30", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单是否同意分拆 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize31 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize31", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 支付提供商商户号 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize32 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize32", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 支付提供商订单号 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize33 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize33", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 投保金额 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize34 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize34", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 所属订单编号 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize35 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize35", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单发票 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize36 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize36", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单交易记录 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize37 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize37", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 店铺赠品 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize4 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 全场赠品 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize5 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 预约赠品 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize6 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 促销优惠 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize7 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 折扣加 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize8 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 折扣金额 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Localize9 {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Localize9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 查看 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Look {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Look", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 管理员备注: 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_LtrMemoTitle {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_LtrMemoTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 返回 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_Return {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_Return", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 元 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_RMB {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_RMB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 合计 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrderDetail_TotalMoney {
            get {
                return ResourceManager.GetString("Controls_ShowOrderDetail_TotalMoney", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 管理员恢复 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_AdminRevert {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_AdminRevert", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 非常感谢您在本网站订购商品！订单编号为：{0}。 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField1 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未交货 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField10 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已交货 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField11 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未开票 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField12 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已开票 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField13 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未装机 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField14 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已装机 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField15 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未验收 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField16 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已验收 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField17 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField17", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 档次： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField18 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField18", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 职位： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField19 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField19", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 感谢您在本站购物！期待您的再度光临！ 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField2 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未审核 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField20 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField20", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已审核 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField21 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField21", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未发货 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField22 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField22", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已发货 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField23 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField23", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 原由： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField24 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField24", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 取消 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField25 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField25", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单保险信息： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField26 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField26", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 保险编号： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField27 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField27", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 保险金额： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField28 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField28", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 状态： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField29 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField29", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未付款 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField3 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 备注： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField30 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField30", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 投保时间： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField32 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField32", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 保险标题： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField33 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField33", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 所属城市： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField34 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField34", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 保险类型： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField35 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField35", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 发票金额： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField36 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField36", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 开票日期： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField37 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField37", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 发票说明： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField38 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField38", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未确认 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField4 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已确认 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField5 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未结算 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField6 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已结算 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField7 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未分拆 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField8 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已分拆 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundField9 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundField9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 您在我站预约该机的订单编号: 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_BoundFieldR1 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_BoundFieldR1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 取消 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Cancel {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 投资 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Consignment {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Consignment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 您的账户目前还没有交易记录 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_EgvBankroll_EmptyDataText {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_EgvBankroll_EmptyDataText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 目前没有订单投诉记录 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_EgvComplain_EmptyDataText {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_EgvComplain_EmptyDataText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 无送货记录 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_EgvDeliverItem_EmptyDataText {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_EgvDeliverItem_EmptyDataText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 目前没有订单评论记录 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_EgvFeedback_EmptyDataText {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_EgvFeedback_EmptyDataText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 暂无开票记录 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_EgvInvoice_EmptyDataText {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_EgvInvoice_EmptyDataText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 目前没有服务保修申请记录 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_EgvService_EmptyDataText {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_EgvService_EmptyDataText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 Sorry, 没有交易记录 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_EgvTransferLog_EmptyDataText {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_EgvTransferLog_EmptyDataText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删除失败： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_ErrDeleteBackMsg {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_ErrDeleteBackMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删除失败： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_ErrDeleteRevertMsg {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_ErrDeleteRevertMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 查看 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_HyperLinkField1 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_HyperLinkField1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 id={0}&amp;action={1} 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_HyperLinkField2 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_HyperLinkField2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删除 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_HyperLinkField2_Text {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_HyperLinkField2_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 收入 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Income {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Income", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 开票日期: 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_InvoiceDate {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_InvoiceDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删除 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_LbtnDelFeedback {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_LbtnDelFeedback", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 回复 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_LbtnReply {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_LbtnReply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 恢复 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_LinkButton1 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_LinkButton1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 if(confirm(&apos;确定将订单恢复吗?&apos;)==false) return false; 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_LinkButton1_OnClientClick {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_LinkButton1_OnClientClick", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删除 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Localize1 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 if(confirm(&apos;确定删除吗？&apos;)==false) return false; 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Localize10 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 查看 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Localize2 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 编号 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Localize3 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 客户 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Localize4 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 时间 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Localize5 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 价格 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Localize6 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 状态 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Localize7 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 操作 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Localize8 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 选择 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Localize9 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Localize9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 查看 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Look {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Look", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 付款人： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Payer {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Payer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 支出 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Payout {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Payout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 恢复成功！ 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_SuccessDeleteBackMsg {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_SuccessDeleteBackMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 恢复成功！ 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_SuccessDeleteRevertMsg {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_SuccessDeleteRevertMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单编号 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField1 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 配送状态 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField10 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 需付金额 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField11 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已付金额 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField12 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField12", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 结算状态 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField13 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField13", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 拆分状态 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField14 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField14", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 投资者 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField15 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField15", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 投资额 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField16 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField16", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 投资气泡 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField17 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField17", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 投资时间 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField18 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField18", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 客户姓名 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField19 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField19", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 发布方 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField191 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField191", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 发布金额 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField192 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField192", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 投资处境 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField193 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField193", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 发布时间 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField194 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField194", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 交易记录 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField195 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField195", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 投保人 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField196 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField196", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 受保人 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField197 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField197", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 投资日期 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField198 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField198", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单时间 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField2 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单类型 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField3 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单状态 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField4 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单金额 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField5 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 会员名 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField6 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 支付方式 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField7 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField7", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 配送方式 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField8 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 收货人姓名 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_TemplateField9 {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_TemplateField9", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 合计： 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowOrder_Total {
            get {
                return ResourceManager.GetString("Controls_ShowOrder_Total", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 单位名称 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowUserInfo_Localize1 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 联系ＱＱ(ＭＳＮ) 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowUserInfo_Localize10 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize10", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 单位人数 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowUserInfo_Localize11 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize11", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 单位性质 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowUserInfo_Localize2 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 所属行业 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowUserInfo_Localize3 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 部门名称 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowUserInfo_Localize4 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 单位区域 的本地化字符串。
        /// </summary>
        internal static string Controls_ShowUserInfo_Localize5 {
            get {
                return ResourceManager.GetString("Controls_ShowUserInfo_Localize5", resourceCulture);
            }
        }
    }
}
