<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Crm.ClientGuide" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>客户管理</title>
</head>
<body>
    <form id="form1" runat="server">
        <script type="text/javascript">
            function setTxtEnableFalse() { document.getElementById('TxtOwner').disabled = true; }
            function setTxtEnableTrue() { document.getElementById('TxtOwner').disabled = false; }
            function setPublic() {
                var url = 'ClientManage.aspx?Action=setPublic&DateType=' + document.getElementById('DateType').value;
                if (document.getElementById('OwnerType').value == '1') { url += '&Owner=' + encodeURIComponent(document.getElementById('TxtOwner').value); }
                window.open(url, 'main_right');
            }
        </script>
        <ul>
            <li><pec:ExtendedAnchor ID="CompanyClientAdd" runat="server" HRef="Client.aspx?Action=Add&ClientType=0" target="main_right">添加企业客户</pec:ExtendedAnchor></li>
            <li><pec:ExtendedAnchor ID="ClientAdd" runat="server" HRef="Client.aspx?Action=Add&ClientType=1" target="main_right">添加个人客户</pec:ExtendedAnchor></li>
            <%= GetOperation() %>
            <li><a href="ClientComplexSearch.aspx" target="main_right">客户高级搜索</a></li>
            <li><a href="MergeClient.aspx" target="main_right">合并客户</a></li>
            <li><a href="ShellOutClient.aspx" target="main_right">客户交接</a></li>
        </ul>
        <p>客户组别：</p>
        <ul>
            <asp:Repeater ID="RptClientGroup" runat="server">
                <ItemTemplate><li><a href='ClientManage.aspx?SearchType=4&amp;KeyWord=<%# Eval("DataValueField") %>' target="main_right"><%# Eval("DataTextField") %></a></li></ItemTemplate>
            </asp:Repeater>
        </ul>
        <p>客户阶段：</p>
        <ul>
            <asp:Repeater ID="RptPhaseType" runat="server">
                <ItemTemplate><li><a href='ClientManage.aspx?SearchType=5&amp;KeyWord=<%# Eval("DataValueField") %>' target="main_right"><%# Eval("DataTextField") %></a></li></ItemTemplate>
            </asp:Repeater>
        </ul>
        <%= getDateType() %>
    </form>
</body>
</html>
