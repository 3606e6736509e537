/*
 * Admin content search page that fills a node drop-down with the whole node tree and copies the
 * chosen node and trimmed keyword into hidden fields. Binding runs only on the first load; search
 * clicks and node changes just refresh the hidden fields and reset the grid to its first page. The
 * tree is walked recursively, and each level down adds one more "--" before the node name.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Bll.UserManage;

namespace DradeZo.SiteFactory.WebSite.Admin.Contents
{
    public partial class ContentList : AdminPage
    {
        protected string m_HdnGeneralIds;
        protected int m_Type;
        protected string m_HdnType;
        protected string m_btnAdd;
        /// <summary>
        /// One level of indentation; TraversalNodes adds it again for each level down the tree.
        /// </summary>
        private string strDepth = "--";
        protected void Page_Load(object sender, EventArgs e)
        {
            // Read from the query string on every load, including postbacks, and exposed as
            // protected fields.
            m_HdnGeneralIds = Request.QueryString["HdnGeneralIds"];
            m_HdnType = Request.QueryString["HdnType"];
            m_Type = RequestInt32("Type");
            m_btnAdd = Request.QueryString["btnAdd"];

            // BindNode only appends items, so running it on each postback would add the whole tree
            // to the list again.
            if (!Page.IsPostBack)
            {
                BindNode();
                BindSearch();
            }
        }

        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            BindSearch();
        }
        private void BindSearch()
        {

            // Copies the selection into hidden fields and resets the page index, so a new search
            // always starts on page 1.
            HdnNodeId.Value = dropNode.SelectedValue;
            HdnSearchKeyword.Value = TxtKeyword.Text.Trim();
            gdvCommList.PageIndex = 0;
        }
        /// <summary>
        /// 绑定栏目
        /// </summary>
        private void BindNode()
        {
            //绑定菜单项
            IList<NodeInfo> rootNodes = Nodes.GetNodesListByParentId(0);
            foreach (NodeInfo node in rootNodes)
            {
                // Root nodes with a NodeId of 0 or less are skipped along with all of their
                // children.
                if (node.NodeId > 0)
                {
                    dropNode.Items.Add(new ListItem(node.NodeName, node.NodeId.ToString()));

                    // Children of a root node start with one "--"; root names have no prefix.
                    TraversalNodes(node, strDepth);



                }
            }
        }

        //栏目选择时 内容查询
        protected void dropNode_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindSearch();
        }
        private void TraversalNodes(NodeInfo parentCategory, string _strDepth)
        {

            //子模型菜单
            IList<NodeInfo> childrenNodes = Nodes.GetNodesListByParentId(parentCategory.NodeId);
            // A node with no children ends the recursion for that branch.
            if (childrenNodes.Count == 0)
            {
                return;
            }

            foreach (NodeInfo node in childrenNodes)
            {
                dropNode.Items.Add(new ListItem((_strDepth + node.NodeName), node.NodeId.ToString()));

                // The prefix grows by one unit per level: children get "--", grandchildren "----",
                // and so on.
                TraversalNodes(node, strDepth + _strDepth);
            }
        }
    }
}
