/*
 * Edits the stored settings of one content-list widget, picked by WidID, through WidgetXML. On the
 * first request, Page_Load reads the widget's title and show-title flag. It fills the node,
 * sort-order and status dropdowns and then selects the saved PageSize, NodeId, ListType and Status
 * parameters. Button1_Click checks the title and page size, writes the widget and its four
 * parameters back, and redirects to MyWorktable.aspx. Button2_Click redirects without saving. The
 * dropdowns must be filled before their saved values are selected.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls.Widgets
{
    /// <summary>
    /// 从内容挑选项目。
    /// </summary>
    public class Content_Edit : BaseWidgetEdit
    {
        protected TextBox TXTTitle;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected RadioButtonList RadioButtonList1;
        protected DropDownList m_DrpNodeId;
        protected DropDownList m_DrpListType;
        protected DropDownList m_DrpStatus;
        protected TextBox TxTPageSize;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected Button Button1;
        protected Button Button2;

        #region 页面加载

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request, because on a postback rebuilding would add the fixed
            // items again and replace the user's choices.
            if (!IsPostBack)
            {
                WidgetInfo widget = WidgetXML.GetWidgets(WidID);

                // When the widget record reports IsNull, nothing is filled and the form stays
                // empty.
                if (!widget.IsNull)
                {
                    TXTTitle.Text = widget.Title;
                    if (widget.ShowTitle)
                    {
                        RadioButtonList1.SelectedValue = "1";
                    }
                    else
                    {
                        RadioButtonList1.SelectedValue = "0";
                    }

                    // AppendDataBoundItems keeps the manually added "0" item ahead of the bound
                    // nodes, since otherwise DataBind would clear it.
                    m_DrpNodeId.AppendDataBoundItems = true;
                    m_DrpNodeId.Items.Add(new ListItem("所有节点", "0"));
                    IList<NodeInfo> Nodes = Bll.Contents.Nodes.GetNodeNameForContainerItems();
                    m_DrpNodeId.DataTextField = "NodeName";
                    m_DrpNodeId.DataValueField = "NodeId";
                    m_DrpNodeId.DataSource = Nodes;
                    m_DrpNodeId.DataBind();

                    m_DrpListType.Items.Add(new ListItem("按ID升序", "-2"));
                    m_DrpListType.Items.Add(new ListItem("按ID降序", "0"));
                    m_DrpListType.Items.Add(new ListItem("按推荐级别降序", "1"));
                    m_DrpListType.Items.Add(new ListItem("按推荐级别升序", "2"));
                    m_DrpListType.Items.Add(new ListItem("按优先级别降序", "3"));
                    m_DrpListType.Items.Add(new ListItem("按优先级别升序", "4"));
                    m_DrpListType.Items.Add(new ListItem("按日点击数降序", "5"));
                    m_DrpListType.Items.Add(new ListItem("按日点击数升序", "6"));
                    m_DrpListType.Items.Add(new ListItem("按周点击数降序", "7"));
                    m_DrpListType.Items.Add(new ListItem("按周点击数升序", "8"));
                    m_DrpListType.Items.Add(new ListItem("按月点击数降序", "9"));
                    m_DrpListType.Items.Add(new ListItem("按月点击数升序", "10"));
                    m_DrpListType.Items.Add(new ListItem("按总点击数降序", "11"));
                    m_DrpListType.Items.Add(new ListItem("按总点击数升序", "12"));
                    
                    // The fixed codes 100 and 101 stay in front of the statuses bound below.
                    m_DrpStatus.AppendDataBoundItems = true;
                    m_DrpStatus.DataTextField = "StatusName";
                    m_DrpStatus.DataValueField = "StatusCode";
                    m_DrpStatus.Items.Add(new ListItem("所有内容", "100"));
                    m_DrpStatus.Items.Add(new ListItem("所有审核中内容", "101"));

                    IList<DradeZo.SiteFactory.Model.WorkFlow.StatusInfo> status = DradeZo.SiteFactory.Bll.Contents.Status.GetStatusList();
                    // Before binding, the status with this one fixed name gets code 102, so its
                    // dropdown value is 102 rather than the code the status list returned.
                    for (int i = 0; i < status.Count; i++)
                    {
                        if (status[i].StatusName == "归档的稿件")
                        {
                            status[i].StatusCode = 102;
                        }
                    }

                    m_DrpStatus.DataSource = status;
                    m_DrpStatus.DataBind();

                    TxTPageSize.Text = DataConverter.CLng(WidgetXML.getWidgetPara(WidID, "PageSize"), 0).ToString();
                    if (TxTPageSize.Text == "0") TxTPageSize.Text = "10";

                    // Each saved value is matched against the items built above, which is why all
                    // three lists are filled first.
                    m_DrpNodeId.SelectedValue = WidgetXML.getWidgetPara(WidID, "NodeId");
                    m_DrpListType.SelectedValue = WidgetXML.getWidgetPara(WidID, "ListType");
                    m_DrpStatus.SelectedValue = WidgetXML.getWidgetPara(WidID, "Status");
                }
            }
        }

        #endregion

        #region OnClick
        protected void Button1_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(TXTTitle.Text))
            {
                 WriteErrMsg("标题不能为空");
            }

            // An empty, non-numeric, zero or negative page size fails, because CLng maps text that
            // is not a number to 0.
            if (string.IsNullOrEmpty(TxTPageSize.Text) || DataConverter.CLng(TxTPageSize.Text, 0) <= 0)
            {
                WriteErrMsg("显示项目数必须大于零");
            }

            // The widget is reloaded and its title and flag are saved with SetWidget before the
            // parameters are written; radio value "1" means the title is shown.
            WidgetInfo widget = WidgetXML.GetWidgets(WidID);
            widget.Title = TXTTitle.Text;
            if (RadioButtonList1.SelectedValue == "1")
                widget.ShowTitle = true;
            else
                widget.ShowTitle = false;
            WidgetXML.SetWidget(widget);
            WidgetXML.setWidgetPara(WidID, "PageSize", TxTPageSize.Text);
            // Each selected value goes through CLng and back to text, so the stored parameters are
            // plain numbers such as "0" or "102".
            WidgetXML.setWidgetPara(WidID, "NodeId", DataConverter.CLng(m_DrpNodeId.SelectedValue).ToString());
            WidgetXML.setWidgetPara(WidID, "ListType", DataConverter.CLng(m_DrpListType.SelectedValue).ToString());
            WidgetXML.setWidgetPara(WidID, "Status", DataConverter.CLng(m_DrpStatus.SelectedValue).ToString());
            ResponseRedirect("MyWorktable.aspx");
        }

        /// <summary>
        /// Cancels the edit and leaves without writing anything.
        /// </summary>
        protected void Button2_Click(object sender, EventArgs e)
        {
            ResponseRedirect("MyWorktable.aspx");
        }
        #endregion
    }
}
