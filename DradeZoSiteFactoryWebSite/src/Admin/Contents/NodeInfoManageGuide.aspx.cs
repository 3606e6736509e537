/*
 * Builds the content-management menu for one node, taken from the NodeID query value: the node
 * name, fixed links for all info, recycle, sign-in, preview and HTML management, and one add link
 * and one manage link for each content model bound to the node. Every link is a javascript: call
 * to a client function going with six arguments: action, model id, node id, '0', a file path and a
 * URL. Page_Load stores the node id in m_NodeId before binding the repeater, because
 * RptModelManage_ItemDataBound runs during that bind and reads the field.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Bll.CommonModel;

namespace DradeZo.SiteFactory.WebSite.Admin.Contents
{
    public class NodeInfoManageGuide : AdminPage
    {
        protected int m_NodeId;
        protected Label LblNodeName;
        protected HtmlAnchor EahInfoManage;
        protected Repeater RptModelManage;
        protected HtmlAnchor EahHtmlManage;
        protected HtmlAnchor EahRecycle;
        protected HtmlAnchor EahSignIn;
        protected HtmlAnchor EahPreview;
        protected HtmlAnchor EahReturn;

        protected void Page_Load(object sender, EventArgs e)
        {
            #region y用于绘制某栏目下的信息管理页

            int nodeId = RequestInt32("NodeID");
            m_NodeId = nodeId;

            var nodeInfo = Nodes.GetNodeById(nodeId);
            LblNodeName.Text = nodeInfo.NodeName;

            // Each row of this table must supply ModelId, ItemName, AddInfoFilePath and
            // ManageInfoFilePath, which RptModelManage_ItemDataBound reads for every model.
            DataTable dt= ModelManager.GetContentModelListByNodeId(nodeId, true);

            EahInfoManage.HRef = @"javascript:going('allInfo','','" + nodeId.ToString() + @"','0','','');";
            EahRecycle.HRef = @"javascript:going('recycle','','" + nodeId.ToString() + @"','0','','');";
            EahSignIn.HRef= @"javascript:going('signin','','" + nodeId.ToString() + @"','0','','');";


            // The preview link leaves the node id empty and passes only the node's page path as
            // the last argument; that path is built by PagePath.GetNodePath from the node's
            // subdomain settings.
            EahPreview.HRef = @"javascript:going('preview','','','0','','" + PagePath.GetNodePath(nodeInfo, false, nodeInfo.EnableSubDomain, nodeInfo.SubDomain, false) + "');";
            EahHtmlManage.HRef= @"javascript:going('htmlManage','','" + nodeId.ToString() + @"','0','','');";
            RptModelManage.DataSource = dt;
            RptModelManage.DataBind();

            #endregion

            



        }

        protected void RptModelManage_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items are skipped. For example, ModelId 2 on node 7
            // with ItemName X gives going('addcontent','2','7','0',path,'') and the link text
            // "添加X".
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                DataRowView dv;
                dv = ((DataRowView)e.Item.DataItem);

                var addContent = (HtmlAnchor)e.Item.FindControl("Addcontent");
                var manageInfo = (HtmlAnchor)e.Item.FindControl("ManageInfoByModelId");
                addContent.HRef = @"javascript:going('addcontent','" + dv["ModelId"].ToString() + @"','" + m_NodeId.ToString() + @"','0','" + dv["AddInfoFilePath"].ToString() + @"','');";
                addContent.InnerText = "添加" + dv["ItemName"].ToString();
                manageInfo.HRef = @"javascript:going('manageinfo','" + dv["ModelId"].ToString() + @"','" + m_NodeId.ToString() + @"','0','" + dv["ManageInfoFilePath"].ToString() + @"','');";
                manageInfo.InnerText = "管理" + dv["ItemName"].ToString();
            }
        }
    }
}
