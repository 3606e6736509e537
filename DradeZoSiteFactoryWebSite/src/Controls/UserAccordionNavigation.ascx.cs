/*
 * Builds the user area's two-level accordion menu from an XML file, showing only the entries the
 * current user may see. Page_Load reads the user's purview info and agent status, loads the XML,
 * and binds each top-level TopMenu node to RptMenu. RptMenu_ItemDataBound hides top-level items
 * that fail the permission or ShowOnMenu check, then binds that node's SubMenu children to a
 * nested repeater. rptSubMenu_ItemDataBound writes each permitted sub-item as an HTML list item
 * into a Literal. Both handlers read PurviewInfo and m_IsAgent, so Page_Load must set them before
 * any DataBind runs.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;
using ModuleOptions = DradeZo.Framework.Components.ModuleOptions;

namespace DradeZo.SiteFactory.WebSite.Controls
{
	public class UserAccordionNavigation : UserNavigation
	{
		private XmlDocument xmlDoc;
		/// <summary>
		/// Lowest id among top-level items that pass the visibility check; it starts at 100, so ids
		/// 5 and 120 leave it at 5, while 120 alone leaves it at 100.
		/// </summary>
		private int minId = 100;

		protected void Page_Load(object sender, EventArgs e)
		{
			InitJavaScript();
			var userInfo = PEContext.Current.User.UserInfo;
			PurviewInfo = PEContext.Current.User.PurviewInfo;
			var userGroup = UserGroups.GetUserGroupById(userInfo.GroupId);
			m_IsAgent = userGroup.GroupType == GroupType.Agent;

			// With no purview info, an instance built with true is used, so the handlers and the
			// AddMessage case always have an object to read.
			if (PurviewInfo == null)
			{
				PurviewInfo = new UserPurviewInfo(true);
			}
			xmlDoc = new XmlDocument();
			var fileName = Utility.ServerMapPath("~/User/Common/MainMenu.xml");
			xmlDoc.Load(fileName);

			// The handler is attached before DataBind, so it runs once for each bound TopMenu
			// node.
			RptMenu.ItemDataBound += RptMenu_ItemDataBound;
			RptMenu.DataSource = xmlDoc.SelectNodes("/menu/TopMenu");
			RptMenu.DataBind();
		}

		private void RptMenu_ItemDataBound(object sender, RepeaterItemEventArgs e)
		{
			// Header, footer and separator items have no XmlNode data item, so only Item and
			// AlternatingItem rows are handled.
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				var xmlNode = (XmlNode)e.Item.DataItem;
				var lblUserMenuTitle = (Label)e.Item.FindControl("lblUserMenuTitle");
				var id = DataConverter.CLng(GetXmlNodeAttributeVaule(xmlNode, "id"));
				var navType = GetXmlNodeAttributeVaule(xmlNode, "Type");
				var checkCode = GetXmlNodeAttributeVaule(xmlNode, "CheckCode");
				var showOnMenu = GetXmlNodeAttributeVaule(xmlNode, "ShowOnMenu");

				// A failed purview check, or ShowOnMenu equal to "false" in any letter case (for
				// example "False"), hides the item and returns before minId is touched.
				if (!UserPermissions.CheckPurview(checkCode, PurviewInfo) || string.Compare(showOnMenu, "false", StringComparison.OrdinalIgnoreCase) == 0)
				{
					e.Item.Visible = false;
					return;
				}
				if (minId > id)
				{
					minId = id;
				}

				// Only "Recharge" groups depend on the point/money option; every other type always
				// passes this test.
				if (navType != "Recharge" || SiteConfig.SiteOption.EnablePointMoneyExp)
				{
					lblUserMenuTitle.Text = GetXmlNodeAttributeVaule(xmlNode, "text");
					var subMenu = (Repeater)e.Item.FindControl("RptSubMenu");
					subMenu.ItemDataBound += rptSubMenu_ItemDataBound;
					subMenu.DataSource = xmlNode.SelectNodes("SubMenu");
					subMenu.DataBind();
					// The Blog group's sub-menu is still bound before the whole item is hidden.
					if (navType == "Blog")
					{
						e.Item.Visible = false;
						return;
					}
				}
				else
				{
					e.Item.Visible = false;
				}
			}
		}

		private void rptSubMenu_ItemDataBound(object sender, RepeaterItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				var xmlNode = (XmlNode)e.Item.DataItem;
				var literal = (Literal)e.Item.FindControl("LitMenu");

				var type = GetXmlNodeAttributeVaule(xmlNode, "type");
				var menuText = GetXmlNodeAttributeVaule(xmlNode, "text");
				var checkCode = GetXmlNodeAttributeVaule(xmlNode, "CheckCode");
				var showOnMenu = GetXmlNodeAttributeVaule(xmlNode, "ShowOnMenu");

				// On a failed check the Literal's text stays unset, so this sub-item renders no
				// markup.
				if (!UserPermissions.CheckPurview(checkCode, PurviewInfo) || string.Compare(showOnMenu, "false", StringComparison.OrdinalIgnoreCase) == 0)
				{
					return;
				}
				// Links are shown by default; the cases below clear this flag when a site option,
				// agent status or purview state rules a link out.
				var linkValue = true;
				switch (type)
				{
					case "Point":
						// Replaces the resource's point word in the menu text with the site's
						// configured point name.
						menuText = menuText.Replace(Resources.DynamicPageResources.Controls_UserNavigation_Point, SiteConfig.UserConfig.PointName);
						linkValue = SiteConfig.SiteOption.EnablePointMoneyExp;
						break;

					case "Agent":
						if (!m_IsAgent)
							linkValue = false;
						break;

					case "DonatePoint":
						menuText = menuText.Replace(Resources.DynamicPageResources.Controls_UserNavigation_Point, SiteConfig.UserConfig.PointName);
						break;

					case "BuyPoint":
						menuText = menuText.Replace(Resources.DynamicPageResources.Controls_UserNavigation_Point, SiteConfig.UserConfig.PointName);
						break;

					case "AddMessage":
						if (PurviewInfo.IsNull)
							linkValue = false;
						break;

					case "Coupon":
						if (SiteConfig.ShopConfig.EnableCoupon == false)
							linkValue = false;
						break;

					case "PayPassword":
						if (SiteConfig.ShopConfig.IsPayPassword == false)
						{
							linkValue = false;
						}
						break;
				}

				if (linkValue)
				{
					var href = GetXmlNodeAttributeVaule(xmlNode, "href");
					// Relative hrefs get BasePath in front. A "javascript:" href is kept unless
					// one of the tab cases below swaps it for a page URL.
					if (!href.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase))
					{
						href = BasePath + href;
					}
					else
					{
						// Off the content tab, the first four "content" sub-items get direct page
						// URLs chosen by their position. For example, index 1 becomes BasePath +
						// "User/Contents/Index.aspx", while index 4 or later keeps its javascript
						// href.
						if (!IsContentTab())
							if (type == "content")
							{
								if (e.Item.ItemIndex == 0)
									href = BasePath + "User/Contents/Index.aspx?action=add";
								else if (e.Item.ItemIndex == 1)
									href = BasePath + "User/Contents/Index.aspx";
								else if (e.Item.ItemIndex == 2)
									href = BasePath + "User/Contents/Index.aspx?action=favorite.aspx";
								else if (e.Item.ItemIndex == 3)
									href = BasePath + "User/Contents/Index.aspx?action=CommentManage.aspx";
							}
						// The "shop" sub-items work the same way off the shop tab, mapping
						// positions 0 to 3 to shop pages.
						if (!IsShopTab())
							if (type == "shop")
							{
								switch (e.Item.ItemIndex)
								{
									case 0:
										href = BasePath + "User/Shop/Index.aspx?action=add";
										break;

									case 1:
										href = BasePath + "User/Shop/Index.aspx";
										break;

									case 2:
										href = BasePath + "User/Shop/FavoriteProduct.aspx";
										break;

									case 3:
										href = BasePath + "User/Shop/Browsing.aspx";
										break;
								}
							}
					}
					href = BaseUserControl.AppendUrl(href);
					// menuText is used both as the image's alt text and as the link text. The
					// image file name comes from the node's img attribute under User/Images/.
					literal.Text = "<li><a href=\"" + href + "\"><img align=\"absmiddle\" src=\"" + BasePath + "User/Images/" + GetXmlNodeAttributeVaule(xmlNode, "img") + "\" style=\"border: 0\" alt=\"" + menuText + "\" />&nbsp;&nbsp;" + menuText + "</a></li>";
				}
			}
		}

		private static string GetXmlNodeAttributeVaule(XmlNode xmlNode, string name)
		{
			// A null node or a missing attribute yields an empty string, so callers compare
			// against "" and never see null.
			if (xmlNode != null && xmlNode.Attributes[name] != null)
			{
				return xmlNode.Attributes[name].Value;
			}
			return string.Empty;
		}

		private bool IsContentTab()
		{
			return string.Compare(Tab, "content", StringComparison.OrdinalIgnoreCase) == 0;
		}

		private bool IsShopTab()
		{
			return string.Compare(Tab, "shop", StringComparison.OrdinalIgnoreCase) == 0;
		}
	}
}
