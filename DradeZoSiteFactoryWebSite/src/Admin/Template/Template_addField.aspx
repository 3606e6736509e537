<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Template.Template_AddField" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>插入字段标签</title>
    <script type="text/javascript">
        function addField() {
            var source = document.getElementById('<%= ddlDataSource.ClientID %>'), fields = document.getElementById('<%= listfield.ClientID %>');
            if (source.value == '-1' || fields.selectedIndex < 1) {
                return;
            }
            document.getElementById('FieldCode').value = '{PE.Field id="' + source.value + '" fieldname="' + fields.value + '" /}';
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Panel ID="pnlContent" runat="server">
            <p>数据源：<asp:DropDownList ID="ddlDataSource" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlDataSource_SelectedIndexChanged">
                <asp:ListItem Value="-1" Text="请选择数据源" /></asp:DropDownList></p>
            <p>字段：<br /><asp:ListBox ID="listfield" runat="server" Rows="10"><asp:ListItem Value="" Text="请选择字段" /></asp:ListBox></p>
            <p>标签：<input id="FieldCode" type="text" size="60" readonly="readonly" /></p>
        </asp:Panel>
        <p><pec:ExtendedLabel ID="lblMsg" runat="server" /></p>
        <asp:TextBox ID="nodata" runat="server" Visible="false" Text="该数据源的标签中没有字段说明" />
        <p><input id="btnAdd" type="button" runat="server" value="插入" onclick="addField()" /></p>
    </form>
</body>
</html>
