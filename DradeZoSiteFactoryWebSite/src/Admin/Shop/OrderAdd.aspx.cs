/*
 * Creates a shop order from the admin form and saves it with the order model's custom fields.
 * Page_Load takes the user from the UserName query value or from an AddUserButton postback
 * argument, prefills the contact and address boxes from that user's data, and on first load binds
 * the delivery and payment lists and the custom-field repeater. BtnAdd_Click builds an OrderInfo
 * through GetOrderInfo and an OrderFlowInfo holding the region parts and the field table. It adds
 * the order, writes the fields to the model's table, logs history and redirects to the modify
 * page. An Action value of creditproduct turns it into a points order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.WebSite.Controls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.UserManage;
using FieldType = DradeZo.SiteFactory.Enumerations.FieldType;
using DradeZo.SiteFactory.WebSite.Controls.Shop;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.WebSite.Controls.FieldControl;
using RegionType = DradeZo.SiteFactory.WebSite.Controls.FieldControl.RegionType;
using FieldControl = DradeZo.SiteFactory.ExtendedControls.FieldControl;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class OrderAdd : AdminPage
    {
        protected decimal m_Total;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Handlers added in code are not kept between requests, so this runs on every request,
            // postbacks included; without it a region change would no longer refresh the zip code.
            AddressPick.AddressChanged += AddressPick_AddressChanged;
            // The query-string user is only a starting value; an AddUserButton postback argument
            // replaces it below.
            var username = BasePage.RequestString("UserName");
            // __EVENTTARGET and __EVENTARGUMENT are the hidden fields that ASP.NET's __doPostBack
            // fills, which lets client script raise a named postback with a payload that no server
            // control handles.
            var postBackTarget = Request.Params.Get("__EVENTTARGET");
            string postBackArgument = Request.Params.Get("__EVENTARGUMENT");
            if (postBackTarget == "AddUserButton")
            {
                if (!string.IsNullOrEmpty(postBackArgument))
                {
                    // Only the first comma-separated part is taken as the user name, e.g. the
                    // argument "name1,5" gives "name1".
                    var datas = postBackArgument.Split(',');
                    TxtUserName.Text = datas[0];
                    username = datas[0];
                }
                // Runs even when the argument was empty, and then loads the query-string user.
                InitializeUserInfo(username);


                //直接显示下拉菜单。 显示
                if (!string.IsNullOrEmpty(username))
                {
                    // Shows the address dialog and points it at the chosen user's address list,
                    // with the name URL-encoded so it stays intact in the query string.
                    FdAddress.Visible = true;

                    FdAddress.LoadUrl = BasePath + "Shop/AddressList.aspx?ShowOptions=1&UserName=" + DataSecurity.UrlEncode(username);
                }

                ModelManager.GetModelInfoByModelType(ModelType.OrderModule).ModelId.ToString();
            }

            // An address picked in the address list dialog arrives as this postback and fills the
            // form, instead of the user's default address being reloaded.
            if (postBackTarget == "AddressList_PostBack")
            {
                AddressList_PostBack(postBackArgument);
            }
            else if (!string.IsNullOrEmpty(username))
            {
                // On postbacks the user's data is not reloaded, so any edits the admin made in the
                // boxes are kept.
                if (!Page.IsPostBack)
                {
                    InitializeUserInfo(username);
                }
            }

            if (!Page.IsPostBack)
            {
                // The current admin's name is kept in a hidden field so that GetOrderInfo can
                // store it as the order's AdminName on the later postback.
                HdnAdminName.Value = PEContext.Current.Admin.AdminName;
                TxtUserName.Text = username;
                // The lists are bound only on first load, and view state keeps them on postbacks.
                InitializePage();
                FdSelectUser.BackControlId = TxtUserName.ClientID;
                var modelId = ModelManager.GetModelInfoByModelType(ModelType.OrderModule).ModelId;
                // The order model's fields feed the repeater, and RepModel_OnItemDataBound
                // configures each field as it binds.
                RepModel.DataSource = Field.GetFieldList(modelId, false);
                RepModel.DataBind();
                //调整积分商品订单。
                if (IsCreditProductOrder)
                {
                    // A points order has no agent, payment or invoice rows. The delivery dropdown
                    // is disabled at its default, and GetOrderInfo skips the payment type and
                    // clears the invoice text to match.
                    TdAgent.Visible = false;
                    DropDeliverType.Enabled = false;
                    TdPaymentType.Visible = false;
                    TdInvoice.Visible = false;
                    LblTitle.Text = Page.Title = "添加积分商品订单";
                }
            }
            // Set again on every request, so postbacks that skip the first-load block still send
            // the dialog's choice back to the user name box.
            FdSelectUser.BackControlId = TxtUserName.ClientID;
        }

        protected void RepModel_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items carry no field, so only data items are
            // configured.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                var objFiled = (FieldControl)e.Item.FindControl("Field");
                var info = (FieldInfo)e.Item.DataItem;
                var type = objFiled.ControlType;
                if (type == FieldType.SiteRegion)
                {
                    // Region settings are read by position: 0 the direction flag, 1 the mode
                    // number, 2 the field value, 3 the IsNeed flag.
                    var region = (RegionType)objFiled.FindControl("DradeZo2007");
                    region.Direction = DataConverter.CBoolean(info.Settings[0]);
                    region.Mode = DataConverter.CLng(info.Settings[1]);
                    region.FieldValue = info.Settings[2];
                    region.IsNeed = DataConverter.CBoolean(info.Settings[3]);
                }
                if (type == FieldType.Class)
                {
                    // Settings[0] holds a class id and Settings[1] is the value passed to
                    // FieldExists. When that check fails, the field is set disabled through
                    // Field.SetDisabled and its repeater item is hidden.
                    var classId = DataConverter.CLng(info.Settings[0]);
                    if (!Field.FieldExists(classId, info.Settings[1]))
                    {
                        Field.SetDisabled(info.FieldName, classId, true);
                        e.Item.Visible = false;
                    }
                }
                else if (type == FieldType.OrderProduct)
                {
                    // Order-product fields are prefilled with the NodeId query value as text.
                    objFiled.Value = RequestInt32("NodeId").ToString();
                }

                // Runs for every data item, hidden class items included, so each tab row follows
                // its field's visibility.
                InitTabByFieldType(e);

            }


        }

        /// <summary>
        /// 如果字段是隐藏字段，Tab也隐藏
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        private HtmlControl InitTabByFieldType(RepeaterItemEventArgs e)
        {
            // Every item template must hold a "Tab" control and a "Field" control with an inner
            // "DradeZo2007"; if one is missing, FindControl returns null and this line throws.
            var tab = (HtmlControl)e.Item.FindControl("Tab");
            tab.Visible = e.Item.FindControl("Field").FindControl("DradeZo2007").Visible;
            return tab;
        }

        //地址选择
        private void AddressList_PostBack(string eventArgument)
        {
            if (!string.IsNullOrEmpty(eventArgument))
            {
                // At least nine "$$$"-separated parts are expected, in this order: country,
                // province, city, area, zip, street address, contact name, phone, mobile (the
                // address list adds the e-mail). Fewer leave the form unchanged.
                var datas = eventArgument.Split(new [] { "$$$" }, StringSplitOptions.None);
                if (datas.Length >= 9)
                {
                    // The first four parts go to SelectRegion in the same order as its parameters:
                    // country, province, city, area.
                    AddressPick.SelectRegion(datas[0], datas[1], datas[2], datas[3]);
                    TxtZipCode.Text = datas[4];
                    AddressPick.Address = datas[5];
                    TxtContacterName.Text = datas[6];
                    TxtPhone.Text = datas[7];
                    TxtMobile.Text = datas[8];
                }
            }
        }

        /// <summary>
        /// Prefers the user's default address and falls back to the user's contact record only when
        /// there is none. In either case the e-mail comes from the contact record.
        /// </summary>
        private void InitializeUserInfo(string userName)
        {
            UserInfo user = Users.GetUsersByUserName(userName);
            ContacterInfo contacter = Contacter.GetContacterByUserName(user.UserName);
            AddressInfo address = Address.GetDefaultAddressByUserName(user.UserName);
            if (!address.IsNull)
            {
                AddressPick.SelectRegion(address.Country, address.Province, address.City, address.Area);
                AddressPick.Address = address.Address;
                TxtZipCode.Text = address.ZipCode;
                TxtPhone.Text = address.HomePhone;
                TxtMobile.Text = address.Mobile;
                TxtContacterName.Text = address.ConsigneeName;
                TxtEmail.Text = contacter.Email;
            }
            else
            {
                if (contacter != null)
                {
                    // The contact record supplies no area, so the picker gets an empty area.
                    AddressPick.SelectRegion(contacter.Country, contacter.Province, contacter.City, "");
                    AddressPick.Address = contacter.Address;
                    TxtZipCode.Text = contacter.ZipCode;
                    TxtPhone.Text = contacter.HomePhone;
                    TxtMobile.Text = contacter.Mobile;
                    TxtContacterName.Text = contacter.TrueName;
                    TxtEmail.Text = contacter.Email;
                }
            }
        }

        /// <summary>
        /// Raised by the address picker; copies its zip code into the zip box and overwrites any
        /// typed value.
        /// </summary>
        private void AddressPick_AddressChanged(object sender, EventArgs e)
        {
            TxtZipCode.Text = AddressPick.ZipCode;
        }

        private void InitializePage()
        {
            #region 配送方式

            IList<DeliverTypeInfo> deliverTypes = new List<DeliverTypeInfo>();

            deliverTypes = DeliverType.GetEnableDeliverTypeList();

            
            DropDeliverType.DataSource = deliverTypes;
            DropDeliverType.DataBind();
            var defaultTypeId = 0;
            string defaultTypeIntro = "";
            // Because of the break, only the first default counts, e.g. if types 2 and 5 are both
            // default, 2 is selected.
            foreach (DeliverTypeInfo deliverType in deliverTypes)
            {
                if (deliverType.IsDefault)
                {
                    defaultTypeId = deliverType.TypeId;
                    defaultTypeIntro = deliverType.Intro;
                    break;
                }
            }
            // Selection has to follow DataBind because the list items don't exist before it. With
            // no default type, "0" is looked up and the intro stays empty.
            SetSelectedIndexByValue(DropDeliverType, defaultTypeId.ToString());
            LblDeliverTypeIntro.Text = defaultTypeIntro;

            #endregion

            #region 支付方式

            IList<PaymentTypeInfo> paymentTypes = PaymentType.GetPaymentTypeListByEnabled();
            var paymentTypeId = 0;
            foreach (PaymentTypeInfo paymentType in paymentTypes)
            {
                if (paymentType.IsDefault)
                {
                    paymentTypeId = paymentType.TypeId;
                    // The payment intro is set only when a default type exists.
                    LblPaymentTypeIntro.Text = paymentType.Intro;
                    break;
                }
            }
            DropPaymentType.DataSource = paymentTypes;
            DropPaymentType.DataBind();
            SetSelectedIndexByValue(DropPaymentType, paymentTypeId.ToString());
            #endregion
        }

        /// <summary>
        /// Refreshes the intro label when another delivery type is picked; if no type is found, the
        /// previous text stays.
        /// </summary>
        protected void DropDeliverType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var info = new DeliverTypeInfo();
            info = DeliverType.GetDeliverTypeById(DataConverter.CLng(DropDeliverType.SelectedValue));
            if (info != null)
            {
                LblDeliverTypeIntro.Text = info.Intro;
            }
        }

        /// <summary>
        /// Copies the form into a new order. Money, point and experience amounts start at zero,
        /// invoicing and download start off, and the statuses start at Nothing and Exist.
        /// </summary>
        private OrderInfo GetOrderInfo()
        {
            var orderInfo = new OrderInfo();

            // The new id is the current largest order id plus one, e.g. 41 becomes 42.
            // BtnAdd_Click reuses it for the custom fields and the redirect.
            orderInfo.OrderId = Order.GetMaxId() + 1;
            orderInfo.OrderNum = Order.GetOrderNum();
            orderInfo.UserName = TxtUserName.Text;

            UserInfo user = Users.GetUsersByUserName(orderInfo.UserName);
            // An unknown user leaves ClientId at its default, but the typed name is stored either
            // way.
            if (!user.IsNull)
            {
                orderInfo.ClientId = user.ClientId;
            }
            orderInfo.ContacterName = TxtContacterName.Text;
            var address = new StringBuilder();
            // The parts are joined without separators, and the country is left out when it is
            // 中华人民共和国. E.g. province A, city B, area C and street D give "ABCD".
            if (AddressPick.Country != "中华人民共和国")
            {
                address.Append(AddressPick.Country);
            }
            address.Append(AddressPick.Province);
            address.Append(AddressPick.City);
            address.Append(AddressPick.Area);
            address.Append(AddressPick.Address);
            orderInfo.Address = address.ToString();
            orderInfo.DeliverType = DataConverter.CLng(DropDeliverType.SelectedValue);
            orderInfo.Email = TxtEmail.Text;
            orderInfo.NeedInvoice = ChkNeedInvoice.Checked;
            orderInfo.Mobile = TxtMobile.Text;
            orderInfo.Phone = TxtPhone.Text;
            orderInfo.AdminName = HdnAdminName.Value;
            orderInfo.ZipCode = TxtZipCode.Text;
            orderInfo.AgentName = SelectAgent1.AgentName;
            orderInfo.Invoiced = false;
            orderInfo.BeginDate = DateTime.Now;
            orderInfo.ChargeDeliver = 0;
            orderInfo.Memo = TxtMemo.Text;

            // The person in charge comes from the HdnFunctionary hidden field and falls back to
            // the current admin when that is empty.
            string functionary=HdnFunctionary.Value;
            if (!string.IsNullOrEmpty(functionary))
            {
                orderInfo.Functionary = functionary;
            }
            else
            {
                orderInfo.Functionary =  PEContext.Current.Admin.AdminName;
            }

            orderInfo.DeliverStatus = DeliverStatus.Exist;
            orderInfo.EnableDownload = false;
            orderInfo.InputTime = DateTime.Now;
            orderInfo.MoneyGoods = 0;
            orderInfo.MoneyReceipt = 0;
            orderInfo.MoneyTotal = 0;
            orderInfo.PresentExp = 0;
            orderInfo.PresentMoney = 0;
            orderInfo.PresentPoint = 0;
            orderInfo.Status = OrderStatus.Nothing;

            // A points order never sets PaymentType, so it keeps the OrderInfo default, and its
            // invoice text is empty.
            if (IsCreditProductOrder)
            {
                orderInfo.OrderKind = OrderKind.Point;
                orderInfo.InvoiceContent = string.Empty;
            }
            else
            {

                orderInfo.OrderKind = OrderKind.Normal;
                orderInfo.InvoiceContent = TxtInvoiceContent.Text;
                orderInfo.PaymentType = DataConverter.CLng(DropPaymentType.SelectedValue);
            }

            return orderInfo;
        }

        /// <summary>
        /// Shows the intro of the newly selected payment type.
        /// </summary>
        protected void DropPaymentType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var paymentType = PaymentType.GetPaymentTypeById(DataConverter.CLng(DropPaymentType.SelectedValue));
            LblPaymentTypeIntro.Text = paymentType.Intro;
        }

        protected void BtnAdd_Click(object sender, EventArgs e)
        {
            // The page validators include ValxPhone, which needs a phone or a mobile number.
            if (Page.IsValid)
            {
                // An empty user name passes this check; only a name that is given but not
                // registered gets the message.
                if (!string.IsNullOrEmpty(TxtUserName.Text) && !Users.Exists(TxtUserName.Text))
                {
                    WriteErrMsg("<li>填写的订单用户不存在，请重新输入！</li>");
                }
                OrderInfo orderInfo = GetOrderInfo();
                var orderFlowInfo = new OrderFlowInfo();
                // The flow info keeps the region parts separately, while GetOrderInfo stores them
                // joined as one string.
                orderFlowInfo.Country = AddressPick.Country;
                orderFlowInfo.Province = AddressPick.Province;
                orderFlowInfo.City = AddressPick.City;
                orderFlowInfo.Area = AddressPick.Area;
                orderFlowInfo.Address = AddressPick.Address;
                // Collects the values entered in the custom-field repeater, in "add" mode, as a
                // table for the order flow.
                DataTable tbl = GetDataTableFromRepeater();
                orderFlowInfo.Fields = tbl;

                if (Order.Add(orderInfo, orderFlowInfo, true))
                {
                    //商铺订单自定义字段
                    orderFlowInfo.OrderId = orderInfo.OrderId;
                    // The custom fields go into the order model's own table, keyed by the id from
                    // GetOrderInfo, and only after the order row was added.
                    ModelInfo orderModel = ModelManager.GetModelInfoByModelType(ModelType.OrderModule);
                    string orderTableName = orderModel.TableName;
                    Order.AddOrderOption(orderTableName, orderFlowInfo);

                    // The history text tells points orders apart from normal orders.
                    OrderHistory.AddOrderHistory(orderInfo.OrderNum, IsCreditProductOrder ? "添加积分商品订单" : "添加普通商品订单", "");
                    // The Action value is passed on so the modify page stays in the same points or
                    // normal mode.
                    ResponseRedirect("OrderModify.aspx?Action=" + RequestString("Action") + "&OrderID=" + orderInfo.OrderId);
                }
                else
                {
                    WriteErrMsg("<li>添加订单失败！</li>");
                }
            }
        }



        private DataTable GetDataTableFromRepeater()
        {
            var utility = new ModelUtility();
            return utility.GetDataTableFromRepeater(RepModel, "add");
        }

        /// <summary>
        /// The table must already have FieldName, FieldValue, FieldType and FieldLevel columns; if
        /// one is missing, the DataRow indexer throws.
        /// </summary>
        private void AddNewRows(DataTable dataTable, string fieldName, string fieldValue, FieldType fieldType, int fieldLevel)
        {
            DataRow dr;
            dr = dataTable.NewRow();
            dr["FieldName"] = fieldName;
            dr["FieldValue"] = fieldValue;
            dr["FieldType"] = fieldType;
            dr["FieldLevel"] = fieldLevel;
            dataTable.Rows.Add(dr);
        }

        protected void BtnCancel_Click(object sender, EventArgs e)
        {
            // Returns to the order list and keeps the Action mode.
            ResponseRedirect("OrderList.aspx?Action=" + RequestString("Action"));
        }

        protected void ValxPhone_ServerValidate(object source, ServerValidateEventArgs args)
        {
            // Valid when either box has text; when both are empty, the check fails.
            args.IsValid = !string.IsNullOrEmpty(TxtPhone.Text) || !string.IsNullOrEmpty(TxtMobile.Text);
        }

        /// <summary>
        /// 是否是积分商品订单。
        /// </summary>
        protected bool IsCreditProductOrder
        {
            get
            {
                // The value is lowered before the comparison, so "CreditProduct" also counts.
                return RequestStringToLower("Action") == "creditproduct";
            }
        }
    }
}
