/*
 * Shows an admin preview of one content item, chosen by the GeneralID query value. Page_Load
 * stores that id, and InitPage loads the item's row into contentDataTable. InitPage then fills the
 * title, size and intro literals, binds the model's field list to RptContent, builds navigation
 * and previous/next links, and sets which action buttons are enabled. RptContent_ItemDataBound
 * renders each field from the same first row according to its field type. The check, modify and
 * delete handlers run on postback after Page_Load has reloaded the row, so they depend on
 * m_GeneralId and contentDataTable already being set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Web;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Contents
{
	public class SoftPreview : AdminPage
	{
		/// <summary>
		/// Every reader uses Rows[0] only; InitPage fills it on each request, before binding, the
		/// markup helpers and the click handlers read it.
		/// </summary>
		protected DataTable contentDataTable;
		private int m_GeneralId;
		protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
		protected Literal LitTitle;
		protected Literal LitSoftSize;
		protected ExtendedControls.ExtendedLiteral LitSoftIntro;
		protected Repeater RptContent;
		protected DradeZo.SiteFactory.WebSite.Controls.ContentCharge ContentCharge;
		protected DradeZo.SiteFactory.WebSite.Controls.ContentSigin ContentSigin;
		protected ExtendedControls.ExtendedNodeButton EBtnModify;
		protected ExtendedControls.ExtendedNodeButton EBtnDelete;
		protected ExtendedControls.ExtendedNodeButton EBtnCheck;
		protected Button ShowDownstageContent;
		protected HyperLink LnkGetPrevInfo;
		protected HyperLink LnkGetNextInfo;
		protected DradeZo.SiteFactory.WebSite.Controls.CommentManage CommentManage;
		/// <summary>
		/// Collects the quoted client IDs of the repeater rows in bind order, for example
		/// "id1","id2", appended by InitTabByFieldType.
		/// </summary>
		protected StringBuilder arrTrs0 = new StringBuilder();

		protected void Page_Load(object sender, EventArgs e)
		{
			// Read on every request, postbacks included, so the click handlers act on the same
			// item that was rendered.
			m_GeneralId = RequestInt32("GeneralID");
			InitPage();
		}

		private void InitPage()
		{
			// Keeps the referring URL in ViewState so it is still there on later postbacks.
			if (Request.UrlReferrer != null) ViewState["UrlReferrer"] = Request.UrlReferrer.ToString();
			contentDataTable = ContentManage.GetContentDataById(m_GeneralId);
			if (contentDataTable == null || contentDataTable.Rows.Count == 0)
			{
				WriteErrMsg("<li>指定项目不存在！</li>");
			}
			// Binding happens here, so the row has to be loaded before this call because each
			// bound item reads contentDataTable.
			InitContent();
			//设置标题
			LitTitle.Text = contentDataTable.Rows[0]["Title"].ToString().Trim();
			//设置大小
			LitSoftSize.Text = contentDataTable.Rows[0]["SoftSize"].ToString().Trim();
			//设置简介
			LitSoftIntro.Text = contentDataTable.Rows[0]["SoftIntro"].ToString().Trim();
			//设置包含的内容
			int m_NodeId = DataConverter.CLng(contentDataTable.Rows[0]["NodeId"]);
			// The node comes from the node cache by the NodeId taken from the item's row.
			NodeInfo nodeInfo = Nodes.GetCacheNodeById(m_NodeId);
			if (nodeInfo.IsNull)
			{
				WriteErrMsg("当前栏目不存在，可能被删除了请返回！");
			}
			//设置查看美化页
			CommonModelInfo info = ContentManage.GetCommonModelInfoById(m_GeneralId);
			// The front-end view button gets a client click handler with the item's public path
			// only when the stored Status text is exactly "99"; for any other status it is
			// disabled.
			if (GetValue("Status") == "99")
			{
				ShowDownstageContent.Attributes.Add("OnClick", "ShowDownstageContent('" + PagePath.GetInfoPath(info.InputTime, info.GeneralId, info.PinyinTitle, nodeInfo, nodeInfo.EnableSubDomain, string.Empty, false) + "')");
			}
			else
			{
				ShowDownstageContent.Enabled = false;
			}
			//设置具体权限
			if (!PEContext.Current.Admin.IsSuperAdmin)
			{
				bool pass = false;
				// Node ids the admin's roles may view; these are passed to the parent-node check
				// below.
				string roleNodeIds = RolePermissions.GetRoleNodeId(PEContext.Current.Admin.Roles, OperateCode.查看内容);
				// For a real node the admin must have view permission on the node itself, and the
				// parent chain then decides pass; with no node, the check is made against node -1.
				if (m_NodeId > 0)
				{
					if (!RolePermissions.AccessCheckNodePermission(OperateCode.查看内容, nodeInfo.NodeId))
						WriteErrMsg("您没有查看该信息的权限！");
					pass = RolePermissions.AccessCheckNodeParentPermission(OperateCode.查看内容, nodeInfo, roleNodeIds);
				}
				else
				{
					pass = RolePermissions.AccessCheckNodePermission(OperateCode.查看内容, -1);
				}
				// When pass is false, delete is always disabled, modify is enabled for the inputer
				// or for view rights on the item's node, and check is enabled for the inputer or
				// for audit rights; when pass is true the buttons keep their markup state.
				if (!pass)
				{
					if (info.Inputer == PEContext.Current.Admin.UserName || RolePermissions.AccessCheckNodePermission(OperateCode.查看内容, info.NodeId))
					{
						EBtnModify.Enabled = true;
					}
					else
					{
						EBtnModify.Enabled = false;
					}
					EBtnDelete.Enabled = false;
					if (info.Inputer == PEContext.Current.Admin.UserName || RolePermissions.AccessCheckNodePermission(OperateCode.审核内容, info.NodeId))
					{
						EBtnCheck.Enabled = true;
					}
					else
					{
						EBtnCheck.Enabled = false;
					}
				}
			}

			// Neighbours are looked up within the same node; each link points to that item's model
			// preview page, for example PreviewInfoFilePath + "?GeneralID=42".
			CommonModelInfo prevInfo = ContentManage.GetPrevInfo(m_NodeId, m_GeneralId);
			if (!prevInfo.IsNull)
			{
				LnkGetPrevInfo.Text = prevInfo.Title;
				LnkGetPrevInfo.NavigateUrl = ModelManager.GetModelInfoById(prevInfo.ModelId).PreviewInfoFilePath + "?GeneralID=" + prevInfo.GeneralId;
			}
			else
			{
				LnkGetPrevInfo.Text = "没有了";
			}

			CommonModelInfo nextInfo = ContentManage.GetNextInfo(m_NodeId, m_GeneralId);
			if (!nextInfo.IsNull)
			{
				LnkGetNextInfo.Text = nextInfo.Title;
				LnkGetNextInfo.NavigateUrl = ModelManager.GetModelInfoById(nextInfo.ModelId).PreviewInfoFilePath + "?GeneralID=" + nextInfo.GeneralId;
			}
			else
			{
				LnkGetNextInfo.Text = "没有了";
			}

			string nav = Nodes.ShowNodeNavigation(m_NodeId);
			if (!string.IsNullOrEmpty(nav))
			{
				// Drops the root label prefix so the breadcrumb starts at the first real node.
				this.SmpNavigator.CurrentNode = nav.Replace("根节点 >>", "");
				this.SmpNavigator.AdditionalNode = "查看内容";
			}


			// Set only on the first request; EBtnCheck_Click later reads the status chosen here
			// from CommandArgument.
			if (!Page.IsPostBack)
			{
				//判断是否有审核流程
				int workFlowId = Nodes.GetNodeWorkFlowId(m_NodeId);
				string currentRoles = PEContext.Current.Admin.Roles;
				FlowProcessInfo model = FlowProcess.GetFlowProcessByRoles(workFlowId, currentRoles);
				int passStatus = 0;
				// A super admin, or a node with workflow id -1, gets target status 99; otherwise
				// the role's flow step supplies PassActionStatus, and with no step the check
				// button is hidden and passStatus stays 0.
				if (PEContext.Current.Admin.IsSuperAdmin || workFlowId == -1)
				{
					passStatus = 99;
				}
				else
				{
					if (!model.IsNull)
					{
						passStatus = model.PassActionStatus;
					}
					else
					{
						EBtnCheck.Visible = false;
					}
				}
				// Example: target 99 with stored status 0 gives argument "99" and the approve
				// text; with stored status 99, 99 > 99 fails, so the argument is "0" and the
				// button cancels the audit.
				if (passStatus > 0 && passStatus > DataConverter.CLng(contentDataTable.Rows[0]["Status"]))
				{
					EBtnCheck.CommandArgument = passStatus.ToString();
					EBtnCheck.Text = "审核通过";
				}
				else
				{
					EBtnCheck.CommandArgument = "0";
					EBtnCheck.Text = "取消审核";
				}


			}
		}

		/// <summary>
		/// Writes the button's CommandArgument as the item's new status, so the value prepared in
		/// InitPage decides between approving and cancelling.
		/// </summary>
		protected void EBtnCheck_Click(object sender, EventArgs e)
		{
			var btn = (ExtendedControls.ExtendedNodeButton)sender;
			if (btn != null)
			{
				int m_Status = DataConverter.CLng(btn.CommandArgument);
				if (ContentManage.UpdateStatus(m_GeneralId, m_Status))
				{
					// On success, returns to the content list of the item's node.
					WriteSuccessMsg("<li>审核操作成功！</li>", "ContentManage.aspx?NodeID=" + contentDataTable.Rows[0]["NodeId"]);
				}
				else
				{
					WriteErrMsg("<li>审核操作失败！</li>");
				}
			}
		}

		protected void InitContent()
		{
			// Fields come from the item's ModelID; each one becomes a repeater item handled by
			// RptContent_ItemDataBound.
			IList<DradeZo.SiteFactory.Model.CommonModel.FieldInfo> fieldInfoList = Field.GetFieldList(
				DataConverter.CLng(contentDataTable.Rows[0]["ModelID"].ToString()), false);
			RptContent.DataSource = fieldInfoList;
			RptContent.DataBind();
		}

		/// <summary>
		/// 获取值
		/// </summary>
		/// <param name="col"></param>
		/// <returns></returns>
		protected string GetValue(string col)
		{
			// Returns the trimmed text of a column in the loaded row; the markup and the status
			// test in InitPage use it.
			return contentDataTable.Rows[0][col].ToString().Trim();
		}

		/// <summary>
		/// 获取绝对路径的值
		/// </summary>
		/// <param name="col"></param>
		/// <returns></returns>
		protected string GeturlValue(string col)
		{
			// An empty column returns the nopic image under the physical application path;
			// otherwise the value is resolved against the site's upload directory, which always
			// gets a trailing slash.
			string m_Url = DataSecurity.UrlEncode(contentDataTable.Rows[0][col].ToString());
			//处理已经删除数据的图片显示
			if (string.IsNullOrEmpty(m_Url))
			{
				return Request.PhysicalApplicationPath + @"//UploadFiles//nopic.gif";
			}
			else
			{
				string path = SiteConfig.SiteInfo.VirtualPath + VirtualPathUtility.AppendTrailingSlash(SiteConfig.UploadFilesConfig.UploadDir);
				return Utility.ConvertAbsolutePath(path, m_Url);
			}
		}

		/// <summary>
		/// 获取下载地址
		/// </summary>
		/// <param name="col"></param>
		/// <returns></returns>
		protected string GetDownloadurl(string col)
		{
			StringBuilder sb = new StringBuilder();

			// The column holds entries separated by "$$$", each in the form name|url; for example
			// "Main|files/a.zip" renders "Main：" followed by a link to BasePath + UploadDir +
			// "/files/a.zip".
			string[] arr = contentDataTable.Rows[0][col.Trim()].ToString().Split(new[] { "$$$" }, StringSplitOptions.RemoveEmptyEntries);
			string url = "";
			foreach (string s in arr)
			{
				string[] arrUrl = s.Split('|');
				sb.Append(arrUrl[0] + "：");
				url = DataSecurity.UrlEncode(arrUrl[1], true);
				// A url counts as local when it starts with "/" or has no "://" after its first
				// character; such urls are prefixed with the upload directory, and all others are
				// linked as they are.
				if (url.Substring(0, 1) == "/" || url.IndexOf("://", StringComparison.Ordinal) <= 0)
				{
					sb.Append("<a href='" + base.BasePath + SiteConfig.UploadFilesConfig.UploadDir + "/" + url + "' target='_blank'>" + url + "</a>");
				}
				else
				{
					sb.Append("<a href='" + url + "' target='_blank'>" + url + "</a>");
				}
				sb.Append("<br/>");
			}
			return sb.ToString();
		}

		protected void RptContent_ItemDataBound(object sender, RepeaterItemEventArgs e)
		{
			// Header, footer and separator items are skipped; only data rows carry a FieldInfo.
			if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				//将项绑定到各自的Tab中
				DradeZo.SiteFactory.Model.CommonModel.FieldInfo fieldInfo = e.Item.DataItem as DradeZo.SiteFactory.Model.CommonModel.FieldInfo;
				// Hides the row and records its client ID before its value is rendered.
				InitTabByFieldType(e, fieldInfo);
				//通过fieldInfo初始化各种控件

				ExtendedControls.ExtendedLiteral LitContent = e.Item.FindControl("LitContentText") as ExtendedControls.ExtendedLiteral;
				Panel PnlContent = e.Item.FindControl("PnlContent") as Panel;
				#region 初始化不同种类的控件值
				string fieldValue = "";
				if (fieldInfo.FieldType == FieldType.RegionType)
				{
					// A region is stored in four columns and joined as
					// "country,province,city,area"; Settings[1] chooses the display mode, with 3
					// passed as the fallback.
					string regionType = contentDataTable.Rows[0][fieldInfo.FieldName + "_Country"] + "," + contentDataTable.Rows[0][fieldInfo.FieldName + "_Province"] + "," + contentDataTable.Rows[0][fieldInfo.FieldName + "_City"] + "," + contentDataTable.Rows[0][fieldInfo.FieldName + "_Area"];
					fieldValue = InitRegionTypeValue(regionType, DataConverter.CLng(fieldInfo.Settings[1], 3));
				}
				else
				{
					fieldValue = contentDataTable.Rows[0][fieldInfo.FieldName].ToString();
				}
				if (fieldInfo.FieldType == FieldType.投票通道)
				{
					// Vote options are stored with '|' separators, which are turned into spaces
					// here for display.
					fieldValue = StringHelper.ReplaceDoubleChar(fieldValue, '|', ' ');
				}
				switch (fieldInfo.FieldType)
				{
					case FieldType.编辑器:
						LitContent.BeginTag = fieldValue;
						break;
					case FieldType.YesNo:
						if (DataConverter.CBoolean(fieldValue))
						{
							LitContent.Text = "是";
						}
						else
						{
							LitContent.Text = "否";
						}
						break;
					case FieldType.NodeTreeType:
						LitContent.BeginTag = Nodes.ShowNodeNavigation(DataConverter.CLng(fieldValue));

						break;
					case FieldType.内容链接:
						// A linked-content field is shown through an iframe to
						// ContentPreview.aspx, with the item id and the URL-encoded field name.
						LitContent.BeginTag = @"<iframe marginwidth='0' marginheight='0' frameborder='0' name='ContentPreview' width='650px' height='500px' src='" + "ContentPreview.aspx?GeneralID=" + m_GeneralId + "&fieldName=" + Server.UrlEncode(fieldInfo.FieldName) + "'></iframe>";
						break;
					case FieldType.SpecialType:
						Literal specialLit = new Literal();
						StringBuilder specialSB = new StringBuilder();
						if (m_GeneralId > 0)
						{
							// The item's special ids come as a comma list; each one is shown as
							// encoded "Category>>Special" on its own line.
							string specialIds = Special.GetSpecialInfoIds(m_GeneralId);
							foreach (string specialId in specialIds.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries))
							{
								SpecialInfo specialInfo = Special.GetSpecialInfoById(DataConverter.CLng(specialId));
								SpecialCategoryInfo specialCategoryInfo = Special.GetSpecialCategoryInfoById(specialInfo.SpecialCategoryId);
								specialSB.Append("\n<span>");
								specialSB.Append(DataSecurity.HtmlEncode(specialCategoryInfo.SpecialCategoryName) + ">>" + DataSecurity.HtmlEncode(specialInfo.SpecialName));
								specialSB.Append(@"<br /></span>");
							}
						}
						// With no specials at all, a placeholder line is shown instead.
						if (specialSB.Length <= 0)
							specialSB.Append("<span id='SpecialSpanId0'>无专题<br /></span>");
						LitContent.BeginTag = "<div style=\"margin: 0; padding: 0; float: left;\">" + specialSB + "</div>";
						PnlContent.Controls.Add(specialLit);
						break;
					case FieldType.GeneralTreeType:
						Literal nodeLit = new Literal();
						StringBuilder sb = new StringBuilder();
						if (m_GeneralId > 0)
						{
							// Lists navigation for every other node linked to this item, with a
							// placeholder when there are none.
							IList<CommonModelInfo> GetInfoTmpList = ContentManage.GetInfoList(m_GeneralId);
							foreach (CommonModelInfo theModel in GetInfoTmpList)
							{
								sb.Append("<span>");
								sb.Append(Nodes.ShowNodesAndRootNavigation(theModel.NodeId));
								sb.Append(@"<br /></span>");
							}
						}

						if (sb.Length <= 0)
							sb.Append("<span>无其它节点<br /></span>");
						LitContent.BeginTag = "<div style=\"margin: 0; padding: 0; float: left;\">" + sb + "</div>";
						PnlContent.Controls.Add(nodeLit);
						break;
					case FieldType.StatusType:
						// Maps the stored numeric status to its display name.
						LitContent.Text = Status.GetStatusNameByStatusCode(DataConverter.CLng(fieldValue));
						break;
					default:
						LitContent.Text = fieldValue;
						break;
				}
				#endregion
			}
		}


		protected void EBtnModify_Click(object sender, EventArgs e)
		{
			StringBuilder sb = new StringBuilder();
			// Items of a Shop model are edited on the shop product page and all others on
			// Content.aspx; both get Action, NodeID, GeneralID, ModelID and LinkType.
			if (ModelManager.GetModelInfoById(DataConverter.CLng(contentDataTable.Rows[0]["ModelID"].ToString())).ModelType == ModelType.Shop)
			{
				sb.Append("../shop/Product.aspx");
			}
			else
			{
				sb.Append("Content.aspx");
			}
			sb.Append("?Action=Modify&NodeID=");
			sb.Append(contentDataTable.Rows[0]["NodeId"]);
			sb.Append("&GeneralID=");
			sb.Append(m_GeneralId);
			sb.Append("&ModelID=");
			sb.Append(contentDataTable.Rows[0]["ModelID"]);
			sb.Append("&LinkType=");
			sb.Append(contentDataTable.Rows[0]["LinkType"]);
			BasePage.ResponseRedirect(sb.ToString());
		}

		protected void EBtnDelete_Click(object sender, EventArgs e)
		{
			// Deleting sets the item's status to -3 instead of removing the row.
			if (ContentManage.UpdateStatus(m_GeneralId, -3))
			{
				WriteSuccessMsg("<li>删除成功！</li>", "ContentManage.aspx?NodeID=" + contentDataTable.Rows[0]["NodeId"]);
			}
			else
			{
				WriteErrMsg("<li>删除失败！</li>");
			}
		}

		private void InitTabByFieldType(RepeaterItemEventArgs e, DradeZo.SiteFactory.Model.CommonModel.FieldInfo fieldInfo)
		{
			// Each field row starts hidden through an inline display:none style.
			HtmlTableRow tab = e.Item.FindControl("Tab") as HtmlTableRow;
			tab.Style.Add("display", "none");
			if (arrTrs0.Length == 0)
			{
				arrTrs0.Append("\"" + tab.ClientID + "\"");
			}
			else
			{
				arrTrs0.Append(",\"" + tab.ClientID + "\"");
			}
		}

		/// <summary>
		/// 初始化区域选择器的显示
		/// </summary>
		/// <param name="fieldValue"></param>
		/// <param name="m_Mode"></param>
		/// <returns></returns>
		private string InitRegionTypeValue(string fieldValue, int m_Mode)
		{
			//RegionValue格式为国家,省,市,区
			string[] values = fieldValue.Split(',');
			// Parts are joined with no separator; for "A,B,C,D", mode 1 gives AB, 2 ABC, 3 ABCD, 4
			// BC, 5 BCD and any other mode CD.
			if (m_Mode == 1)
			{
				return values[0] + values[1];
			}
			else if (m_Mode == 2)
			{
				return values[0] + values[1] + values[2];
			}
			else if (m_Mode == 3)
			{
				return values[0] + values[1] + values[2] + values[3];
			}
			else if (m_Mode == 4)
			{
				return values[1] + values[2];
			}
			else if (m_Mode == 5)
			{
				return values[1] + values[2] + values[3];
			}
			else
			{
				return values[2] + values[3];
			}
		}
	}
}
