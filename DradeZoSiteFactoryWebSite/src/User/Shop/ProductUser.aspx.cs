/*
 * Drives a product edit form for a signed-in shop user, in either an add or a modify mode chosen
 * by query parameters. Page_Load checks the ModelID, NodeID, Action and GeneralID parameters. On
 * the first request it either loads the stored product into the controls through ModifyInitialize,
 * or sets shop defaults and builds an empty child-product grid. The model's custom fields are
 * rendered by the RepModel repeater. Its Property fields produce the rows of EgvChildProducts,
 * whose columns are created at runtime and later shown or hidden by header text as the price-mode
 * and wholesale controls post back. BtnSave_Click gathers a ProductInfo, a field DataTable,
 * per-group prices and per-property stock rows, then calls Product.Add or Product.Update and
 * records related file paths.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Data;
using System.Web.UI.WebControls;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.ModelControls;
using FieldControl = DradeZo.SiteFactory.ExtendedControls.FieldControl;
using DradeZo.SiteFactory.WebSite.Controls.FieldControl;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.WebSite.Controls;
using DradeZo.SiteFactory.Web.UI;
using NodeType = DradeZo.SiteFactory.WebSite.Controls.FieldControl.NodeType;
using Producer = DradeZo.SiteFactory.WebSite.Controls.FieldControl.Producer;
using Trademark = DradeZo.SiteFactory.WebSite.Controls.FieldControl.Trademark;
using ShowPointName = DradeZo.SiteFactory.ExtendedControls.ShowPointName;
using RegionType = DradeZo.SiteFactory.WebSite.Controls.FieldControl.RegionType;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
	/// <summary>
	/// The Request*, Write*Msg and GetGlobalDynamicPage helpers called throughout are not defined
	/// here and come from the DynamicPage base chain. Instance fields live only for one request, so
	/// whatever must survive a postback is kept in ViewState or in the controls.
	/// </summary>
	public class ProductUser : DynamicPage
	{

		/// <summary>
		/// Taken from the ModelID query value. It chooses the field list bound to RepModel in add
		/// mode and is the model passed to Product.Add.
		/// </summary>
		protected int m_ModelId;
		/// <summary>
		/// NodeID query value. It is checked for node permission when adding and is appended to the
		/// ProductManage redirect after a successful save.
		/// </summary>
		private int m_NodeId;
		/// <summary>
		/// Lower-cased Action query value. Only "add" and "modify" are compared, and any other
		/// non-empty value takes the add branches in Page_Load and BtnSave_Click.
		/// </summary>
		private string m_Action;
		/// <summary>
		/// Id of the product being modified. It is also used as the owner id when modified files
		/// are linked in AddFilePaths.
		/// </summary>
		private int m_GeneralId;
		/// <summary>
		/// Holds info.Fields of the loaded product. RepModel_OnItemDataBound reads Rows[0] in
		/// modify mode, so ModifyInitialize sets it before binding the repeater.
		/// </summary>
		protected DataTable contentDataTable;
		/// <summary>
		/// True only for a modify request with LinkType=1. IsShow then stops hiding the
		/// dependent-product and download rows.
		/// </summary>
		private bool m_VirtualInfo;
		/// <summary>
		/// Set only in the first-load branch, from the model's Download character. IsShow hides the
		/// download URL row while it is false, and SetProductPrice fills the download boxes only
		/// when it is true.
		/// </summary>
		private bool m_DownloadDisplay;
		/// <summary>
		/// Set by SetProductPrice: true when the stored product disables single sale. IsShow uses
		/// it to decide whether the dependent-product row starts visible.
		/// </summary>
		private bool m_DependentProductsDisplay;
		/// <summary>
		/// Comma-joined list of file paths gathered while saving, first by GetDataTableFromRepeater
		/// and then by AddFilePaths. It starts empty on each request.
		/// </summary>
		private string m_FilePaths="";
		/// <summary>
		/// Created fresh in BtnSave_Click. GetPriceInfoList adds product-level group prices to it,
		/// GetProductDataInfoList adds per-property ones, and the whole list goes to Product.Add or
		/// Update.
		/// </summary>
		private IList<ProductPriceInfo> m_ProductPriceInfoList;
		/// <summary>
		/// Assigned only in ModifyInitialize, so it is null on postbacks.
		/// EgdvChildProducts_RowDataBound relies on that null to fill stored values on the first
		/// modify load only.
		/// </summary>
		private ProductInfo m_ProductInfo;
		/// <summary>
		/// Stored per-property rows of the product, in the order returned by Product. Grid row N is
		/// filled from element N, so both lists must share one order.
		/// </summary>
		private IList<ProductDataInfo> m_ProductDataInfoList;

		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.ScriptManager SmgeProperties;
		protected AlternateLiteral LblTitle;
		protected Localize Localize1;
		protected Localize Localize2;
		protected Localize Localize3;
		protected Localize Localize4;
		protected Localize Localize5;
		protected Localize Localize6;
		protected Localize Localize7;
		protected Localize Localize34;
		protected NodeType NodeType1;
		protected Localize Localize35;
		protected SpecialType SpecialType1;
		protected Localize Localize8;
		protected Controls.Shop.ProductNumBuilder ProductNumber1;
		protected Localize Localize9;
		protected TextBox TxtBarCode;
		protected Localize Localize10;
		protected TextBox TxtProductName;
		protected DradeZo.Framework.Controls.RequiredFieldValidator ValrProductName;
		protected Localize Localize36;
		protected KeywordType KeywordType;
		protected Localize Localize11;
		protected Controls.Shop.ProductUnitPicker ProductUnitPick;
		protected Localize Localize12;
		protected TextBox TxtWeight;
		protected Localize Localize13;
		protected Localize Localize14;
		protected TextBox TxtServiceTerm;
		protected DropDownList DropServiceTermUnit;
		protected Localize Localize15;
		protected RadioButtonList RadlProductType;
		protected Localize Localize16;
		protected CheckBox ChkIsHot;
		protected CheckBox ChkIsNew;
		protected CheckBox ChkIsBest;
		protected Localize Localize18;
		protected TextBox TxtDownloadUrl;
		protected Localize Localize19;
		protected TextBox TxtDownloadUrlRemark;
		protected Localize Localize02;
		protected CheckBox ChkEnableSale;
		protected Localize Localize21;
		protected Localize Localize20;
		/// <summary>
		/// Rich editor for the product description. Its text is converted between placeholder
		/// tokens and real paths by PathReplaceLable when loading and PathLableReplace when saving.
		/// </summary>
		protected DradeZo.Framework.Controls.Editor.PEeditor ProductExplain;
		protected Localize Localize22;
		protected TextBox TxtPrice_Market;
		protected Localize Localize23;
		protected PositiveNumValidator VpnumPrice_Market;
		protected Localize Localize24;
		protected Localize Localize25;
		protected TextBox TxtPrice;
		protected Localize Localize31;
		protected DradeZo.Framework.Controls.RequiredFieldValidator RequiredFieldValidator1;
		protected PositiveNumValidator VpnumPrice;
		protected Localize Localize26;
		protected Controls.Shop.ProductPic ProductPic1;
		protected Localize Localize38;
		protected Controls.Shop.MultiplePhoto MultiplePhoto1;
		protected Localize Localize27;
		protected System.Web.UI.UpdatePanel UpnlGroupPrice;
		protected RadioButton RadMemberDiscount;
		protected Localize Localize41;
		protected Localize Localize42;
		protected RadioButton RadMemberPrice;
		protected Localize Localize43;
		protected Localize Localize44;
		protected TextBox TxtPrice_Member;
		protected Localize Localize17;
		protected PositiveNumValidator VpnumPrice_Member;
		protected Localize Localize45;
		protected RadioButton RadGroupPrice;
		protected Localize Localize46;
		protected Localize Localize47;
		/// <summary>
		/// Each item is expected to contain a HiddenField HdnGroupID and a TextBox TxtGroupPrice.
		/// SetGroupPrice and GetPriceInfoList look both up by those ids.
		/// </summary>
		protected Repeater RptGroupPrice;
		protected Localize Localize32;
		protected System.Web.UI.UpdatePanel UpnlAgentGroupPrice;
		protected RadioButton RadAgentDiscount;
		protected Localize Localize48;
		protected Localize Localize49;
		protected RadioButton RadAgentPrice;
		protected Localize Localize50;
		protected Localize Localize51;
		protected TextBox TxtPrice_Agent;
		protected Localize Localize28;
		protected PositiveNumValidator VpnumPrice_Agent;
		protected Localize Localize52;
		protected RadioButton RadAgentGroupPrice;
		protected Localize Localize54;
		protected Localize Localize55;
		/// <summary>
		/// Same layout as RptGroupPrice, except that the price box id is TxtAgentGroupPrice.
		/// </summary>
		protected Repeater RptAgentGroupPrice;
		protected Localize Localize58;
		protected System.Web.UI.UpdatePanel UpnlWholesale;
		protected CheckBox ChkEnableWholesale;
		/// <summary>
		/// Table holding the three quantity and price pairs for wholesale tiers. It is shown and
		/// hidden together with the matching grid columns.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlTable tbWholesale;
		protected Localize Localize59;
		protected TextBox TxtNumber_Wholesale1;
		protected Localize Localize61;
		protected TextBox TxtPrice_Wholesale1;
		protected Localize Localize62;
		protected Localize Localize60;
		protected TextBox TxtNumber_Wholesale2;
		protected Localize Localize29;
		protected TextBox TxtPrice_Wholesale2;
		protected Localize Localize63;
		protected Localize Localize64;
		protected TextBox TxtNumber_Wholesale3;
		protected Localize Localize65;
		protected TextBox TxtPrice_Wholesale3;
		protected Localize Localize66;
		protected Localize Localize67;
		protected RadioButton RadEnableSingleSell;
		protected Localize Localize68;
		protected RadioButton RadDisabledSingleSell;
		protected Localize Localize33;
		protected Localize Localize69;
		protected ListBox LstDependentProduct;
		/// <summary>
		/// Filled on the client before submit, through the script attached to BtnSave in Page_Load.
		/// GetProductPriceInfo stores its value as DependentProducts when single sale is disabled.
		/// </summary>
		protected HiddenField HdnDependent;
		protected Localize Localize70;
		protected Localize Localize71;
		protected RadioButton RadSalePromotionType1;
		protected Localize Localize72;
		protected RadioButton RadSalePromotionType2;
		protected Localize Localize73;
		protected TextBox TxtMinNumber1;
		protected Localize Localize74;
		protected TextBox TxtPresentNumber1;
		protected Localize Localize75;
		protected RadioButton RadSalePromotionType3;
		protected Localize Localize76;
		protected TextBox TxtMinNumber2;
		protected Localize Localize77;
		protected TextBox TxtPresentNumber2;
		protected Localize Localize78;
		protected Localize Localize179;
		protected TextBox TxtPresentName;
		/// <summary>
		/// Present id for promotion type 2. GetPresentInfo reports an error when it is empty and
		/// that type is chosen; HdnPresentID2 plays the same role for type 4.
		/// </summary>
		protected HiddenField HdnPresentID;
		protected RadioButton RadSalePromotionType4;
		protected Localize Localize79;
		protected Localize Localize80;
		protected Localize Localize81;
		protected TextBox TxtPresentNumber3;
		protected Localize Localize82;
		protected RadioButton RadSalePromotionType5;
		protected Localize Localize83;
		protected Localize Localize84;
		protected Localize Localize85;
		protected TextBox TxtPresentNumber4;
		protected Localize Localize86;
		protected Localize Localize87;
		protected TextBox TxtPresentName2;
		protected HiddenField HdnPresentID2;
		protected Localize Localize88;
		protected ShowPointName ShowPointName1;
		protected Localize Localize89;
		protected TextBox TxtPresentPoint;
		protected ShowPointName ShowPointName2;
		protected Localize Localize90;
		protected ShowPointName ShowPointName3;
		protected Localize Localize91;
		protected Localize Localize92;
		protected Localize Localize93;
		protected TextBox TxtPresentExp;
		protected Localize Localize94;
		protected Localize Localize95;
		protected Localize Localize96;
		protected Localize Localize97;
		protected TextBox TxtPresentMoney;
		protected Localize Localize98;
		protected Localize Localize99;
		protected System.Web.UI.UpdatePanel UpnlChildProducts;
		protected Repeater RepModel;
		/// <summary>
		/// Table row wrapping the child-product grid. EgdvChildProductsDataBind hides it whenever
		/// there are no property rows.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlTableRow TRChildProducts;
		/// <summary>
		/// Its columns are not declared statically: AddTemplateField appends them, so every column
		/// is a GridViewTemplateField, which DisplayColumns assumes when it casts.
		/// </summary>
		protected ExtendedGridView EgvChildProducts;
		protected Label LblChildProductsMsg;
		protected Localize Localize100;
		protected Localize Localize101;
		protected TextBox TxtProductIntro;
		protected Producer Producer;
		protected Localize Localize37;
		protected Trademark Trademark;
		protected Localize Localize102;
		protected CheckBox ChkEnableBuyWhenOutofstock;
		protected Localize Localize103;
		protected Localize Localize104;
		protected System.Web.UI.UpdatePanel UpnlLimitNum;
		/// <summary>
		/// Changing it posts back to TxtLimitNum_TextChanged. A positive limit turns wholesale off.
		/// </summary>
		protected TextBox TxtLimitNum;
		protected Localize Localize105;
		protected Localize Localize106;
		protected TextBox TxtStocks;
		protected Localize Localize107;
		protected TextBox TxtAlarmNum;
		protected Localize Localize108;
		protected RadioButtonList RadlStocksProject;
		protected Localize Localize110;
		protected TaxRateSetting TaxRateTypeSetting;
		protected Localize Localize111;
		protected TextBox TxtTaxRate;
		protected Localize Localize112;
		protected DropDownList DropStars;
		protected DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnSave;

		/// <summary>
		/// Parameter checks run on every request, including postbacks. Form initialisation runs
		/// only on the first request.
		/// </summary>
		protected void Page_Load( object sender, System.EventArgs e )
		{
			m_ModelId=RequestInt32("ModelID");
			m_NodeId=RequestInt32("NodeID");
			m_Action=RequestStringToLower("Action");
			m_GeneralId=RequestInt32("GeneralID");
			m_VirtualInfo=false;
			// Model and node must be positive and Action non-empty; otherwise the user gets an
			// error that points back to the product navigation page.
			if((m_ModelId<=0)||(m_NodeId<=0)||(string.IsNullOrEmpty(m_Action)))
			{
				WriteUserErrMsg(GetGlobalDynamicPage("User_Shop_Product_ErrParameter"), AppendUrl("NavProduct.aspx"));
			}
			// Adding needs permission on the target node. Modifying is not checked here.
			if((m_Action=="add")&&(Nodes.CheckNodePermission(m_NodeId)==false))
			{
				WriteUserErrMsg( GetGlobalDynamicPage("User_Shop_Product_ErrMsg"), AppendUrl("ContentManage.aspx"));
			}
			// LinkType=1 marks the product as linked information. IsShow then leaves the dependent
			// and download rows to their default display.
			if ((m_Action == "modify") && (RequestInt32("LinkType") == 1))
			{
				m_VirtualInfo = true;
			}
			if(Page.IsPostBack==false)
			{
				if(m_ModelId==0)
				{
					WriteErrMsg(GetGlobalDynamicPage("User_Shop_Product_ErrMsgModelId"));
					return;
				}
				// Settings collections are handed to the special, keyword, producer and trademark
				// field controls. The same one-item collection instance is shared by the last
				// three.
				Collection<string> characters = new Collection<string>();
				characters.Add("300");
				characters.Add("200");
				SpecialType1.Settings = characters;
				Collection<string> characters1 = new Collection<string>();
				characters1.Add("50");
				KeywordType.Settings = characters1;
				Producer.Settings = characters1;
				Trademark.Settings = characters1;
				ProductExplain.IsWatermark = SiteConfig.ShopConfig.IsWatermark.ToString();
				// Both radios test the checked state of RadDisabledSingleSell, so clicking either
				// one gives the same result. The trDependentProducts row shows only while single
				// sale is disabled.
				RadEnableSingleSell.Attributes.Add("onclick", "if (document.getElementById('" + RadDisabledSingleSell.ClientID + "').checked == true) {document.getElementById('trDependentProducts').style.display='';} else {document.getElementById('trDependentProducts').style.display='none';}");
				RadDisabledSingleSell.Attributes.Add("onclick", "if (document.getElementById('" + RadDisabledSingleSell.ClientID + "').checked == true) {document.getElementById('trDependentProducts').style.display='';} else {document.getElementById('trDependentProducts').style.display='none';}");
				// The client function SetHdnDependentValue runs before the form submits, so
				// HdnDependent carries the dependent product selection on the save postback.
				BtnSave.Attributes.Add("onclick", "SetHdnDependentValue();");
				// The model's Character value decides whether the download URL fields apply to
				// this product.
				if(Bll.Shop.Product.CharacterIsExists(ModelManager.GetModelInfoById(m_ModelId).Character,ProductCharacter.Download))
				{
					m_DownloadDisplay=true;
				}
				if(m_Action=="modify")
				{
					// Modify mode needs a GeneralID; zero shows an error instead of loading.
					if(m_GeneralId==0)
					{
						WriteErrMsg(GetGlobalDynamicPage("User_Shop_Product_ErrId"));
					}
					else
					{
						ModifyInitialize();
					}
				}
				else
				{
					// Add mode starts from the shop-wide tax type and rate.
					TaxRateTypeSetting.TaxRate = (TaxRateType)SiteConfig.ShopConfig.TaxRateType;
					TxtTaxRate.Text = SiteConfig.ShopConfig.TaxRate.ToString();
					// Binding RepModel fires RepModel_OnItemDataBound for each field. It has to
					// come before InitializeChildProducts, because the grid rows are built from
					// the Property controls inside RepModel.Items.
					RepModel.DataSource=Field.GetFieldList(m_ModelId,false);
					RepModel.DataBind();
					InitializeChildProducts();
				}
			} 
		}

		/// <summary>
		/// Rebinds the child grid late in every request. Click and change handlers have already run
		/// by then, so BtnSave_Click reads the rows as posted, and the rebuilt rows reflect any
		/// property or column change made during the postback.
		/// </summary>
		protected override void  OnPreRender( EventArgs e )
		{
			EgdvChildProductsDataBind();
			base.OnPreRender(e);
		}
		#region "页面初始化"

		/// <summary>
		/// Builds the add-mode grid columns in a fixed order. First come valid, property, stocks,
		/// alarm and retail price, which are visible. Then member price, one TxtGroupPrice{GroupId}
		/// column per user group, agent price, one TxtAgentGroupPrice{GroupId} column per agent
		/// group, and six wholesale columns, all hidden. Header texts come from resources or group
		/// names, and DisplayColumns later matches on those exact texts.
		/// </summary>
		private void InitializeChildProducts()
		{
			AddTemplateField("ChkIsValid", "CheckBox", GetGlobalDynamicPage("User_Shop_Product_AddTemplateField1"), true);
			AddTemplateField("LblProperty", "Label", GetGlobalDynamicPage("User_Shop_Product_AddTemplateField2"), true);
			AddTemplateField("TxtChildStocks", "TextBox", GetGlobalDynamicPage("User_Shop_Product_AddTemplateField3"),  true);
			AddTemplateField("TxtChildAlarmNum", "TextBox", GetGlobalDynamicPage("User_Shop_Product_AddTemplateField4"), true);
			AddTemplateField("TxtPrice", "TextBox", GetGlobalDynamicPage("User_Shop_Product_AddTemplateField5"), true);
			AddTemplateField("TxtUserPrice", "TextBox", GetGlobalDynamicPage("User_Shop_Product_AddTemplateField6"), false);
			IList<UserGroupsInfo> userGroupInfoList=UserGroups.GetGroupTable(GroupType.UserGroup);
			foreach(UserGroupsInfo uInfo in userGroupInfoList)
			{
				AddTemplateField("TxtGroupPrice" + uInfo.GroupId, "TextBox", uInfo.GroupName, false);
			}

			AddTemplateField("TxtAgentPrice", "TextBox", GetGlobalDynamicPage("User_Shop_Product_AddTemplateField7"), false);

			IList<UserGroupsInfo> agentGroupInfoList=UserGroups.GetGroupTable(GroupType.AgentGroup);
			foreach(UserGroupsInfo aInfo in agentGroupInfoList)
			{
				AddTemplateField("TxtAgentGroupPrice" + aInfo.GroupId, "TextBox", aInfo.GroupName, false);
			}
			AddTemplateField("TxtNumber_Wholesale1", "TextBox", GetGlobalDynamicPage("User_Shop_Product_AddTemplateField8"), false);
			AddTemplateField("TxtPrice_Wholesale1", "TextBox", GetGlobalDynamicPage("User_Shop_Product_AddTemplateField9"), false);
			AddTemplateField("TxtNumber_Wholesale2", "TextBox", GetGlobalDynamicPage("User_Shop_Product_AddTemplateField10"), false);
			AddTemplateField("TxtPrice_Wholesale2", "TextBox", GetGlobalDynamicPage("User_Shop_Product_AddTemplateField11"), false);
			AddTemplateField("TxtNumber_Wholesale3", "TextBox", GetGlobalDynamicPage("User_Shop_Product_AddTemplateField12"), false);
			AddTemplateField("TxtPrice_Wholesale3", "TextBox", GetGlobalDynamicPage("User_Shop_Product_AddTemplateField13"), false);
			EgdvChildProductsDataBind();
		}

		/// <summary>
		/// Loads the stored product and fills every control. contentDataTable and m_ProductInfo are
		/// set before RepModel.DataBind because the item-bound handler reads them.
		/// </summary>
		private void ModifyInitialize()
		{
			Product product = new Product();
			product.GetProductAllDataById(m_GeneralId);
			ProductInfo info = product.GetProductInfo();
			m_ProductDataInfoList = product.ProductDataInfoList;
			m_ProductInfo = info;
			this.contentDataTable = info.Fields;
			// The field list uses the ModelID stored in the product's own data row, not the
			// ModelID query value.
			RepModel.DataSource=Field.GetFieldList(DataConverter.CLng(this.contentDataTable.Rows[0]["ModelID"].ToString()),false);
			RepModel.DataBind();
			SetProductPrice(product, info);
			SetPresent(info);
			MultiplePhoto1.PhotoPathList=m_ProductInfo.MultiplePhoto;
			TxtProductName.Text=info.ProductName;
			ProductNumber1.ProductNum=info.ProductNum;
			// Remembers the number as loaded. GetProductInfo skips the duplicate-number check when
			// the posted number still equals it.
			ViewState["OldProductNum"] = info.ProductNum;
			TxtServiceTerm.Text=info.ServiceTerm.ToString();
			DropServiceTermUnit.SelectedValue=((int)info.ServiceTermUnit).ToString();
			TxtWeight.Text=info.Weight.ToString();
			ProductUnitPick.ProductUnit=info.Unit;
			TxtTaxRate.Text=info.TaxRate.ToString();
			TaxRateTypeSetting.TaxRate = info.IncludeTax;
			ChkEnableSale.Checked=info.EnableSale;
			ChkEnableBuyWhenOutofstock.Checked=info.EnableBuyWhenOutofstock;
			RadlStocksProject.SelectedValue=((int)info.StocksProject).ToString();
			RadlProductType.SelectedValue=((int)info.ProductType).ToString();
			TxtLimitNum.Text=info.LimitNum.ToString();
			TxtStocks.Text=info.Stocks.ToString();

			ProductPic1.SetProductPic(info);
			KeywordType.FieldValue=info.Keyword;
			Producer.FieldValue=info.ProducerName;
			// Stored descriptions keep path placeholders. They are expanded here so links and
			// images resolve inside the editor.
			ProductExplain.Value=PathReplaceLable(info.ProductExplain);
			TxtProductIntro.Text=info.ProductIntro;
			TxtBarCode.Text=info.BarCode;
			Trademark.FieldValue=info.TrademarkName;
			ChkIsBest.Checked=info.IsBest;
			ChkIsHot.Checked=info.IsHot;
			ChkIsNew.Checked=info.IsNew;
			DropStars.SelectedValue=info.Stars.ToString();

			// With stored properties, the grid takes over per-property stock. Otherwise each
			// stored data row is copied into the single stock and alarm boxes, and the last row's
			// values remain.
			if (!string.IsNullOrEmpty(info.Properties))
			{
				SetChildProductVisible(info);
			}
			else
			{
				IList<ProductDataInfo> productDataInfoList=product.ProductDataInfoList;
				foreach(ProductDataInfo pdInfo in productDataInfoList)
				{
					TxtAlarmNum.Text=pdInfo.AlarmNum.ToString();
					TxtStocks.Text=pdInfo.Stocks.ToString();
				}
			}
		}

		/// <summary>
		/// Reverses the price encoding written by GetProductPriceInfo. PriceMember and PriceAgent
		/// use -1 for per-group prices, 0 for discount and any other value as a fixed price. For
		/// example, a PriceMember of 25 checks RadMemberPrice and shows 25.00.
		/// </summary>
		private void SetProductPrice(Product product, ProductInfo productInfo)
		{
			// The download boxes are filled only when the model has the download character, which
			// Page_Load computes before calling ModifyInitialize.
			if(m_DownloadDisplay==true)
			{
				TxtDownloadUrl.Text=productInfo.DownloadUrl;
				TxtDownloadUrlRemark.Text=productInfo.Remark;
			}
			TxtPrice.Text=productInfo.PriceInfo.Price.ToString("0.00");
			TxtPrice_Market.Text=productInfo.PriceMarket.ToString("0.00");
			// Group mode binds the repeater before SetGroupPrice runs, because that method looks
			// through the repeater's existing items.
			if (productInfo.PriceInfo.PriceMember == -1)	 //会员组价格
			{
				RadGroupPrice.Checked=true;
				RptGroupPrice.DataSource = UserGroups.GetGroupTable(GroupType.UserGroup);
				RptGroupPrice.DataBind();
				SetGroupPrice(product.ProductPriceInfoList);
				RptGroupPrice.Visible = true;
			}
			else if(productInfo.PriceInfo.PriceMember == 0)	//会员折扣
			{
				RadMemberDiscount.Checked=true;
			}
			else
			{
				RadMemberPrice.Checked=true;
				TxtPrice_Member.Text=productInfo.PriceInfo.PriceMember.ToString("0.00");
			}
			if (productInfo.PriceInfo.PriceAgent == -1)
			{
				RadAgentGroupPrice.Checked=true;
				RptAgentGroupPrice.DataSource = UserGroups.GetGroupTable(GroupType.AgentGroup);
				RptAgentGroupPrice.DataBind();
				SetAgentGroupPrice(product.ProductPriceInfoList);
				RptAgentGroupPrice.Visible = true;
			}
			else if(productInfo.PriceInfo.PriceAgent == 0)	//代理商折扣
			{
				RadAgentDiscount.Checked=true;
			}
			else
			{
				RadAgentPrice.Checked=true;
				TxtPrice_Agent.Text=productInfo.PriceInfo.PriceAgent.ToString("0.00");
			}
			
			// Wholesale and a purchase limit exclude each other. With wholesale off and a positive
			// limit, the checkbox is locked, as TxtLimitNum_TextChanged does interactively.
			if(productInfo.EnableWholesale==true)
			{
				ChkEnableWholesale.Checked=true;
				tbWholesale.Visible=true;
				TxtNumber_Wholesale1.Text=productInfo.PriceInfo.NumberWholesale1.ToString();
				TxtNumber_Wholesale2.Text=productInfo.PriceInfo.NumberWholesale2.ToString();
				TxtNumber_Wholesale3.Text=productInfo.PriceInfo.NumberWholesale3.ToString();
				TxtPrice_Wholesale1.Text=productInfo.PriceInfo.PriceWholesale1.ToString("0.00");
				TxtPrice_Wholesale2.Text=productInfo.PriceInfo.PriceWholesale2.ToString("0.00");
				TxtPrice_Wholesale3.Text=productInfo.PriceInfo.PriceWholesale3.ToString("0.00");
			}
			else if(productInfo.LimitNum>0)
			{
				ChkEnableWholesale.Enabled = false;
			}
			// When single sale is disabled, the stored dependent-product string is resolved into
			// list items through ProductCommon.GetProductList.
			if(productInfo.EnableSingleSell==false)
			{
				RadDisabledSingleSell.Checked=true;
				RadEnableSingleSell.Checked=false;
				m_DependentProductsDisplay=true;
				if(!string.IsNullOrEmpty(productInfo.DependentProducts))
				{
					LstDependentProduct.DataSource = ProductCommon.GetProductList(productInfo.DependentProducts);
					LstDependentProduct.DataBind();
				}
			}
			else
			{
				RadEnableSingleSell.Checked=true;
				RadDisabledSingleSell.Checked=false;
				m_DependentProductsDisplay=false;
			}
		}

		/// <summary>
		/// For each repeater item, reads its group id from HdnGroupID and copies in the first
		/// stored price with that id, formatted with two decimals. Items without a match keep their
		/// bound text, and a null list leaves every item untouched.
		/// </summary>
		private void SetGroupPrice(IList<ProductPriceInfo> priceInfoList)
		{
			if (priceInfoList != null)
			{
				for (int i = 0; i < this.RptGroupPrice.Items.Count; i++)
				{
					int groupId = DataConverter.CLng(((HiddenField)this.RptGroupPrice.Items[i].FindControl("HdnGroupID")).Value);
					foreach (ProductPriceInfo itemInfo in priceInfoList)
					{
						if (itemInfo.GroupId == groupId)
						{
							((TextBox)this.RptGroupPrice.Items[i].FindControl("TxtGroupPrice")).Text = itemInfo.Price.ToString("0.00");
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Agent-group twin of SetGroupPrice. It fills TxtAgentGroupPrice in the RptAgentGroupPrice
		/// items.
		/// </summary>
		private void SetAgentGroupPrice(IList<ProductPriceInfo> priceInfoList)
		{
			if (priceInfoList != null)
			{
				for (int i = 0; i < this.RptAgentGroupPrice.Items.Count; i++)
				{
					int groupId = DataConverter.CLng(((HiddenField)this.RptAgentGroupPrice.Items[i].FindControl("HdnGroupID")).Value);
					foreach (ProductPriceInfo itemInfo in priceInfoList)
					{
						if (itemInfo.GroupId == groupId)
						{
							((TextBox)this.RptAgentGroupPrice.Items[i].FindControl("TxtAgentGroupPrice")).Text = itemInfo.Price.ToString("0.00");
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Maps SalePromotionType 0 to 4 onto radios RadSalePromotionType1 to 5. Any other stored
		/// value selects the first radio. Types 2 and 4 also look up the present's name by
		/// PresentId for display, alongside its id in the hidden field.
		/// </summary>
		private void SetPresent(ProductInfo productInfo)
		{
			int promotionType = productInfo.SalePromotionType;
			switch (promotionType)
			{
				case 0:
					RadSalePromotionType1.Checked = true;
					break;
				case 1:
					RadSalePromotionType2.Checked = true;
					TxtMinNumber1.Text = productInfo.MinNumber.ToString();
					TxtPresentNumber1.Text = productInfo.PresentNumber.ToString();
					break;
				case 2:
					RadSalePromotionType3.Checked = true;
					TxtMinNumber2.Text=productInfo.MinNumber.ToString();
					TxtPresentNumber2.Text=productInfo.PresentNumber.ToString();
					TxtPresentName.Text=Present.GetPresentById(DataConverter.CLng(productInfo.PresentId)).PresentName;
					HdnPresentID.Value=productInfo.PresentId.ToString();
					break;
				case 3:
					RadSalePromotionType4.Checked = true;
					TxtPresentNumber3.Text=productInfo.PresentNumber.ToString();
					break;
				case 4:
					RadSalePromotionType5.Checked = true;
					TxtPresentNumber4.Text=productInfo.PresentNumber.ToString();
					TxtPresentName2.Text=Present.GetPresentById(DataConverter.CLng(productInfo.PresentId)).PresentName;
					HdnPresentID2.Value=productInfo.PresentId.ToString();
					break;
				default:
					RadSalePromotionType1.Checked = true;
					break;
			}
			// Experience, money and point rewards are filled whatever the promotion type.
			TxtPresentExp.Text=productInfo.PresentExp.ToString();
			TxtPresentMoney.Text=productInfo.PresentMoney.ToString("0.00");
			TxtPresentPoint.Text=productInfo.PresentPoint.ToString();
		}

		/// <summary>
		/// Builds the same column layout as InitializeChildProducts, with literal header texts and
		/// visibility taken from the stored price modes, then binds the grid.
		/// </summary>
		private void SetChildProductVisible(ProductInfo productInfo)
		{
			AddTemplateField("ChkIsValid", "CheckBox", "有效", true);
			AddTemplateField("LblProperty", "Label", "商品属性", true);
			AddTemplateField("TxtChildStocks", "TextBox", "库存数量", true);
			AddTemplateField("TxtChildAlarmNum", "TextBox", "库存报警下限", true);
			AddTemplateField("TxtPrice", "TextBox", "零售价格", true);
			bool userPriceVisible = false;
			bool groupPriceVisible = false;
			// The decision compares two-decimal strings. For example, -1 formats as "-1.00" and
			// shows the group columns, 0 formats as "0.00" and hides both, and 12.5 formats as
			// "12.50" and shows only the member price column.
			if ((productInfo.PriceInfo.PriceMember.ToString("0.00")=="0.00") || (productInfo.PriceInfo.PriceMember.ToString("0.00")=="-1.00"))
			{
				if (productInfo.PriceInfo.PriceMember.ToString("0.00") == "-1.00")
				{
					groupPriceVisible = true;
				}
			}
			else
			{
				userPriceVisible = true;
			}
			AddTemplateField("TxtUserPrice", "TextBox", "会员价格", userPriceVisible);
			IList<UserGroupsInfo> userGroupInfoList=UserGroups.GetGroupTable(GroupType.UserGroup);
			foreach(UserGroupsInfo uInfo in userGroupInfoList)
			{
				AddTemplateField("TxtGroupPrice" + uInfo.GroupId, "TextBox", uInfo.GroupName, groupPriceVisible);
			}

			bool agentPriceVisible = false;
			bool agentGroupPriceVisible = false;
			if ((productInfo.PriceInfo.PriceAgent.ToString("0.00") == "0.00") || (productInfo.PriceInfo.PriceAgent.ToString("0.00") == "-1.00"))
			{
				if (productInfo.PriceInfo.PriceAgent.ToString("0.00") == "-1.00")
				{
					agentGroupPriceVisible = true;
				}
			}
			else
			{
				agentPriceVisible = true;
			}
			AddTemplateField("TxtAgentPrice", "TextBox", "代理商价格", agentPriceVisible);

			IList<UserGroupsInfo> agentGroupInfoList=UserGroups.GetGroupTable(GroupType.AgentGroup);
			foreach (UserGroupsInfo aInfo in agentGroupInfoList)
			{
				AddTemplateField("TxtAgentGroupPrice" + aInfo.GroupId, "TextBox", aInfo.GroupName, agentGroupPriceVisible);
			}
			// The six wholesale columns follow the product's EnableWholesale flag.
			AddTemplateField("TxtNumber_Wholesale1", "TextBox", "批发数量一", productInfo.EnableWholesale);
			AddTemplateField("TxtPrice_Wholesale1", "TextBox", "批发价格一", productInfo.EnableWholesale);
			AddTemplateField("TxtNumber_Wholesale2", "TextBox", "批发数量二", productInfo.EnableWholesale);
			AddTemplateField("TxtPrice_Wholesale2", "TextBox", "批发价格二", productInfo.EnableWholesale);
			AddTemplateField("TxtNumber_Wholesale3", "TextBox", "批发数量三", productInfo.EnableWholesale);
			AddTemplateField("TxtPrice_Wholesale3", "TextBox", "批发价格三", productInfo.EnableWholesale);
			EgdvChildProductsDataBind();
		}
		#endregion

		#region "内容字段"
		/// <summary>
		/// Prepares each custom field control as it binds. The first switch applies in both modes;
		/// the second only restores stored values when modifying.
		/// </summary>
		protected void RepModel_OnItemDataBound(object sender, RepeaterItemEventArgs e)
		{
			if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
			{
				FieldControl fieldCtrl=(FieldControl)e.Item.FindControl("Field");
				FieldInfo fieldInfo = (FieldInfo)e.Item.DataItem;
				switch (fieldCtrl.ControlType)
				{
					// 关联字段 
					case FieldType.RelatedType: //关联字段特殊处理：如果所关联的栏目已删除，则此字段不显示
						// Settings[0] holds the related model id and Settings[1] a field name. If
						// that field no longer exists, the field is marked disabled and its
						// repeater item is hidden.
						int relatedModels = DataConverter.CLng(fieldInfo.Settings[0]);
						if (!Field.FieldExists(relatedModels, (fieldInfo.Settings[1])))
						{
							Field.SetDisabled(fieldInfo.FieldName, relatedModels, true);
							e.Item.Visible = false;
						}
						break;
					case FieldType.ClassType:
						// Class fields are preset to the NodeId query value.
						fieldCtrl.Value = RequestInt32("NodeId").ToString();
						break;
					case FieldType.RegionType:	//地区控件
						// A new region field takes its direction, mode, default value and required
						// flag from Settings[0] to Settings[3].
						if (m_Action == "add")
						{
							RegionType regionType = (RegionType)fieldCtrl.FindControl("DradeZo2007");
							regionType.Direction = DataConverter.CBoolean(fieldInfo.Settings[0]);
							regionType.Mode = DataConverter.CLng(fieldInfo.Settings[1]);
							regionType.FieldValue = fieldInfo.Settings[2];
							regionType.IsNeed = DataConverter.CBoolean(fieldInfo.Settings[3]);
						}
						break;
				}
				if(m_Action=="modify")
				{
					switch(fieldCtrl.ControlType)
					{
						// No value is restored for custom multiple-photo fields in modify mode;
						// the product photos themselves are loaded into MultiplePhoto1 by
						// ModifyInitialize.
						case FieldType.MultiplePhoto:
							break;
						case FieldType.File:
							FileType fileCtrl=(FileType)fieldCtrl.FindControl("DradeZo2007");
							// The file size is read from the data column whose name is held in
							// Settings[4], the same column GetDataTableFromRepeater writes when
							// Settings[3] is true.
							fileCtrl.FileSize=ContentManage.ToFieldType(contentDataTable.Rows[0][fieldInfo.Settings[4]].ToString(),fieldInfo.FieldType);
							break;
						case FieldType.ContentType:
							ContentType contentControl=(ContentType)fieldCtrl.FindControl("DradeZo2007");
							contentControl.FieldValue=ContentManage.ToFieldType(contentDataTable.Rows[0][fieldInfo.FieldName].ToString(),fieldInfo.FieldType);
							contentControl.DefaultPicurl=ContentManage.ToFieldType(contentDataTable.Rows[0]["DefaultPicurl"].ToString(),FieldType.SingleSelect);
							break;
						case FieldType.Picture:	//单图片
							// Only a top-level picture field receives the list of files already
							// linked to this product.
							if (fieldInfo.FieldLevel == 0)
							{
								PictureType picCtrl = (PictureType)fieldCtrl.FindControl("DradeZo2007");
								picCtrl.UploadFiles = Files.GetInfoFilesRelationlist(m_GeneralId, InfoFileRelation.Infos);
							}
							fieldCtrl.Value=ContentManage.ToFieldType(contentDataTable.Rows[0][fieldInfo.FieldName].ToString(),fieldInfo.FieldType);
							break;
						case FieldType.Property:
						case FieldType.ColorType:
							// Properties holds one "alias$$$value" entry per line, the format
							// GetProductInfo writes, and an alias may carry a leading '*'. For
							// example, the line "Size$$$S,M" sets "S,M" on the field whose alias
							// is Size. A field with no matching line gets an empty value.
							string[] propertiesList = m_ProductInfo.Properties.Split('\n');
							bool isExists = false;
							foreach (string itemProperties in propertiesList)
							{
								string[] valueList = itemProperties.Split(new string[] { "$$$" }, StringSplitOptions.RemoveEmptyEntries);
								if (valueList.Length == 2)
								{
									if (valueList[0] == fieldCtrl.FieldAlias || valueList[0] == ("*" + fieldCtrl.FieldAlias))
									{
										if (string.IsNullOrEmpty(valueList[1]))
										{
											break;
										}
										fieldCtrl.Value= valueList[1];
										isExists = true;
										break;
									}
								}
							}
							if (!isExists)
							{
								fieldCtrl.Value= "";
							}
							break;
						case FieldType.RegionType:
							// Joins the four stored region columns (_Country, _Province, _City,
							// _Area) into one comma-separated value. InitRegionTypeValue then
							// fills blank parts from the field's default, with mode 3 used when
							// Settings[1] does not convert.
							string valueInit = ContentManage.ToFieldType(contentDataTable.Rows[0][fieldInfo.FieldName + "_Country"].ToString() + "," + contentDataTable.Rows[0][fieldInfo.FieldName + "_Province"].ToString() + "," + contentDataTable.Rows[0][fieldInfo.FieldName + "_City"].ToString() + "," + contentDataTable.Rows[0][fieldInfo.FieldName + "_Area"].ToString(), fieldInfo.FieldType);
								valueInit = InitRegionTypeValue(valueInit, fieldInfo.Settings[2], DataConverter.CLng(fieldInfo.Settings[1],3));
							RegionType regionType = (RegionType)fieldCtrl.FindControl("DradeZo2007");
							regionType.Direction = DataConverter.CBoolean(fieldInfo.Settings[0]);
							regionType.Mode = DataConverter.CLng(fieldInfo.Settings[1]);
							regionType.FieldValue = valueInit;
							regionType.IsNeed = DataConverter.CBoolean(fieldInfo.Settings[3]);
							break;
						default:
							fieldCtrl.Value=ContentManage.ToFieldType(contentDataTable.Rows[0][fieldInfo.FieldName].ToString(),fieldInfo.FieldType);
							break;
					}
				}
			}
		}

		/// <summary>
		/// Rebinds the grid from the current property selections and shows its row only when there
		/// is at least one combination. It is called from initialisation, from every price or
		/// wholesale toggle and from OnPreRender, so rows are rebuilt several times per request.
		/// </summary>
		private void EgdvChildProductsDataBind()
		{
			IList<string> childProductList=ChildProductList();
			if (childProductList != null && childProductList.Count > 0)
			{
				EgvChildProducts.DataSource = childProductList;
				EgvChildProducts.DataBind();
				TRChildProducts.Visible = true;
			}
			else
			{
				TRChildProducts.Visible = false;
			}
		}

		/// <summary>
		/// Collects the non-empty Properties text of every Property field in RepModel and hands the
		/// list to Product.GetProductPropertiesList. Each returned string becomes one grid row. The
		/// result is null when no Property field has a value, which EgdvChildProductsDataBind
		/// treats like an empty list.
		/// </summary>
		private IList<string> ChildProductList()
		{
			IList<string> productPropertiesList = new List<string>();
			foreach (RepeaterItem ri in this.RepModel.Items)
			{
				if (ri.ItemType == ListItemType.Item || ri.ItemType == ListItemType.AlternatingItem)
				{
					FieldControl fieldCtrl = (FieldControl)ri.FindControl("Field");
					if (fieldCtrl.ControlType == FieldType.Property)
					{
						Property property = (Property)fieldCtrl.FindControl("DradeZo2007");
						string propertyvalue = property.Properties;
						if (!string.IsNullOrEmpty(propertyvalue))
						{
							productPropertiesList.Add(propertyvalue);
						}
					}
				}
			}
			if (productPropertiesList.Count > 0)
			{
				return Bll.Shop.Product.GetProductPropertiesList(productPropertiesList);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Each row's data item is its property string, shown in LblProperty and later read back as
		/// PropertyValue when saving. Stored values are written only on the first modify load,
		/// while m_ProductInfo is set. They come from the data row at the same index, and rows past
		/// the end of the stored list stay blank.
		/// </summary>
		protected void EgdvChildProducts_RowDataBound(object sender, GridViewRowEventArgs e)
		{
			if (e.Row.RowType == DataControlRowType.DataRow)
			{
				string propertyvalue = e.Row.DataItem as string;
				CheckBox ChkIsValid = (CheckBox)e.Row.FindControl("ChkIsValid");
				Label LblProperty = (Label)e.Row.FindControl("LblProperty");
				LblProperty.Text = propertyvalue;
				if (m_Action == "modify" && m_ProductInfo != null && Page.IsPostBack == false)
				{
					int _Rowindex = e.Row.DataItemIndex;
					if (m_ProductDataInfoList.Count > _Rowindex)
					{
						ChkIsValid.Checked = m_ProductDataInfoList[_Rowindex].IsValid;
						TextBox TxtChildStocks = (TextBox)e.Row.FindControl("TxtChildStocks");
						TxtChildStocks.Text = m_ProductDataInfoList[_Rowindex].Stocks.ToString();
						TextBox TxtChildAlarmNum = (TextBox)e.Row.FindControl("TxtChildAlarmNum");
						TxtChildAlarmNum.Text = m_ProductDataInfoList[_Rowindex].AlarmNum.ToString();
						TextBox TxtPrice = (TextBox)e.Row.FindControl("TxtPrice");
						TxtPrice.Text = m_ProductDataInfoList[_Rowindex].PriceInfo.Price.ToString("0.00");
						TextBox TxtUserPrice = (TextBox)e.Row.FindControl("TxtUserPrice");
						TxtUserPrice.Text = m_ProductDataInfoList[_Rowindex].PriceInfo.PriceMember.ToString("0.00");
						TextBox TxtAgentPrice = (TextBox)e.Row.FindControl("TxtAgentPrice");
						TxtAgentPrice.Text = m_ProductDataInfoList[_Rowindex].PriceInfo.PriceAgent.ToString("0.00");
						TextBox TxtNumber_Wholesale1 = (TextBox)e.Row.FindControl("TxtNumber_Wholesale1");
						TxtNumber_Wholesale1.Text = m_ProductDataInfoList[_Rowindex].PriceInfo.NumberWholesale1.ToString();
						TextBox TxtNumber_Wholesale2 = (TextBox)e.Row.FindControl("TxtNumber_Wholesale2");
						TxtNumber_Wholesale2.Text = m_ProductDataInfoList[_Rowindex].PriceInfo.NumberWholesale2.ToString();
						TextBox TxtNumber_Wholesale3 = (TextBox)e.Row.FindControl("TxtNumber_Wholesale3");
						TxtNumber_Wholesale3.Text = m_ProductDataInfoList[_Rowindex].PriceInfo.NumberWholesale3.ToString();
						TextBox TxtPrice_Wholesale1 = (TextBox)e.Row.FindControl("TxtPrice_Wholesale1");
						TxtPrice_Wholesale1.Text = m_ProductDataInfoList[_Rowindex].PriceInfo.PriceWholesale1.ToString("0.00");
						TextBox TxtPrice_Wholesale2 = (TextBox)e.Row.FindControl("TxtPrice_Wholesale2");
						TxtPrice_Wholesale2.Text = m_ProductDataInfoList[_Rowindex].PriceInfo.PriceWholesale2.ToString("0.00");
						TextBox TxtPrice_Wholesale3 = (TextBox)e.Row.FindControl("TxtPrice_Wholesale3");
						TxtPrice_Wholesale3.Text = m_ProductDataInfoList[_Rowindex].PriceInfo.PriceWholesale3.ToString("0.00");

						// Per-property group prices are fetched only when member or agent pricing
						// is in group mode. They are keyed by product id, table name and this
						// row's property string.
						IList<ProductPriceInfo> productPriceInfoList = new List<ProductPriceInfo>();
						if (m_ProductInfo.PriceInfo.PriceMember == -1 || m_ProductInfo.PriceInfo.PriceAgent == -1)
						{
							productPriceInfoList = ProductPrice.GetProductPrice(m_ProductInfo.ProductId, m_ProductInfo.TableName, propertyvalue);
						}

						if (m_ProductInfo.PriceInfo.PriceMember == -1)
						{
							IList<UserGroupsInfo> userGroupInfoList = UserGroups.GetGroupTable(GroupType.UserGroup);
							foreach (UserGroupsInfo uInfo in userGroupInfoList)
							{
								TextBox TxtGroupPrice = (TextBox)e.Row.FindControl("TxtGroupPrice" + uInfo.GroupId);
								// A group added after the columns were built has no column, so its
								// missing box is skipped.
								if (TxtGroupPrice != null)
								{
									TxtGroupPrice.Text = GetChildGroupPrice(uInfo.GroupId, productPriceInfoList).ToString("0.00");
								}
							}
						}
						if (m_ProductInfo.PriceInfo.PriceAgent == -1) //插入代理价格
						{
							IList<UserGroupsInfo> agentGroupInfoList = UserGroups.GetGroupTable(GroupType.AgentGroup);
							foreach (UserGroupsInfo aInfo in agentGroupInfoList)
							{
								TextBox TxtAgentGroupPrice = (TextBox)e.Row.FindControl("TxtAgentGroupPrice" + aInfo.GroupId);
								if (TxtAgentGroupPrice != null)
								{
									TxtAgentGroupPrice.Text = GetChildGroupPrice(aInfo.GroupId, productPriceInfoList).ToString("0.00");
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the price of the first entry for the group, or 0 when none matches. For example,
		/// with entries for groups 3 at 9.5 and 5 at 7, group 5 gives 7 and group 8 gives 0.
		/// </summary>
		private decimal GetChildGroupPrice(int groupId, IList<ProductPriceInfo> productPriceInfoList)
		{
			foreach (ProductPriceInfo info in productPriceInfoList)
			{
				if (info.GroupId == groupId)
				{
					return info.Price;
				}
			}
			return 0;
		}

		/// <summary>
		/// A positive limit unchecks and locks wholesale, hides the tier table and the six
		/// wholesale grid columns, and rebinds. Zero or less only unlocks the checkbox and leaves
		/// its state and the table as they were.
		/// </summary>
		protected void TxtLimitNum_TextChanged(object sender, System.EventArgs e)
		{
			if (DataConverter.CLng(TxtLimitNum.Text) > 0)
			{
				ChkEnableWholesale.Checked = false;
				ChkEnableWholesale.Enabled = false;
				tbWholesale.Visible = false;
				DisplayColumns(GetGlobalDynamicPage("User_Shop_Product_DisplayColumns1"), false);
				DisplayColumns(GetGlobalDynamicPage("User_Shop_Product_DisplayColumns2"), false);
				DisplayColumns(GetGlobalDynamicPage("User_Shop_Product_DisplayColumns3"), false);
				DisplayColumns(GetGlobalDynamicPage("User_Shop_Product_DisplayColumns4"), false);
				DisplayColumns(GetGlobalDynamicPage("User_Shop_Product_DisplayColumns5"), false);
				DisplayColumns(GetGlobalDynamicPage("User_Shop_Product_DisplayColumns6"), false);
				EgdvChildProductsDataBind();
			}
			else
			{
				ChkEnableWholesale.Enabled = true;
			}
		}

		/// <summary>
		/// Group member pricing shows the repeater, bound to the cached user-group list. It hides
		/// the single member-price column and shows each group's column, found by the group name
		/// used as its header.
		/// </summary>
		protected void RadGroupPrice_CheckedChanged(object sender, System.EventArgs e)
		{
			RptGroupPrice.Visible = true;
			IList<UserGroupsInfo> userGroupInfoList = GetUserGroupInfoList(GroupType.UserGroup);
			RptGroupPrice.DataSource = userGroupInfoList;
			RptGroupPrice.DataBind();
			DisplayColumns(GetGlobalDynamicPage("User_Shop_Product_DisplayColumns7"), false);
			foreach(UserGroupsInfo info in userGroupInfoList)
			{
				DisplayColumns(info.GroupName, true);
			}
			EgdvChildProductsDataBind();
		}

		/// <summary>
		/// Discount mode hides both the member-price column and every user-group column; no price
		/// is entered for members.
		/// </summary>
		protected void RadMemberDiscount_CheckChanged(object sender, System.EventArgs e)
		{
			RptGroupPrice.Visible = false;
			IList<UserGroupsInfo> userGroupInfoList = GetUserGroupInfoList(GroupType.UserGroup);
			DisplayColumns(GetGlobalDynamicPage("User_Shop_Product_DisplayColumns8"), false);
			foreach(UserGroupsInfo info in userGroupInfoList)
			{
				DisplayColumns(info.GroupName, false);
			}
			EgdvChildProductsDataBind();
		}

		/// <summary>
		/// Fixed member pricing shows only the member-price column, hiding the repeater and the
		/// group columns.
		/// </summary>
		protected void RadMemberPrice_CheckChanged(object sender, System.EventArgs e)
		{
			RptGroupPrice.Visible = false;
			DisplayColumns(GetGlobalDynamicPage("User_Shop_Product_DisplayColumns9"), true);
			IList<UserGroupsInfo> userGroupInfoList = GetUserGroupInfoList(GroupType.UserGroup);
			foreach(UserGroupsInfo info in userGroupInfoList)
			{
				DisplayColumns(info.GroupName, false);
			}
			EgdvChildProductsDataBind();
		}

		/// <summary>
		/// Agent-side twin of RadGroupPrice_CheckedChanged, using the agent-group list and its
		/// columns.
		/// </summary>
		protected void RadAgentGroupPrice_CheckedChanged(object sender, System.EventArgs e)
		{
			IList<UserGroupsInfo> userGroupInfoList = GetUserGroupInfoList(GroupType.AgentGroup);
			RptAgentGroupPrice.Visible = true;
			RptAgentGroupPrice.DataSource = userGroupInfoList;
			RptAgentGroupPrice.DataBind();
			DisplayColumns(GetGlobalDynamicPage("User_Shop_Product_DisplayColumns10"), false);
			foreach(UserGroupsInfo info in userGroupInfoList)
			{
				DisplayColumns(info.GroupName, true);
			}
			EgdvChildProductsDataBind();
		}

		/// <summary>
		/// Agent discount hides the agent-price column and every agent-group column.
		/// </summary>
		protected void RadAgentDiscount_CheckChanged(object sender, System.EventArgs e)
		{
			RptAgentGroupPrice.Visible = false;
			DisplayColumns(GetGlobalDynamicPage("User_Shop_Product_DisplayColumns11"), false);
			IList<UserGroupsInfo> userGroupInfoList = GetUserGroupInfoList(GroupType.AgentGroup);
			foreach(UserGroupsInfo info in userGroupInfoList)
			{
				DisplayColumns(info.GroupName, false);
			}
			EgdvChildProductsDataBind();
		}

		/// <summary>
		/// Fixed agent pricing shows only the agent-price column.
		/// </summary>
		protected void RadAgentPrice_CheckChanged(object sender, System.EventArgs e)
		{
			RptAgentGroupPrice.Visible = false;
			DisplayColumns(GetGlobalDynamicPage("User_Shop_Product_DisplayColumns12"), true);
			IList<UserGroupsInfo> userGroupInfoList = GetUserGroupInfoList(GroupType.AgentGroup);
			foreach(UserGroupsInfo info in userGroupInfoList)
			{
				DisplayColumns(info.GroupName, false);
			}
			EgdvChildProductsDataBind();
		}

		/// <summary>
		/// Shows or hides the wholesale tier table and its six grid columns together, following the
		/// checkbox.
		/// </summary>
		protected void ChkEnableWholesale_CheckedChanged(object sender, System.EventArgs e)
		{
			bool isVisible = false;
			if(ChkEnableWholesale.Checked)
			{
				isVisible = true;
			}
			tbWholesale.Visible = isVisible;
			DisplayColumns(GetGlobalDynamicPage("User_Shop_Product_DisplayColumns13"), isVisible);
			DisplayColumns(GetGlobalDynamicPage("User_Shop_Product_DisplayColumns14"), isVisible);
			DisplayColumns(GetGlobalDynamicPage("User_Shop_Product_DisplayColumns15"), isVisible);
			DisplayColumns(GetGlobalDynamicPage("User_Shop_Product_DisplayColumns16"), isVisible);
			DisplayColumns(GetGlobalDynamicPage("User_Shop_Product_DisplayColumns17"), isVisible);
			DisplayColumns(GetGlobalDynamicPage("User_Shop_Product_DisplayColumns18"), isVisible);
			EgdvChildProductsDataBind();
		}

		/// <summary>
		/// Caches each group list in ViewState under a key per group type, so later postbacks reuse
		/// the list read on the first call. Anything stored in ViewState must be serializable.
		/// </summary>
		private IList<UserGroupsInfo> GetUserGroupInfoList(GroupType groupType)
		{
			IList<UserGroupsInfo> list = null;
			string key = "UserGroupInfoList";
			if (groupType == GroupType.AgentGroup)
			{
				key = "AgentGroupInfoList";
			}
			if (ViewState[key] != null)
			{
				list = ViewState[key] as List<UserGroupsInfo>;
			}
			else
			{
				list = UserGroups.GetGroupTable(groupType);
				ViewState[key] = list;
			}
			return list;
		}

		/// <summary>
		/// Sets visibility on the first column whose header text equals the given text exactly, and
		/// does nothing when none matches. Group columns use group names as headers, so when two
		/// groups share a name only the first column is reached.
		/// </summary>
		private void DisplayColumns(string headerText, bool visible)
		{
			foreach (GridViewTemplateField gvField in EgvChildProducts.Columns)
			{
				if (gvField.HeaderText == headerText)
				{
					gvField.Visible = visible;
					break;
				}
			}
		}
		#endregion
		
		#region "提交"
		/// <summary>
		/// Runs only when the page validators pass. GetProductInfo fills the main record before the
		/// field table is built.
		/// </summary>
		protected void BtnSave_Click(object sender, System.EventArgs e)
		{
			if(Page.IsValid)
			{
				Bll.Shop.Product.GetProductById(m_GeneralId);
				m_ProductPriceInfoList=new List<ProductPriceInfo>();
				ProductInfo productInfo = new ProductInfo();
				GetProductInfo(productInfo);
				DataTable dataTable=GetDataTableFromRepeater();
				productInfo.Fields=ContentManage.GetNewContentData(dataTable);

				// Group prices are read before GetProductDataInfoList runs, because that method
				// uses the ViewState GroupPrice and AgentGroupPrice values written here as
				// fallbacks.
				if (RadGroupPrice.Checked || RadAgentGroupPrice.Checked)
				{
					GetPriceInfoList();
				}
				IList<ProductDataInfo> list=new List<ProductDataInfo>();
				// Without properties the product gets one data row from the main stock and alarm
				// boxes; otherwise there is one row per grid row.
				if (string.IsNullOrEmpty(productInfo.Properties))
				{
					ProductDataInfo pdInfo = new ProductDataInfo();
					pdInfo.Stocks = DataConverter.CLng(TxtStocks.Text);
					pdInfo.AlarmNum = DataConverter.CLng(TxtAlarmNum.Text);
					list.Add(pdInfo);
				}
				else
				{
					list = GetProductDataInfoList();
				}
				if (m_Action == "modify")
				{
					if (Bll.Shop.Product.Update(m_GeneralId, productInfo, list, m_ProductPriceInfoList))
					{
						Keywords.AddKeywordsToTable(dataTable, KeywordType.FieldValue);
						AddFilePaths(m_GeneralId, productInfo);
						WriteUserSuccessMsg(GetGlobalDynamicPage("User_Shop_Product_ModifySuccess"), "../Shop/ProductManage.aspx?NodeID=" + m_NodeId);
					}
					else
					{
						WriteUserErrMsg(GetGlobalDynamicPage("User_Shop_Product_ModifyFailure"));
					}
				}
				else
				{
					if(Bll.Shop.Product.Add(m_ModelId, productInfo, list, m_ProductPriceInfoList))
					{
						Keywords.AddKeywordsToTable(dataTable, KeywordType.FieldValue);
						// A new product's id is read from the generalId row of productInfo.Fields,
						// which GetGeneralId expects to exist once Add succeeds.
						AddFilePaths(GetGeneralId(productInfo.Fields), productInfo);
						WriteUserSuccessMsg(GetGlobalDynamicPage("User_Shop_Product_AddSuccess"), "../Shop/ProductManage.aspx?NodeID=" + m_NodeId);
					}
					else
					{
						WriteUserErrMsg(GetGlobalDynamicPage("User_Shop_Product_AddFailure"));
					}
				}
			}
		}


		/// <summary>
		/// Appends one path to m_FilePaths with a comma separator. For example, "" then "a.jpg"
		/// gives "a.jpg", and adding "b.jpg" gives "a.jpg,b.jpg".
		/// </summary>
		private void AddFilePath(string filePath)
		{
			if (string.IsNullOrEmpty(m_FilePaths))
			{
				m_FilePaths = filePath;
			}
			else
			{
				m_FilePaths = m_FilePaths + "," + filePath;
			}
		}

		/// <summary>
		/// Adds the main picture, the thumbnail and paths found in the description to whatever
		/// GetDataTableFromRepeater already gathered, then links them to the product. A list
		/// containing a comma is split into an array with empty entries removed; otherwise the
		/// single string is passed.
		/// </summary>
		private void AddFilePaths(int generalId, ProductInfo productInfo)
		{
			if (!string.IsNullOrEmpty(productInfo.ProductPic))
			{
				AddFilePath(productInfo.ProductPic);
			}
			if (!string.IsNullOrEmpty(productInfo.ProductThumb))
			{
				AddFilePath(productInfo.ProductThumb);
			}
			if (!string.IsNullOrEmpty(productInfo.ProductExplain))
			{
				m_FilePaths = Files.GetEditorInfoPath(productInfo.ProductExplain, m_FilePaths);
			}
			if (!string.IsNullOrEmpty(m_FilePaths))
			{
				if (m_FilePaths.IndexOf(',') > 0)
				{
					string[] m_FilePathList = m_FilePaths.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
					Files.AddInfoFilesRelation(generalId, InfoFileRelation.Infos, m_FilePathList, m_Action);
				}
				else
				{
					Files.AddInfoFilesRelation(generalId, InfoFileRelation.Infos, m_FilePaths, m_Action);
				}
			}
		}

		/// <summary>
		/// Copies the form into productInfo. Price and promotion data are read first, then
		/// properties, identity, stock and display fields.
		/// </summary>
		private void GetProductInfo(ProductInfo productInfo)
		{
			GetProductPriceInfo(productInfo);
			GetPresentInfo(productInfo);

			// Properties is rebuilt as "alias$$$value" entries joined by newlines, one per
			// non-empty Property field. This is the format RepModel_OnItemDataBound parses when
			// the product is loaded again.
			productInfo.Properties = "";
			foreach (RepeaterItem ri in RepModel.Items)
			{
				if (ri.ItemType == ListItemType.Item || ri.ItemType == ListItemType.AlternatingItem)
				{
					FieldControl fieldCtrl = (FieldControl)ri.FindControl("Field");
					if (fieldCtrl.ControlType == FieldType.Property)
					{
						Property property = (Property)fieldCtrl.FindControl("DradeZo2007");
						string propertyvalue = property.Properties;
						if (!string.IsNullOrEmpty(propertyvalue))
						{
							if (string.IsNullOrEmpty(productInfo.Properties))
							{
								productInfo.Properties = property.FieldAlias + "$$$" + propertyvalue;
							}
							else
							{
								productInfo.Properties = productInfo.Properties + "\n" + property.FieldAlias + "$$$" + propertyvalue;
							}
						}
					}
				}
			}
			productInfo.ProductName = TxtProductName.Text;
			productInfo.ServiceTerm = DataConverter.CLng(TxtServiceTerm.Text);
			productInfo.ServiceTermUnit = (ServiceTermUnit)DataConverter.CLng(DropServiceTermUnit.SelectedValue);
			productInfo.StocksProject = (StocksProject)DataConverter.CLng(RadlStocksProject.SelectedValue);
			productInfo.EnableBuyWhenOutofstock = ChkEnableBuyWhenOutofstock.Checked;
			productInfo.ProductType = (ProductType)DataConverter.CLng(RadlProductType.SelectedValue);
			productInfo.LimitNum = DataConverter.CLng(TxtLimitNum.Text);
			productInfo.Weight = DataConverter.CDouble(TxtWeight.Text);
			productInfo.Unit = ProductUnitPick.ProductUnit;
			// A new product's number is always checked for duplicates, but a modified one only
			// when it differs from the number stored in ViewState at load time.
			bool _ValidateNum=true;
			if(m_Action=="modify")
			{
				_ValidateNum=(ViewState["OldProductNum"].ToString()!=ProductNumber1.ProductNum);
			}
			if(_ValidateNum && Bll.Shop.Product.IsExistSameProductNum(ProductNumber1.ProductNum))
			{
				WriteErrMsg(GetGlobalDynamicPage("User_Shop_Product_ProductNumErr"));
			}
			productInfo.ProductNum = ProductNumber1.ProductNum;
			productInfo.IncludeTax = TaxRateTypeSetting.TaxRate;
			productInfo.TaxRate =DataConverter.CDouble(TxtTaxRate.Text);
			productInfo.DownloadUrl=TxtDownloadUrl.Text;
			productInfo.Remark=TxtDownloadUrlRemark.Text;
			ProductPic1.GetProductPic(productInfo);
			productInfo.MultiplePhoto = MultiplePhoto1.PhotoPathList;
			productInfo.Keyword=KeywordType.FieldValue;
			productInfo.ProducerName=Producer.FieldValue;
			// The description is converted back to path placeholders, then passed through
			// StringHelper.RemoveXss, before it is stored.
			productInfo.ProductExplain=StringHelper.RemoveXss(PathLableReplace(ProductExplain.Value));
			productInfo.ProductIntro=TxtProductIntro.Text;
			productInfo.BarCode=TxtBarCode.Text;
			productInfo.TrademarkName=Trademark.FieldValue;
			productInfo.IsBest=ChkIsBest.Checked;
			productInfo.IsHot=ChkIsHot.Checked;
			productInfo.IsNew=ChkIsNew.Checked;
			productInfo.Stars = DataConverter.CLng(DropStars.SelectedValue);
			productInfo.EnableSale=ChkEnableSale.Checked;
		}

		/// <summary>
		/// Encodes each price mode into one field: member or agent price becomes 0 for discount, -1
		/// for per-group prices or the typed amount for a fixed price. Wholesale tiers are copied
		/// only while wholesale is checked; otherwise productInfo keeps its default tier values.
		/// </summary>
		private void GetProductPriceInfo(ProductInfo productInfo)
		{
			productInfo.PriceInfo.Price = DataConverter.CDecimal(TxtPrice.Text);
			productInfo.PriceMarket = DataConverter.CDecimal(TxtPrice_Market.Text);
			if (RadMemberDiscount.Checked == true)
			{
				productInfo.PriceInfo.PriceMember = 0;
			}
			if (RadMemberPrice.Checked == true)
			{
				productInfo.PriceInfo.PriceMember = DataConverter.CDecimal(TxtPrice_Member.Text);
			}
			if (RadGroupPrice.Checked == true)
			{
				productInfo.PriceInfo.PriceMember = -1;
			}
			if (RadAgentDiscount.Checked == true)
			{
				productInfo.PriceInfo.PriceAgent = 0;
			}
			if (RadAgentPrice.Checked == true)
			{
				productInfo.PriceInfo.PriceAgent = DataConverter.CDecimal(TxtPrice_Agent.Text);
			}
			if (RadAgentGroupPrice.Checked == true)
			{
				productInfo.PriceInfo.PriceAgent = -1;
			}

			if (ChkEnableWholesale.Checked == true)
			{
				productInfo.EnableWholesale = true;
				productInfo.PriceInfo.NumberWholesale1 = DataConverter.CLng(TxtNumber_Wholesale1.Text);
				productInfo.PriceInfo.NumberWholesale2 = DataConverter.CLng(TxtNumber_Wholesale2.Text);
				productInfo.PriceInfo.NumberWholesale3 = DataConverter.CLng(TxtNumber_Wholesale3.Text);
				productInfo.PriceInfo.PriceWholesale1 = DataConverter.CDecimal(TxtPrice_Wholesale1.Text);
				productInfo.PriceInfo.PriceWholesale2 = DataConverter.CDecimal(TxtPrice_Wholesale2.Text);
				productInfo.PriceInfo.PriceWholesale3 = DataConverter.CDecimal(TxtPrice_Wholesale3.Text);
			}
			// Dependent products are stored only when single sale is disabled.
			if (RadDisabledSingleSell.Checked == true)
			{
				productInfo.EnableSingleSell = false;
				productInfo.DependentProducts=HdnDependent.Value;
			}
			else
			{
				productInfo.EnableSingleSell = true;
			}
		}

		/// <summary>
		/// Maps radios 1 to 5 onto SalePromotionType 0 to 4. Types 3 and 4 fix MinNumber at 1;
		/// types 2 and 4 also need a present id from their hidden field.
		/// </summary>
		private void GetPresentInfo(ProductInfo productInfo)
		{
			if (RadSalePromotionType1.Checked == true)
			{
				productInfo.SalePromotionType = 0;
			}
			if (RadSalePromotionType2.Checked == true)
			{
				productInfo.SalePromotionType = 1;
				productInfo.MinNumber = DataConverter.CLng(TxtMinNumber1.Text);
				productInfo.PresentNumber = DataConverter.CLng(TxtPresentNumber1.Text);
			}
			if (RadSalePromotionType3.Checked == true)
			{
				if (string.IsNullOrEmpty(HdnPresentID.Value))
				{
					WriteErrMsg(GetGlobalDynamicPage("User_Shop_Product_HdnPresentID"));
				}
				productInfo.SalePromotionType = 2;
				productInfo.MinNumber = DataConverter.CLng(TxtMinNumber2.Text);
				productInfo.PresentNumber = DataConverter.CLng(TxtPresentNumber2.Text);
				productInfo.PresentId = DataConverter.CLng(HdnPresentID.Value);
			}
			if (RadSalePromotionType4.Checked == true)
			{
				productInfo.SalePromotionType = 3;
				productInfo.MinNumber = 1;
				productInfo.PresentNumber = DataConverter.CLng(TxtPresentNumber3.Text);
			}
			if (RadSalePromotionType5.Checked == true)
			{
				if (string.IsNullOrEmpty(HdnPresentID2.Value))
				{
					WriteErrMsg(GetGlobalDynamicPage("User_Shop_Product_HdnPresentID2"));
				}
				productInfo.SalePromotionType = 4;
				productInfo.MinNumber = 1;
				productInfo.PresentNumber = DataConverter.CLng(TxtPresentNumber4.Text);
				productInfo.PresentId = DataConverter.CLng(HdnPresentID2.Value);
			}
			// Both counts are raised to at least 1, so a 0 typed for a plain-discount product is
			// stored as 1.
			if (productInfo.MinNumber < 1)
			{
				productInfo.MinNumber = 1;
			}
			if (productInfo.PresentNumber < 1)
			{
				productInfo.PresentNumber = 1;
			}
			productInfo.PresentExp = DataConverter.CLng(TxtPresentExp.Text);
			productInfo.PresentMoney = DataConverter.CDecimal(TxtPresentMoney.Text);
			productInfo.PresentPoint = DataConverter.CLng(TxtPresentPoint.Text);
		}

		/// <summary>
		/// Builds the rows handed to ContentManage.GetNewContentData, with name, value, type and
		/// level as string columns. It also gathers local file paths into m_FilePaths as it goes.
		/// Repeater.Items holds only data items, so no item-type filter is needed here.
		/// </summary>
		private DataTable GetDataTableFromRepeater()
		{		
			DataTable m_DataTable=new DataTable();
			m_DataTable.Columns.Add("FieldName");
			m_DataTable.Columns.Add("FieldValue");
			m_DataTable.Columns.Add("FieldType");
			m_DataTable.Columns.Add("FieldLevel");

			foreach(RepeaterItem ri in RepModel.Items)
			{
				FieldControl fieldCtrl=(FieldControl)ri.FindControl("Field");
				switch(fieldCtrl.ControlType)
				{
					case FieldType.ContentType:
						ContentType contentFieldCtrl=(ContentType)fieldCtrl.FindControl("DradeZo2007");
						AddNewRows(m_DataTable,fieldCtrl.FieldName,StringHelper.RemoveXss(contentFieldCtrl.FieldValue),fieldCtrl.ControlType,fieldCtrl.FieldLevel);
						if (!string.IsNullOrEmpty(contentFieldCtrl.FieldValue))
						{
							m_FilePaths = Files.GetEditorInfoPath(contentFieldCtrl.FieldValue, m_FilePaths);
						}
						break;
					case FieldType.Picture:		
						PictureType picFieldCtrl=(PictureType)fieldCtrl.FindControl("DradeZo2007");
						AddNewRows(m_DataTable,fieldCtrl.FieldName,picFieldCtrl.FieldValue,fieldCtrl.ControlType,fieldCtrl.FieldLevel);
						// A picture field links its files only when it has more than seven
						// settings and Settings[7] is true. Several '|'-separated uploads are each
						// added; otherwise the field value itself is added.
						if(fieldCtrl.Settings.Count>7 && DataConverter.CBoolean(fieldCtrl.Settings[7]))
						{
							if(picFieldCtrl.UploadFiles.IndexOf('|')>0)
							{
								string[] picFilePathList=picFieldCtrl.UploadFiles.Split('|');
								foreach(string FilePath in picFilePathList)
								{
									AddFilePath(FilePath);
								}
							}
							else
							{
								AddFilePath(picFieldCtrl.FieldValue);
							}
						}
						break;
					case FieldType.File	:
						FileType fileCtrl=(FileType)fieldCtrl.FindControl("DradeZo2007");
						AddNewRows(m_DataTable,fieldCtrl.FieldName,fileCtrl.FieldValue,fieldCtrl.ControlType,fieldCtrl.FieldLevel);
						// A file value is a "$$$"-separated list of entries whose second '|'-part
						// is the path. A path is linked when it starts with '/' or has no "://"
						// after its first character, so absolute web addresses are left out.
						string[] arrFileValue=fileCtrl.FieldValue.Split(new string[] {"$$$"},StringSplitOptions.RemoveEmptyEntries);
						string strPath="";
						foreach(string strTemp in arrFileValue)
						{
							string[] strTemp1=strTemp.Split('|');
							strPath = DradeZo.Framework.Common.DataSecurity.UrlEncode(strTemp1[1],true);
							if(strPath.Substring(0,1) == "/" || strPath.IndexOf("://", StringComparison.Ordinal)<=0)
							{
								AddFilePath(strPath);
							}
						}
						// When Settings[3] is true the file size is also saved, in the column
						// named by Settings[4], which the modify path reads back.
						if(DataConverter.CBoolean(fieldCtrl.Settings[3]))
						{
							AddNewRows(m_DataTable,fieldCtrl.Settings[4],fileCtrl.FileSize,fieldCtrl.ControlType,fieldCtrl.FieldLevel);
						}
						break;
					case FieldType.MultiplePhoto:
						MultiplePhotoType multiplePhotoCtrl=(MultiplePhotoType)fieldCtrl.FindControl("DradeZo2007");
						AddNewRows(m_DataTable,fieldCtrl.FieldName,multiplePhotoCtrl.FieldValue,fieldCtrl.ControlType,fieldCtrl.FieldLevel);
						string[] arrPhotoValue=multiplePhotoCtrl.FieldValue.Split(new string[] {"$$$"},StringSplitOptions.RemoveEmptyEntries);
						string photoPath="";
						foreach(string strTemp in arrPhotoValue)
						{
							string[] strTemp2=strTemp.Split('|');
							photoPath = DradeZo.Framework.Common.DataSecurity.UrlEncode(strTemp2[1]);
							if(photoPath.Substring(0,1) == "/" || photoPath.IndexOf("://", StringComparison.Ordinal)<=0)
							{
								AddFilePath(photoPath);
							}
						}
						break;
					case FieldType.DateTime:
					case FieldType.RegionType:
						AddNewRows(m_DataTable,fieldCtrl.FieldName,fieldCtrl.Value,fieldCtrl.ControlType,fieldCtrl.FieldLevel);
						break;
					case FieldType.Number:
						AddNewRows(m_DataTable,fieldCtrl.FieldName,fieldCtrl.Value,fieldCtrl.ControlType,fieldCtrl.FieldLevel);
						break;
					case FieldType.ClassType:
					case FieldType.RelatedType:		
					case FieldType.DownType:
					case FieldType.SingleSelect:
					case FieldType.MultiSelect:
						AddNewRows(m_DataTable,fieldCtrl.FieldName,fieldCtrl.Value,fieldCtrl.ControlType,fieldCtrl.FieldLevel);
						break;
					// Color and property values are not stored as fields; they travel in
					// productInfo.Properties instead.
					case FieldType.ColorType:
					case FieldType.Property:
						break;
					default:
						AddNewRows(m_DataTable,fieldCtrl.FieldName,fieldCtrl.Value,fieldCtrl.ControlType,fieldCtrl.FieldLevel);
						break;
				}
            }
			// System columns are always appended. Counters start at 0, UpdateTime is the current
			// time, and node, special, inputer, title and status come from the page controls and
			// the current user.
			AddNewRows(m_DataTable,"DayHits", "0",FieldType.Number,0);
			AddNewRows(m_DataTable,"EliteLevel", "0",FieldType.Number,0);
			AddNewRows(m_DataTable,"Hits", "0",FieldType.Number,0);
			AddNewRows(m_DataTable,"Priority", "0",FieldType.Number,0);
			AddNewRows(m_DataTable,"WeekHits", "0",FieldType.Number,0);
			AddNewRows(m_DataTable,"MonthHits", "0",FieldType.Number,0);
			AddNewRows(m_DataTable,"UpdateTime",DateTime.Now.ToString(),FieldType.DateTime,0);
			AddNewRows(m_DataTable,"SpecialId", SpecialType1.FieldValue,FieldType.Special,0);
			AddNewRows(m_DataTable,"InfoId",NodeType1.InfoNodeId,FieldType.Relatednode,0);
			AddNewRows(m_DataTable,"NodeId",NodeType1.FieldValue,FieldType.ClassType,0);
			AddNewRows(m_DataTable,"Inputer",PEContext.Current.User.UserName,FieldType.SingleSelect,0);
			AddNewRows(m_DataTable,"Title",TxtProductName.Text,FieldType.Title,0);
			AddNewRows(m_DataTable,"Status","99",FieldType.Status,0);
			return m_DataTable;
		}

		/// <summary>
		/// Appends one name, value, type and level row to a table laid out by
		/// GetDataTableFromRepeater.
		/// </summary>
		private void AddNewRows(DataTable dataTable,string fieldName,string fieldValue,FieldType fieldType,int fieldLevel)
		{
			DataRow drow=dataTable.NewRow();
			drow["FieldName"]=fieldName;
			drow["FieldValue"]=fieldValue;
			drow["FieldType"]=fieldType;
			drow["FieldLevel"]=fieldLevel;
			dataTable.Rows.Add(drow);
		}
		#endregion
		
		#region "环境变量"
		/// <summary>
		/// Expands the application-path and upload-directory placeholders in stored text, matching
		/// them case-insensitively, into the site's current virtual path and upload directory.
		/// </summary>
		private string PathReplaceLable(string content)
		{
			string str = content;
			string pattern = "{PE\\.SiteConfig\\.ApplicationPath\\/}";
			MatchCollection matches = Regex.Matches(str, pattern, RegexOptions.IgnoreCase);
			foreach (Match match in matches)
			{
				str = str.Replace(match.Value, SiteConfig.SiteInfo.VirtualPath);
			}

			pattern = "{PE\\.SiteConfig\\.uploaddir\\/}";
			matches = Regex.Matches(str, pattern, RegexOptions.IgnoreCase);
			foreach (Match match in matches)
			{
				str = str.Replace(match.Value, SiteConfig.SiteOption.UploadDir);
			}
			return str;
		}

		/// <summary>
		/// Inverse of PathReplaceLable, used before saving. The upload directory is replaced first,
		/// so that a virtual path contained in it cannot break that match. A virtual path of "/" is
		/// skipped, since replacing it would turn every slash into a placeholder.
		/// </summary>
		private string PathLableReplace(string content)
		{
			content = content.Replace(SiteConfig.SiteOption.UploadDir, "{PE.SiteConfig.uploaddir/}");
			if (string.CompareOrdinal(SiteConfig.SiteInfo.VirtualPath, "/") != 0)
			{
				content = content.Replace(SiteConfig.SiteInfo.VirtualPath, "{PE.SiteConfig.ApplicationPath/}");
			}
			return content;
		}
		#endregion

		#region "价格"
		/// <summary>
		/// Builds product-level group prices with no property value, one entry for each repeater
		/// box that is not empty. Each price is also kept in ViewState as GroupPrice{id} or
		/// AgentGroupPrice{id}, where GetProductDataInfoList finds it as the fallback for blank
		/// grid cells.
		/// </summary>
		private void GetPriceInfoList()
		{
			if (RadGroupPrice.Checked)
			{
				foreach (RepeaterItem ri in RptGroupPrice.Items)
				{
					ProductPriceInfo priceInfo = new ProductPriceInfo();
					TextBox txtGroupPrice = (TextBox)ri.FindControl("TxtGroupPrice");
					HiddenField hdnGroupId = (HiddenField)ri.FindControl("HdnGroupID");
					if (!string.IsNullOrEmpty(txtGroupPrice.Text))
					{
						priceInfo.Price = DataConverter.CDecimal(txtGroupPrice.Text);
						priceInfo.GroupId = DataConverter.CLng(hdnGroupId.Value);
						m_ProductPriceInfoList.Add(priceInfo);
						ViewState["GroupPrice" + priceInfo.GroupId] = priceInfo.Price;
					}
				}
			}
			if (RadAgentGroupPrice.Checked)
			{
				foreach (RepeaterItem ri in RptAgentGroupPrice.Items)
				{
					ProductPriceInfo priceInfo = new ProductPriceInfo();
					TextBox txtAgentGroupPrice = (TextBox)ri.FindControl("TxtAgentGroupPrice");
					HiddenField hdnGroupId = (HiddenField)ri.FindControl("HdnGroupID");
					if (!string.IsNullOrEmpty(txtAgentGroupPrice.Text))
					{
						priceInfo.Price = DataConverter.CDecimal(txtAgentGroupPrice.Text);
						priceInfo.GroupId = DataConverter.CLng(hdnGroupId.Value);
						m_ProductPriceInfoList.Add(priceInfo);
						ViewState["AgentGroupPrice" + priceInfo.GroupId] = priceInfo.Price;
					}
				}
			}
		}

		/// <summary>
		/// Creates one ProductDataInfo per grid row. Each cell is converted with -1 as the
		/// fallback, and a negative result takes the matching product-level box. For example, a
		/// stock cell of 5 keeps 5, while a cell that converts to -1 takes TxtStocks.
		/// </summary>
		private IList<ProductDataInfo> GetProductDataInfoList()
		{
			IList<ProductDataInfo> list = new List<ProductDataInfo>();
			for (int i = 0; i < EgvChildProducts.Rows.Count; i++)
			{
				GridViewRow row = EgvChildProducts.Rows[i];
				if (row.RowType == DataControlRowType.DataRow)
				{
					ProductDataInfo pdInfo = new ProductDataInfo();
					pdInfo.PropertyValue = ((Label)row.FindControl("LblProperty")).Text;
					pdInfo.IsValid = ((CheckBox)row.FindControl("ChkIsValid")).Checked;
					int stocks = DataConverter.CLng(((TextBox)row.FindControl("TxtChildStocks")).Text, -1);
					if (stocks >= 0)
					{
						pdInfo.Stocks = stocks;
					}
					else
					{
						pdInfo.Stocks = DataConverter.CLng(TxtStocks.Text);
					}
					int alarmNum = DataConverter.CLng(((TextBox)row.FindControl("TxtChildAlarmNum")).Text, -1);
					if (alarmNum >= 0)
					{
						pdInfo.AlarmNum = alarmNum;
					}
					else
					{
						pdInfo.AlarmNum = DataConverter.CLng(TxtAlarmNum.Text);
					}
					decimal price = DataConverter.CDecimal(((TextBox)row.FindControl("TxtPrice")).Text, -1);
					if (price >= 0)
					{
						pdInfo.PriceInfo.Price = price;
					}
					else
					{
						pdInfo.PriceInfo.Price = DataConverter.CDecimal(TxtPrice.Text);
					}
					// The price-mode encoding matches GetProductPriceInfo, so each row uses the
					// same 0 and -1 markers as the main record.
					if (RadMemberDiscount.Checked)
					{
						pdInfo.PriceInfo.PriceMember = 0;
					}
					if (RadMemberPrice.Checked)
					{
						decimal priceMember = DataConverter.CDecimal(((TextBox)row.FindControl("TxtUserPrice")).Text, -1);
						if (priceMember >= 0)
						{
							pdInfo.PriceInfo.PriceMember = priceMember;
						}
						else
						{
							pdInfo.PriceInfo.PriceMember = DataConverter.CDecimal(TxtPrice_Member.Text);
						}
					}
					if (RadGroupPrice.Checked)
					{
						pdInfo.PriceInfo.PriceMember = -1;
					}
					if (RadAgentDiscount.Checked)
					{
						pdInfo.PriceInfo.PriceAgent = 0;
					}
					if (RadAgentPrice.Checked)
					{
						decimal priceAgent = DataConverter.CDecimal(((TextBox)row.FindControl("TxtAgentPrice")).Text, -1);
						if (priceAgent >= 0)
						{
							pdInfo.PriceInfo.PriceAgent = priceAgent;
						}
						else
						{
							pdInfo.PriceInfo.PriceAgent = DataConverter.CDecimal(TxtPrice_Agent.Text);
						}
					}
					if (RadAgentGroupPrice.Checked)
					{
						pdInfo.PriceInfo.PriceAgent = -1;
					}
					if (ChkEnableWholesale.Checked)
					{
						GetWholesale(i, pdInfo);
					}
					list.Add(pdInfo);

					// Per-group prices for this row are tagged with the row's property string. A
					// blank cell falls back to the product-level price stored in ViewState by
					// GetPriceInfoList.
					if (RadGroupPrice.Checked)
					{
						IList<UserGroupsInfo> userGroupInfoList = UserGroups.GetGroupTable(GroupType.UserGroup);
						foreach (UserGroupsInfo uInfo in userGroupInfoList)
						{
							ProductPriceInfo priceInfo = new ProductPriceInfo();
							TextBox txtGroupPrice = (TextBox)row.FindControl("TxtGroupPrice" + uInfo.GroupId);
							if (txtGroupPrice != null)
							{
								decimal groupPrice = DataConverter.CDecimal(txtGroupPrice.Text, -1);
								if (groupPrice >= 0)
								{
									priceInfo.Price = groupPrice;
								}
								else
								{
									priceInfo.Price = DataConverter.CDecimal(ViewState["GroupPrice" + uInfo.GroupId]);
								}
								priceInfo.GroupId = uInfo.GroupId;
								priceInfo.PropertyValue = pdInfo.PropertyValue;
								m_ProductPriceInfoList.Add(priceInfo);
							}
						}
					}
					if (RadAgentGroupPrice.Checked)
					{
						IList<UserGroupsInfo> agentGroupInfoList = UserGroups.GetGroupTable(GroupType.AgentGroup);
						foreach (UserGroupsInfo aInfo in agentGroupInfoList)
						{
							ProductPriceInfo priceInfo = new ProductPriceInfo();
							TextBox txtAgentGroupPrice = (TextBox)row.FindControl("TxtAgentGroupPrice" + aInfo.GroupId);
							if (txtAgentGroupPrice != null)
							{
								decimal agentGroupPrice = DataConverter.CDecimal(txtAgentGroupPrice.Text, -1);
								if (agentGroupPrice >= 0)
								{
									priceInfo.Price = agentGroupPrice;
								}
								else
								{
									priceInfo.Price = DataConverter.CDecimal(ViewState["AgentGroupPrice" + aInfo.GroupId]);
								}
								priceInfo.GroupId = aInfo.GroupId;
								priceInfo.PropertyValue = pdInfo.PropertyValue;
								m_ProductPriceInfoList.Add(priceInfo);
							}
						}
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Fills the three wholesale prices and quantities for one grid row. Each falls back to the
		/// product-level tier box when the row cell converts to a negative value.
		/// </summary>
		private void GetWholesale(int rowIndex, ProductDataInfo productDataInfo)
		{
			GridViewRow row = EgvChildProducts.Rows[rowIndex];
			decimal priceWholesale1 = DataConverter.CDecimal(((TextBox)row.FindControl("TxtPrice_Wholesale1")).Text, -1);
			if (priceWholesale1 >= 0)
			{
				productDataInfo.PriceInfo.PriceWholesale1 = priceWholesale1;
			}
			else
			{
				productDataInfo.PriceInfo.PriceWholesale1 = DataConverter.CDecimal(TxtPrice_Wholesale1.Text);
			}
			decimal priceWholesale2 = DataConverter.CDecimal(((TextBox)row.FindControl("TxtPrice_Wholesale2")).Text, -1);
			if (priceWholesale2 >= 0)
			{
				productDataInfo.PriceInfo.PriceWholesale2 = priceWholesale2;
			}
			else
			{
				productDataInfo.PriceInfo.PriceWholesale2 = DataConverter.CDecimal(TxtPrice_Wholesale2.Text);
			}
			decimal priceWholesale3 = DataConverter.CDecimal(((TextBox)row.FindControl("TxtPrice_Wholesale3")).Text, -1);
			if (priceWholesale3 >= 0)
			{
				productDataInfo.PriceInfo.PriceWholesale3 = priceWholesale3;
			}
			else
			{
				productDataInfo.PriceInfo.PriceWholesale3 = DataConverter.CDecimal(TxtPrice_Wholesale3.Text);
			}
			int numberWholesale1 = DataConverter.CLng(((TextBox)row.FindControl("TxtNumber_Wholesale1")).Text, -1);
			if (numberWholesale1 >= 0)
			{
				productDataInfo.PriceInfo.NumberWholesale1 = numberWholesale1;
			}
			else
			{
				productDataInfo.PriceInfo.NumberWholesale1 = DataConverter.CLng(TxtNumber_Wholesale1.Text);
			}
			int numberWholesale2 = DataConverter.CLng(((TextBox)row.FindControl("TxtNumber_Wholesale2")).Text, -1);
			if (numberWholesale2 >= 0)
			{
				productDataInfo.PriceInfo.NumberWholesale2 = numberWholesale2;
			}
			else
			{
				productDataInfo.PriceInfo.NumberWholesale2 = DataConverter.CLng(TxtNumber_Wholesale2.Text);
			}
			int numberWholesale3 = DataConverter.CLng(((TextBox)row.FindControl("TxtNumber_Wholesale3")).Text, -1);
			if (numberWholesale3 >= 0)
			{
				productDataInfo.PriceInfo.NumberWholesale3 = numberWholesale3;
			}
			else
			{
				productDataInfo.PriceInfo.NumberWholesale3 = DataConverter.CLng(TxtNumber_Wholesale3.Text);
			}
		}
		#endregion

		#region gridview
		/// <summary>
		/// Appends one template column whose cells hold a control of the given type and id. Widths
		/// are 80, 150 and 30 pixels for TextBox, Label and CheckBox, and any other type gets no
		/// width. Visibility and header text are fixed here and later changed only through
		/// DisplayColumns.
		/// </summary>
		private void AddTemplateField(string controlId, string controlType, string headerText, bool visible)
		{
			GridViewTemplateField gtField = new GridViewTemplateField();
			gtField.HeaderText = headerText;
			gtField.Visible = visible;
			switch (controlType)
			{
				case "TextBox":
					gtField.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(80);
					gtField.ItemStyle.Width = System.Web.UI.WebControls.Unit.Pixel(80);
					break;
				case "Label":
					gtField.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(150);
					gtField.ItemStyle.Width = System.Web.UI.WebControls.Unit.Pixel(150);
					break;
				case "CheckBox":
					gtField.HeaderStyle.Width = System.Web.UI.WebControls.Unit.Pixel(30);
					gtField.ItemStyle.Width = System.Web.UI.WebControls.Unit.Pixel(30);
					break;
			}
			gtField.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
			gtField.ItemTemplate = new DradeZo.Framework.Controls.GridViewTemplate(controlId, controlType);
			EgvChildProducts.Columns.Add(gtField);
		}

		/// <summary>
		/// Finds the row whose FieldName is 'generalId', a match that DataTable.Select makes
		/// case-insensitive by default, and converts its value. When no such row exists, drs[0]
		/// throws.
		/// </summary>
		private static int GetGeneralId(DataTable dataTable)
		{
			DataRow[] drs = dataTable.Select("FieldName = 'generalId'");
			return DataConverter.CLng(drs[0]["FieldValue"].ToString());
		}
		#endregion

		/// <summary>
		/// Returns an inline style for markup rows: "display:none" to hide, or empty to leave the
		/// row shown. The enable-sale row depends on the user's SetEnableSale right. The dependent
		/// and download rows are hidden only when not in linked-info mode and their flag is false,
		/// and unknown conditions return empty.
		/// </summary>
		protected string IsShow(string condition)
		{
			string strReturn = "";
			if (condition == "DisplaySetEnableSale")
			{
				if (!PEContext.Current.User.UserInfo.UserPurview.SetEnableSale)
				{
					strReturn = "display:none";
				}
			}
			else if (m_VirtualInfo == false)
			{
				switch (condition)
				{
					case "DependentProducts":
						if (!m_DependentProductsDisplay)
						{
							strReturn = "display:none";
						}
						break;
					case "DisplayDownloadUrl":
						if (!m_DownloadDisplay)
						{
							strReturn = "display:none";
						}
						break;
				}
			}
			return strReturn;
		}

		protected void EgvChildProducts_DataBound(object sender, System.EventArgs e)
		{

		}

		/// <summary>
		/// Takes a four-part comma-separated region value. For modes 4 to 6 a blank first part is
		/// filled from the default, and in mode 6 a blank second part is too. For example, ",,,"
		/// with default "A,B" in mode 6 becomes "A,B,,". The first four parts are then rejoined, so
		/// the value needs at least four parts and, in mode 6, the default at least two.
		/// </summary>
		private string InitRegionTypeValue(string fieldValue, string defaultValue, int m_Mode)
		{
			string strValue = "";
			string[] fieldValueStr = fieldValue.Split(',');
			string[] defaultValueStr = defaultValue.Split(',');
			if (m_Mode == 6 || m_Mode == 5 || m_Mode == 4)
			{
				if (string.IsNullOrEmpty(fieldValueStr[0]))
				{
					fieldValueStr[0] = defaultValueStr[0];
				}
				if (m_Mode == 6 && string.IsNullOrEmpty(fieldValueStr[1]))
				{
					fieldValueStr[1] = defaultValueStr[1];
				}
			}
			for (int i = 0; i < 4; i++)
			{
				strValue += fieldValueStr[i] + ",";
			}
			strValue = strValue.Remove(strValue.Length - 1);
			return strValue;
		}
	}
}
