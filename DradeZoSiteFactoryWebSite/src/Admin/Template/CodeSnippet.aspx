<%@ Page Language="C#" AutoEventWireup="true" Inherits="DradeZo.SiteFactory.WebSite.Admin.Template.CodeSnippet" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>代码段</title>
    <script type="text/javascript">
        function changeText() {
            var drop = document.getElementById('<%= DropCategory.ClientID %>');
            if (drop.value != 'noneType') {
                document.getElementById('<%= TxtCategory.ClientID %>').value = drop.options[drop.selectedIndex].text;
            }
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <pe:ExtendedSiteMapPath ID="SmpNavigator" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <h3><span id="SpanTitle" runat="server">添加代码段</span></h3>
        <p>名称：<asp:TextBox ID="TxtName" runat="server" MaxLength="50" />
            <pe:RequiredFieldValidator ID="NReq" runat="server" ControlToValidate="TxtName" Display="Dynamic" ErrorMessage="名称不能为空！" />
            <pe:RegexValidator ID="ValrTxtName" runat="server" ControlToValidate="TxtName" Display="Dynamic" ValidateType="Field" /></p>
        <p>分类：<asp:TextBox ID="TxtCategory" runat="server" MaxLength="50" />
            <asp:DropDownList ID="DropCategory" runat="server" />
            <pe:RequiredFieldValidator ID="ValrCategory" runat="server" ControlToValidate="TxtCategory" Display="Dynamic" ErrorMessage="分类不能为空！" /></p>
        <p>说明：<asp:TextBox ID="TxtDescription" runat="server" Columns="60" /></p>
        <p>代码：<br /><asp:TextBox ID="TxtContent" runat="server" TextMode="MultiLine" Rows="12" Columns="80" />
            <pe:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="TxtContent" Display="Dynamic" ErrorMessage="代码不能为空！" /></p>
        <p><asp:Button ID="Button1" runat="server" Text="保存" OnClick="BtnSave_Click" /></p>
    </form>
</body>
</html>
