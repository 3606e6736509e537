<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Contents.WorkFlowsGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>工作流管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <ul>
            <li><a id="EahWorkFlowsManage" runat="server" href="WorkFlowsManage.aspx">工作流管理</a></li>
            <li><a id="EahWorkFlowsAdd" runat="server" href="WorkFlows.aspx?Action=Add">添加工作流</a></li>
        </ul>
        <ul>
            <asp:Repeater ID="RptWorkFlowsList" runat="server">
                <ItemTemplate><li><%# Eval("FlowName") %>（<%# Eval("Description") %>）</li></ItemTemplate>
            </asp:Repeater>
        </ul>
    </form>
</body>
</html>
