/*
 * An admin page for editing an existing shop order, with one path for goods orders and one for
 * credit product orders. The first GET loads the order, stores it unchanged in session under
 * "oldInfo", fills the form, and keeps the editable item list in ViewState. Later postbacks change
 * that ViewState list rather than the database, including async UpdatePanel postbacks that
 * batch-add picked products. The two save handlers build an order from the stored snapshot plus
 * the form values and recompute items, presents, delivery charge, coupon and totals as the order's
 * status allows. They then rewrite the order items, update the order and its custom fields, and
 * record history. Whether items, prices, payment and delivery stay editable depends on the
 * snapshot's status and total.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls;
using CommonModel = DradeZo.SiteFactory.Model.CommonModel;
using UserManage = DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// The page works on the one order named by the OrderID query value. The save code and GetTotal
    /// read row controls by the same index as the ViewState item list, so that list must stay in
    /// step with the rows the repeater was last bound to.
    /// </summary>
    public class OrderModify : AdminPage
    {
        /// <summary>
        /// Read from the OrderID query value on every request, so it is also set on postbacks. Zero
        /// leads to an error message pointing back to the order list.
        /// </summary>
        private int _mOrderId;
        /// <summary>
        /// Custom-field values of this order. It is filled only on the first GET and in the invoice
        /// toggle handler, because a plain field does not survive a postback. BindModel needs it to
        /// decide whether to list fields.
        /// </summary>
        protected DataTable m_ContentDataTable;
        /// <summary>
        /// True when the order kind is a credit product order. It is assigned only inside the
        /// first-request branch of Page_Load, so on every other request it keeps its default of
        /// false.
        /// </summary>
        protected bool m_IsCreditProduct;

        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected System.Web.UI.ScriptManager SmgePayment;
        protected Label LblOrderNum;
        protected Label LblClientName;
        protected Label LblUserName;
        protected Label LblUserExp;
        protected Label LblInputTime;
        protected Label LblNeedInvoice;
        protected Label LblInvoiced;
        protected ExtendedLabel LblStatus;
        protected ExtendedLabel LblMoneyTotal;
        protected ExtendedLabel LblDeliverStatus;
        protected TextBox TxtContacterName;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrContacterName;
        protected TextBox TxtPhone;
        protected DradeZo.Framework.Controls.RegexValidator VtelPhone;
        protected CustomValidator ValxPhone;
        protected TextBox TxtAddress;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrAddress;
        protected TextBox TxtZipCode;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrZipCode;
        protected DradeZo.Framework.Controls.RegexValidator VzipZipCode;
        protected TextBox TxtEmail;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrEmail;
        protected DradeZo.Framework.Controls.RegexValidator VmailEmail;
        protected TextBox TxtMobile;
        protected DradeZo.Framework.Controls.RegexValidator VmblMobile;
        protected TextBox TxtFunctionary;
        protected FloatingDialog FdFunctionary;
        /// <summary>
        /// Owner chosen through the owner dialog. At save, GetOrderInfoWhenSave compares it with
        /// the stored owner and accepts a change only when the admin holds the matching permission.
        /// </summary>
        protected HiddenField HdnFunctionary;
        protected DradeZo.Framework.Controls.DatePicker DpkBeginDate;
        protected DradeZo.Framework.Controls.RegexValidator VdateBeginDate;
        protected HtmlTableRow TdAgent;
        protected SelectAgent SelectAgent1;
        protected TextBox TxtInvoiceContent;
        protected CheckBox ChkNeedInvoice;
        protected DropDownList DropOrderType;
        protected DropDownList DropDeliverType;
        protected TextBox TxtMemo;
        protected Label LblPaymentType;
        protected DropDownList DropPaymentType;
        protected HtmlTableRow TdDeliverChargeType;
        protected RadioButtonList RadlDeliverChargeType;
        protected TextBox TxtDeliverCharge;
        protected Repeater RepModel;
        protected System.Web.UI.UpdatePanel UplCreditProduct;
        protected Repeater RptCreditProduct;
        protected System.Web.UI.UpdatePanel UpdatePanel2;
        protected Repeater RptOrderItem;
        protected HtmlGenericControl Note;
        protected Localize Localize22;
        protected Label LblPrice;
        protected Localize Localize23;
        protected Repeater RptPresentList;
        /// <summary>
        /// Order id carried across postbacks. GetOldOrderInfo checks the session snapshot against
        /// it, and the save and cancel redirects append it.
        /// </summary>
        protected HiddenField HdnOrderId;
        protected HiddenField HdnState;
        protected HiddenField HdnMoneyTotal;
        protected HiddenField HdnMoneyGoods;
        protected HiddenField HdnDiscountPayment;
        /// <summary>
        /// Coupon id of the order. The goods save reads it and, when it names an existing coupon,
        /// subtracts the coupon money before delivery is added.
        /// </summary>
        protected HiddenField HdnCouponID;
        protected FloatingDialog FdAddProduct;
        protected Button BtnSave;
        protected Button BtnSaveCreditProductOrder;
        protected Button BtnCancel;

        #region 页面初始化

        protected void Page_Load(object sender, EventArgs e)
        {
            // Zero means the query value is missing or is not a number.
            _mOrderId = RequestInt32("OrderID");

            if (_mOrderId == 0)
            {
                WriteErrMsg("<li>请指定OrderID！</li>", "OrderList.aspx");
            }
            if (!Page.IsPostBack)
            {
                // Everything in this branch runs once per page visit; postbacks rely on control
                // state, ViewState and the session snapshot instead.
                var orderInfo = Order.GetOrderById(_mOrderId);

                m_IsCreditProduct = orderInfo.OrderKind == OrderKind.CreditProduct;

                if (orderInfo.IsNull)
                {
                    WriteErrMsg("<li>指定OrderID找不到对应的订单！</li>", "OrderList.aspx?Action=" + RequestString("Action"));
                }

                m_ContentDataTable = ContentManage.GetModelTypeContentDataById(ModelType.OrderModule, RequestInt32("OrderId"));

                // The custom-field table is attached to the order so that the snapshot stored next
                // holds the field values too.
                orderInfo.Fields = m_ContentDataTable;

                //保存原订单对象
                Session["oldInfo"] = orderInfo;

                HdnOrderId.Value = Convert.ToString(orderInfo.OrderId);
                LblOrderNum.Text = orderInfo.OrderNum;
                LblUserName.Text = orderInfo.UserName;
                SelectAgent1.AgentName = orderInfo.AgentName;
                LblClientName.Text = orderInfo.ClientName;
                if (orderInfo.NeedInvoice)
                {
                    LblNeedInvoice.Text = "√";
                    ChkNeedInvoice.Checked = true;
                }
                else
                {
                    LblNeedInvoice.Text = "×";
                    LblNeedInvoice.ForeColor = System.Drawing.Color.Red;
                    ChkNeedInvoice.Checked = false;
                }
                if (orderInfo.Invoiced)
                {
                    LblInvoiced.Text = "√";
                }
                else
                {
                    LblInvoiced.Text = "×";
                    LblInvoiced.ForeColor = System.Drawing.Color.Red;
                }
                HdnState.Value = ((int)orderInfo.Status).ToString();
                LblStatus.Text = EnumToHtml(orderInfo.Status);

                PayStatus payStatus = Order.GetPayStatus(orderInfo);

                if (m_IsCreditProduct)
                {
                    // Credit product orders show only whether their points were deducted, judged
                    // by whether the pay status is complete. Other orders show the rendered pay
                    // status.
                    LblMoneyTotal.Text = payStatus == PayStatus.PayComplete ? "<font color='blue'>已扣除</font>" : "<font color='red'>未扣除</font>";
                }
                else
                {
                    LblMoneyTotal.Text = EnumToHtml(payStatus);
                }

                LblDeliverStatus.Text = EnumToHtml(orderInfo.DeliverStatus);

                TxtInvoiceContent.Text = orderInfo.InvoiceContent;
                DpkBeginDate.Text = Convert.ToString(orderInfo.BeginDate.ToString("yyyy-MM-dd"));
                LblInputTime.Text = Convert.ToString(orderInfo.InputTime);

                TxtContacterName.Text = orderInfo.ContacterName;
                TxtAddress.Text = orderInfo.Address;
                TxtZipCode.Text = orderInfo.ZipCode;
                TxtMobile.Text = orderInfo.Mobile;
                TxtPhone.Text = orderInfo.Phone;
                TxtEmail.Text = orderInfo.Email;
                TxtMemo.Text = orderInfo.Memo;
                TxtFunctionary.Text = HdnFunctionary.Value = orderInfo.Functionary;

                HdnMoneyTotal.Value = Convert.ToString(orderInfo.MoneyTotal);
                HdnMoneyGoods.Value = Convert.ToString(orderInfo.MoneyGoods);
                HdnDiscountPayment.Value = Convert.ToString(orderInfo.DiscountPayment);
                HdnCouponID.Value = orderInfo.CouponId.ToString();

                //绑定付款方式列表
                DropPaymentType.DataSource = PaymentType.GetPaymentTypeListByEnabled();
                DropPaymentType.DataBind();
                // Each list is bound first and the stored id selected afterwards, because
                // selection by value needs the items to exist.
                SetSelectedIndexByValue(DropPaymentType, Convert.ToString(orderInfo.PaymentType));

                //绑定配送方式列表
                DropDeliverType.DataSource = DeliverType.GetEnableDeliverTypeList();
                DropDeliverType.DataBind();
                SetSelectedIndexByValue(DropDeliverType, Convert.ToString(orderInfo.DeliverType));

                //绑定订单类型
                DropOrderType.DataSource = Choiceset.GetDictionaryFieldValueByName("PE_Orders", "OrderType");
                DropOrderType.DataBind();
                DropOrderType.SelectedValue = orderInfo.OrderType.ToString();

                // Same rule as CanModifyOrderOwner. An order without an owner needs the
                // modify-owner permission to open the dialog; an order that already has one needs
                // the other permission code.
                if (string.IsNullOrEmpty(TxtFunctionary.Text))
                {
                    FdFunctionary.Enabled = RolePermissions.AccessCheck(OperateCode.SalesPromotion_Share_ModifyOrderOwner);
                }
                else
                {
                    FdFunctionary.Enabled = RolePermissions.AccessCheck(OperateCode.SalesPromotion_Share_AllowineffModifyOrderOwner);
                }

                IList<OrderItemInfo> orderItemList = OrderItem.GetInfoListByOrderId(_mOrderId);

                // Credit orders show the credit repeater and their own save button, and goods
                // orders the reverse, so exactly one save button is visible for either kind.
                if (m_IsCreditProduct)
                {
                    RptOrderItem.Visible = false;

                    BtnSave.Visible = false;

                    DropDeliverType.Enabled = false;

                    RptCreditProduct.DataSource = orderItemList;
                    RptCreditProduct.DataBind();
                }
                else
                {
                    BtnSaveCreditProductOrder.Visible = false;

                    RptCreditProduct.Visible = false;

                    RptOrderItem.DataSource = orderItemList;
                    RptOrderItem.DataBind();
                }

                // This list becomes the working copy that the add, delete and save handlers change
                // across postbacks.
                ViewStateOrderItemInfoList = orderItemList;

                UserManage.UserInfo userInfo = Users.GetUsersByUserName(orderInfo.UserName);


                // Only orders with status zero or below open product adding and delivery charge
                // editing, and only they store the wholesale permission and the user in ViewState.
                // For other orders, Convert.ToBoolean on the missing entry yields false and the
                // user entry reads back as null.
                if (orderInfo.Status <= 0)
                {
                    FdAddProduct.Visible = true;

                    RadlDeliverChargeType.Enabled = true;
                    TxtDeliverCharge.Enabled = true;
                    TxtDeliverCharge.Text = orderInfo.ChargeDeliver.ToString("0.00");

                    var userPurviewInfo = userInfo.UserPurview;
                    // A user without purview data is treated as having no wholesale permission.
                    if (userPurviewInfo != null)
                    {
                        //当前用户是否拥有批发功能权限
                        ViewState["HaveWholesalePurview"] = UserPermissions.CheckPurview(CheckCode.Sale_Role_ModifyFare, userPurviewInfo);
                    }
                    else
                    {
                        ViewState["HaveWholesalePurview"] = false;
                    }
                    ViewState["UserInfo"] = userInfo;
                }
                if (m_IsCreditProduct)
                {
                    // Credit orders also show the ordering user's points next to the user name.
                    LblUserExp.Text = "用户积分：" + userInfo.UserExp.ToString();
                }

                // Closed or later statuses hide product adding even when the block above showed
                // it.
                if (orderInfo.Status >= OrderStatus.CloseUp)
                {
                    FdAddProduct.Visible = false;
                }

                // The creditproduct action hides the agent, payment type and delivery charge rows
                // whatever the order kind is.
                if (RequestStringToLower("Action") == "creditproduct")
                {
                    TdAgent.Visible = false;
                    LblPaymentType.Visible = false;
                    DropPaymentType.Visible = false;
                    TdDeliverChargeType.Visible = false;
                }

                // Bound last, so m_ContentDataTable is already set when the fields bind.
                BindModel();
            }
            // This block runs on every request, but it only takes effect when m_IsCreditProduct
            // was set in this same request. It points the add dialog at the product picker in
            // credit mode with its return script function.
            if (m_IsCreditProduct)
            {
                FdAddProduct.Name = FdAddProduct.Title = "添加积分商品";
                FdAddProduct.LoadUrl = "../Shop/ProductPicker.aspx?ShowType=2&ReturnJsFunction=BatchAddCrieditProducts";
            }
        }

        /// <summary>
        /// Lists the order-module custom fields only when the order has a custom-field row. With
        /// none, the repeater is bound to an empty list and shows nothing.
        /// </summary>
        private void BindModel()
        {
            IList<CommonModel.FieldInfo> fieldInfoList = new List<CommonModel.FieldInfo>();
            if (m_ContentDataTable != null && m_ContentDataTable.Rows.Count > 0)
            {
                fieldInfoList = Field.GetFieldList(ModelType.OrderModule, false);
            }
            RepModel.DataSource = fieldInfoList;
            RepModel.DataBind();
        }
        /// <summary>
        /// Binds one custom field. An operation-item field whose target field no longer exists in
        /// the named model is disabled in storage and its row hidden, but it is still filled from
        /// the content table.
        /// </summary>
        protected void RepModel_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                var fieldControl = (FieldControl)e.Item.FindControl("Field");
                var fieldInfo = (CommonModel.FieldInfo)e.Item.DataItem;
                FieldType ct = fieldControl.ControlType;

                switch (ct)
                {
                    case FieldType.OperationItem:

                        // Settings[0] is parsed as the model id, and Settings[1] is the field name
                        // looked up in that model.
                        var modelId = DataConverter.CLng(fieldInfo.Settings[0]);
                        if (!Field.FieldExists(modelId, fieldInfo.Settings[1]))
                        {
                            Field.SetDisabled(fieldInfo.FieldName, modelId, true);
                            e.Item.Visible = false;
                        }
                        break;
                }

                // Every shown row is filled from m_ContentDataTable, which the first request and
                // the invoice toggle load before binding.
                RepeatItemUtility.ItemDataBind("modify", m_ContentDataTable, fieldControl, fieldInfo, null, null, 1);
            }
        }
        #endregion

        #region 订单操作
        /// <summary>
        /// 保存修改订单，所有类型订单通用。 由于页面设计原因，所以需要这个统一的按钮事件处理。
        /// </summary>
        protected void BtnSave_Click(object sender, EventArgs e)
        {
            // Starts from the snapshot with the form values applied, so fields the form does not
            // edit keep their stored values.
            OrderInfo orderModel = GetOrderInfoWhenSave();

            var errMsg = new StringBuilder();
            IList<OrderItemInfo> newOrderItemInfoList = null;
            bool result = false;
            // Recalculation runs for orders with status zero or below, or with a zero total. Any
            // other order is updated with form values only and keeps its stored items, money and
            // charges.
            if (orderModel.Status <= 0 || orderModel.MoneyTotal == 0)
            {
                // A non-positive id means no payment type was chosen. The messages are collected,
                // and the recalculation below is skipped when any exists.
                int maxPaymentTypeId = DataConverter.CLng(DropPaymentType.SelectedValue);
                if (maxPaymentTypeId <= 0) //没有指定付款方式
                {
                    errMsg.Append("<li>请指定付款方式！</li>");
                }
                int maxdeliverTypeId = DataConverter.CLng(DropDeliverType.SelectedValue);
                if (maxdeliverTypeId <= 0) //没有指定送货方式
                {
                    errMsg.Append("<li>请指定送货方式！</li>");
                }

                if (string.IsNullOrEmpty(errMsg.ToString()))
                {
                    newOrderItemInfoList = new List<OrderItemInfo>();
                    // Rows of RptOrderItem are read by the index of this list, so this must be the
                    // list the repeater was last bound to.
                    IList<OrderItemInfo> tOrderItemInfoList = ViewStateOrderItemInfoList;
                    decimal oi_subTotal = 0;
                    double mi_totalWeight = 0;

                    int mi_Index = 0;
                    var haveWholesalePurview = Convert.ToBoolean(ViewState["HaveWholesalePurview"]);

                    foreach (var orderItemInfo in tOrderItemInfoList)
                    {
                        //全0的订单项说明是批发商在商品详细页面添加，并未填写批发数量
                        if (!(orderItemInfo.Amount == 0 || DataConverter.CLng(((TextBox)RptOrderItem.Items[mi_Index].FindControl("TxtAmount")).Text, 0) == 0))
                        {
                            // The amount falls back to 1 when its text is not a number. The true
                            // price is the per-unit selling price typed in the row.
                            int curAmount = DataConverter.CLng(((TextBox)RptOrderItem.Items[mi_Index].FindControl("TxtAmount")).Text, 1);
                            decimal curTruePrice = DataConverter.CDecimal(((TextBox)RptOrderItem.Items[mi_Index].FindControl("TxtTruePrice")).Text);
                            // With wholesale permission and a changed amount, the price is
                            // recomputed for the new quantity and overrides the typed true price.
                            // Otherwise the row's list price is taken as typed.
                            if (haveWholesalePurview && curAmount != orderItemInfo.Amount)
                            {
                                var userInfo = ViewState["UserInfo"] as UserManage.UserInfo;
                                ProductInfo productInfo = Product.GetProductById(orderItemInfo.ProductId, orderItemInfo.TableName);
                                AbstractItemInfo item = new ConcreteProductInfo(curAmount, orderItemInfo.Property, productInfo, userInfo, false, false, haveWholesalePurview);
                                item.GetItemInfo();

                                curTruePrice = item.Price;

                                orderItemInfo.Price = curTruePrice;
                                orderItemInfo.SaleType = item.SaleType;
                            }
                            else
                            {
                                orderItemInfo.Price = Convert.ToDecimal(((TextBox)RptOrderItem.Items[mi_Index].FindControl("TxtPrice")).Text);
                            }

                            // Subtotal is true price × amount, for example 30 × 3 = 90. Weight is
                            // scaled per unit: a stored weight of 4 over a stored amount of 2,
                            // with 3 typed, gives 2 × 3 = 6.
                            var oi_SubTotalTmp = curTruePrice * curAmount;
                            oi_subTotal += oi_SubTotalTmp;
                            mi_totalWeight += DataConverter.CDouble(orderItemInfo.Weight / orderItemInfo.Amount) * curAmount;

                            orderItemInfo.Weight = DataConverter.CDouble(orderItemInfo.Weight / orderItemInfo.Amount) * curAmount;

                            orderItemInfo.TruePrice = curTruePrice;
                            orderItemInfo.SubTotal = oi_SubTotalTmp;

                            orderItemInfo.ServiceTermUnit = (ServiceTermUnit)DataConverter.CLng(((DropDownList)RptOrderItem.Items[mi_Index].FindControl("DropServiceTermUnit")).SelectedValue);
                            orderItemInfo.ServiceTerm = DataConverter.CLng(((TextBox)RptOrderItem.Items[mi_Index].FindControl("TxtServiceTerm")).Text);
                            orderItemInfo.Remark = ((TextBox)RptOrderItem.Items[mi_Index].FindControl("TxtItemRemark")).Text;
                            orderItemInfo.BeginDate = orderModel.BeginDate;

                            orderItemInfo.Amount = curAmount;

                            newOrderItemInfoList.Add(orderItemInfo);

                            // The index also advances for skipped items, which keeps list
                            // positions and repeater rows aligned.
                            mi_Index++;
                        }
                        else
                        {
                            mi_Index++;
                        }
                    }

                    // The filtered list replaces the ViewState list, so skipped zero-amount items
                    // are gone from it on later requests.
                    ViewState["OrderItemInfo"] = newOrderItemInfoList;
                    OrderInfo storedOrderInfo = GetOldOrderInfo();
                    // Stored items are deleted and rewritten only when the stored status is below
                    // 1 or the stored total is zero. An empty new list leaves the order with no
                    // items and still counts as success.
                    if ((int)storedOrderInfo.Status < 1 || storedOrderInfo.MoneyTotal == 0)
                    {
                        OrderItem.Delete(_mOrderId);
                        result = true;
                        if (newOrderItemInfoList.Count > 0)
                        {
                            result = OrderItem.Add(newOrderItemInfoList);
                        }
                    }
                    else
                    {
                        result = true;
                    }


                    //计算赠品
                    PresentProjectInfo presentProjectInfo = PresentProject.GetPresentProjectByTotalMoney(oi_subTotal);
                    // The present project is chosen from the goods subtotal before any present,
                    // coupon or delivery is counted.
                    decimal cash = 0;
                    int pointExp = 0;
                    int point = 0;

                    if (!presentProjectInfo.IsNull)
                    {
                        // PresentContent is checked for the characters 1 to 4. Character 1 adds
                        // the present picked in the RdbPresentId form field, 2 grants the
                        // project's cash, 3 sets PresentExp and 4 sets PresentPoint.
                        if (presentProjectInfo.PresentContent.Contains("1") && DataConverter.CLng(Request.Form["RdbPresentId"]) > 0)
                        {
                            var presentInfo = Bll.Shop.Present.GetPresentById(DataConverter.CLng(Request.Form["RdbPresentId"]));
                            if (!presentInfo.IsNull)
                            {
                                //满额送赠品
                                AbstractItemInfo itemInfo = new ConcretePresentProject(DataConverter.CLng(Request.Form["RdbPresentId"]), presentProjectInfo);
                                itemInfo.GetItemInfo();

                                if (!itemInfo.IsNull)
                                {
                                    oi_subTotal += itemInfo.SubTotal;
                                    mi_totalWeight += itemInfo.TotalWeight;

                                    // The present item is written to the database right away and
                                    // its product's order count is raised by one, before the order
                                    // itself is updated. Its subtotal and weight join the running
                                    // totals.
                                    OrderItem.Add(itemInfo.GetOrderItemInfo(orderModel.OrderId));

                                    Product.AddOrderNum(itemInfo.ProductId, itemInfo.TableName, 1);
                                }
                            }
                        }

                        if (presentProjectInfo.PresentContent.Contains("2"))
                        {
                            cash = presentProjectInfo.Cash;
                        }
                        if (presentProjectInfo.PresentContent.Contains("3"))
                        {
                            pointExp = presentProjectInfo.PresentExp;
                        }
                        if (presentProjectInfo.PresentContent.Contains("4"))
                        {
                            point = presentProjectInfo.PresentPoint;
                        }
                    }

                    // MoneyGoods takes the subtotal including any present, but before coupon and
                    // delivery.
                    orderModel.PresentMoney = cash;
                    orderModel.PresentExp = pointExp;
                    orderModel.PresentPoint = point;
                    orderModel.MoneyGoods = oi_subTotal;
                    decimal mi_ChargeDeliver = orderModel.ChargeDeliver;
                    // Value 1 recalculates delivery from the total weight plus the weight of the
                    // matching package, the zip code, the goods subtotal and the invoice flag.
                    // Value 2 takes the typed charge. Any other value keeps the stored charge.
                    int deliverChargeType = DataConverter.CLng(RadlDeliverChargeType.SelectedValue);

                    switch (deliverChargeType)
                    {
                        //选择的运费到付，重新计算运费
                        case 1:
                            PackageInfo pk = Package.GetPackageByGoodsWeight(mi_totalWeight);
                            if (!pk.IsNull)
                            {
                                mi_totalWeight += pk.PackageWeight;
                            }
                            mi_ChargeDeliver = DeliverCharge.GetDeliverCharge(
                                maxdeliverTypeId, mi_totalWeight, orderModel.ZipCode, oi_subTotal,
                                ChkNeedInvoice.Checked);
                            break;
                        case 2:
                            mi_ChargeDeliver = DataConverter.CDecimal(TxtDeliverCharge.Text);
                            break;
                    }

                    //使用优惠券
                    int maxCouponid = DataConverter.CLng(HdnCouponID.Value);
                    if (maxCouponid > 0)
                    {
                        CouponInfo couponinfo = Bll.Shop.Coupon.GetCouponInfoById(maxCouponid);
                        if (!couponinfo.IsNull)
                        {
                            // Coupon money is subtracted and floored at zero. Goods of 80 with a
                            // coupon of 100 give 0, and a delivery charge of 10 then makes the
                            // total 10.
                            oi_subTotal -= couponinfo.Money;
                            if (oi_subTotal < 0)
                            {
                                oi_subTotal = 0;
                            }
                            orderModel.CouponId = maxCouponid;
                        }
                    }
                    //总金额计算准则：订单总额 = 商品总额（分类下面的） - 优惠券优惠部分 + 运费
                    oi_subTotal += mi_ChargeDeliver;
                    orderModel.PaymentType = maxPaymentTypeId;
                    orderModel.DeliverType = maxdeliverTypeId;
                    orderModel.MoneyTotal = oi_subTotal;
                    orderModel.ChargeDeliver = mi_ChargeDeliver;
                }
            }
            else
            {
                // Orders outside the recalculation case need no item writes, so the update goes
                // ahead with form values.
                result = true;
            }

            if (string.IsNullOrEmpty(errMsg.ToString()))
            {
                var isSucceed = false;

                // Order.Update runs only when the item writes succeeded.
                if (result)
                {
                    isSucceed = Order.Update(orderModel);
                }

                if (isSucceed)
                {
                    if (orderModel.ClientId > 0 && GetOldOrderInfo().Functionary != orderModel.Functionary)
                    {
                        //订单客户非空并且订单所属用户发生变更,立即更新客户信息的所属用户

                        Client.AssociateClient(orderModel.ClientId.ToString(), orderModel.Functionary);
                    }
                    var modelInfo = ModelManager.GetModelInfoByModelType(ModelType.OrderModule);
                    var tableName = modelInfo.TableName;
                    // Custom-field values are written to the table of the order module's model,
                    // separately from the order row.
                    Order.UpdateOrderOption(tableName, orderModel);

                    OrderHistory.AddOrderHistory(orderModel.OrderNum, "修改订单", "");

                    // The history entry compares the order from GetOldOrderInfo with the saved
                    // order.
                    OrderHistory.CompareAndInsertModifyItem(GetOldOrderInfo(), orderModel);

                    WriteSuccessMsg("修改订单成功！", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
                }
                else
                {
                    WriteErrMsg("修改订单失败！", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
                }
            }
            else
            {
                // Validation messages are shown without a return address.
                WriteErrMsg(errMsg.ToString(), "");
            }
        }

        /// <summary>
        /// 从自定义字段Repeater中得到数据表
        /// </summary>
        /// <returns></returns>
        private DataTable GetDataTableFromRepeater()
        {
            // Reads the field values back in the same "modify" mode that RepModel_OnItemDataBound
            // used when filling them.
            var modelUtility = new ModelUtility();
            return modelUtility.GetDataTableFromRepeater(RepModel, "modify");
        }
        protected void BtnCancel_Click(object sender, EventArgs e)
        {
            // The Action value is passed on together with the order id.
            ResponseRedirect("OrderManage.aspx?Action=" + RequestString("Action") + "&OrderID=" + HdnOrderId.Value);
        }

        protected string ShowProductNameForType(string productName, string properties, int saleType)
        {
            // Properties are wrapped in full-width parentheses when present. For example, "Pen"
            // with "Red" gives "Pen（Red）", followed by the text Product.ShowProductType returns
            // for the sale type.
            properties = string.IsNullOrEmpty(properties) ? string.Empty : "（" + properties + "）";
            return productName + properties + Product.ShowProductType(saleType);
        }

        /// <summary>
        /// For each goods row, selects the service term unit and shows stock and stock state. It
        /// then either locks the row or adjusts the shown prices for a change of the invoice
        /// checkbox.
        /// </summary>
        protected void RptOrderItem_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                var info = (OrderItemInfo)e.Item.DataItem;
                var dropServiceTermUnit = (DropDownList)e.Item.FindControl("DropServiceTermUnit");
                SetSelectedIndexByValue(dropServiceTermUnit, Convert.ToString((int)info.ServiceTermUnit));

                var ltrStock = e.Item.FindControl("LtrStock") as Literal;
                var lblStockState = e.Item.FindControl("LblStockState") as Label;
                var productInfo = Product.GetProductById(info.ProductId);

                // Items with a table name are products. Their stock comes from the product, or,
                // when a property is set, from that property's stock record. Items without a table
                // name are read as presents.
                if (!string.IsNullOrEmpty(info.TableName))
                {
                    if (string.IsNullOrEmpty(info.Property))
                    {
                        ltrStock.Text = productInfo.Stocks.ToString();
                    }
                    else
                    {
                        ProductDataInfo dataInfo = ProductData.GetProductDataByPropertyValue(info.ProductId, info.TableName,
                                                                                             info.Property);
                        ltrStock.Text = dataInfo.Stocks.ToString();
                        // Copying the property's stock and alarm level into productInfo lets the
                        // single GetStockState call below cover both cases.
                        productInfo.Stocks = dataInfo.Stocks;
                        productInfo.AlarmNum = dataInfo.AlarmNum;
                    }
                    lblStockState.Text = GetStockState(productInfo.Stocks, info.Amount, productInfo.AlarmNum);
                }
                else
                {
                    var presentinfo = Bll.Shop.Present.GetPresentById(info.ProductId);
                    ltrStock.Text = presentinfo.Stocks.ToString();
                    lblStockState.Text = GetStockState(presentinfo.Stocks, info.Amount, presentinfo.AlarmNum);
                }

                #region //设置控件显示或隐藏

                var txtPrice = (TextBox)e.Item.FindControl("TxtPrice");
                var txtTruePrice = (TextBox)e.Item.FindControl("TxtTruePrice");//实际销售价格 跟随购买数量不同而改变
                var txtAmount = (TextBox)e.Item.FindControl("TxtAmount");

                OrderInfo storedOrderInfo = GetOldOrderInfo();
                // Rows lock when the stored order has a status above zero and a positive total,
                // the counterpart of the case in which BtnSave_Click recalculates. The delivery
                // and payment lists lock with them.
                if ((int)storedOrderInfo.Status > 0 && storedOrderInfo.MoneyTotal > 0)
                {
                    //如果订单状态不为未审核状态时,购买数量、服务期限、配送方式不能改。
                    txtTruePrice.Enabled = false;
                    txtAmount.Enabled = false;
                    ((TextBox)e.Item.FindControl("TxtServiceTerm")).Enabled = false;
                    ((DropDownList)e.Item.FindControl("DropServiceTermUnit")).Enabled = false;
                    ((LinkButton)e.Item.FindControl("LbtnDelete")).Enabled = false;

                    DropDeliverType.Enabled = false; //配送方式不能改变
                    DropPaymentType.Enabled = false;
                }
                else
                {
                    OrderInfo orderInfo = GetOldOrderInfo();
                    int curAmount = DataConverter.CLng(txtAmount.Text, 1);
                    if (ChkNeedInvoice.Checked)
                    {
                        // When the box is checked now but the stored order had no invoice, prices
                        // of products with tax type CanRaise or NotRaise are raised by the tax
                        // rate: a price of 100 at a rate of 17 becomes 117.00.
                        if (productInfo.IncludeTax == TaxRateType.CanRaise || productInfo.IncludeTax == TaxRateType.NotRaise)
                        {
                            if (!orderInfo.NeedInvoice)
                            {
                                txtPrice.Text = (((double)info.Price) + ((double)info.Price) * productInfo.TaxRate / 100).ToString("N2");
                                txtTruePrice.Text = (((double)info.TruePrice) + ((double)info.TruePrice) * productInfo.TaxRate / 100).ToString("N2");
                            }
                        }
                    }
                    else if (!ChkNeedInvoice.Checked && orderInfo.NeedInvoice)
                    {
                        // When the box is cleared on an order stored with an invoice, the list
                        // price is recomputed without invoice for the typed amount. The true price
                        // then loses the tax on that price: a true price of 117 with a price of
                        // 100 at a rate of 17 gives 100.00.
                        var haveWholesalePurview = Convert.ToBoolean(ViewState["HaveWholesalePurview"]);
                        var userInfo = ViewState["UserInfo"] as UserManage.UserInfo;
                        ProductInfo itemProductInfo = Product.GetProductById(info.ProductId, info.TableName);
                        AbstractItemInfo item = new ConcreteProductInfo(curAmount, info.Property, itemProductInfo, userInfo, false, false, haveWholesalePurview);

                        item.GetItemInfo();

                        txtPrice.Text = item.Price.ToString("N2");
                        txtTruePrice.Text = (((double)info.TruePrice) - ((double)item.Price) * productInfo.TaxRate / 100).ToString("N2");

                    }
                }
            }
                #endregion
        }

        /// <summary>
        /// Deletion changes only the ViewState list; the database is rewritten when the order is
        /// saved.
        /// </summary>
        protected void RptOrderItem_ItemCommand(object sender, CommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "DelOrderItem":
                    IList<OrderItemInfo> orderItemInfoList = ViewStateOrderItemInfoList;
                    // The argument is productId|tableName|saleType|subTotal, and the first item
                    // matching it is removed. Items without a table name are matched without
                    // comparing the table.
                    string[] strArray = e.CommandArgument.ToString().Split('|');
                    int productId = DataConverter.CLng(strArray[0]);
                    string tableName = strArray[1];
                    int saleType = DataConverter.CLng(strArray[2]);
                    decimal subTotal = DataConverter.CDecimal(strArray[3]);

                    foreach (OrderItemInfo item in orderItemInfoList)
                    {
                        if (string.IsNullOrEmpty(item.TableName))
                        {
                            if (item.ProductId == productId && item.SaleType == saleType && item.SubTotal == subTotal)
                            {
                                orderItemInfoList.Remove(item);
                                // The loop stops right after Remove, because a foreach over a List
                                // cannot continue once the list has changed.
                                break;
                            }
                        }
                        else
                        {
                            if (item.ProductId == productId && item.TableName == tableName && item.SaleType == saleType && item.SubTotal == subTotal)
                            {
                                orderItemInfoList.Remove(item);
                                break;
                            }
                        }
                    }
                    RptOrderItem.DataSource = orderItemInfoList;
                    RptOrderItem.DataBind();
                    ViewStateOrderItemInfoList = orderItemInfoList;
                    break;
            }
        }

        /// <summary>
        /// The argument lists picked products separated by $, each as comma-separated values. The
        /// first value is the product id and the third the property; the second is not read. Every
        /// entry goes through AddProduct, and the repeater is rebound once at the end.
        /// </summary>
        private void BatchAddProduct(string eventArgument)
        {
            if (!string.IsNullOrEmpty(eventArgument))
            {
                string[] arr = eventArgument.Split('$');
                foreach (string s in arr)
                {
                    string[] arrTmp = s.Split(',');
                    AddProduct(DataConverter.CLng(arrTmp[0]), arrTmp[2]);
                }
                RptOrderItem.DataSource = ViewStateOrderItemInfoList;
                RptOrderItem.DataBind();
            }
        }

        /// <summary>
        /// 统一订单项处理入口
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="property"></param>
        private void AddProduct(int productId, string property)
        {
            // Adds one unit of a product to the ViewState list, plus its promotion item and any
            // presents that the new total earns.
            ProductInfo productInfo = Product.GetProductById(productId);

            IList<OrderItemInfo> orderItemInfoList = ViewStateOrderItemInfoList;

            bool exists = false;
            decimal totalMoney = 0;
            //1.组合成新的订单项
            exists = OrderItemExists(orderItemInfoList, productId, property, 1, ref totalMoney, string.Empty);


            // Prices follow the order's user, named by the user name label, not the signed-in
            // admin.
            var userInfo = Users.GetUsersByUserName(LblUserName.Text);
            var userPurviewInfo = userInfo.UserPurview;

            bool haveWholesalePurview = false;
            if (userPurviewInfo != null)
            {
                haveWholesalePurview = UserPermissions.CheckPurview(CheckCode.Sale_Role_ModifyFare, userPurviewInfo);
            }

            if (!exists)
            {
                // A new line gets amount 1 and is priced with the current invoice choice.
                var item = new ConcreteProductInfo(1, property, productInfo, userInfo, ChkNeedInvoice.Checked, true, haveWholesalePurview);
                item.GetItemInfo();

                var itemInfo = item.GetOrderItemInfo(_mOrderId);

                orderItemInfoList.Add(itemInfo);
                totalMoney += item.SubTotal;
            }

            var amount = 1;

            // The amount is fixed at 1, so a promotion item is added only for products whose
            // minimum number is 1 or less.
            if (productInfo.SalePromotionType > 0 && amount >= productInfo.MinNumber) //是否有参加促销活动并且购买数量大于促销要求数量
            {
                var itemPromotion = new ConcreteSalePromotionType(amount, productInfo, true, null);
                itemPromotion.GetItemInfo();

                // This check raises an already listed promotion item by one and refreshes
                // totalMoney from the list before the new item's subtotal is added.
                if (!itemPromotion.IsNull && !OrderItemExists(orderItemInfoList, itemPromotion.Id, itemPromotion.Property, itemPromotion.SaleType, ref totalMoney, string.Empty))
                {
                    orderItemInfoList.Add(itemPromotion.GetOrderItemInfo(_mOrderId));
                    totalMoney += itemPromotion.SubTotal;
                }
            }

            //2.判断是否有赠品计划
            var presentProjectInfo = PresentProject.GetPresentProjectByTotalMoney(totalMoney);
            if (!presentProjectInfo.IsNull && presentProjectInfo.PresentContent.Contains("1"))
            {
                // Each id in the comma-separated PresentId list is added at most once.
                // OrderItemExists, called with the present's remark, only detects a match and
                // never raises its amount.
                var presentArr = presentProjectInfo.PresentId.Split(',');
                foreach (var presentStr in presentArr)
                {
                    var prsentId = DataConverter.CLng(presentStr);
                    var tPresentinfo = Bll.Shop.Present.GetPresentById(prsentId);
                    if (!tPresentinfo.IsNull)
                    {
                        var presentItem = new ConcretePresentProject(prsentId, presentProjectInfo);
                        presentItem.GetItemInfo();
                        if (!presentItem.IsNull && !OrderItemExists(orderItemInfoList, presentItem.Id, presentItem.Property, presentItem.SaleType, ref totalMoney, presentItem.Remark))
                        {
                            orderItemInfoList.Add(presentItem.GetOrderItemInfo(_mOrderId));
                        }
                    }
                }
            }
            //2.存储新的订单项       
            ViewStateOrderItemInfoList = orderItemInfoList;
        }

        /// <summary>
        /// Every matching item is changed in place. Without a remark its amount goes up by 1 and
        /// its subtotal by one unit price. With a remark it only counts as existing when the
        /// remarks are equal, and nothing is changed. totalMoney is set to the sum of every item's
        /// subtotal, whether it matches or not.
        /// </summary>
        private bool OrderItemExists(IList<OrderItemInfo> orderItemInfoList, int productId, string property, int saleType, ref decimal totalMoney, string remark)
        {
            IList<OrderItemInfo> newOrderItemInfoList = new List<OrderItemInfo>();
            var isAdd = false;
            totalMoney = 0;
            foreach (var item in orderItemInfoList)
            {
                //如果产品存在
                if (item.ProductId == productId && item.Property == property && item.SaleType == saleType)
                {
                    if (string.IsNullOrEmpty(remark))
                    {
                        item.Amount = item.Amount + 1;
                        item.SubTotal = item.SubTotal + item.Price;
                        isAdd = true;
                    }
                    else
                    {
                        if (item.Remark == remark)
                        {
                            isAdd = true;
                        }
                    }
                }


                newOrderItemInfoList.Add(item);
                totalMoney = totalMoney + item.SubTotal;
            }

            orderItemInfoList = newOrderItemInfoList;
            return isAdd;
        }

        /// <summary>
        /// Valid when either the phone or the mobile number is filled, so at least one contact
        /// number is required.
        /// </summary>
        protected void ValxPhone_ServerValidate(object source, ServerValidateEventArgs args)
        {
            args.IsValid = !string.IsNullOrEmpty(TxtPhone.Text) || !string.IsNullOrEmpty(TxtMobile.Text);
        }

        /// <summary>
        /// 开具发票切换事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ChkNeedInvoice_CheckedChanged(object sender, EventArgs e)
        {
            // Rebinding reruns RptOrderItem_ItemDataBound, which rewrites the shown prices for the
            // new invoice choice from the unchanged prices in the ViewState list.
            RptOrderItem.DataSource = ViewStateOrderItemInfoList;
            RptOrderItem.DataBind();
            // The custom-field table is reloaded because the field does not survive the postback,
            // and the fields are bound again with it.
            m_ContentDataTable = ContentManage.GetModelTypeContentDataById(ModelType.OrderModule, _mOrderId);
            BindModel();
        }

        #endregion

        #region 赠品计算

        /// <summary>
        /// Fills a present row with its market price and the project price from LblPrice, so
        /// LblPrice must be set before binding, as TxtModifyOrder does. The display switches are
        /// fixed locals: image, product type, sale type and market price columns all show.
        /// </summary>
        protected void RptPresentList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            //图片控制
            var showImg = true;
            //图片宽高
            var imgWidth = 0;
            var imgHeight = 0;
            //商品类型
            var productType = true;
            //购买类型
            var saleType = true;
            //市场价
            var marketPrice = true;


            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                var presentInfo = (PresentInfo)e.Item.DataItem;

                var liPresentMarkePrice = (Literal)e.Item.FindControl("LitChangePresentPriceMarket");
                liPresentMarkePrice.Text = presentInfo.PriceMarket.ToString("0.00");

                var liPresentTruePrice = (Literal)e.Item.FindControl("LitChangePresentTruePrice");
                liPresentTruePrice.Text = LblPrice.Text;

                var liPresentSubTotal = (Literal)e.Item.FindControl("LitChangePresentSubTotal");
                liPresentSubTotal.Text = LblPrice.Text;

                var changePresentImage = e.Item.FindControl("changePresentImage");
                var changePresentType = e.Item.FindControl("changePresentType");
                var changeSaleType = e.Item.FindControl("changeSaleType");
                var changeMarkPrice = e.Item.FindControl("changeMarkPrice");

                if (!showImg)
                {
                    changePresentImage.Visible = false;
                }
                else
                {
                    var imgPresentThumb = (ExtendedImage)e.Item.FindControl("changePresentListImage");
                    if (!string.IsNullOrEmpty(presentInfo.PresentThumb))
                    {
                        imgPresentThumb.Src = presentInfo.PresentThumb;
                    }
                    else
                    {
                        // Presents without a thumbnail show the site's nopic image under its
                        // virtual path.
                        imgPresentThumb.Src = SiteConfig.SiteInfo.VirtualPath + "Images/nopic.gif";
                    }
                    imgPresentThumb.Width = imgWidth;
                    imgPresentThumb.Height = imgHeight;
                }

                changePresentType.Visible = productType;
                changeSaleType.Visible = saleType;
                changeMarkPrice.Visible = marketPrice;
            }


            // The header row gets the same visibility switches so its columns line up with the
            // item rows.
            if (e.Item.ItemType == ListItemType.Header)
            {
                var headerImg = e.Item.FindControl("changePresentHeaderImage");
                var headerProductType = e.Item.FindControl("changePresentHeaderProductType");
                var headerSaleType = e.Item.FindControl("changePresentHeaderSaleType");
                var headerMarkPrice = e.Item.FindControl("changePresentHeaderMarkPrice");

                headerImg.Visible = showImg;
                headerProductType.Visible = productType;
                headerSaleType.Visible = saleType;
                headerMarkPrice.Visible = marketPrice;
            }
        }
        /// <summary>
        /// Sums true price × amount over every listed item, reading rows by index with the same
        /// wholesale repricing as the save. Unlike the save, zero-amount items are not skipped, and
        /// an unreadable amount counts as 1. Rows of 2 × 30 and 1 × 15 give 75.
        /// </summary>
        private decimal GetTotal()
        {
            IList<OrderItemInfo> tOrderItemInfoList = ViewStateOrderItemInfoList;
            decimal tmpSubTotal = 0;
            decimal subTotal = 0;
            var itemIndex = 0;
            var haveWholesalePurview = Convert.ToBoolean(ViewState["HaveWholesalePurview"]);
            foreach (var orderItemInfo in tOrderItemInfoList)
            {
                var curAmount = DataConverter.CLng(((TextBox)RptOrderItem.Items[itemIndex].FindControl("TxtAmount")).Text, 1);
                decimal curTruePrice = DataConverter.CDecimal(((TextBox)RptOrderItem.Items[itemIndex].FindControl("TxtTruePrice")).Text);

                if (haveWholesalePurview && curAmount != orderItemInfo.Amount)
                {
                    var userInfo = ViewState["UserInfo"] as UserManage.UserInfo;
                    ProductInfo productInfo = Product.GetProductById(orderItemInfo.ProductId, orderItemInfo.TableName);
                    AbstractItemInfo item = new ConcreteProductInfo(curAmount, orderItemInfo.Property, productInfo, userInfo, false, false, haveWholesalePurview);
                    item.GetItemInfo();
                    curTruePrice = item.Price;
                }
                else
                {
                    orderItemInfo.Price = Convert.ToDecimal(((TextBox)RptOrderItem.Items[itemIndex].FindControl("TxtPrice")).Text);
                }
                tmpSubTotal = curTruePrice * curAmount;
                subTotal += tmpSubTotal;
                itemIndex++;
            }

            return subTotal;
        }

        /// <summary>
        /// Shows the presents the current total earns. When the project's content includes 1, its
        /// price goes to LblPrice and each of its presents is listed; the list and note show only
        /// if at least one present was collected. Without a project, nothing changes.
        /// </summary>
        protected void TxtModifyOrder(object sender, EventArgs e)
        {
            //1.看这个金额能够换取的赠品
            var projectInfo = PresentProject.GetPresentProjectByTotalMoney(GetTotal());
            IList<PresentInfo> presentInfoList = new List<PresentInfo>();
            if (!projectInfo.IsNull)
            {
                if (projectInfo.PresentContent.Contains("1"))
                {
                    RptPresentList.Visible = true;
                    Note.Visible = true;
                    LblPrice.Visible = true;
                    LblPrice.Text = projectInfo.Price.ToString("0.00");
                    var presentArr = projectInfo.PresentId.Split(',');
                    foreach (var s in presentArr)
                    {
                        presentInfoList.Add(Bll.Shop.Present.GetPresentById(DataConverter.CLng(s)));
                    }
                    RptPresentList.DataSource = presentInfoList;
                    RptPresentList.DataBind();
                }
                RptPresentList.DataSource = presentInfoList;
                RptPresentList.DataBind();

                RptPresentList.Visible = Note.Visible = presentInfoList.Count > 0;
            }
        }
        #endregion

        #region 积分相关操作

        /// <summary>
        /// Credit rows show stock from the present record, since credit products are stored as
        /// presents. Rows lock whenever the stored status is above zero, without the money check
        /// used for goods rows.
        /// </summary>
        protected void RptCreditProduct_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                var info = (OrderItemInfo)e.Item.DataItem;

                SetSelectedIndexByValue((DropDownList)e.Item.FindControl("DropServiceTermUnit"), ((int)info.ServiceTermUnit).ToString());

                var lblStock = e.Item.FindControl("LblStock") as Label;
                var lblStockState = e.Item.FindControl("LblStockState") as Label;
                var txtAmount = e.Item.FindControl("TxtAmount") as TextBox;

                var productInfo = Bll.Shop.Present.GetPresentById(info.ProductId);

                lblStock.Text = productInfo.Stocks.ToString();
                lblStockState.Text = GetStockState(productInfo.Stocks, info.Amount, productInfo.AlarmNum);

                if ((int)GetOldOrderInfo().Status > 0)
                {
                    //如果订单状态不为未审核状态时,购买数量、服务期限、配送方式不能改。
                    txtAmount.Enabled = false;
                    ((TextBox)e.Item.FindControl("TxtServiceTerm")).Enabled = false;
                    ((DropDownList)e.Item.FindControl("DropServiceTermUnit")).Enabled = false;
                    ((LinkButton)e.Item.FindControl("LbtnDelete")).Enabled = false;

                    DropDeliverType.Enabled = false; //配送方式不能改变
                    DropPaymentType.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Removes the first item whose product id equals the argument, then stores the list and
        /// rebinds.
        /// </summary>
        protected void RptCreditProduct_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.CommandName == "DelCreditProduct")
            {
                IList<OrderItemInfo> orderItemInfoList = ViewStateOrderItemInfoList;

                if (orderItemInfoList != null)
                {
                    foreach (OrderItemInfo item in orderItemInfoList)
                    {
                        if (item.ProductId == DataConverter.CLng(e.CommandArgument))
                        {
                            orderItemInfoList.Remove(item);
                            break;
                        }
                    }

                    ViewStateOrderItemInfoList = orderItemInfoList;
                    RptCreditProduct.DataSource = orderItemInfoList;
                    RptCreditProduct.DataBind();
                }
            }
        }

        /// <summary>
        /// The argument holds $-separated entries, and unlike BatchAddProduct, empty ones are
        /// dropped. The text before the first comma is the product id. A listed id gets its amount
        /// raised by one; an unlisted one becomes a new item built from the present record, with
        /// amount 1 and sale type 5.
        /// </summary>
        private void BatchAddCreditProducts(string eventArgument)
        {
            if (!string.IsNullOrEmpty(eventArgument))
            {
                IList<OrderItemInfo> orderItemInfoList = ViewStateOrderItemInfoList;
                string[] tmpArray = eventArgument.Split(new[] { "$" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string str in tmpArray)
                {
                    var productId = DataConverter.CLng(str.Substring(0, str.IndexOf(',')));
                    var isNew = false;

                    foreach (OrderItemInfo tmpOrderItem in orderItemInfoList)
                    {
                        if (tmpOrderItem.ProductId == productId)
                        {
                            // isNew is set when the id is already listed, and true skips creating
                            // a new item.
                            isNew = true;
                            ++tmpOrderItem.Amount;
                            break;
                        }
                    }

                    if (!isNew)
                    {
                        var presentInfo = Bll.Shop.Present.GetPresentById(productId);

                        var orderItemInfo = new OrderItemInfo();

                        orderItemInfo.ProductId = presentInfo.PresentId;
                        orderItemInfo.Amount = 1;
                        orderItemInfo.BeginDate = DateTime.Now;
                        orderItemInfo.OrderId = DataConverter.CLng(HdnOrderId.Value);
                        // The present's needed credits become the item's PresentExp, which the
                        // credit save multiplies by the amount.
                        orderItemInfo.PresentExp = presentInfo.NeedCredits;
                        orderItemInfo.PriceMarket = presentInfo.PriceMarket;
                        orderItemInfo.ProductCharacter = presentInfo.ProductCharacter;
                        orderItemInfo.ProductName = presentInfo.PresentName;
                        orderItemInfo.SaleType = 5;
                        orderItemInfo.ServiceTerm = presentInfo.ServiceTerm;
                        orderItemInfo.ServiceTermUnit = presentInfo.ServiceTermUnit;
                        orderItemInfo.Unit = presentInfo.Unit;
                        orderItemInfo.Weight = presentInfo.Weight;

                        orderItemInfoList.Add(orderItemInfo);
                    }

                }

                ViewStateOrderItemInfoList = orderItemInfoList;
                RptCreditProduct.DataSource = orderItemInfoList;
                RptCreditProduct.DataBind();
            }
        }

        /// <summary>
        /// 添加积分订单保存操作
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void BtnSaveCreditProductOrder_Click(object source, EventArgs e)
        {
            OrderInfo orderModel = GetOrderInfoWhenSave();

            orderModel.MoneyReceipt = -1;//必须写-1，否则下面的积分兑换有问题

            //修改订单项
            IList<OrderItemInfo> orderItemInfoList = ViewStateOrderItemInfoList;
            bool result = true;

            bool isSucceed = false;
            var productPresentExpTotal = 0;

            // Rows of RptCreditProduct are read by the list index, and the amount is parsed
            // without the default of 1 used for goods rows.
            for (var itemIndex = 0; itemIndex < orderItemInfoList.Count; itemIndex++)
            {
                OrderItemInfo orderItem = orderItemInfoList[itemIndex];
                orderItem.ServiceTerm = DataConverter.CLng(((TextBox)RptCreditProduct.Items[itemIndex].FindControl("TxtServiceTerm")).Text);
                orderItem.ServiceTermUnit = (ServiceTermUnit)DataConverter.CLng(((DropDownList)RptCreditProduct.Items[itemIndex].FindControl("DropServiceTermUnit")).SelectedValue);
                orderItem.Remark = ((TextBox)RptCreditProduct.Items[itemIndex].FindControl("TxtItemRemark")).Text.Trim();
                orderItem.Amount = DataConverter.CLng(((TextBox)RptCreditProduct.Items[itemIndex].FindControl("TxtAmount")).Text);

                // Credits add up as per-unit credits × amount: 100 × 2 plus 50 × 1 gives 250.
                productPresentExpTotal += orderItem.PresentExp * orderItem.Amount;
            }
            // Only orders with status zero or below take the new credit total, and only they raise
            // the present order counts below.
            if (orderModel.Status <= 0)
            {
                orderModel.PresentExp = productPresentExpTotal;
            }
            //删除原来的订单项
            OrderItem.Delete(orderModel.OrderId);

            if (orderItemInfoList.Count > 0)
            {
                //添加新的订单项
                result = OrderItem.Add(orderItemInfoList);
            }

            if (result)
            {
                // Each present's order count rises by that item's amount.
                if (orderModel.Status <= 0 && orderItemInfoList.Count > 0)
                {
                    foreach (var orderItemInfo in orderItemInfoList)
                    {
                        Bll.Shop.Present.AddOrderNum(orderItemInfo.ProductId, orderItemInfo.Amount);
                    }
                }

                isSucceed = Order.Update(orderModel);
            }

            if (isSucceed)
            {
                // Here the client is reassociated whenever one is set, whether or not the owner
                // changed.
                if (orderModel.ClientId > 0)
                {
                    //订单客户非空,立即更新客户信息的所属用户

                    Client.AssociateClient(orderModel.ClientId.ToString(), orderModel.Functionary);
                }

                var modelInfo = ModelManager.GetModelInfoByModelType(ModelType.OrderModule);
                var tableName = modelInfo.TableName;
                Order.UpdateOrderOption(tableName, orderModel);

                OrderHistory.AddOrderHistory(orderModel.OrderNum, "修改积分商品订单", "");

                OrderHistory.CompareAndInsertModifyItem(GetOldOrderInfo(), orderModel);

                WriteSuccessMsg("修改积分商品订单成功！",
                 "OrderManage.aspx?Action=" + RequestString("Action") + "&OrderID=" + HdnOrderId.Value);
            }
            else
            {
                WriteErrMsg("修改积分商品订单失败！",
                 "OrderManage.aspx?Action=" + RequestString("Action") + "&OrderID=" + HdnOrderId.Value);
            }

        }
        #endregion

        /// <summary>
        /// 异步点击批量添加积分商品时调用此方法来完成加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void UplCreditProduct_Load(object sender, EventArgs e)
        {
            // Runs on every load of the panel, but acts only on an async postback whose event
            // target is this panel, whose event argument carries the picked ids.
            if (SmgePayment.IsInAsyncPostBack)
            {
                if (Request.Params.Get("__EVENTTARGET") == UplCreditProduct.ClientID)
                {
                    BatchAddCreditProducts(Request.Params.Get("__EVENTARGUMENT"));
                }
            }
        }

        /// <summary>
        /// 异步点击批量添加实物商品时调用此方法来完成加载
        /// </summary>
        protected void UplOrderItem_Load(object sender, EventArgs e)
        {
            // Same pattern for goods: an async postback targeted at UpdatePanel2 passes its event
            // argument to BatchAddProduct.
            if (SmgePayment.IsInAsyncPostBack)
            {
                if (Request.Params.Get("__EVENTTARGET") == UpdatePanel2.ClientID)
                {
                    BatchAddProduct(Request.Params.Get("__EVENTARGUMENT"));
                }
            }
        }


        /// <summary>
        /// 根据库存信息
        /// </summary>
        /// <param name="stocks"></param>
        /// <param name="amount"></param>
        /// <param name="alarmNum"></param>
        /// <returns></returns>
        private static string GetStockState(int stocks, int amount, int alarmNum)
        {
            // Stock below the amount is a shortage, and a remainder at or below the alarm level is
            // an alarm. Stock 10 with amount 8 and alarm 2 leaves 2 and warns; stock 5 with amount
            // 6 is a shortage; stock 20 is normal.
            string result = string.Empty;
            if (stocks < amount)
            {
                result = "<font color=\"red\">库存不足</font>";
            }
            else if (stocks - amount <= alarmNum)
            {
                result = "<font color=\"#FF8800\">库存报警</font>";
            }
            else
            {
                result = "库存正常";
            }

            return result;
        }

        /// <summary>
        /// 获取更改前的订单
        /// </summary>
        /// <returns></returns>
        private OrderInfo GetOldOrderInfo()
        {
            // This is the snapshot stored on the first GET. When the session no longer holds it,
            // or holds the snapshot of another order, the order is reloaded by HdnOrderId, so the
            // result reflects the database at that moment.
            OrderInfo oldModel = Session["oldInfo"] as OrderInfo;
            if (oldModel == null || oldModel.OrderId != DataConverter.CLng(HdnOrderId.Value))
            {
                oldModel = Order.GetOrderById(DataConverter.CLng(HdnOrderId.Value));
            }

            return oldModel;
        }

        /// <summary>
        /// 按照页面的属性得到一个订单实体
        /// </summary>
        /// <returns></returns>
        private OrderInfo GetOrderInfoWhenSave()
        {
            // Fields the form does not edit come from the snapshot through Clone.
            var info = GetOldOrderInfo().Clone();



            info.ContacterName = TxtContacterName.Text;
            info.Address = TxtAddress.Text;
            info.ZipCode = TxtZipCode.Text;
            info.Phone = TxtPhone.Text;
            info.Email = TxtEmail.Text;
            info.Mobile = TxtMobile.Text;
            info.NeedInvoice = ChkNeedInvoice.Checked;
            info.InvoiceContent = TxtInvoiceContent.Text;
            info.AgentName = SelectAgent1.AgentName;
            info.BeginDate = DataConverter.CDate(DpkBeginDate.Text);
            info.UserName = LblUserName.Text;
            info.PaymentType = DataConverter.CLng(DropPaymentType.SelectedValue);
            info.DeliverType = DataConverter.CLng(DropDeliverType.SelectedValue);
            info.Memo = TxtMemo.Text;

            var dataTable = GetDataTableFromRepeater();
            info.Fields = dataTable;

            string functionary = HdnFunctionary.Value;
            // A changed owner is reverted to the stored one when the admin lacks the permission
            // CanModifyOrderOwner requires. An empty result falls back to the current admin's
            // name, so saving an ownerless order assigns it to that admin.
            if (functionary != info.Functionary && !CanModifyOrderOwner(info.Functionary))
            {
                functionary = info.Functionary;
            }

            if (!string.IsNullOrEmpty(functionary))
            {
                info.Functionary = functionary;
            }
            else
            {
                info.Functionary = PEContext.Current.Admin.AdminName;
            }

            info.OrderType = DataConverter.CLng(DropOrderType.SelectedValue);

            return info;
        }

        private static bool CanModifyOrderOwner(string currentOwner)
        {
            // An ownerless order needs the modify-owner permission and an owned one the other
            // code. Page_Load applies the same pair to the owner dialog.
            return string.IsNullOrEmpty(currentOwner)
                ? RolePermissions.AccessCheck(OperateCode.SalesPromotion_Share_ModifyOrderOwner)
                : RolePermissions.AccessCheck(OperateCode.SalesPromotion_Share_AllowineffModifyOrderOwner);
        }


        /// <summary>
        /// Working item list kept in ViewState under "OrderItemInfo". The getter recognizes only a
        /// List&lt;OrderItemInfo&gt;. When the entry is absent or of another type, it reloads the
        /// items from the database by the OrderID query value, and that reload is not stored until
        /// the list is assigned back.
        /// </summary>
        private IList<OrderItemInfo> ViewStateOrderItemInfoList
        {
            get
            {
                var orderItemInfoList = ViewState["OrderItemInfo"] as List<OrderItemInfo>;
                if (orderItemInfoList == null)
                {
                    orderItemInfoList = OrderItem.GetInfoListByOrderId(RequestInt32("OrderID"));
                }
                return orderItemInfoList;
            }
            set
            {
                ViewState["OrderItemInfo"] = value;
            }
        }
    }
}
