<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Template.Template_AddControl" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>插入控件</title>
    <script type="text/javascript">
        function addControl() {
            var fields = document.getElementById('<%= ddlFields.ClientID %>');
            if (fields.selectedIndex < 1) {
                return;
            }
            document.getElementById('ControlCode').value = fields.value;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Panel ID="pnlContent" runat="server">
            <p>动态页面：<asp:DropDownList ID="ddlDataSource" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDataSource_SelectedIndexChanged">
                <asp:ListItem Value="-1" Text="请选择页面" /></asp:DropDownList></p>
            <p>控件：<asp:DropDownList ID="ddlFields" runat="server"><asp:ListItem Value="" Text="请选择控件" /></asp:DropDownList></p>
            <p>控件：<input id="ControlCode" type="text" size="60" readonly="readonly" /></p>
        </asp:Panel>
        <asp:Panel ID="pnlNoFieldsTip" runat="server" Visible="false">该页面没有可插入的控件。</asp:Panel>
        <p><pec:ExtendedLabel ID="lblMsg" runat="server" /></p>
        <p><input id="btnAdd" type="button" runat="server" value="插入" onclick="addControl()" /></p>
    </form>
</body>
</html>
