/*
 * Runs the checkout page where a signed-in user orders credit-point products. On first load it
 * fills the consignee form (AddressPicker1) and a session-held OrderFlowInfo from the user's
 * default address or contact record, and binds the order option fields into RepModel. Address
 * changes arrive either as an "EditConsigneeInfo" form post, which also saves a new default
 * address, or as an "AddressList_PostBack" event carrying ten "$$$"-joined values. On submit, the
 * field values go into a DataTable and the hidden id and quantity lists into a dictionary, and
 * both are passed to AddCreditProductOrder. The FlowInfo session entry is shared across all these
 * requests and is cleared when an order is submitted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls;
using DradeZo.SiteFactory.WebSite.Controls.FieldControl;
using DradeZo.SiteFactory.WebSite.Controls.Shop;
using RegionType = DradeZo.SiteFactory.WebSite.Controls.FieldControl.RegionType;

namespace DradeZo.SiteFactory.WebSite.Shop
{
	public partial class CreditsProductCheckOut : DynamicPage
	{
		protected DataTable contentDataTable;

		/// <summary>
		/// Set in Page_Load before InitializeUserInfo runs, which reads it, so that order of calls
		/// must be kept.
		/// </summary>
		protected bool m_UserLogin = false;

		/// <summary>
		/// Each get reads the session entry again and creates an empty OrderFlowInfo when it is
		/// missing. After the entry is set to null, the next read starts a fresh one.
		/// </summary>
		OrderFlowInfo FlowInfo
		{
			get
			{
				if (Session["CreditsProductFlowInfo"] == null)
				{
					Session["CreditsProductFlowInfo"] = new OrderFlowInfo();
				}
				return (OrderFlowInfo)Session["CreditsProductFlowInfo"];
			}
			set { Session["CreditsProductFlowInfo"] = value; }
		}

		protected void Page_Load(object sender, EventArgs e)
		{
			// The single quotes are part of the string value itself.
			AddressPicker1.SaveInfoPostUrl = "'../Shop/CreditsProductCheckOut.aspx'";

			string action = GetFormString("action");

			// Without a user name, an error pointing to the login page is written.
			if (!string.IsNullOrEmpty(PEContext.Current.User.UserName))
			{
				m_UserLogin = true;
			}
			else
			{
				WriteErrMsg("请先登录！", "~/User/Login.aspx");
			}

			// Defaults are loaded and fields bound only on the first GET, and never for a
			// consignee-edit post, which supplies its own address below.
			if (!Page.IsPostBack && action!="EditConsigneeInfo")
			{
				InitializeUserInfo();

				int orderoptionModelId = ModelManager.GetModelInfoByModelType(ModelType.Order).ModelId;

				// The model id is placed in the per-request items before RepModel is bound.
				// IDictionary.Add throws if the key is already present in this request.
				HttpContext.Current.Items.Add("OrderOptionModelID", orderoptionModelId);

				///生成订单字段
				RepModel.DataSource = Field.GetFieldList(orderoptionModelId, false);
				RepModel.DataBind();
			}

			if (action == "EditConsigneeInfo")
			{
				// The posted address overwrites the session flow info. The email comes from a
				// separate "email" form field because GetAddressInfoFromPost does not read one.
				AddressInfo addressInfo = GetAddressInfoFromPost();
				FlowInfo.Address = addressInfo.Address;
				FlowInfo.Area = addressInfo.Area;
				FlowInfo.City = addressInfo.City;
				FlowInfo.ConsigneeName = addressInfo.ConsigneeName;
				FlowInfo.Country = addressInfo.Country;
				FlowInfo.Email = GetFormString("email");
				FlowInfo.HomePhone = addressInfo.HomePhone;
				FlowInfo.Mobile = addressInfo.Mobile;
				FlowInfo.Province = addressInfo.Province;
				FlowInfo.ZipCode = addressInfo.ZipCode;


				string userName = PEContext.Current.User.UserName;
				if (!string.IsNullOrEmpty(userName))
				{

					addressInfo.UserName = userName;
					// After adding, the last entry of the user's address list is taken as the one
					// just added and made the default.
					Address.Add(addressInfo);
					IList<AddressInfo> collection = Address.GetAddressListByUserName(userName);
					Address.SetDefault(collection[collection.Count - 1].AddressId, userName);

					// The contact record gets the same posted email, so later loads in
					// InitializeUserInfo show it.
					var contacter = Contacter.GetContacterByUserName(userName);
					contacter.Email = GetFormString("email");
					Contacter.Update(contacter);
				}
			}


			// __EVENTTARGET and __EVENTARGUMENT are the standard ASP.NET postback fields filled by
			// __doPostBack.
			string eventTarget = Request.Params.Get("__EVENTTARGET");
			string eventArgument = Request.Params.Get("__EVENTARGUMENT");
			if (eventTarget == "AddressList_PostBack")
			{
				AddressListPostBack(eventArgument);
			}
		}


		/// <summary>
		/// Expects ten parts in this order: country, province, city, area, zip code, address,
		/// consignee, phone, mobile, email. For example "a$$$b$$$c$$$d$$$e$$$f$$$g$$$h$$$i$$$j"
		/// sets Country to "a" and Email to "j". The phone part goes to HomePhone in the flow info.
		/// </summary>
		private void AddressListPostBack(string eventArgument)
		{
			string[] args = eventArgument.Split(new string[] { "$$$" }, StringSplitOptions.None);
			if (args.Length > 0)
			{
				AddressPicker1.Country = args[0];
				AddressPicker1.Province = args[1];
				AddressPicker1.City = args[2];
				AddressPicker1.Area = args[3];
				AddressPicker1.ZipCode = args[4];
				AddressPicker1.Address = args[5];
				AddressPicker1.ConsigneeName = args[6];
				AddressPicker1.Phone = args[7];
				AddressPicker1.Mobile = args[8];
				AddressPicker1.Email = args[9];

				FlowInfo.Country = args[0];
				FlowInfo.Province = args[1];
				FlowInfo.City = args[2];
				FlowInfo.Area = args[3];
				FlowInfo.ZipCode = args[4];
				FlowInfo.Address = args[5];
				FlowInfo.ConsigneeName = args[6];
				FlowInfo.HomePhone = args[7];
				FlowInfo.Mobile = args[8];
				FlowInfo.Email = args[9];
			}
		}

		/// <summary>
		/// Any form field that is missing becomes an empty string through GetFormString. Email and
		/// UserName are left unset here.
		/// </summary>
		private AddressInfo GetAddressInfoFromPost()
		{
			return new AddressInfo
										  {
											  Address = GetFormString("consigneeAddress"),
											  Area = GetFormString("area"),
											  City = GetFormString("city"),
											  ConsigneeName = GetFormString("consigneeName"),
											  Country = GetFormString("country"),
											  HomePhone = GetFormString("phone"),
											  Mobile = GetFormString("mobile"),
											  Province = GetFormString("province"),
											  ZipCode = GetFormString("zipcode")
										  };
		}


		/// <summary>
		/// 通过FORM 获取 一个字符串
		/// </summary>
		/// <param name="valueName"></param>
		/// <returns></returns>
		private string GetFormString(string valueName)
		{
			// Both a missing and an empty form field return "", so callers never receive null.
			string value = "";
			if (!string.IsNullOrEmpty(Request.Form[valueName]))
			{
				value = Request.Form[valueName];
			}
			return value;
		}

		/// <summary>
		/// A default address wins over the contact record. Email is taken only from the contact
		/// record. With neither record, a logged-in user gets no prefilled values. The contact
		/// fallback blanks Area and uses TrueName as the consignee.
		/// </summary>
		private void InitializeUserInfo()
		{
			if (m_UserLogin)
			{
				string userName = PEContext.Current.User.UserName;

				// 直接获取用户默认地址
				AddressInfo userAddress = Address.GetDefaultAddressByUserName(userName);
				ContacterInfo userExpressInfo = Contacter.GetContacterByUserName(userName);

				if (!userAddress.IsNull)
				{
					AddressPicker1.Address = userAddress.Address;
					AddressPicker1.Country = userAddress.Country;
					AddressPicker1.Province = userAddress.Province;
					AddressPicker1.City = userAddress.City;
					AddressPicker1.Area = userAddress.Area;
					AddressPicker1.Phone = userAddress.HomePhone;
					AddressPicker1.Mobile = userAddress.Mobile;
					AddressPicker1.ConsigneeName = userAddress.ConsigneeName;
					AddressPicker1.ZipCode = userAddress.ZipCode;

					FlowInfo.Address = userAddress.Address;
					FlowInfo.Area = userAddress.Area;
					FlowInfo.City = userAddress.City;
					FlowInfo.ConsigneeName = userAddress.ConsigneeName;
					FlowInfo.Country = userAddress.Country;
					FlowInfo.HomePhone = userAddress.HomePhone;
					FlowInfo.Mobile = userAddress.Mobile;
					FlowInfo.Province = userAddress.Province;
					FlowInfo.ZipCode = userAddress.ZipCode;

					if (!userExpressInfo.IsNull)
					{
						AddressPicker1.Email = userExpressInfo.Email;

						FlowInfo.Email = userExpressInfo.Email;
					}
				}
				else if (!userExpressInfo.IsNull)
				{
					AddressPicker1.Country = userExpressInfo.Country;
					AddressPicker1.Province = userExpressInfo.Province;
					AddressPicker1.City = userExpressInfo.City;
					AddressPicker1.Area = "";
					AddressPicker1.Address = userExpressInfo.Address;
					AddressPicker1.ZipCode = userExpressInfo.ZipCode;
					AddressPicker1.Phone = userExpressInfo.HomePhone;
					AddressPicker1.Mobile = userExpressInfo.Mobile;
					AddressPicker1.ConsigneeName = userExpressInfo.TrueName;
					AddressPicker1.Email = userExpressInfo.Email;

					FlowInfo.Address = userExpressInfo.Address;
					FlowInfo.Area = "";
					FlowInfo.City = userExpressInfo.City;
					FlowInfo.ConsigneeName = userExpressInfo.TrueName;
					FlowInfo.Country = userExpressInfo.Country;
					FlowInfo.HomePhone = userExpressInfo.HomePhone;
					FlowInfo.Mobile = userExpressInfo.Mobile;
					FlowInfo.Province = userExpressInfo.Province;
					FlowInfo.ZipCode = userExpressInfo.ZipCode;
					FlowInfo.Email = userExpressInfo.Email;
				}
			}
			else
			{
				// SiteConfig.ShopConfig.DefaultArea is read as comma-separated
				// "country,province,city". For "A,B,C", parts 0, 1 and 2 give "A", "B" and "C".
				AddressPicker1.Country = GetDefaultArea(SiteConfig.ShopConfig.DefaultArea, 0);
				AddressPicker1.Province = GetDefaultArea(SiteConfig.ShopConfig.DefaultArea, 1);
				AddressPicker1.City = GetDefaultArea(SiteConfig.ShopConfig.DefaultArea, 2);
				AddressPicker1.Address = "";
			}
		}

		/// <summary>
		/// Only data rows are handled; header, footer and separator items are skipped. The
		/// type-specific setup runs before the tab visibility is synced.
		/// </summary>
		protected void RepModel_OnItemDataBound(object sender, RepeaterItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				var field = (FieldControl)e.Item.FindControl("Field");

				var fieldInfo = (DradeZo.SiteFactory.Model.CommonModel.FieldInfo)e.Item.DataItem;

				FieldType type = field.ControlType;

				if (type == FieldType.RegionType)
				{
					var regionType = (RegionType)field.FindControl("DradeZo2007");

					// Settings positions used for a region field: 0 is direction, 1 is mode, 2 is
					// the initial value, 3 is whether it is required.
					regionType.Direction = DataConverter.CBoolean(fieldInfo.Settings[0]);
					regionType.Mode = DataConverter.CLng(fieldInfo.Settings[1]);
					regionType.FieldValue = fieldInfo.Settings[2];
					regionType.IsNeed = DataConverter.CBoolean(fieldInfo.Settings[3]);
				}
				else if (type == FieldType.Country)
				{
					int nodeId = DataConverter.CLng(fieldInfo.Settings[0]);

					// When the lookup for this node and Settings[1] fails, the field is disabled
					// for the node and its row is hidden.
					if (!Bll.CommonModel.Field.FieldExists(nodeId, fieldInfo.Settings[1]))
					{
						Bll.CommonModel.Field.SetDisabled(fieldInfo.FieldName, nodeId, true);
						e.Item.Visible = false;
					}
				}
				else if (type == FieldType.SpecifyWhichNodeInput)
				{
					// The value comes from the NodeId request parameter.
					field.Value = RequestInt32("NodeId").ToString();
				}


				InitTabByFieldType(e);
			}
		}

		/// <summary>
		/// The row's "Tab" element is shown only when the inner "DradeZo2007" control of the field
		/// is visible.
		/// </summary>
		private HtmlControl InitTabByFieldType(RepeaterItemEventArgs e)
		{
			var tab = (HtmlControl)e.Item.FindControl("Tab");

			tab.Visible = e.Item.FindControl("Field").FindControl("DradeZo2007").Visible;

			return tab;
		}


		private string GetDefaultArea(string defaultArea, int part)
		{
			string[] areas = defaultArea.Split(',');

			return areas[part].ToString();
		}

		/// <summary>
		/// The local variable keeps the session object after the session entry is cleared below, so
		/// the order is still built from it.
		/// </summary>
		protected void btnSubmitOrder_Click(object sender, EventArgs e)
		{
			OrderFlowInfo flowInfo = FlowInfo;
			DataTable fieldValueDataTable = GetDataTableFromRepeater();

			flowInfo.Fields = fieldValueDataTable;
			flowInfo.BeginDate = DateTime.Today;

			// The id and quantity lists are paired by index. For example "3,7" with "2,1" gives
			// {3: 2, 7: 1}. A repeated id makes Dictionary.Add throw.
			string[] idList = HdnIDList.Value.Split(new char[] { ',' });
			string[] quantityList = HdnQuantityList.Value.Split(new char[] { ',' });
			Dictionary<int, int> quantities = new Dictionary<int, int>();

			for (int i = 0; i < idList.Length; i++)
			{
				quantities.Add(DataConverter.CLng(idList[i]), DataConverter.CLng(quantityList[i], 0));
			}
			// The session flow info is cleared before the order call, so it is gone whether the
			// order succeeds or fails.
			Session["CreditsProductFlowInfo"] = null;

			UserInfo siteFactoryUser = PEContext.Current.User.UserInfo;

			int result = Bll.Shop.Order.AddCreditProductOrder(flowInfo, siteFactoryUser, quantities);

			string promptMsg = "";
			string pass = "false";
			// Code 99 means success. Codes 0 to 4 map to specific failure reasons, and any other
			// code gets a generic failure message.
			switch (result)
			{
				case 0:
					promptMsg = "添加订单失败，请重新尝试或联系管理员！";
					break;

				case 1:
					promptMsg = "添加订单失败，原因：用户不存在！";
					break;

				case 2:
					promptMsg = "添加订单失败，原因：库存不足！";
					break;
				case 3:
					promptMsg = "添加订单失败，原因：订单中的商品数量为零！";
					break;
				case 4:
					promptMsg = "添加订单失败，原因：用户积分不足！";
					break;
				case 99:
					promptMsg = "添加订单成功！";
					pass = "ok";
					break;
				default:
					promptMsg = "添加订单失败！";
					break;
			}

			// Removing the cookie from Request only affects this request. The expired cookie sent
			// in Response makes the browser delete "creditProducts", emptying the cart.
			if (pass == "ok")
			{
				Request.Cookies.Remove("creditProducts");
				HttpCookie expiredCartCookie = new HttpCookie("creditProducts");
				expiredCartCookie.Expires = DateTime.Now.AddDays(-1);
				Response.Cookies.Add(expiredCartCookie);
				WriteSuccessMsg(
					promptMsg + "请到<a href='../User/Shop/CreditsProductOrderList.aspx'>用户中心</a>查看订单详情。",
					"../User/Shop/CreditsProductOrderList.aspx");
			}
			else
			{
				WriteErrMsg(promptMsg, "CreditsProductList.aspx");
			}
		}

		/// <summary>
		/// Builds one row per field control in RepModel. All four columns use the default string
		/// type. Money and SystemLabel fields add no row. TxtArea values pass through RemoveXss
		/// first.
		/// </summary>
		private DataTable GetDataTableFromRepeater()
		{
			DataTable dataTable = new DataTable();
			dataTable.Columns.Add("FieldName");
			dataTable.Columns.Add("FieldValue");
			dataTable.Columns.Add("FieldType");
			dataTable.Columns.Add("FieldLevel");

			foreach (RepeaterItem item in RepModel.Items)
			{

				FieldControl field = (FieldControl)item.FindControl("Field");
				FieldType ftype = field.ControlType;

				switch (ftype)
				{
					case FieldType.TxtArea:
						ContentType content = (ContentType)field.FindControl("DradeZo2007");

						AddNewRows(dataTable, field.FieldName,
								   StringHelper.RemoveXss(content.FieldValue),
								   field.ControlType, field.FieldLevel);

						break;
					case FieldType.Image:
						var picture = (PictureType)field.FindControl("DradeZo2007");

						AddNewRows(dataTable, field.FieldName,
							picture.FieldValue,
							field.ControlType, field.FieldLevel);

						break;

					case FieldType.FlashImage:
						var file = (FileType)field.FindControl("DradeZo2007");

						AddNewRows(dataTable, field.FieldName,
							   file.FieldValue,
							   field.ControlType, field.FieldLevel);

						var linkUrls1 = file.FieldValue.Split(new string[] { "$$$" }, StringSplitOptions.RemoveEmptyEntries);
						foreach (var urls in linkUrls1)
						{
							var url = urls.Split('|');
							DataSecurity.UrlEncode(url[1], true);
						}

						// When Settings[3] is true, a second row named by Settings[4] stores the
						// file size.
						if (DataConverter.CBoolean(field.Settings[3]))
							AddNewRows(dataTable, field.Settings[4],
								  file.FileSize,
								  field.ControlType, field.FieldLevel);

						break;
					case FieldType.MultPhoto:
						var multPhoto = (MultiplePhotoType)field.FindControl("DradeZo2007");
						AddNewRows(dataTable, field.FieldName,
							   multPhoto.FieldValue,
							   field.ControlType, field.FieldLevel);

						var linkUrls = multPhoto.FieldValue.Split(new string[] { "$$$" },
																  StringSplitOptions.RemoveEmptyEntries);
						foreach (var urls in linkUrls)
						{
							var url = urls.Split('|');
							DataSecurity.UrlEncode(url[1]);
						}

						break;
					case FieldType.Map:
						AddNewRows(dataTable, field.FieldName,
							field.Value,
								field.ControlType, field.FieldLevel);
						break;
					case FieldType.SpecifyType://指定输出类型
					case FieldType.OneLineText:
					case FieldType.LinkUrls:
					case FieldType.SwitchButton:
					case FieldType.CantChangeInput:
						AddNewRows(dataTable, field.FieldName, field.Value, field.ControlType, field.FieldLevel);
						break;
					case FieldType.Money:
					case FieldType.SystemLabel:
						break;
					case FieldType.MultiLineText:
					case FieldType.RadioButtonList:
					case FieldType.CheckBoxList:
					case FieldType.DropDownList:
					case FieldType.MultipleSelect:
					case FieldType.SpecifyWhichNodeInput:
					case FieldType.SpecifyWhichLinkTypeInput:
					case FieldType.RegionType:
					case FieldType.TransTree:
					case FieldType.SystemAttachment:
					default:
						AddNewRows(dataTable, field.FieldName, field.Value, field.ControlType, field.FieldLevel);
						break;

				}
			}
			return dataTable;
		}


		/// <summary>
		/// The column names must match the ones created in GetDataTableFromRepeater, or the indexer
		/// throws.
		/// </summary>
		private void AddNewRows(DataTable dataTable, string fieldName, string fieldValue, FieldType fieldType, int fieldLevel)
		{
			DataRow dataRow = dataTable.NewRow();
			dataRow["FieldName"] = fieldName;
			dataRow["FieldValue"] = fieldValue;
			dataRow["FieldType"] = fieldType;
			dataRow["FieldLevel"] = fieldLevel;
			dataTable.Rows.Add(dataRow);
		}
	}
}
