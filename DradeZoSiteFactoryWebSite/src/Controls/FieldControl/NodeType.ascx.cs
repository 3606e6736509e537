using System;
using System.Text;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    /// <summary>
    /// 栏目字段：内容所在的栏目（默认为请求的 NodeID），以及同时发布到的其他栏目
    /// </summary>
    public class NodeType : BaseFieldControl
    {
        protected DropDownList DropNode;
        protected ListBox LstInfoNode;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack && DropNode.Items.Count == 0)
            {
                BindNodes();
                SetSelected(DropNode, RequestString("NodeID"));
            }
        }

        private void BindNodes()
        {
            DropNode.DataSource = Nodes.GetNodesList();
            DropNode.DataBind();
            LstInfoNode.DataSource = Nodes.GetNodesList();
            LstInfoNode.DataBind();
        }

        private static void SetSelected(ListControl list, string value)
        {
            if (list.Items.FindByValue(value) != null)
            {
                list.SelectedValue = value;
            }
        }

        /// <summary>
        /// 内容所在的栏目ID
        /// </summary>
        public override string FieldValue
        {
            get { return DropNode.SelectedValue; }
            set
            {
                if (DropNode.Items.Count == 0)
                {
                    BindNodes();
                }
                SetSelected(DropNode, value);
            }
        }

        /// <summary>
        /// 同时发布到的栏目ID，以逗号分隔
        /// </summary>
        public string InfoNodeId
        {
            get
            {
                StringBuilder nodeIds = new StringBuilder();
                foreach (ListItem item in LstInfoNode.Items)
                {
                    if (item.Selected && item.Value != DropNode.SelectedValue)
                    {
                        StringHelper.AppendString(nodeIds, item.Value, ",");
                    }
                }
                return nodeIds.ToString();
            }
        }
    }
}
