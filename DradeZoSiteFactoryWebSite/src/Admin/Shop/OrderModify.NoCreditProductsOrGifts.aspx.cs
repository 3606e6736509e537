/*
 * Lets an administrator edit one existing shop order, chosen by the OrderID query value. On the
 * first request Page_Load fills the form from the stored order and binds the order lines. It keeps
 * the editable list of lines in ViewState["OrderItemInfo"]; adding, deleting and invoice changes
 * rework that list and rebind RptOrderItem from it. Order extension fields are rendered through
 * RepModel and read back into a DataTable on save. BtnSave_Click reprices the lines, delivery
 * charge and coupon while the order is still open to changes, rewrites the stored lines, then
 * updates the order and its extension fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{   
    
    /// <summary>
    /// Admin page code-behind; its state between postbacks lives in hidden fields and in the
    /// ViewState keys "OrderItemInfo", "HaveWholesalePurview" and "UserInfo".
    /// </summary>
    public class OrderModify : DradeZo.SiteFactory.Web.UI.AdminPage
    {
        /// <summary>
        /// Read from the query string at the start of every request, including postbacks, so item
        /// handlers and the add-product path always know which order they work on.
        /// </summary>
        private int m_OrderId;
        
        /// <summary>
        /// Holds the order-model content row loaded by BindModel; RepModel_OnItemDataBound reads
        /// values from its first row, so it is only valid during a request in which BindModel has
        /// run.
        /// </summary>
        protected global::System.Data.DataTable contentDataTable;
        
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        
        protected global::System.Web.UI.ScriptManager SmgePayment;
        
        protected global::System.Web.UI.WebControls.Label LblOrderNum;
        
        protected global::System.Web.UI.WebControls.Label LblClientName;
        
        protected global::System.Web.UI.WebControls.Label LblUserName;
        
        protected global::System.Web.UI.WebControls.Label LblInputTime;
        
        protected global::System.Web.UI.WebControls.Label LblNeedInvoice;
        
        protected global::System.Web.UI.WebControls.Label LblInvoiced;
        
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblStatus;
        
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblMoneyTotal;
        
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblDeliverStatus;
        
        protected global::System.Web.UI.WebControls.TextBox TxtContacterName;
        
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrContacterName;
        
        protected global::System.Web.UI.WebControls.TextBox TxtPhone;
        
        protected global::DradeZo.Framework.Controls.TelephoneValidator VtelPhone;
        
        protected global::System.Web.UI.WebControls.CustomValidator ValxPhone;
        
        protected global::System.Web.UI.WebControls.TextBox TxtAddress;
        
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrAddress;
        
        protected global::System.Web.UI.WebControls.TextBox TxtZipCode;
        
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrZipCode;
        
        protected global::DradeZo.Framework.Controls.ZipCodeValidator VzipZipCode;
        
        protected global::System.Web.UI.WebControls.TextBox TxtEmail;
        
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrEmail;
        
        protected global::DradeZo.Framework.Controls.EmailValidator VmailEmail;
        
        protected global::System.Web.UI.WebControls.TextBox TxtMobile;
        
        protected global::DradeZo.Framework.Controls.MobileValidator VmblMobile;
        
        protected global::DradeZo.SiteFactory.WebSite.Controls.SelectAgent SelectAgent1;
        
        protected global::DradeZo.Framework.Controls.DatePicker DpkBeginDate;
        
        protected global::DradeZo.Framework.Controls.DateValidator VdateBeginDate;
        
        protected global::System.Web.UI.WebControls.TextBox TxtFunctionary;
        
        protected global::DradeZo.SiteFactory.WebSite.Controls.FloatingDialog FdFunctionary;
        
        protected global::System.Web.UI.WebControls.HiddenField HdnFunctionary;
        
        protected global::System.Web.UI.WebControls.TextBox TxtInvoiceContent;
        
        protected global::System.Web.UI.WebControls.CheckBox ChkNeedInvoice;
        
        protected global::System.Web.UI.WebControls.DropDownList DropPaymentType;
        
        protected global::System.Web.UI.WebControls.DropDownList DropDeliverType;
        
        protected global::System.Web.UI.WebControls.TextBox TxtMemo;
        
        protected global::System.Web.UI.WebControls.DropDownList DropOrderType;
        
        /// <summary>
        /// Its selected value drives BtnSave_Click: 1 recomputes the charge from weight, 2 takes
        /// TxtDeliverCharge as typed, anything else keeps the charge already stored on the order.
        /// </summary>
        protected global::System.Web.UI.WebControls.RadioButtonList RadlDeliverChargeType;
        
        protected global::System.Web.UI.WebControls.TextBox TxtDeliverCharge;
        
        protected global::System.Web.UI.UpdatePanel UpnlChildProducts;
        
        protected global::System.Web.UI.WebControls.Repeater RepModel;
        
        protected global::System.Web.UI.WebControls.Repeater RptOrderItem;
        
        /// <summary>
        /// HdnState and HdnMoneyTotal keep the order's status and total as loaded, so later
        /// postbacks can decide whether lines are still editable without reading the order again.
        /// </summary>
        protected global::System.Web.UI.WebControls.HiddenField HdnOrderId;
        
        protected global::System.Web.UI.WebControls.HiddenField HdnState;
        
        protected global::System.Web.UI.WebControls.HiddenField HdnMoneyTotal;
        
        protected global::System.Web.UI.WebControls.HiddenField HdnMoneyGoods;
        
        protected global::System.Web.UI.WebControls.HiddenField HdnDiscountPayment;
        
        protected global::System.Web.UI.WebControls.HiddenField HdnCouponID;
        
        protected global::DradeZo.SiteFactory.WebSite.Controls.FloatingDialog FdAddProduct;
        
        protected global::System.Web.UI.WebControls.Button BtnAddProduct;
        
        protected global::System.Web.UI.WebControls.Button BtnOrderItemModify;
        
        protected global::System.Web.UI.WebControls.Button BtnSave;
        
        protected global::System.Web.UI.WebControls.Button BtnCancel;
        
        protected void Page_Load(object sender, System.EventArgs e)
        {           
            // A zero result is treated as a missing or non-numeric OrderID and sends the admin
            // back to the order list.
            m_OrderId = DradeZo.SiteFactory.Web.UI.BasePage.RequestInt32("OrderID");
            if (m_OrderId == 0) { WriteErrMsg("<li>请指定OrderID！</li>", "OrderList.aspx"); }
            // The form is only filled on the first request; on postbacks the controls keep the
            // values the admin typed through view state.
            if (!base.Page.IsPostBack)
            {
                var orderInfo = Bll.Shop.Order.GetOrderById(m_OrderId);
                if (orderInfo.IsNull)
                {
                    WriteErrMsg("<li>指定OrderID找不到对应的订单！</li>", "OrderList.aspx");
                }
                HdnOrderId.Value = Convert.ToString(orderInfo.OrderId);
                LblOrderNum.Text = orderInfo.OrderNum;
                LblUserName.Text = orderInfo.UserName;
                SelectAgent1.AgentName = orderInfo.AgentName;
                LblClientName.Text = orderInfo.ClientName;
                // The invoice flag is shown twice: as a read-only mark in the label and as the
                // checkbox the admin can change, whose value is saved later.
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
                { LblInvoiced.Text = "√"; }
                else
                {
                    LblInvoiced.Text = "×";
                    LblInvoiced.ForeColor = System.Drawing.Color.Red;
                }
                // Status is stored as its integer value; BtnSave_Click and
                // RptOrderItem_ItemDataBound parse it back and compare it with 0 to decide whether
                // the order can still be changed.
                HdnState.Value = ((int)orderInfo.Status).ToString();
                LblStatus.Text = EnumToHtml(orderInfo.Status);
                // Maps the computed payment status to its HTML text; a value outside these four
                // cases leaves the label with its markup text.
                switch (Bll.Shop.Order.GetPayStatus(orderInfo))
                {
                    case PayStatus.Unpay:
                        LblMoneyTotal.Text = EnumToHtml(PayStatus.Unpay);
                        break;
                    case PayStatus.Paid:
                        LblMoneyTotal.Text = EnumToHtml(PayStatus.Paid);
                        break;
                    case PayStatus.Overpaid:
                        LblMoneyTotal.Text = EnumToHtml(PayStatus.Overpaid);
                        break;
                    case PayStatus.Refund:
                        LblMoneyTotal.Text = EnumToHtml(PayStatus.Refund);
                        break;
                    default:
                        break;
                }
                LblDeliverStatus.Text = EnumToHtml(orderInfo.DeliverStatus);
                TxtInvoiceContent.Text = orderInfo.InvoiceContent;
                // Formatted as yyyy-MM-dd for the date picker; BtnSave_Click turns the text back
                // into a date with CDate.
                DpkBeginDate.Text = Convert.ToString(orderInfo.BeginDate.ToString("yyyy-MM-dd"));
                LblInputTime.Text = Convert.ToString(orderInfo.InputTime);
                TxtContacterName.Text = orderInfo.ContacterName;
                TxtAddress.Text = orderInfo.Address;
                TxtZipCode.Text = orderInfo.ZipCode;
                TxtMobile.Text = orderInfo.Mobile;
                TxtPhone.Text = orderInfo.Phone;
                TxtEmail.Text = orderInfo.Email;
                TxtMemo.Text = orderInfo.Memo;
                // The hidden field receives the same value because BtnSave_Click reads the
                // functionary from it, not from the text box.
                TxtFunctionary.Text = HdnFunctionary.Value = orderInfo.Functionary;
                // These hidden totals are the starting values on save; MoneyTotal also takes part
                // in the editability test on every postback.
                HdnMoneyTotal.Value = Convert.ToString(orderInfo.MoneyTotal);
                HdnMoneyGoods.Value = Convert.ToString(orderInfo.MoneyGoods);
                HdnDiscountPayment.Value = Convert.ToString(orderInfo.DiscountPayment);
                HdnCouponID.Value = orderInfo.CouponId.ToString();

                this.DropPaymentType.DataSource = Bll.Shop.PaymentType.GetPaymentTypeListByEnabled();
                this.DropPaymentType.DataBind();
                // Picks the stored payment type from the enabled types just bound; the same
                // pattern follows for delivery types.
                BasePage.SetSelectedIndexByValue(DropPaymentType, Convert.ToString(orderInfo.PaymentType));

                this.DropDeliverType.DataSource = Bll.Shop.DeliverType.GetEnableDeliverTypeList();
                this.DropDeliverType.DataBind();
                BasePage.SetSelectedIndexByValue(DropDeliverType, Convert.ToString(orderInfo.DeliverType));

                this.DropOrderType.DataSource = Bll.Accessories.Choiceset.GetDictionaryFieldValueByName("PE_Orders", "OrderType");
                this.DropOrderType.DataBind();
                // Unlike the two lists above, the order type is selected by assigning
                // SelectedValue directly.
                this.DropOrderType.SelectedValue = orderInfo.OrderType.ToString();
                
                // This list is bound now and also cached below as the working copy that every
                // later add, delete and save operates on.
                var orderItemInfoList = Bll.Shop.OrderItem.GetInfoListByOrderId(m_OrderId);
                RptOrderItem.DataSource = orderItemInfoList;
                RptOrderItem.DataBind();
                
                //页面加载时把订单明详细信息保存到ShopCart。用于修改价格时的数量计算
                ViewState["OrderItemInfo"] = orderItemInfoList;

                #region 未付款状态下可以添加商品移除商品

                // A status of zero or less counts as not yet paid: only then are products addable
                // and the delivery charge editable, and only then are the wholesale right and
                // buyer cached for repricing.
                if (orderInfo.Status <= 0)
                {
                    FdAddProduct.Visible = true;
                    RadlDeliverChargeType.Enabled = true;
                    TxtDeliverCharge.Enabled = true;
                    TxtDeliverCharge.Text = orderInfo.ChargeDeliver.ToString("0.00");
                    //判断用户是否在客户收费分组里，以便修改数量是计算价格
                    var _uif = Bll.UserManage.Users.GetUsersByUserName(orderInfo.UserName);
                    // When the buyer has no purview record, the wholesale right is stored as false
                    // instead of being checked.
                    var _upi = (UserPurviewInfo)_uif.UserPurview;
                    if (_upi != null)
                    {
                        ViewState["HaveWholesalePurview"] = Bll.AccessManage.UserPermissions.CheckPurview(CheckCode.Shop_IsWholesale, _upi);
                    }
                    else
                    {
                        ViewState["HaveWholesalePurview"] = false;
                    }
                    // The buyer is cached so repricing on save and on invoice changes can build
                    // price calculations without loading the user again.
                    ViewState["UserInfo"] = _uif;
                }
                #endregion

                // Renders the order extension fields from the order model.
                BindModel();
            }

            // The product picker posts back with __EVENTTARGET set to "AddProductButton" and the
            // chosen products in __EVENTARGUMENT; this check runs on every request, so it also
            // applies to postbacks.
            string parmEventArgument = Request.Params.Get("__EVENTARGUMENT");
            if (Request.Params.Get("__EVENTTARGET") == "AddProductButton" && !string.IsNullOrEmpty(parmEventArgument))
            {
                //如果有参数过来，就是添加商品。
                BatchAddProduct(parmEventArgument);
                // The extension fields are bound again because, on postbacks, Page_Load only calls
                // BindModel here.
                BindModel();
            }
        }
        #region 绑定订单扩展模型数据
        /// <summary>
        /// Loads the order model, fetches the content row for this order and binds only the enabled
        /// fields to RepModel. When every field is disabled, all of them are shown instead.
        /// HttpContext.Items.Add throws if "OrderOptionModelID" was already added in the same
        /// request.
        /// </summary>
        private void BindModel()
        {
            var modelInfo = Bll.CommonModel.ModelManager.GetModelInfoByModelType(ModelType.OrderModel);
            //把订单ID传入系统公共变量，以便扩展模型调用
            System.Web.HttpContext.Current.Items.Add("OrderOptionModelID", modelInfo.ModelId);

            //修改模式，获取数据
            contentDataTable = Bll.Contents.ContentManage.GetModelTypeContentDataById(ModelType.OrderModel, BasePage.RequestInt32("OrderId"));

            IList<FieldInfo> fieldInfoList = new List<FieldInfo>();
            // Without a content row the field list stays empty, so RepModel renders nothing and
            // RepModel_OnItemDataBound never reads Rows[0].
            if (contentDataTable != null && contentDataTable.Rows.Count > 0)
            {
                fieldInfoList = Bll.CommonModel.Field.GetFieldList(ModelType.OrderModel);
            }


            IList<FieldInfo> fieldInfoList1 = new List<FieldInfo>();
            //显示不禁用的扩展字段
            foreach (FieldInfo fieldInfo_1 in fieldInfoList)
            {
                if (!fieldInfo_1.Disabled)
                {
                    fieldInfoList1.Add(fieldInfo_1);
                }
            }
            // This fallback only matters when fields exist but all are disabled; with no fields
            // both lists are empty.
            if (fieldInfoList1.Count == 0)
            {
                fieldInfoList1 = fieldInfoList;
            }
            RepModel.DataSource = fieldInfoList1;


            RepModel.DataBind();
        }

        /// <summary>
        /// For each field row it first handles type-specific rules (hiding checkbox fields whose
        /// source field is gone, seeding category choice from NodeId). It then sets the tab
        /// visibility and loads the stored value from the content row into the matching control.
        /// </summary>
        protected void RepModel_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                //获取字段类型
                DradeZo.SiteFactory.ModelControls.FieldControl fieldControl = (DradeZo.SiteFactory.ModelControls.FieldControl)e.Item.FindControl("Field");
                FieldInfo fieldInfo = (FieldInfo)e.Item.DataItem;
                FieldType fieldType = fieldControl.ControlType;
                switch (fieldType)
                {
                    // Settings[0] holds the id of the source field and Settings[1] its name; if
                    // that field no longer exists, the field is marked disabled in storage and
                    // this row is hidden.
                    case FieldType.CheckBox:    //如果是复选类型，需要判断是否将其禁用
                        int fieldId = Framework.Common.DataConverter.CLng(fieldInfo.Settings[0]);
                        if (!Bll.CommonModel.Field.FieldExists(fieldId, fieldInfo.Settings[1]))
                        {
                            Bll.CommonModel.Field.SetDisabled(fieldInfo.FieldName, fieldId, true);
                            e.Item.Visible = false;
                        }
                        break;
                    case FieldType.ChoiceCategory:
                        // The category choice is seeded from the NodeId query value, not from the
                        // stored content.
                        fieldControl.Value = BasePage.RequestInt32("NodeId").ToString();
                        break;
                    default:
                        break;
                }

                //初始化tab属性
                InitTabByFieldType(e);
                //加载扩展字段
                switch (fieldType)
                {
                    case FieldType.FileType:
                        // The control named "DradeZo2007" inside the field holds the type-specific
                        // editor; here only its FileSize is loaded, from the column named in
                        // Settings[4].
                        var fieldTypeInfo = (DradeZo.SiteFactory.WebSite.Controls.FieldControl.FileType)fieldControl.FindControl("DradeZo2007");
                        fieldTypeInfo.FileSize = DradeZo.SiteFactory.Bll.Contents.ContentManage.ToFieldType((contentDataTable.Rows[0][fieldInfo.Settings[4]]).ToString(), fieldInfo.FieldType);
                        break;
                    case FieldType.ContentType:
                            // Content fields also restore their default picture URL from the
                            // DefaultPicurl column, converted as single-line text.
                            var fieldText = (DradeZo.SiteFactory.WebSite.Controls.FieldControl.ContentType)fieldControl.FindControl("DradeZo2007");
                            fieldText.FieldValue = DradeZo.SiteFactory.Bll.Contents.ContentManage.ToFieldType((contentDataTable.Rows[0][fieldInfo.FieldName]).ToString(), fieldInfo.FieldType);
                            fieldText.DefaultPicurl = DradeZo.SiteFactory.Bll.Contents.ContentManage.ToFieldType((contentDataTable.Rows[0]["DefaultPicurl"]).ToString(), FieldType.Single_line_text);
                        break;
                    case FieldType.PictureType:
                        //只在主字段初始化相关附件
                        if (fieldInfo.FieldLevel == 0)
                        {
                            var fieldPic = (DradeZo.SiteFactory.WebSite.Controls.FieldControl.PictureType)fieldControl.FindControl("DradeZo2007");
                            fieldPic.UploadFiles = DradeZo.SiteFactory.Bll.Accessories.Files.GetInfoFilesRelationlist(BasePage.RequestInt32("OrderID"), InfoFileRelation.Info);
                        }
                        fieldControl.Value = DradeZo.SiteFactory.Bll.Contents.ContentManage.ToFieldType((contentDataTable.Rows[0][fieldInfo.FieldName]).ToString(), fieldInfo.FieldType);
                        break;
                    case FieldType.RegionType:
                        //省市区三級聯動控件值，用逗号连接成一个字符串03,0301,03011,030111
                        var strs = DradeZo.SiteFactory.Bll.Contents.ContentManage.ToFieldType((contentDataTable.Rows[0][fieldInfo.FieldName + "_Country"]).ToString() + "," +
                                                                                                (contentDataTable.Rows[0][fieldInfo.FieldName + "_Province"]).ToString() + "," +
                                                                                                (contentDataTable.Rows[0][fieldInfo.FieldName + "_City"]).ToString() + "," +
                                                                                                (contentDataTable.Rows[0][fieldInfo.FieldName + "_Area"]).ToString(), fieldInfo.FieldType);
                        // Fills empty country and province parts from the defaults in Settings[2],
                        // using the mode in Settings[1] and falling back to 3 when it does not
                        // parse.
                        strs = InitRegionTypeValue(strs, fieldInfo.Settings[2], DradeZo.Framework.Common.DataConverter.CLng(fieldInfo.Settings[1], 3));

                        var fieldRegionType = (DradeZo.SiteFactory.WebSite.Controls.FieldControl.RegionType)fieldControl.FindControl("DradeZo2007");
                        // The remaining settings configure the region editor: Settings[0] the
                        // direction flag, Settings[1] the mode and Settings[3] whether a value is
                        // required.
                        fieldRegionType.Direction = DradeZo.Framework.Common.DataConverter.CBoolean(fieldInfo.Settings[0]);
                        fieldRegionType.Mode = DradeZo.Framework.Common.DataConverter.CLng(fieldInfo.Settings[1]);
                        fieldRegionType.FieldValue = strs;
                        fieldRegionType.IsNeed = DradeZo.Framework.Common.DataConverter.CBoolean(fieldInfo.Settings[3]);

                        break;
                    default:
                        // Every other field type takes its value from the column of the same name.
                        fieldControl.Value = DradeZo.SiteFactory.Bll.Contents.ContentManage.ToFieldType((contentDataTable.Rows[0][fieldInfo.FieldName]).ToString(), fieldInfo.FieldType);
                        break;
                }
            }
        }

        /// <summary>
        /// Shows the field's tab only when its inner editor control is visible; the returned
        /// control is not used by RepModel_OnItemDataBound.
        /// </summary>
        private HtmlControl InitTabByFieldType(RepeaterItemEventArgs e)
        {
            var tabLi = (HtmlControl)e.Item.FindControl("Tab");

            tabLi.Visible = e.Item.FindControl("Field").FindControl("DradeZo2007").Visible;
            return tabLi;
        }

        #endregion

        //提交
        protected void BtnSave_Click(object sender, EventArgs e)
        {
            // The order is read again from storage, so any property not assigned below keeps its
            // stored value.
            OrderInfo orderInfo = Bll.Shop.Order.GetOrderById(Framework.Common.DataConverter.CLng(HdnOrderId.Value));
            //获取付款用户的订单信息
            orderInfo.ContacterName = TxtContacterName.Text;
            orderInfo.Address = TxtAddress.Text;
            orderInfo.ZipCode = TxtZipCode.Text;
            orderInfo.Phone = TxtPhone.Text;
            orderInfo.Email = TxtEmail.Text;
            orderInfo.Mobile = TxtMobile.Text;
            // Status is not editable here; it is taken back from the hidden field as it was when
            // the page was first shown.
            orderInfo.Status = (OrderStatus)Framework.Common.DataConverter.CLng(HdnState.Value);
            orderInfo.NeedInvoice = ChkNeedInvoice.Checked;
            orderInfo.InvoiceContent = TxtInvoiceContent.Text;
            orderInfo.AgentName = SelectAgent1.AgentName;
            orderInfo.BeginDate = Framework.Common.DataConverter.CDate(DpkBeginDate.Text);
            orderInfo.UserName = LblUserName.Text;
            // These totals start as the values loaded on first show and are only replaced when the
            // order is still editable.
            orderInfo.MoneyTotal = Framework.Common.DataConverter.CDecimal(HdnMoneyTotal.Value);
            orderInfo.MoneyGoods = Framework.Common.DataConverter.CDecimal(HdnMoneyGoods.Value);
            orderInfo.PaymentType = Framework.Common.DataConverter.CLng(DropPaymentType.SelectedValue);
            orderInfo.DeliverType = Framework.Common.DataConverter.CLng(DropDeliverType.SelectedValue);
            orderInfo.Memo = TxtMemo.Text;
            // Extension field values are read back from RepModel into rows of name, value, type
            // and level.
            DataTable dt = GetDataTableFromRepeater();
            orderInfo.Fields = dt;
            // When no functionary was picked, the current admin becomes the functionary.
            if (!string.IsNullOrEmpty(HdnFunctionary.Value))
            {
                orderInfo.Functionary = HdnFunctionary.Value;
            }
            else
            {
                orderInfo.Functionary = Framework.Components.PEContext.Current.Admin.AdminName;
            }
            orderInfo.OrderType = Framework.Common.DataConverter.CLng(DropOrderType.SelectedValue);

            // Collects validation messages as HTML list items; an empty builder means the input
            // passed and the save may go ahead.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            IList<OrderItemInfo> OrderItemInfoList = null;
            //订单详细
            if (orderInfo.Status <= 0 || orderInfo.MoneyTotal == 0)
            {
                //当订单状态为允许修改状态时，用户没有选择支付方式，并且也没有购买任何产品时提示错误
                //修改信息界面提交来的数据收集
                int paymentType = Framework.Common.DataConverter.CLng(DropPaymentType.SelectedValue);
                // Both drop-downs must have a positive selection; each missing choice adds its own
                // message.
                if (paymentType <= 0)
                {
                    sb.Append("<li>请指定付款方式！</li>");
                }
                int deliverType = Framework.Common.DataConverter.CLng(DropDeliverType.SelectedValue);
                if (deliverType <= 0)
                {
                    sb.Append("<li>请指定送货方式！</li>");
                }
                if (string.IsNullOrEmpty(sb.ToString()))
                {
                    OrderItemInfoList = new List<OrderItemInfo>();
                    // The working list and the repeater rows are paired by position through i;
                    // this holds because every rebind of RptOrderItem uses this same list and
                    // stores it back.
                    IList<OrderItemInfo> OrderItemInfoListToView = ViewState["OrderItemInfo"] as List<OrderItemInfo>;

                    decimal truePrice = 0; //产品实际价格
                    decimal moneyTotal = 0; //该订单详细表引进金额
                    double weightTotal = 0; //该订单详细包含产品的总重量
                    int i = 0;

                    bool haveWholesalePurview = Convert.ToBoolean(ViewState["HaveWholesalePurview"]);

                    foreach (OrderItemInfo item in OrderItemInfoListToView)
                    {
                        // An unparsable amount falls back to 1.
                        int newItemAmount = Framework.Common.DataConverter.CLng(((TextBox)RptOrderItem.Items[i].FindControl("TxtAmount")).Text, 1);
                        decimal newTruePrice = Framework.Common.DataConverter.CDecimal(((TextBox)RptOrderItem.Items[i].FindControl("TxtTruePrice")).Text);

                        // For a wholesale buyer whose quantity changed, the price is recalculated
                        // for the new quantity and replaces the typed true price; otherwise the
                        // typed unit price is kept. Convert.ToDecimal throws on text that is not a
                        // number.
                        if (haveWholesalePurview && newItemAmount != item.Amount)
                        {
                            //重新计算价格
                            var userInfo = ViewState["UserInfo"] as UserInfo;
                            var productInfo = Bll.Shop.Product.GetProductById(item.ProductId,item.TableName);
                            AbstractItemInfo ai = new ConcreteProductInfo(newItemAmount, item.Property, productInfo, userInfo, false, false, haveWholesalePurview);
                            ai.GetItemInfo();
                            newTruePrice = ai.Price;
                            item.Price = newTruePrice;
                            item.SaleType = ai.SaleType;
                        }
                        else
                        {
                            item.Price = Convert.ToDecimal(((TextBox)RptOrderItem.Items[i].FindControl("TxtPrice")).Text);
                        }

                        // Example: a true price of 12.50 with amount 3 gives a subtotal of 37.50
                        // added to the goods total, and a unit weight of 0.4 adds 1.2 to the total
                        // weight.
                        truePrice = newTruePrice * newItemAmount;
                        moneyTotal += truePrice;
                        weightTotal += Framework.Common.DataConverter.CDouble(item.Weight) * newItemAmount;
                        item.TruePrice = newTruePrice;
                        item.SubTotal = truePrice;
                        item.ServiceTermUnit = (ServiceTermUnit)Framework.Common.DataConverter.CLng(((DropDownList)RptOrderItem.Items[i].FindControl("DropServiceTermUnit")).SelectedValue);
                        item.ServiceTerm = Framework.Common.DataConverter.CLng(((TextBox)RptOrderItem.Items[i].FindControl("TxtServiceTerm")).Text);
                        item.Remark = ((TextBox)RptOrderItem.Items[i].FindControl("TxtItemRemark")).Text;
                        item.BeginDate = orderInfo.BeginDate;
                        item.Amount = newItemAmount;
                        OrderItemInfoList.Add(item);
                        i++;
                    }
                    // The goods total is the plain sum of line subtotals, before coupon and
                    // delivery charge.
                    orderInfo.MoneyGoods = moneyTotal;
                    decimal deliverCharge = orderInfo.ChargeDeliver;
                    switch (Framework.Common.DataConverter.CLng(RadlDeliverChargeType.SelectedValue))
                    {
                        case 1:
                            // If a package matches the goods weight, its own weight is added
                            // before the charge is looked up by delivery type, weight, zip code,
                            // goods total and invoice flag.
                            PackageInfo packageInfo = Bll.Shop.Package.GetPackageByGoodsWeight(weightTotal);
                            if (!packageInfo.IsNull)
                            {
                                weightTotal += packageInfo.PackageWeight;
                            }
                            deliverCharge = Bll.Shop.DeliverCharge.GetDeliverCharge(deliverType, weightTotal, orderInfo.ZipCode, moneyTotal, ChkNeedInvoice.Checked);
                            break;
                        case 2:
                            deliverCharge = Framework.Common.DataConverter.CDecimal(TxtDeliverCharge.Text);
                            break;
                        default:
                            break;
                    }
                    //如果使用了优惠券，计算减免金额
                    int couponId = Framework.Common.DataConverter.CLng(HdnCouponID.Value);
                    // The coupon only reduces the goods part and is clamped at zero before
                    // delivery is added. Example: goods 80, coupon 100, delivery 10 gives a total
                    // of 10, not 0 or -10.
                    if (couponId > 0)
                    {
                        CouponInfo coupon = Bll.Shop.Coupon.GetCouponInfoById(couponId);
                        if (!coupon.IsNull)
                        {
                            moneyTotal -= coupon.Money;
                            if (moneyTotal < 0)
                            {
                                moneyTotal = 0;
                            }
                            orderInfo.CouponId = couponId;
                        }
                    }
                    
                    moneyTotal += deliverCharge;

                    // Only in this branch are the payment type, delivery type, total and delivery
                    // charge replaced by the recalculated values.
                    orderInfo.PaymentType = paymentType;
                    orderInfo.DeliverType = deliverType;
                    orderInfo.MoneyTotal = moneyTotal;
                    orderInfo.ChargeDeliver = deliverCharge;
                }
            }

            #region 保存订单详细
            //验证支付方式和送货方式
            if (string.IsNullOrEmpty(sb.ToString()))
            {
                // Starts as false so that the order itself is only updated after the line writes
                // succeed.
                bool isSucceed = false;   //判断订单信息是否添加成功
                //添加订单信息
                if (Framework.Common.DataConverter.CLng(HdnState.Value) < 1 ||
                    Framework.Common.DataConverter.CDecimal(HdnMoneyTotal.Value) == 0)
                {
                    //删除原来的订单详细
                    Bll.Shop.OrderItem.Delete(m_OrderId);
                    // All stored lines of the order are removed first and the whole working list
                    // is written again; an empty list counts as success and leaves the order with
                    // no lines.
                    isSucceed = true;
                    if (OrderItemInfoList.Count > 0)
                    {
                        //添加当前选择的订单详细
                        isSucceed = Bll.Shop.OrderItem.Add(OrderItemInfoList);
                    }
                }
                else
                {
                    // Paid orders with a non-zero total keep their stored lines untouched.
                    isSucceed = true;
                }
                bool isUpdateSucceed = false;

                if (isSucceed)
                {
                    //记录订单信息
                    isUpdateSucceed = Bll.Shop.Order.Update(orderInfo);
                }
                // Extension field values are written to the order model's table only after the
                // main order update succeeds.
                if (isUpdateSucceed)
                {
                    var modelInfo = Bll.CommonModel.ModelManager.GetModelInfoByModelType(ModelType.OrderModel);
                    string modelTableName = modelInfo.TableName;
                    Bll.Shop.Order.UpdateOrderOption(modelTableName, orderInfo);
                    WriteSuccessMsg("修改订单成功！", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
                }
                else
                {
                    WriteErrMsg("修改订单失败！", "OrderManage.aspx?OrderID=" + HdnOrderId.Value);
                }
            }
            else
            {
                // Validation messages are shown with an empty return URL.
                WriteErrMsg(sb.ToString(), "");
            }
            #endregion
        }

        #region 将repeater里的扩展字段转换成数据表
        /// <summary>
        /// Builds one row per rendered extension field with its name, value, type and level, read
        /// straight from the field controls. Repertory and property fields contribute no row, and a
        /// file field may add a second row for its size column.
        /// </summary>
        private System.Data.DataTable GetDataTableFromRepeater()
        {
            DataTable dataTable = new DataTable();
            // Columns added by name only are of string type.
            dataTable.Columns.Add("FieldName");
            dataTable.Columns.Add("FieldValue");
            dataTable.Columns.Add("FieldType");
            dataTable.Columns.Add("FieldLevel");

            //传值方法没有用，repeater取值都是原始值，不知道是什么原因
            //所以只有重新获取一次repeater里的所有值
            DradeZo.SiteFactory.ModelControls.FieldControl fieldControl;

            foreach (RepeaterItem item in RepModel.Items)
            {
                fieldControl = (DradeZo.SiteFactory.ModelControls.FieldControl)item.FindControl("Field");
                FieldType fieldType = fieldControl.ControlType;
                switch (fieldType)
                {
                    case FieldType.ContentType:
                        var fieldText = (DradeZo.SiteFactory.WebSite.Controls.FieldControl.ContentType)fieldControl.FindControl("DradeZo2007");
                        AddNewRows(dataTable, fieldControl.FieldName, Framework.Common.StringHelper.RemoveXss(fieldText.FieldValue), fieldControl.ControlType, fieldControl.FieldLevel);
                        break;
                    case FieldType.PictureType:
                        var fieldPic = (DradeZo.SiteFactory.WebSite.Controls.FieldControl.PictureType)fieldControl.FindControl("DradeZo2007");
                        AddNewRows(dataTable, fieldControl.FieldName, fieldPic.FieldValue, fieldControl.ControlType, fieldControl.FieldLevel);
                        break;
                    case FieldType.FileType:
                        var fieldFile = (DradeZo.SiteFactory.WebSite.Controls.FieldControl.FileType)fieldControl.FindControl("DradeZo2007");
                        AddNewRows(dataTable, fieldControl.FieldName, fieldFile.FieldValue, fieldControl.ControlType, fieldControl.FieldLevel);
                        // A file value is a list of entries separated by "$$$", each made of parts
                        // separated by '|'; empty entries are dropped.
                        var fileStrs = fieldFile.FieldValue.Split(new string[] { "$$$" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (var file in fileStrs)
                        {
                            var fields = file.Split(new char[] { '|' });
                            Framework.Common.DataSecurity.UrlEncode(fields[1], true);
                        }
                        // When Settings[3] is true, the file size is saved as its own row under
                        // the column named in Settings[4], the same column
                        // RepModel_OnItemDataBound reads FileSize from.
                        if (Framework.Common.DataConverter.CBoolean(fieldControl.Settings[3]))
                        {
                            AddNewRows(dataTable, fieldControl.Settings[4], fieldFile.FileSize, fieldControl.ControlType, fieldControl.FieldLevel);
                        }
                        break;
                    case FieldType.MultiplePhotoType://多图字段处理
                        var fieldMultiplePhoto = (DradeZo.SiteFactory.WebSite.Controls.FieldControl.MultiplePhotoType)fieldControl.FindControl("DradeZo2007");
                        AddNewRows(dataTable, fieldControl.FieldName, fieldMultiplePhoto.FieldValue, fieldControl.ControlType, fieldControl.FieldLevel);
                        var fieldPics_photo = fieldMultiplePhoto.FieldValue.Split(new string[] { "$$$" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (var fieldP_Photo in fieldPics_photo)
                        {
                            var fields = fieldP_Photo.Split(new char[] { '|' });
                            Framework.Common.DataSecurity.UrlEncode(fields[1]);
                        }
                        break;
                    case FieldType.Regular://常规字段类型
                        AddNewRows(dataTable, fieldControl.FieldName, fieldControl.Value, fieldControl.ControlType, fieldControl.FieldLevel);
                        break;
                    case FieldType.Single_line_text:
                    case FieldType.Muti_line_text:
                    case FieldType.Time:
                    case FieldType.Calendar:
                    case FieldType.DateRange:
                        AddNewRows(dataTable, fieldControl.FieldName, fieldControl.Value, fieldControl.ControlType, fieldControl.FieldLevel);
                        break;
                    case FieldType.RepertoryType:
                        break;
                    case FieldType.PropertyType:
                        break;
                    case FieldType.InfoScore:
                    case FieldType.HitCount:
                    case FieldType.DigitalRange:
                    default://初始其他类型字段
                        AddNewRows(dataTable, fieldControl.FieldName, fieldControl.Value, fieldControl.ControlType, fieldControl.FieldLevel);
                        break;
                }
            }
            return dataTable;
        }
        /// <summary>
        /// Appends one field row; every column receives the given value as is.
        /// </summary>
        private void AddNewRows(DataTable dataTable, string fieldName, string fieldValue, FieldType fieldType, int fieldLevel)
        {
            DataRow dr = dataTable.NewRow();
            dr["FieldName"] = fieldName;
            dr["FieldValue"] = fieldValue;
            dr["FieldType"] = fieldType;
            dr["FieldLevel"] = fieldLevel;
            dataTable.Rows.Add(dr);
        }

        /// <summary>
        /// Turns the site placeholders back into the configured virtual path and upload directory.
        /// Matching ignores case, and each match is replaced by its exact text. Example:
        /// "{PE.SiteConfig.ApplicationPath/}a.jpg" with virtual path "/webapp/" becomes
        /// "/webapp/a.jpg".
        /// </summary>
        private string PathReplaceLable(string content)
        {
            string contentNew = content;
            //标签替换，使资源文件与网站所在域名无关 后台有效
            //1此标签{PE.SiteConfig.ApplicationPath/}将替换为后台设置的路径如/webapp/pe
            string subjectRegx = "{PE\\.SiteConfig\\.ApplicationPath\\/}";
            MatchCollection mc = Regex.Matches(contentNew, subjectRegx, RegexOptions.IgnoreCase);
            foreach (Match nextMatch in mc)
            {
                contentNew = contentNew.Replace(nextMatch.Value, Framework.Components.SiteConfig.SiteInfo.VirtualPath);
            }
            //2此标签{PE.SiteConfig.uploaddir/}将替换为后台设置的上传目录
            subjectRegx = "{PE\\.SiteConfig\\.uploaddir\\/}";
            mc = Regex.Matches(contentNew, subjectRegx, RegexOptions.IgnoreCase);
            foreach (Match nextMatch in mc)
            {
                contentNew = contentNew.Replace(nextMatch.Value, Framework.Components.SiteConfig.SiteOption.UploadDir);
            }
            return contentNew;
        }

        /// <summary>
        /// The reverse of PathReplaceLable: concrete paths become placeholders. The upload
        /// directory is replaced first, so one that contains the virtual path becomes its own
        /// placeholder instead of being cut by the virtual-path replacement.
        /// </summary>
        private string PathLableReplace(string content)
        {
            //标签替换，使资源文件与网站所在域名无关	
            content = content.Replace(Framework.Components.SiteConfig.SiteOption.UploadDir, "{PE.SiteConfig.uploaddir/}");
            // A root virtual path of "/" is skipped, since replacing it would turn every slash in
            // the content into a placeholder.
            if (String.CompareOrdinal(Framework.Components.SiteConfig.SiteInfo.VirtualPath, "/") != 0)
            {
                content = content.Replace(Framework.Components.SiteConfig.SiteInfo.VirtualPath, "{PE.SiteConfig.ApplicationPath/}");
            }
            return content;
        }
        #endregion

        //取消
        protected void BtnCancel_Click(object sender, EventArgs e)
        {
            // Returns to the order's management page without saving.
            BasePage.ResponseRedirect("OrderManage.aspx?OrderID=" + HdnOrderId.Value);
        }

        /// <summary>
        /// Example: "Pen" with properties "Red" gives "Pen（Red）" followed by the sale-type text
        /// from ShowProductType; empty properties add no brackets.
        /// </summary>
        protected string ShowProductNameForType(string productName, string properties, int saleType)
        {
            properties = string.IsNullOrEmpty(properties) ? string.Empty : "（" + properties + "）";

            return productName + properties + Bll.Shop.Product.ShowProductType(saleType);
        }

        /// <summary>
        /// For each order line it sets the service-term unit, shows stock and a stock state, and
        /// either locks the line inputs or adjusts the shown prices for the current invoice choice.
        /// </summary>
        protected void RptOrderItem_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                var orderItemInfo = (OrderItemInfo)e.Item.DataItem;
                var ddlServiceTermUnit = (DropDownList)e.Item.FindControl("DropServiceTermUnit");//产品售后时间单位
                BasePage.SetSelectedIndexByValue(ddlServiceTermUnit, Convert.ToString((int)orderItemInfo.ServiceTermUnit));
                //绑定库存
                Literal ltrStock = e.Item.FindControl("LtrStock") as Literal;
                Label lblState = e.Item.FindControl("LblStockState") as Label;
                var productInfo = Bll.Shop.Product.GetProductById(orderItemInfo.ProductId);
                #region 绑定库存信息
                // Lines with a table name are products; lines without one are gifts, whose stock
                // comes from the present record.
                if (!string.IsNullOrEmpty(orderItemInfo.TableName))
                {
                    if (productInfo != null)
                    {
                        ltrStock.Text = productInfo.Stocks.ToString();
                        // Example: stock 10, amount 8, alarm level 2 leaves 2 units, which is at
                        // the alarm level and shows the warning; stock 5 with amount 8 shows the
                        // shortage text and a stock of 0.
                        if (productInfo.Stocks < orderItemInfo.Amount)
                        {
                            lblState.Text = "<font color=\"red\">库存不足</font>";
                            ltrStock.Text = "0";
                        }
                        else if ((productInfo.Stocks - orderItemInfo.Amount) <= productInfo.AlarmNum)
                        {
                            lblState.Text = "<font color=\"#ff8800\">库存报警</font>";
                        }
                        else
                        {
                            lblState.Text = "库存正常";
                        }
                    }
                }
                else
                {
                    var presentInfo = Bll.Shop.Present.GetPresentById(orderItemInfo.ProductId);
                    if (presentInfo != null)
                    {
                        ltrStock.Text = presentInfo.Stocks.ToString();
                        if (presentInfo.Stocks < orderItemInfo.Amount)
                        {
                            lblState.Text = "<font color=\"red\">库存不足</font>";
                            ltrStock.Text = "0";
                        }
                        else if ((presentInfo.Stocks - orderItemInfo.Amount) <= presentInfo.AlarmNum)
                        {
                            lblState.Text = "<font color=\"#FF8800\">库存报警</font>";
                        }
                        else
                        {
                            lblState.Text = "库存正常";
                        }
                    }
                }
                #endregion

                // This is the opposite of the editable test in BtnSave_Click: for a paid order
                // with a non-zero total the line inputs are locked, and so are payment and
                // delivery types.
                if (Framework.Common.DataConverter.CLng(HdnState.Value) > 0 && Framework.Common.DataConverter.CDecimal(HdnMoneyTotal.Value) > 0)
                {
                    ((TextBox)e.Item.FindControl("TxtTruePrice")).Enabled = false;
                    ((TextBox)e.Item.FindControl("TxtServiceTerm")).Enabled = false;
                    ((DropDownList)e.Item.FindControl("DropServiceTermUnit")).Enabled = false;
                    ((TextBox)e.Item.FindControl("TxtAmount")).Enabled = false;
                    ((LinkButton)e.Item.FindControl("LbtnDelete")).Enabled = false;
                    DropDeliverType.Enabled = false;
                    DropPaymentType.Enabled = false;
                }
                else
                {
                    // The stored order is read again for each row so its original invoice flag can
                    // be compared with the checkbox.
                    var orderInfo = Bll.Shop.Order.GetOrderById(m_OrderId);
                    var orderItemPrice = (TextBox)e.Item.FindControl("TxtPrice");
                    var orderTruePrice = (TextBox)e.Item.FindControl("TxtTruePrice");
                    int amount = DradeZo.Framework.Common.DataConverter.CLng(((TextBox)e.Item.FindControl("TxtAmount")).Text, 1);
                    // When an invoice is now requested, the order had none, and the product's tax
                    // type is FalseFree or Free, tax is added to the shown prices. Example: price
                    // 100 at rate 17 shows 117.00.
                    if (ChkNeedInvoice.Checked)
                    {
                        if (productInfo.IncludeTax == TaxRateType.FalseFree || productInfo.IncludeTax == TaxRateType.Free)
                        {
                            if (!orderInfo.NeedInvoice)
                            {
                                orderItemPrice.Text = ((double)orderItemInfo.Price + (double)orderItemInfo.Price * productInfo.TaxRate / 100).ToString("N2");
                                orderTruePrice.Text = ((double)orderItemInfo.TruePrice + (double)orderItemInfo.TruePrice * productInfo.TaxRate / 100).ToString("N2");
                            }
                        }
                    }
                    // When the invoice is dropped from an order that had one, the unit price is
                    // recalculated without invoice, and the tax on it is taken off the true price.
                    // Example: true price 117, new price 100, rate 17 shows 100.00.
                    if (!ChkNeedInvoice.Checked && orderInfo.NeedInvoice)
                    {
                        bool haveWholesalePurview = Convert.ToBoolean(ViewState["HaveWholesalePurview"]);
                        var userInfo = ViewState["UserInfo"] as UserInfo;
                        var itemProductInfo = Bll.Shop.Product.GetProductById(orderItemInfo.ProductId, orderItemInfo.TableName);

                        AbstractItemInfo ai = new ConcreteProductInfo(amount, orderItemInfo.Property, itemProductInfo, userInfo, false, false, haveWholesalePurview);
                        ai.GetItemInfo();

                        orderItemPrice.Text = ai.Price.ToString("N2");
                        //去掉发票费
                        orderTruePrice.Text = ((double)orderItemInfo.TruePrice - (double)ai.Price * productInfo.TaxRate / 100).ToString("N2");
                    }
                }
            }
        }


        //订单详细相应的操作
        #region 订单详细信息
        protected void RptOrderItem_ItemCommand(object sender, CommandEventArgs e)
        {
            // Lines are deleted only from the working list; nothing is stored until BtnSave_Click.
            switch (e.CommandName)
            {
                case "DelOrderItem":
                    //移除订单详细
                    IList<OrderItemInfo> OrderItemInfoList = new List<OrderItemInfo>();
                    if (ViewState["OrderItemInfo"] == null)
                    {
                        OrderItemInfoList = Bll.Shop.OrderItem.GetInfoListByOrderId(m_OrderId);
                    }
                    else
                    {
                        OrderItemInfoList = ViewState["OrderItemInfo"] as List<OrderItemInfo>;
                    }
                    // The argument holds product id, table name, sale type and an amount separated
                    // by '|'; the fourth part is compared against each line's SubTotal.
                    string[] parametersItems = e.CommandArgument.ToString().Split(new char[] { '|' });
                    int productId = Framework.Common.DataConverter.CLng(parametersItems[0]);
                    var tableName = parametersItems[1];
                    int saleType = Framework.Common.DataConverter.CLng(parametersItems[2]);
                    decimal truePrice = Framework.Common.DataConverter.CDecimal(parametersItems[3]);
                    foreach (OrderItemInfo item in OrderItemInfoList)
                    {
                        // Gift lines have no table name, so they are matched without comparing it.
                        if (string.IsNullOrEmpty(item.TableName))
                        {
                            if (item.ProductId != productId || item.SaleType != saleType || item.SubTotal != truePrice)
                            {
                                continue;
                            }
                            // The break right after Remove ends the loop, so the enumeration does
                            // not continue over the changed list; only the first matching line is
                            // removed.
                            OrderItemInfoList.Remove(item);
                            break;
                        }
                        else
                        {
                            if (item.ProductId != productId || item.TableName != tableName || item.SaleType != saleType || item.SubTotal != truePrice)
                            {
                                continue;
                            }
                            OrderItemInfoList.Remove(item);
                            break;
                        }
                    }
                    RptOrderItem.DataSource = OrderItemInfoList;
                    RptOrderItem.DataBind();
                    // The changed list is saved back so later postbacks and the save see the
                    // deletion.
                    ViewState["OrderItemInfo"] = OrderItemInfoList;
                    break;
            }
        }

        #region 批量添加商品到订单
        /// <summary>
        /// 批量添加商品到订单
        /// </summary>
        /// <param name="eventArgument">$隔开每一个产品，每个产品的各项用,隔开，第一项为productId，第三项为property</param>
        private void BatchAddProduct(string eventArgument)
        {
            // Example argument "12,a,Red$15,b," adds product 12 with property "Red", then product
            // 15 with an empty property; each entry needs at least three comma parts.
            if (!string.IsNullOrEmpty(eventArgument))
            {
                string[] items = eventArgument.Split('$');
                foreach (var item in items)
                {
                    string[] parms = item.Split(',');

                    AddProduct(Framework.Common.DataConverter.CLng(parms[0]), parms[2]);
                }
            }
        }
        #endregion

        //添加具体产品到购物车
        private void AddProduct(int productId, string property)
        {
            // Adds one unit of a product to the working list, then any matching promotion line and
            // any gifts earned by the new total, and rebinds the repeater.
            var productInfo = Bll.Shop.Product.GetProductById(productId);

            IList<OrderItemInfo> OrderItemInfoList = ViewState["OrderItemInfo"] as List<OrderItemInfo>;
            if (OrderItemInfoList == null)
            {
                OrderItemInfoList = Bll.Shop.OrderItem.GetInfoListByOrderId(m_OrderId);
            }

            bool isExist = false;
            decimal totalMoney = 0;
            // Sale type 1 is used for the product line; if a matching line exists, OrderItemExists
            // adds one to its amount, and either way totalMoney ends as the sum of all line
            // subtotals.
            isExist = OrderItemExists(OrderItemInfoList, productId, property, 1, ref totalMoney, string.Empty);

            var userInfo = Bll.UserManage.Users.GetUsersByUserName(LblUserName.Text);
            var _upi = (UserPurviewInfo)userInfo.UserPurview;
            bool haveWholesalePurview = false;
            if (_upi != null)
            {
                haveWholesalePurview = Bll.AccessManage.UserPermissions.CheckPurview(CheckCode.Shop_IsWholesale, _upi);
            }
            //不存在，添加
            if (!isExist)
            {
                // A new line is priced for a quantity of 1 using the buyer, the current invoice
                // choice and the wholesale right.
                AbstractItemInfo itemInfo = new ConcreteProductInfo(1, property, productInfo, userInfo, ChkNeedInvoice.Checked, true, haveWholesalePurview);
                itemInfo.GetItemInfo();
                OrderItemInfo orderItemInfo = itemInfo.GetOrderItemInfo(m_OrderId);
                OrderItemInfoList.Add(orderItemInfo);
                totalMoney += itemInfo.SubTotal;
            }

            //判断促销方案
            int amount = 1;
            // The promotion check always uses a quantity of 1, so it applies only to products
            // whose MinNumber is 1 or less.
            if (productInfo.SalePromotionType > 0 && amount >= productInfo.MinNumber)
            {
                AbstractItemInfo promotionItemInfo = new ConcreteSalePromotionType(amount, productInfo, true, null);
                promotionItemInfo.GetItemInfo();
                decimal promotionListTotal = 0;
                // If a matching promotion line already exists, OrderItemExists adds one to its
                // amount instead of adding a new line.
                if (!promotionItemInfo.IsNull && !OrderItemExists(OrderItemInfoList, promotionItemInfo.Id, promotionItemInfo.Property, promotionItemInfo.SaleType, ref promotionListTotal, string.Empty))
                {
                    OrderItemInfoList.Add(promotionItemInfo.GetOrderItemInfo(m_OrderId));
                    totalMoney += promotionItemInfo.SubTotal;
                }
            }

            //判断积满赠送
            PresentProjectInfo presentProject = Bll.Shop.PresentProject.GetPresentProjectByTotalMoney(totalMoney);
            if (!presentProject.IsNull && presentProject.PresentContent.Contains("1"))
            {
                //获取满足条件的赠品列表
                string[] presentIdStrings = presentProject.PresentId.Split(new char[] { ',' });
                foreach (string presentId in presentIdStrings)
                {
                    int presentIntId = Framework.Common.DataConverter.CLng(presentId);
                    PresentInfo presentInfo = Bll.Shop.Present.GetPresentById(presentIntId);
                    if (!presentInfo.IsNull)
                    {
                        AbstractItemInfo presentItemInfo = new ConcretePresentProject(presentIntId, presentProject);
                        presentItemInfo.GetItemInfo();
                        // A gift is added only when no line with the same id, property, sale type
                        // and remark exists; an existing gift line is left unchanged because the
                        // remark is not empty.
                        if (!presentItemInfo.IsNull && !OrderItemExists(OrderItemInfoList, presentItemInfo.Id, presentItemInfo.Property, presentItemInfo.SaleType, ref totalMoney, presentItemInfo.Remark))
                        {
                            OrderItemInfoList.Add(presentItemInfo.GetOrderItemInfo(m_OrderId));
                        }
                    }
                }
            }

            RptOrderItem.DataSource = OrderItemInfoList;
            RptOrderItem.DataBind();
            ViewState["OrderItemInfo"] = OrderItemInfoList;
        }

        //判断购物车在购物车里是否保存该订单详细
        //返回true表示已经保存该订单详细，返回false表示没有保存
        //totalMoney累加该订单详细总金额
        private bool OrderItemExists(IList<OrderItemInfo> orderItemInfoList, int productId, string property, int saleType, ref decimal totalMoney, string remark)
        {
            bool isExist = false;
            foreach (OrderItemInfo item in orderItemInfoList)
            {
                if (item.ProductId == productId && item.Property == property && item.SaleType == saleType)
                {
                    //备注为空，直接累加
                    if (string.IsNullOrEmpty(remark))
                    {
                        item.Amount = item.Amount + 1;
                        item.SubTotal = item.SubTotal + item.Price;
                        isExist = true;
                    }
                    else if (item.Remark == remark)
                    {
                        isExist = true;
                    }
                }
                totalMoney += item.SubTotal;
            }
            return isExist;
        }
        #endregion

        protected void BtnOrderItemModify_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The request passes if either the phone or the mobile number is filled; only when both
        /// are empty is it rejected.
        /// </summary>
        protected void ValxPhone_ServerValidate(object source, ServerValidateEventArgs args)
        {
            //手机和电话必须填写一个
            if (string.IsNullOrEmpty(TxtPhone.Text) && string.IsNullOrEmpty(TxtMobile.Text))
            {
                args.IsValid = false;
                return;
            }
            args.IsValid = true;
        }

        /// <summary>
        /// Rebinding the lines from the working list runs RptOrderItem_ItemDataBound again, which
        /// reprices the shown prices for the new invoice choice.
        /// </summary>
        protected void ChkNeedInvoice_CheckedChanged(object sender, EventArgs e)
        {
            RptOrderItem.DataSource = ViewState["OrderItemInfo"] as IList<OrderItemInfo>;
            RptOrderItem.DataBind();
            this.BindModel();
        }

        /// <summary>
        /// Fills empty region parts from the defaults depending on mode: modes 4 to 6 take a
        /// default country and mode 6 also a default province. It then rejoins the first four
        /// parts. Example: ",,," with default "03,0301" in mode 6 gives "03,0301,,".
        /// </summary>
        private string InitRegionTypeValue(string fieldValue, string defaultValue, int m_Mode)
        {
            string strs = "";
            string[] strValues = fieldValue.Split(',');
            string[] defaultValues = defaultValue.Split(',');
            //根据不同的模式初始值
            if (m_Mode == 6 || m_Mode == 5 || m_Mode == 4)
            {
                //判断国家有无选择 如果没选择在 默认值中提取国家
                if (String.IsNullOrEmpty(strValues[0]))
                {
                    strValues[0] = defaultValues[0];
                }
                if (m_Mode == 6)
                {
                    //判断省份有无选择 如果没选择在 默认值中提取省份
                    if (String.IsNullOrEmpty(strValues[1]))
                    {
                        strValues[1] = defaultValues[1];
                    }
                }
            }
            // Exactly four parts are joined, so fieldValue must have at least four comma-separated
            // parts.
            for (int j = 0; j < 4; j++)
            {
                strs += strValues[j] + ",";
            }
            // Removes the trailing comma left by the loop.
            strs = strs.Remove(strs.Length - 1);
            return strs;
        }


    }
}
