/*
 * Recycle bin for product contents. Each grid row shows a node link, a shortened title, a status,
 * and the model icon. Restoring sets status code 99; deleting removes stock records and then the
 * content. The bulk buttons act on the grid's comma-separated selection. Search and list changes
 * copy their criteria into hidden fields, which post back with the form.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProductRecycle : AdminPage
    {
        /// <summary>
        /// Cache of node id to node name for this request only, so each node is looked up once
        /// while rows bind. Nodes that are not found are not cached.
        /// </summary>
        protected Dictionary<int, string> m_NodeNameDictionary = new Dictionary<int, string>();

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        #region 按钮事件

        protected void EBtnDelete_Click(object sender, EventArgs e)
        {
            // The selection is a comma-separated id list. For example, "3,7" deletes the stock
            // items for 3 and 7, and then the same string goes to ContentManage.Delete.
            string[] selectlist = EgvContentRecycle.SelectList.ToString().Split(',');

            foreach (string s in selectlist)
            {
                // Stock records are removed before, and regardless of, the content delete result
                // below.
                StockItem.Delete(DataConverter.CLng(s));
            }

            if (ContentManage.Delete(EgvContentRecycle.SelectList.ToString()))
            {
                WriteSuccessMsg("<li>彻底删除成功</li>", "ProductRecycle.aspx?NodeID=" + RequestInt32("NodeID"));
            }

            else
            {
                WriteErrMsg("<li>彻底删除失败</li>");
            }
        }

        protected void EBtnRestore_Click(object sender, EventArgs e)
        {
            // Empty entries are dropped, so a trailing comma does not yield an id.
            string[] selectlist = EgvContentRecycle.SelectList.ToString().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in selectlist)
            {
                // Each selected item gets status code 99, the same code the single-row restore
                // command uses.
                ContentManage.UpdateStatus(DataConverter.CLng(s), 99);
            }

            WriteSuccessMsg("<li>还原成功</li>", "ProductRecycle.aspx?NodeID=" + RequestInt32("NodeID"));
        }

        #endregion

        #region DropRescentQuery

        protected void DropRescentQuerySelectedIndex_Changed(object sender, EventArgs e)
        {
            HdnListType.Value = DropRescentQuery.SelectedValue;
            // Returns the grid to its first page so the newly chosen list does not open on a page
            // beyond its end.
            EgvContentRecycle.PageIndex = 0;
        }

        #endregion

        #region EgvContentRecycle

        protected void EgvContentRecycle_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                CommonModelInfo modelInfo = (CommonModelInfo)e.Row.DataItem;
                // The node link is only filled for rows whose node differs from the NodeID being
                // viewed. Rows from the viewed node skip it.
                int nodeId = RequestInt32("NodeID");
                string nodeName = "";
                if (modelInfo.NodeId != nodeId)
                {
                    nodeId = modelInfo.NodeId;
                    if (m_NodeNameDictionary.ContainsKey(modelInfo.NodeId))
                    {
                        nodeName = m_NodeNameDictionary[modelInfo.NodeId];
                    }
                    else
                    {
                        // When the node is not found, the name stays empty and is not cached, so
                        // later rows for that node look it up again.
                        NodeInfo node = Nodes.GetCacheNodeById(modelInfo.NodeId);
                        if (node != null)
                        {
                            nodeName = node.NodeName;
                            m_NodeNameDictionary.Add(modelInfo.NodeId, nodeName);
                        }
                    }

                    ExtendedHyperLink LnkNodeLink = e.Row.FindControl("LnkNodeLink") as ExtendedHyperLink;
                    LnkNodeLink.BeginTag = "<strong>[";
                    LnkNodeLink.Text = nodeName;
                    LnkNodeLink.EndTag = "]</strong>";
                    // The node name is URL-encoded because it travels as a query value.
                    LnkNodeLink.NavigateUrl = "ProductRecycle.aspx?NodeID=" + modelInfo.NodeId.ToString() + "&NodeName=" + Server.UrlEncode(nodeName);
                }


                HyperLink LnkTitle = e.Row.FindControl("LnkTitle") as HyperLink;
                // Titles longer than 20 characters are cut; for example, a 25-character title
                // shows its first 20 characters followed by "..".
                LnkTitle.Text = (modelInfo.Title.Length <= 20 ? modelInfo.Title : modelInfo.Title.Substring(0, 20) + "..");
                LnkTitle.NavigateUrl = "ProductView.aspx?GeneralID=" + modelInfo.GeneralId;

                //是否静态化
                Label LblIsCreateHtml = e.Row.FindControl("LblIsCreateHtml") as Label;
                // Every row in this view shows the red cross mark in the static-HTML column.
                LblIsCreateHtml.Text = "<span style=\"color:Red\"><b>×</b></span>";

                //状态
                Label LabStatus = e.Row.FindControl("LabStatus") as Label;
                LabStatus.Text = Status.GetStatusNameByStatusCode(modelInfo.Status);

                //获取图标信息
                Image imgItemIcon = e.Row.FindControl("ImgItemIcon") as Image;
                // Reads the icon from the cached model; a blank icon falls back to Product.gif, as
                // on the model edit page.
                string strItemIcon = ModelManager.GetCacheModelById(modelInfo.ModelId).ItemIcon;
                if (string.IsNullOrEmpty(strItemIcon))
                {
                    strItemIcon = "Product.gif";
                }
                imgItemIcon.ImageUrl = "~/Images/ModelIcon/" + strItemIcon;

                if (modelInfo.LinkType == 0)
                {
                    // The link placeholder is shown only when LinkType is non-zero.
                    e.Row.FindControl("PlhLink").Visible = false;
                }
            }
        }

        //还原，删除处理
        protected void EgvContentRecycle_RowCommand(object sender, CommandEventArgs e)
        {
            // CommandArgument is the content id for both commands.
            int contentID = DataConverter.CLng(e.CommandArgument.ToString());
            if (e.CommandName == "RestoreContent")
            {
                if (ContentManage.UpdateStatus(contentID, 99))
                {
                    WriteSuccessMsg("<li>还原成功！</li>", "ProductRecycle.aspx?NodeID=" + RequestInt32("NodeID"));
                }
                else
                {
                    WriteErrMsg("<li>还原失败！</li>");
                }
            }

            if (e.CommandName == "DeleteContent")
            {
                // Stock records go first. Sign-in content and sign-in log entries are removed only
                // after ContentManage.Delete succeeds.
                StockItem.Delete(contentID);

                if (ContentManage.Delete(contentID.ToString()))
                {
                    global::DradeZo.Contents.SigninContent.Delete(contentID);
                    global::DradeZo.Contents.SigninLog.Delete(contentID);
                    WriteSuccessMsg("<li>删除成功！</li>", "ProductRecycle.aspx?NodeID=" + RequestInt32("NodeID"));
                }
                else
                {
                    WriteErrMsg("<li>删除失败！</li>");
                }
            }
        }

        #endregion

        #region BtnSearch

        //另类查询
        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            // The criteria are copied into hidden fields, which post back with the form, and the
            // grid is then rebound.
            HdnSearchType.Value = DrpSearchType.SelectedValue;
            HdnSearchKeyword.Value = TxtSearchKeyword.Text;
            this.EgvContentRecycle.DataBind();
        }

        #endregion

    }
}
