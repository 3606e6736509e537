/*
 * Admin page that shows one content item chosen by the GeneralID query value, together with its
 * review, recycle, edit and previous/next controls. Page_Load reads the id and then calls
 * InitPage, which fills contentDataTable. Every later member reads the first row of that table, so
 * this must happen before anything else. InitPage sets up the tabs, the sign-in data and the
 * button states, and then binds RptContent. RptContent_ItemDataBound renders each model field and
 * records the row's client ID through InitTabByFieldType. The click handlers re-check
 * Content_Manage permission against the item's node before they change anything.
 */
namespace DradeZo.SiteFactory.WebSite.Admin.Contents
{
	using DradeZo.Framework.Common;
	using DradeZo.Framework.Components;
	using DradeZo.Framework.Controls;
	using DradeZo.SiteFactory.Bll.AccessManage;
	using DradeZo.SiteFactory.Bll.CommonModel;
	using DradeZo.SiteFactory.Bll.Contents;
	using DradeZo.SiteFactory.Enumerations;
	using DradeZo.SiteFactory.ExtendedControls;
	using DradeZo.SiteFactory.Model.CommonModel;
	using DradeZo.SiteFactory.Model.Contents;
	using DradeZo.SiteFactory.Model.WorkFlow;
	using DradeZo.SiteFactory.Web.UI;
	using DradeZo.SiteFactory.WebSite.Controls;
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Text;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;

	public class ContentView : AdminPage
	{
		/// <summary>
		/// The item's content row, loaded in InitPage by GeneralID; every member reads it through
		/// Rows[0].
		/// </summary>
		protected DataTable contentDataTable;
		/// <summary>
		/// True only when the item's model is ShoppingModel; IsShow reads it to build a style
		/// value.
		/// </summary>
		private bool m_IsEshop;
		private int m_GeneralId;
		protected ExtendedSiteMapPath SmpNavigator;
		protected HtmlTableCell TabTitle5;
		protected HtmlTableCell TabTitle6;
		protected Repeater RptContent;
		protected ContentCharge ContentCharge;
		protected Label LblSigninType;
		protected Label LblPriority;
		protected Label LblEndTime;
		protected Label LblStatus;
		protected Repeater RptSigninLog;
		protected ExtendedNodeButton EBtnModify;
		protected ExtendedNodeButton EBtnDelete;
		protected ExtendedNodeButton EBtnCheck;
		protected Button ShowDownstageContent;
		protected ExtendedNodeButton EBtnClear;
		protected ExtendedNodeButton EbtnBack;
		protected HyperLink LnkGetPrevInfo;
		protected HyperLink LnkGetNextInfo;
		protected CommentManage CommentManage;
		/// <summary>
		/// Comma-separated, quoted client IDs of field rows, such as "\"a\",\"b\"", filled while
		/// RptContent binds; arrTrs1 holds level-1 fields and arrTrs0 holds all others.
		/// </summary>
		protected StringBuilder arrTrs0 = new StringBuilder();
		protected StringBuilder arrTrs1 = new StringBuilder();

		protected string Path = "";

		protected void Page_Load(object sender, EventArgs e)
		{
			// Read first because InitPage loads the content row by this id.
			m_GeneralId = RequestInt32("GeneralID");
			InitPage();
			int nodeId = DataConverter.CLng(this.contentDataTable.Rows[0]["NodeId"]);
			// These handlers are attached on every load, which is before ASP.NET raises postback
			// click events, so the restore and clear buttons can fire.
			this.EBtnClear.Click += new EventHandler(EBtnClear_Click);
			this.EbtnBack.Click += new EventHandler(EbtnBack_Click);
			if (!PEContext.Current.Admin.IsSuperAdmin)
			{
				bool canManage = false;
				// Node ids from the admin's roles that have Content_Manage; used by the
				// parent-node permission check below.
				string roleIds = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, OperateCode.Content_Manage);
				if (nodeId > 0)
				{
					NodeInfo nodeInfo = DradeZo.SiteFactory.Bll.Contents.Nodes.GetCacheNodeById(nodeId);
					if (nodeInfo.IsNull)
					{
						this.WriteErrMsg("当前栏目不存在，可能被删除了请返回！");
					}
					if (!RolePermissions.AccessCheckNodePermission(OperateCode.Content_Check, nodeInfo.NodeId))
					{
						this.WriteErrMsg("您没有查看该信息的权限！");
					}
					canManage = RolePermissions.AccessCheckNodeParentPermission(OperateCode.Content_Manage, nodeInfo, roleIds);
				}
				else
				{
					// An item with no positive node id is checked against node -1.
					canManage = RolePermissions.AccessCheckNodePermission(OperateCode.Content_Manage, -1);
				}
				// Only disables the buttons; the click handlers still call BusinessAccessCheck
				// themselves.
				if (!canManage)
				{
					this.EBtnModify.Enabled = false;
					this.EBtnDelete.Enabled = false;
				}
			}
			// Neighbours are looked up within the same node. The link goes to the neighbour
			// model's preview page, e.g. PreviewInfoFilePath + "?GeneralID=42", and shows "没有了"
			// when there is none.
			CommonModelInfo prevModelInfo = ContentManage.GetPrevInfo(nodeId, m_GeneralId);
			if (!prevModelInfo.IsNull)
			{
				LnkGetPrevInfo.Text = prevModelInfo.Title;
				LnkGetPrevInfo.NavigateUrl = ModelManager.GetModelInfoById(prevModelInfo.ModelId).PreviewInfoFilePath + "?GeneralID=" + prevModelInfo.GeneralId;
			}
			else
			{
				LnkGetPrevInfo.Text = "没有了";
			}
			CommonModelInfo nextModelInfo = ContentManage.GetNextInfo(nodeId, m_GeneralId);
			if (!nextModelInfo.IsNull)
			{
				LnkGetNextInfo.Text = nextModelInfo.Title;
				LnkGetNextInfo.NavigateUrl = ModelManager.GetModelInfoById(nextModelInfo.ModelId).PreviewInfoFilePath + "?GeneralID=" + nextModelInfo.GeneralId;
			}
			else
			{
				LnkGetNextInfo.Text = "没有了";
			}
		}

		private void InitPage()
		{
			Path = (Page.Request.ApplicationPath.Equals("/") ? string.Empty : Page.Request.ApplicationPath);
			Path = Page.Request.Url.Scheme + "://" + Page.Request.Url.Authority + Path;

			// The referrer is stored only when the browser sent one.
			if (Request.UrlReferrer != null)
			{
				ViewState["UrlReferrer"] = Request.UrlReferrer.ToString();
			}

			contentDataTable = ContentManage.GetContentDataById(m_GeneralId);
			if (contentDataTable == null || contentDataTable.Rows.Count == 0)
			{
				this.WriteErrMsg("<li>指定项目不存在！</li>");
			}
			int nodeId = DataConverter.CLng(contentDataTable.Rows[0]["NodeId"]);

			//预览前台页面
			if (GetValue("Status") == "99")
			{
				// The preview button is enabled only when the Status column's text is exactly
				// "99"; any other value disables it.
				ShowDownstageContent.Attributes.Add("OnClick", "ShowDownstageContent('" + base.BasePath + "Item/" + m_GeneralId + ".aspx')");
			}
			else
			{
				ShowDownstageContent.Enabled = false;
			}

			ModelInfo modelInfo = ModelManager.GetModelInfoById(DataConverter.CLng(contentDataTable.Rows[0]["ModelID"].ToString()));
			// Shopping models hide TabTitle5 and skip sign-in setup. Other models hide the charge
			// and sign-in tabs according to their EnableCharge and EnableSignIn flags.
			if (modelInfo.ModelType == ModelType.ShoppingModel)
			{
				m_IsEshop = true;
				TabTitle5.Style.Add("display", "none");
			}
			else
			{
				m_IsEshop = false;
				if (!modelInfo.EnableCharge)
				{
					TabTitle5.Style.Add("display", "none");
				}
				if (!modelInfo.EnableSignIn)
				{
					TabTitle6.Style.Add("display", "none");
				}
				InitSigin(m_GeneralId, modelInfo.EnableSignIn);
			}

			// Button texts, arguments and visibility are set only on the first request; postbacks
			// keep them through view state.
			if (!Page.IsPostBack)
			{
				//初始化审核按钮

				int workFlowId = Nodes.GetNodeWorkFlowId(nodeId);
				string roles = PEContext.Current.Admin.Roles;
				FlowProcessInfo myFlowProcess = FlowProcess.GetFlowProcessByRoles(workFlowId, roles);

				int passActionStatus = 0;

				// Super admins, or nodes whose workflow id is -1, may pass the item to 99.
				// Otherwise the level comes from the admin's roles in the workflow. With no
				// matching step the check button is hidden and the level stays 0.
				if (PEContext.Current.Admin.IsSuperAdmin || (workFlowId == -1)) //如果是超级管理员或者noworkflow
				{
					passActionStatus = 99;
				}
				else if (!myFlowProcess.IsNull)
				{
					passActionStatus = myFlowProcess.PassActionStatus;
				}
				else
				{
					EBtnCheck.Visible = false;
				}

				//如果可以审核（有审核权限并且传递状态比目前状态高）
				if ((passActionStatus > 0) && (passActionStatus > DataConverter.CLng(contentDataTable.Rows[0]["Status"])))
				{
					EBtnCheck.CommandArgument = passActionStatus.ToString();
					EBtnCheck.Text = "审核通过";
				}
				else
				{
					EBtnCheck.CommandArgument = "0"; //如果已经审核通过，按钮改为取消审核。
					EBtnCheck.Text = "取消审核";
				}

				//根据当前文档状态，初始化“还原”或者修改和删除按钮。
				if (DataConverter.CLng(contentDataTable.Rows[0]["Status"]) == (int)ContentStatus.Recycle)
				{
					this.EBtnModify.Visible = false;
					this.EBtnDelete.Visible = false;
					this.EBtnCheck.Visible = false;
					this.ShowDownstageContent.Visible = false;
				}
				else
				{
					this.EbtnBack.Visible = false;
					this.EBtnClear.Visible = false;
				}
			}

			// Runs on every request, so the field repeater is rebound on postbacks as well.
			InitContent();
		}

		private void EbtnBack_Click(object sender, EventArgs e)
		{
			RolePermissions.BusinessAccessCheck(OperateCode.Content_Manage, DataConverter.CLng(contentDataTable.Rows[0]["NodeId"]));
			// Restoring from the recycle bin resets the status to 0.
			ContentManage.UpdateStatus(m_GeneralId, 0);
			this.WriteSuccessMsg("<li>还原成功！</li>", "ContentRecycle.aspx");
		}

		private void EBtnClear_Click(object sender, EventArgs e)
		{
			RolePermissions.BusinessAccessCheck(OperateCode.Content_Manage, DataConverter.CLng(contentDataTable.Rows[0]["NodeId"]));
			// This is the permanent delete for recycled items, and it takes the id as a string.
			ContentManage.Delete(m_GeneralId.ToString());
			this.WriteSuccessMsg("<li>删除成功！</li>", "ContentRecycle.aspx");
		}

		protected void EBtnCheck_Click(object sender, EventArgs e)
		{
			ExtendedNodeButton button = sender as ExtendedNodeButton;
			if (button != null)
			{
				// The argument was set in InitPage: either the pass status or "0", which cancels
				// the review.
				int passActionStatus = DataConverter.CLng(button.CommandArgument);
				if (ContentManage.UpdateStatus(m_GeneralId, passActionStatus))
				{
					this.WriteSuccessMsg("<li>审核操作成功！</li>", "ContentManage.aspx?NodeID=" + contentDataTable.Rows[0]["NodeId"].ToString());
				}
				else
				{
					this.WriteErrMsg("<li>审核操作失败！</li>");
				}
			}
		}

		protected void InitContent()
		{
			// Field definitions of the item's model; each one becomes a repeater row.
			IList<FieldInfo> lt = Field.GetFieldList(DataConverter.CLng(contentDataTable.Rows[0]["ModelID"].ToString()), false);
			RptContent.DataSource = lt;
			RptContent.DataBind();
		}

		private void InitSigin(int generalId, bool enableSignin)
		{
			if (enableSignin)
			{
				SignInContentInfo sci = SignInContent.GetSignInContentByGeneralId(generalId);
				// The labels are filled only when a sign-in record exists, but the sign-in log is
				// bound either way.
				if (!sci.IsNull)
				{
					LblSigninType.Text = BasePage.EnumToHtml<SignInType>(sci.SignInType);
					LblEndTime.Text = sci.EndTime.ToString();
					LblPriority.Text = sci.Priority.ToString();
					LblStatus.Text = BasePage.EnumToHtml<SignInStatus>(sci.Status);
				}
				RptSigninLog.DataSource = SignInLog.GetList(generalId);
				RptSigninLog.DataBind();
			}
		}

		/// <summary>
		/// Returns the text of one column of the loaded row; InitPage uses it to read Status.
		/// </summary>
		protected string GetValue(string col)
		{
			return contentDataTable.Rows[0][col].ToString();
		}

		protected void RptContent_ItemDataBound(object sender, RepeaterItemEventArgs e)
		{
			// Header, footer and separator items carry no FieldInfo, so they are skipped.
			if ((e.Item.ItemType == ListItemType.AlternatingItem) || (e.Item.ItemType == ListItemType.Item))
			{
				FieldInfo fieldInfo = e.Item.DataItem as FieldInfo;
				InitTabByFieldType(e, fieldInfo);
				ExtendedLiteral litContentText = e.Item.FindControl("LitContentText") as ExtendedLiteral;
				Panel pnlContent = e.Item.FindControl("PnlContent") as Panel;

				string strResult = "";   //表示初始化过的值
				if (fieldInfo.FieldType == FieldType.RegionCategory)
				{
					// A region field is stored in four columns with the suffixes _Country,
					// _Province, _City and _Area. They are joined with commas and then reduced by
					// the display mode in Settings[1], which defaults to 3.
					string resultArray = contentDataTable.Rows[0][fieldInfo.FieldName + "_Country"].ToString() + ',' + contentDataTable.Rows[0][fieldInfo.FieldName + "_Province"]
						.ToString() + ',' + contentDataTable.Rows[0][fieldInfo.FieldName + "_City"].ToString() + ',' + contentDataTable.Rows[0][fieldInfo.FieldName + "_Area"]
						.ToString();
					strResult = InitRegionTypeValue(resultArray, DataConverter.CLng(fieldInfo.Settings[1], 3));
				}
				else
				{
					strResult = contentDataTable.Rows[0][fieldInfo.FieldName].ToString();
				}

				switch (fieldInfo.FieldType)
				{
					case FieldType.Image:
					case FieldType.Text:
					case FieldType.TextArea:
					case FieldType.RegionCategory:
					case FieldType.Number:
					case FieldType.DataTimeType:
						litContentText.Text = strResult;
						break;

					case FieldType.Bool:
						litContentText.Text = (DataConverter.CBoolean(strResult) ? "是" : "否");
						break;

					case FieldType.EditorType:
						litContentText.BeginTag = strResult;
						break;

					case FieldType.Status:
						litContentText.Text = Status.GetStatusNameByStatusCode(DataConverter.CLng(strResult));
						break;

					case FieldType.ContentPreviewPanel:
						// Embeds ContentPreview.aspx in a 500px iframe for this item and field;
						// the field name is URL-encoded.
						litContentText.BeginTag = "<iframe marginwidth='0' marginheight='0' frameborder='0' name='ContentPreview' width='100%' height='500px' src='ContentPreview.aspx?GeneralID=" + m_GeneralId.ToString()+"&fieldName="+Server.UrlEncode(fieldInfo.FieldName)+"'></iframe>";
						break;

					case FieldType.SpecialType:
						Literal fieldSpecialLiteral = new Literal();
						StringBuilder sbSpecial = new StringBuilder();
						if (this.m_GeneralId > 0)
						{
							string specialIds = Special.GetSpecialInfoIds(m_GeneralId);

							// Special ids come as a comma list with empty entries dropped. Each id
							// is shown as "category>>special", and "无专题" is used when none are
							// shown.
							foreach (string specialId in specialIds.Split((new char[] { ',' }), StringSplitOptions.RemoveEmptyEntries))
							{
								SpecialInfo specialInfo = Special.GetSpecialInfoById(DataConverter.CLng(specialId));
								SpecialCategoryInfo specialCategory = Special.GetSpecialCategoryInfoById(specialInfo.SpecialCategoryId);
								sbSpecial.Append("\n<span>");
								sbSpecial.Append(specialCategory.SpecialCategoryName + ">>" + specialInfo.SpecialName);
								sbSpecial.Append("<br /></span>");
							}
						}
						if (sbSpecial.Length <= 0)
						{
							sbSpecial.Append("<span id='SpecialSpanId0'>" + "无专题" + "<br /></span>");
						}

						litContentText.BeginTag = "<div style=\"margin: 0; padding: 0; float: left;\">" + sbSpecial.ToString() + "</div>";

						pnlContent.Controls.Add(fieldSpecialLiteral);
						break;

					case FieldType.NodesType:
						Literal fieldNodesLiteral = new Literal();
						StringBuilder sbNodes = new StringBuilder();
						if (this.m_GeneralId > 0)
						{
							// Lists the node navigation for each entry returned for this item,
							// falling back to "无其它节点" when the list is empty.
							IList<CommonModelInfo> nodesList = ContentManage.GetInfoList(this.m_GeneralId);
							foreach (CommonModelInfo nodesInfo in nodesList)
							{
								sbNodes.Append("<span>");
								sbNodes.Append(DradeZo.SiteFactory.Bll.Contents.Nodes.ShowNodesAndRootNavigation(nodesInfo.NodeId));
								sbNodes.Append("<br /></span>");
							}
						}
						if (sbNodes.Length <= 0)
						{
							sbNodes.Append("<span>无其它节点<br /></span>");
						}
						litContentText.BeginTag = "<div style=\"margin: 0; padding: 0; float: left;\">" + sbNodes.ToString() + "</div>";

						pnlContent.Controls.Add(fieldNodesLiteral);
						break;

					default:
						litContentText.Text = strResult;
						break;
				}
			}
		}

		protected void EBtnModify_Click(object sender, EventArgs e)
		{
			RolePermissions.BusinessAccessCheck(OperateCode.Content_Manage, DataConverter.CLng(contentDataTable.Rows[0]["NodeId"]));
			StringBuilder url = new StringBuilder();
			// Shopping items open the shop product editor, other items open Content.aspx. Example:
			// "Content.aspx?Action=Modify&NodeID=5&GeneralID=42&ModelID=1&LinkType=0".
			if (ModelManager.GetModelInfoById(DataConverter.CLng(contentDataTable.Rows[0]["ModelID"].ToString())).ModelType == ModelType.ShoppingModel)
				url.Append("../shop/Product.aspx");
			else
				url.Append("Content.aspx");
			url.Append("?Action=Modify&NodeID=");
			url.Append(contentDataTable.Rows[0]["NodeId"].ToString());
			url.Append("&GeneralID=");
			url.Append(m_GeneralId.ToString());
			url.Append("&ModelID=");
			url.Append(contentDataTable.Rows[0]["ModelID"].ToString());
			url.Append("&LinkType=");
			url.Append(contentDataTable.Rows[0]["LinkType"].ToString());
			ResponseRedirect(url.ToString());
		}

		protected void EBtnDelete_Click(object sender, EventArgs e)
		{
			RolePermissions.BusinessAccessCheck(OperateCode.Content_Manage, DataConverter.CLng(contentDataTable.Rows[0]["NodeId"]));
			// This delete only moves the item to the recycle status; EBtnClear removes it for
			// good.
			if (ContentManage.UpdateStatus(m_GeneralId, (int)ContentStatus.Recycle))
			{
				this.WriteSuccessMsg("<li>删除成功！</li>", "ContentManage.aspx?NodeID=" + contentDataTable.Rows[0]["NodeId"].ToString());
			}
			else
			{
				this.WriteErrMsg("<li>删除失败！</li>");
			}
		}

		private void InitTabByFieldType(RepeaterItemEventArgs e, FieldInfo fieldInfo)
		{
			HtmlTableRow rp = (HtmlTableRow)e.Item.FindControl("Tab");

			// Level-1 field rows start hidden. For both lists, the comma is added only after the
			// first id.
			if (fieldInfo.FieldLevel == 1)
			{
				rp.Style.Add("display", "none");
				if (arrTrs1.Length == 0)
				{
					arrTrs1.Append("\"" + rp.ClientID + "\"");
				}
				else
				{
					arrTrs1.Append(",\"" + rp.ClientID + "\"");
				}
			}
			else
			{
				if (arrTrs0.Length == 0)
				{
					arrTrs0.Append("\"" + rp.ClientID + "\"");
				}
				else
				{
					arrTrs0.Append(",\"" + rp.ClientID + "\"");
				}
			}
		}

		/// <summary>
		/// Returns "display:none" for non-shop models and an empty style for shop models.
		/// </summary>
		protected string IsShow()
		{
			string returnValue = "";
			if (!m_IsEshop)
			{
				returnValue = "display:none";
			}
			return returnValue;
		}

		private string InitRegionTypeValue(string fieldValue, int m_Mode)
		{
			// Expects the four-part "country,province,city,area" string built in
			// RptContent_ItemDataBound, and joins the chosen parts with no separator. For
			// "A,B,C,D": mode 1 gives "AB", 2 gives "ABC", 3 gives "ABCD", 4 gives "BC", 5 gives
			// "BCD", and any other mode gives "CD".
			string[] myFieldValue = fieldValue.Split((new char[] { ',' }));
			if (m_Mode == 1)
			{
				return myFieldValue[0] + myFieldValue[1];
			}
			else if (m_Mode == 2)
			{
				return myFieldValue[0] + myFieldValue[1] + myFieldValue[2];
			}
			else if (m_Mode == 3)
			{
				return myFieldValue[0] + myFieldValue[1] + myFieldValue[2] + myFieldValue[3];
			}
			else if (m_Mode == 4)
			{
				return myFieldValue[1] + myFieldValue[2];
			}
			else if (m_Mode == 5)
			{
				return myFieldValue[1] + myFieldValue[2] + myFieldValue[3];
			}
			else
			{
				return myFieldValue[2] + myFieldValue[3];
			}
		}
	}
}
