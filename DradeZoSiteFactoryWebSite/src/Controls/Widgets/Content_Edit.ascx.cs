/*
 * Edits the settings of one list-style widget identified by WidID. On first load it fills the
 * title box and the show-title choice from the stored WidgetInfo, fills the node, list-order and
 * status drop-down lists, and then selects the stored parameter values. On save it writes the
 * title back through SetWidget and stores the page size, node, order and status as named
 * parameters through WidgetXML, then returns to MyWorktable.aspx. The cancel button returns there
 * without saving.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Enumerations;

using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.WebSite.Controls.Widgets
{
    public partial class Content_Edit : BaseWidgetEdit
    {

        protected void Page_Load(object sender, EventArgs e)
        {


            // Filling only on the first request keeps the user's edits and the bound lists in view
            // state across the postback raised by either button.
            if (!IsPostBack)
            {

                WidgetInfo model = WidgetXML.GetWidgets(WidID);
                // When no widget is stored for WidID, nothing is filled, so the three drop-down
                // lists stay empty.
                if (!model.IsNull)
                {
                    TXTTitle.Text = model.Title;
                    if (model.ShowTitle)
                    {


                        // The radio list holds ShowTitle as "1" for true and "0" for false, and
                        // Button1_Click reads it back the same way.
                        RadioButtonList1.SelectedValue = "1";
                    }
                    else
                    {
                        RadioButtonList1.SelectedValue = "0";
                    }

                    // With AppendDataBoundItems set, the "all nodes" entry with value 0 stays
                    // first, and DataBind adds one item per node after it.
                    m_DrpNodeId.AppendDataBoundItems = true;
                    m_DrpNodeId.Items.Add(new ListItem("所有节点", "0"));

                    //=====DataBind=====
                    IList<NodeInfo> nodelist = Nodes.GetNodeNameForContainerItems();
                    m_DrpNodeId.DataTextField = "NodeName";
                    m_DrpNodeId.DataValueField = "NodeId";
                    m_DrpNodeId.DataSource = nodelist;
                    m_DrpNodeId.DataBind();
                    //===========添加列表类型供查看===========
                    m_DrpListType.Items.Add(new ListItem("按ID升序", "-2"));
                    // Order codes are -2 and 0 for ID ascending and descending, then 1 to 12 in
                    // pairs, where each odd code is descending and the following even code is
                    // ascending.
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
                    //===========添加状态供查看===============
                    m_DrpStatus.AppendDataBoundItems = true;
                    m_DrpStatus.DataTextField = "StatusName";
                    m_DrpStatus.DataValueField = "StatusCode";
                    // Two fixed entries come before the bound statuses: 100 for all content and
                    // 101 for all content under review.
                    m_DrpStatus.Items.Add(new ListItem("所有内容", "100"));
                    m_DrpStatus.Items.Add(new ListItem("所有审核中内容", "101"));
                    IList<StatusInfo> statuslist = Status.GetStatusList();
                    for (int i = 0; i < statuslist.Count; i++)
                    {
                        // The status whose name equals this label gets code 102 before binding, so
                        // its list value follows the fixed 100 and 101 instead of using its
                        // fetched code.
                        if (statuslist[i].StatusName == "归档的稿件")
                            statuslist[i].StatusCode = 102;

                    }
                    m_DrpStatus.DataSource = statuslist;
                    m_DrpStatus.DataBind();

                    //==读取选定值==
                    TxTPageSize.Text = DataConverter.CLng(WidgetXML.getWidgetPara(WidID, "PageSize"), 0).ToString();
                    // A page size that converts to 0, for example a stored "0", is shown as 10.
                    if (TxTPageSize.Text == "0")
                        TxTPageSize.Text = "10";
                    // These selections run after all three lists are filled so the stored values
                    // can match existing items. A DropDownList rejects a SelectedValue that is not
                    // among its items.
                    m_DrpNodeId.SelectedValue = WidgetXML.getWidgetPara(WidID, "NodeId");
                    m_DrpListType.SelectedValue = WidgetXML.getWidgetPara(WidID, "ListType");
                    m_DrpStatus.SelectedValue = WidgetXML.getWidgetPara(WidID, "Status");


                }
            }

        }

        protected void Button1_Click(object sender, EventArgs e)
        {

            if (string.IsNullOrEmpty(TXTTitle.Text))
            {
                WriteErrMsg("标题不能为空");
            }
            // A blank page size, or one that converts to 0 or less such as "0" or "-5", produces
            // the error message.
            if (string.IsNullOrEmpty(TxTPageSize.Text) || DataConverter.CLng(TxTPageSize.Text, 0) <= 0)
            {
                WriteErrMsg("显示项目数必须大于零");
            }
            // The stored record is fetched again, so the record passed to SetWidget keeps its
            // other fetched fields and only Title and ShowTitle change.
            WidgetInfo model = WidgetXML.GetWidgets(WidID);

            model.Title = TXTTitle.Text;
            if (RadioButtonList1.SelectedValue == "1")
            {
                model.ShowTitle = true;
            }
            else
            {
                model.ShowTitle = false;
            }

            WidgetXML.SetWidget(model);
            // PageSize is saved as typed, while the three list values go through CLng and back to
            // text. For example, the "all nodes" choice is written as "0".
            WidgetXML.setWidgetPara(WidID, "PageSize", TxTPageSize.Text);
            WidgetXML.setWidgetPara(WidID, "NodeId", DataConverter.CLng(m_DrpNodeId.SelectedValue).ToString());
            WidgetXML.setWidgetPara(WidID, "ListType", DataConverter.CLng(m_DrpListType.SelectedValue).ToString());
            WidgetXML.setWidgetPara(WidID, "Status", DataConverter.CLng(m_DrpStatus.SelectedValue).ToString());


            // After saving, control returns to the worktable page.
            ResponseRedirect("MyWorktable.aspx");
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            // Cancel returns to the worktable page without writing anything.
            ResponseRedirect("MyWorktable.aspx");
        }
    }
}
